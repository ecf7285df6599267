/*
 * Abstract component; subclasses fill it in to set up, tear down and toggle a cursor.
 */
using UnityEngine;

namespace LanroTra.UI.Stars.Cursors
{
    public abstract class BaseCursorController : MonoBehaviour
    {
        public abstract void Initialize();

        public abstract void DeInitialize();

        public abstract void SetActive(bool activate);
    }
}
