/*
 * Sets up saving in two steps: Awake initializes the system and creates the save service, then
 * Start builds three saveable data sets (User, Characters, Meta). Each set has its own save key,
 * strategy and default values: FirstSession "yes", the current language code, VideoInfoClaimed 0,
 * Base character true, and Meta Character set to CharacterNames.Base. After one frame it reads
 * stored data and registers each set for auto-save.
 */
using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.Localization;
using LanroTra.Systems.Save.Strategy;
using Sirenix.Serialization;
using UnityEngine;
using Debug = LanroTra.Utils.Debug;

namespace LanroTra.Systems.Save
{
    /// <summary>
    /// Order -998 creates SaveService in Awake before later-ordered components need it.
    /// </summary>
    public partial class SaveSystem : BaseSystem<SaveSystem>
    {
        private SaveService saveService;

        private void Awake()
        {
            Init();
            // The service is created in Awake so it already exists when Start registers data sets
            // with it.
            saveService = new SaveService();
        }

        private IEnumerator Start()
        {
            var sharedDataSaveLoadStrategy = new SharedDataSaveLoadStrategy("SharedDataSave");
            var user = new SaveableData<SharedDataNames>("User",
                new Dictionary<string, object>()
                {
                    {SharedDataNames.FirstSession.ToString(), "yes"},
                    {SharedDataNames.Language.ToString(), LocalizationSystem.GetCurrentCodeLanguage()},
                    {nameof(SharedDataNames.VideoInfoClaimed), 0},
                }, sharedDataSaveLoadStrategy);

            var characterSaveLoadStrategy = new CharacterSaveLoadStrategy("CharactersSave");
            var characters = new SaveableData<CharacterNames>("Characters",
                new Dictionary<string, object>()
                {
                    {CharacterNames.Base.ToString(), true}
                }, characterSaveLoadStrategy);

            var metaSaveLoadStrategy = new MetaSaveLoadStrategy("MetaSave");
            var meta = new SaveableData<Names>("Meta", new Dictionary<string, object>()
            {
                {Names.Character.ToString(), CharacterNames.Base},
            }, metaSaveLoadStrategy);

            yield return null;

            // Read runs before registration, so auto-save signals are hooked up only after stored
            // data has been read.
            Read();

            Debug.Log("[START] Registering save signals", parent: "SaveSystem");
            saveService.RegisterSignalForAutoSave(user);
            saveService.RegisterSignalForAutoSave(characters);
            saveService.RegisterSignalForAutoSave(meta);
            Debug.Log("[END] Registering save signals", parent: "SaveSystem");
        }
    }

    /// <summary>
    /// Keys for the Meta data set; its only entry is Character.
    /// </summary>
    public enum Names
    {
        Character
    }
}
