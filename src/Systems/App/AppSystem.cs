using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.EventSystem;
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using LanroTra.Systems.Save;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Audio;
using DataFormat = Sirenix.Serialization.DataFormat;

namespace LanroTra.Systems.App
{
    [DefaultExecutionOrder(-999)]
    [DisallowMultipleComponent]
    public partial class AppSystem : BaseSystem<AppSystem>
    {
        [SerializeField] private AppSettings appSettings;

        private bool isHardlyDestructible;

        public AppQuality QualityLevel => appSettings.QualityLevel;
        public DataFormat SaveDataFormat => appSettings.SaveFormat;
        
        public override void Initialize()
        {
            isHardlyDestructible = true;
            
            Debug.Log($"AppDataPath : {Application.persistentDataPath}");

            DOTween.SetTweensCapacity(1000, 100);


            UniTask.Void(async _token =>
            {
                await Galnono.WaitForInitialize<SaveSystem>();

                appSettings.UnityLogType = SaveSystem.Instance.Get("UnityLogType", appSettings.UnityLogType);
            }, this.GetCancellationTokenOnDestroy());
        }
        
        private void SetLogType()
        {
            Debug.unityLogger.filterLogType = appSettings.UnityLogType;
        }

        #region FrameRate

        public void SetFrameRate(int? targetRate = null)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            switch (UnityEngine.Input.touchSupported)
            {
                case true:
                {
                    foreach (var _supportedRefreshRate in GetRefreshRates())
                    {
                        if (_supportedRefreshRate >= targetRate)
                            Application.targetFrameRate = (int)_supportedRefreshRate;
                    }
                    break;
                }
                case false:
                    Application.targetFrameRate = (targetRate ?? 0) > 0 ? (int)targetRate : 60;
                    break;
            }

            Debug.Log(
                "Currently supported FrameRates are " +
                (UnityEngine.Input.touchSupported ? $"{GetRefreshRates()}\nFrame Rate Target Set To {Application.targetFrameRate}" : $"None"));
        }

        private List<float> GetRefreshRates()
        {
            return new List<float>() { 120, 90, 60, 30 };
        }
        
        #endregion

        #region Quality

        public void SetQuality()
        {
            if (ReferenceEquals(null, appSettings))
            {
                Debug.LogWarning("AppSettings need to be assigned in the AppSystem or the graphics will be low quality on start");
                return;
            }
            
            var _lodBias = new Vector2(1.3f, 1.6f);
            var _shadowResolution = AppQuality.High;
            var _shadowCascades = 2;
            var _shadowDistance = new Vector2(35, 60);
            var _msaaSamples = 4;
            var _renderScale = new Vector2(0.9f, 1f);
            
            // Overrides for Low Quality
            if (IsLowQuality(appSettings.QualityLevel.ToString()))
            {
#if !UNITY_STANDALONE_WIN
                _lodBias = new Vector2(0.9f, 1f);
                _shadowResolution = AppQuality.Medium;
                _shadowCascades = 0;
                _shadowDistance = new Vector2(30, 45);
                _msaaSamples = 0;
                _renderScale = new Vector2(0.8f, 0.8f);
#endif
                Application.targetFrameRate = 30;
            }

#if UNITY_STANDALONE_WIN
            Debug.Log($"Overriding Graphics Settings");
#endif
            Debug.Log($"Quality : {appSettings.QualityLevel}\n" +
                      $"LODBias : {_lodBias}\n" +
                      $"Shadow Res : {_shadowResolution}\n" +
                      $"Shadow Cascade : {_shadowCascades}\n" +
                      $"Shadow Distance : {_shadowDistance}\n" +
                      $"MSAASamples : {_msaaSamples}\n" +
                      $"RenderScale : {_renderScale}\n");
        }


        #endregion

        #region Memory

        public IEnumerator CleanMemory() => CleanMemoryCoroutine();

        public void UnloadUnusedAssets() => Resources.UnloadUnusedAssets();

        private IEnumerator CleanMemoryCoroutine()
        {
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        #endregion
        
        #region Light

        private bool IsLowQuality(string _qualityLevel)
        {
            return _qualityLevel == AppQuality.Low.ToString();
        }

        #endregion
    }
}
