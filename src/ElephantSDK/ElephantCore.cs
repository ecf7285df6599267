/*
 * Unity component whose didReceiveConfigData passes each config key and data string unchanged to
 * ElephantCallback.Instance.
 */
using UnityEngine;

namespace ElephantSDK
{
    public class ElephantCore : MonoBehaviour
    {
        #region CallBacksFromWrapper------------------------------
        
        public void didReceiveConfigData(string key, string data)
        {
            ElephantCallback.Instance.CallbackDidReceiveConfigData(key, data);
        }

        #endregion
    }
}
