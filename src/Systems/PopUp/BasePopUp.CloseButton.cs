/*
 * Wires an optional serialized button to hide this pop-up, adding the listener only after the
 * first frame ends and clearing the button's listeners when the pop-up is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LanroTra.Systems.Windows;
using LanroTra.Utility.Extentions;
using UnityEngine;
using UnityEngine.UI;
using Debug = LanroTra.Utils.Debug;

namespace LanroTra.Systems.PopUp
    {
        public abstract partial class BasePopUp : BaseWindow, IPopUp
        {
            [SerializeField] private Button _customButtonInit;
            private IEnumerator Start()
            {
                yield return new WaitForEndOfFrame();

                _customButtonInit?.onClick.AddListener(() => this.Hide());
            }

            private void OnDestroy()
            {
                // RemoveAllListeners also drops any listeners added to this button elsewhere.
                _customButtonInit?.onClick.RemoveAllListeners();
            }
        }
    }
