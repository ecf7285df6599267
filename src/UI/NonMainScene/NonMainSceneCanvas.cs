/*
 * Points this object's Canvas at the main camera once, when the object wakes, so the canvas
 * renders through that camera.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.UI.NonMainScene
{
    public class NonMainSceneCanvas : MonoBehaviour
    {
        private Canvas _canvas;

        private Canvas canvas => _canvas ? _canvas : _canvas = GetComponent<Canvas>();

        private void Awake()
        {
            canvas.worldCamera = Camera.main;
        }
    }
}
