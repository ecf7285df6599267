/*
 * Serializable shape of a settings response: an array of actions, each carrying title, action and
 * payload strings.
 */
using System;

namespace ElephantSDK
{
    [System.Serializable]
    public class SettingsActionResponse
    {
        public string title;
        public string action;
        public string payload;
    }

    [System.Serializable]
    public class SettingsResponse
    {
        public SettingsActionResponse[] actions;
    }
}
