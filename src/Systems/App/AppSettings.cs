using LanroTra.Systems.AudioSystems.SoundSystem;
using Sirenix.Serialization;
using UnityEngine;

namespace LanroTra.Systems.App
{
    [CreateAssetMenu(fileName = "AppSettings", menuName = "ScriptableObject/AppSettings")]
    public class AppSettings : ScriptableObject
    {
        [SerializeField] private AppQuality qualityLevel;
        [SerializeField] private DataFormat saveFormat;
        [SerializeField] private LogType unityLogType;
        
        private string devModeButtonText;

        public AppQuality QualityLevel => qualityLevel;
        public DataFormat SaveFormat => saveFormat;

        public LogType UnityLogType
        {
            get => unityLogType;
            set
            {
                unityLogType = value;
                SetLogType();
            }
        }
        
        private void SetLogType()
        {
            Debug.unityLogger.filterLogType = unityLogType;
        }

        private void OnValidate()
        {
#if UNITY_EDITOR
            Editor_SetDevModeButtonText();
            
            SetLogType();
#endif
        }

        private void Editor_SetDevModeButtonText()
        {
        }
    }
}
