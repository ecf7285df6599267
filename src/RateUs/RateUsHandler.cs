using Firebase.Analytics;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using System.Collections;
using UnityEngine;

#if UNITY_ANDROID
using Google.Play.Review;
#elif UNITY_IOS
using UnityEngine.iOS;
#endif

namespace LanroTra.RateUs
{
    public partial class RateUsHandler : MonoBehaviour
    {
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private LevelSystem _levelSystem;

        private RemoteConfigurationSystem remoteConfigurationSystem
        {
            get
            {
                if (_remoteConfigurationSystem == null)
                    _remoteConfigurationSystem = RemoteConfigurationSystem.Instance;
                return _remoteConfigurationSystem;
            }
        }

        private LevelSystem levelSystem
        {
            get
            {
                if (_levelSystem == null)
                    _levelSystem = LevelSystem.Instance;
                return _levelSystem;
            }
        }

        private void OnEnable() => RegisterEvents();
        private void OnDisable() => UnregisterEvents();

        private void RegisterEvents() => EventManager.RegisterHandler<RequestRateUsEvent>(OnRequestRateUs);
        private void UnregisterEvents() => EventManager.UnregisterHandler<RequestRateUsEvent>(OnRequestRateUs);

        private void OnRequestRateUs(RequestRateUsEvent obj) => RequestRateUsPanel();

        private void RequestRateUsPanel()
        {
            if (PlayerPrefs.GetInt("RateUs2", 0) == 0)
            {
                Firebase.Crashlytics.Crashlytics.Log("Requested");
                StartCoroutine(RequestAppReviewAndroid());
            }
        }

        private void TryToShow()
        {
            if (!PlayerPrefs.HasKey("RateUs1"))
            {
                PlayerPrefs.SetInt("RateUs1", 1);
                return;
            }

            if (PlayerPrefs.GetInt("RateUs1") == 1)
            {
                PlayerPrefs.SetInt("RateUs1", 2);
                return;
            }

            if (PlayerPrefs.GetInt("RateUs1") == 2)
            {
                PlayerPrefs.SetInt("RateUs1", 3);
                return;
            }

            RequestRateUsPanel();
        }

        private IEnumerator RequestAppReviewAndroid()
        {
            var reviewManager = new ReviewManager();

            var playReviewInfoAsyncOperation = reviewManager.RequestReviewFlow();

            while (!playReviewInfoAsyncOperation.IsDone)
            {
                yield return null;
            }

            var playReviewInfo = playReviewInfoAsyncOperation.GetResult();
            var launchInAppReviewProcessAsyncOperation = reviewManager.LaunchReviewFlow(playReviewInfo);

            while (!launchInAppReviewProcessAsyncOperation.IsDone)
                yield return new WaitForSeconds(0.25f);

            Firebase.Crashlytics.Crashlytics.Log("RequestSuccessfull");
            PlayerPrefs.SetInt("RateUs2", 1);
        }
    }
}
