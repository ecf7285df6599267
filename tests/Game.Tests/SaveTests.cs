/*
 * Checks that the save system carries state across a restart from the same data folder: level
 * numbers, sound status, arbitrary keys, the first-run flag and fields marked with SavedAs. Each
 * test starts the game through TestGame.Start, changes some state, and then either pauses the
 * engine host, which the tests treat as a save point, or restarts and reads the values back. The
 * nested probe records its PreSave and PostLoad calls in a static list, so that list has to be
 * cleared before it is used. The backup is exercised by deleting the save file, and then both
 * files, between restarts.
 */
using System.Collections.Generic;
using System.IO;
using LanroTra.Systems;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Save;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        /// <summary>A system with one saved field that records when PreSave and PostLoad run and what they see.</summary>
        private class SaveProbe : BaseSystem<SaveProbe>
        {
            /// <summary>
            /// Static, so it outlives each probe instance across restarts and is shared by every
            /// probe; the tests clear it themselves.
            /// </summary>
            public static readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Saved under this key; it starts at 0, so the first PreSave records "PreSave 0".
            /// </summary>
            [SavedAs("Tests.Probe.Value")] public int value;
            /// <summary>
            /// Records the value before overwriting it with 42, so a later load can show whether
            /// the written value was the one set during PreSave.
            /// </summary>
            public override void PreSave() { Calls.Add("PreSave " + value); value = 42; }
            public override void PostLoad() { Calls.Add("PostLoad " + value); }
        }

        /// <summary>
        /// Evaluated on each access because DataPath changes with every fresh Start.
        /// </summary>
        private static string SaveFile => Path.Combine(TestGame.DataPath, "SaveData", "save.sav");

        [Fact]
        public void RestartBringsBackLevelSystemFlagAndKeyValue()
        {
            TestGame.Start();
            // Captured before IncreaseLevel, so the assertions expect exactly one level more,
            // whatever level a fresh game starts at.
            var level = LevelSystem.Instance.CurrentLevelNumber;
            LevelSystem.Instance.IncreaseLevel();
            // ChangeSoundStatus returns the new status, and that value is what must come back
            // after the restart.
            var sound = SoundSystem.Instance.ChangeSoundStatus();
            SaveSystem.Instance.Set("Tests.Key", 17);

            // Restart reuses the same data folder, so everything read afterwards comes from what
            // was saved before it.
            TestGame.Restart();
            Assert.True(File.Exists(SaveFile));
            Assert.Equal(level + 1, LevelSystem.Instance.CurrentLevelNumber);
            // The highest level follows the current level upward: one increase from the start
            // leaves both at level + 1.
            Assert.Equal(level + 1, LevelSystem.Instance.HighestLevelNumber);
            Assert.Equal(sound, SoundSystem.Instance.IsSoundEnabled);
            Assert.Equal(17, SaveSystem.Instance.Get("Tests.Key", 0));
        }

        [Fact]
        public void BackupRestoresWhenTheFileIsMissingAndNeitherMeansFirstRun()
        {
            TestGame.Start();
            SaveSystem.Instance.Set("Tests.Key", "kept");
            // After a pause, both the save file and its backup exist.
            EngineHost.Pause();
            Assert.True(SaveSystem.HasSave() && SaveSystem.HasBackup());

            EngineHost.Quit();
            SaveSystem.DeleteSave();
            // Only the backup is left, and the key still reads "kept", so the backup is loaded
            // when the main file is missing.
            TestGame.Restart();
            Assert.Equal("kept", SaveSystem.Instance.Get("Tests.Key", "lost"));

            EngineHost.Quit();
            SaveSystem.DeleteSave();
            SaveSystem.DeleteBackup();
            // With neither file present, the load behaves as a first run: defaults come back
            // ("lost", FIRST_RUN false, highest level 0).
            TestGame.Restart();
            Assert.Equal("lost", SaveSystem.Instance.Get("Tests.Key", "lost"));
            Assert.False(SaveSystem.Instance.Get(SaveStatusKeys.FIRST_RUN, false));
            Assert.Equal(0, LevelSystem.Instance.HighestLevelNumber);
        }

        [Fact]
        public void FirstRunIsWrittenOnTheFirstSave()
        {
            TestGame.Start();
            // A fresh data folder holds no save until something is written.
            Assert.False(SaveSystem.HasSave());
            // This pause performs the first save, which sets FIRST_RUN; the restart then reads it
            // back as true.
            EngineHost.Pause();
            TestGame.Restart();
            Assert.True(SaveSystem.Instance.Get(SaveStatusKeys.FIRST_RUN, false));
        }

        [Fact]
        public void PreSaveRunsBeforeWritingAndPostLoadAfterReading()
        {
            // Calls is static, so entries from earlier tests would otherwise still be in it.
            SaveProbe.Calls.Clear();
            TestGame.Start();
            new GameObject("Probe").AddComponent<SaveProbe>();
            EngineHost.Pause();
            // Exactly one entry: the pause ran PreSave once on the added probe, and no PostLoad
            // reached it before then.
            Assert.Equal(new[] { "PreSave 0" }, SaveProbe.Calls);

            TestGame.Restart();
            new GameObject("Probe").AddComponent<SaveProbe>();
            // Cleared after AddComponent, so only the calls triggered by the explicit Read below
            // are checked.
            SaveProbe.Calls.Clear();
            // Read is called explicitly because this probe was created after the restart's own
            // load.
            SaveSystem.Instance.Read();
            // The value set in PreSave was written; PostLoad sees it already read back.
            Assert.Contains("PostLoad 42", SaveProbe.Calls);
        }
    }
}
