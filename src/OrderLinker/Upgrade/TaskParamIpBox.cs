using TMPro;
using UnityEngine;

namespace LanroTra.OrderLinker.Upgrade
{
    /// <summary>
    /// Shows the minimum level on an object's prefab.
    /// </summary>
    public class TaskParamIpBox : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI minLevelText;

        public void ChangeTextMinLevel(int level)
        {
            minLevelText.text = level.ToString();
        }
    }
}
