/*
 * Holds the configuration for one currency and stores its balance in the save system. Every method
 * that sets or adds a balance follows the same order. It computes the new amount, passes it to the
 * UI delegates if the overload calls them, writes it to the save system, then broadcasts a
 * CurrencyUpdatedEvent with the key and the new amount. The delegates run before the write, so
 * they receive the new balance as an argument while Currency still returns the old one.
 */
using LanroTra.Systems.Currency.Events;
using UnityEngine;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.EventSystem;
using System;
using LanroTra.Systems.Save;

namespace LanroTra.Systems.Currency {
    [CreateAssetMenu(fileName = "CurrencyData", menuName = "ScriptableObject/CurrencySystem/CurrencyData")]
    public class CurrencyData : ScriptableObject
    {
        [SerializeField] private string key;
        [SerializeField] private Sprite icon;
        [SerializeField] private Sound sound;

        [SerializeField] private bool willAbbrivate;
        [SerializeField] private bool willFormat;
        [SerializeField] private string specialFormat;
        [SerializeField] private bool willTrackFlow;
        [SerializeField] private double currenyPerPoint = 1;
        /// <summary>
        /// Upper bound applied only by the SetCurrency overloads: for example, amount 500 with
        /// maxAmount 300 stores 300; AddCurrency does not clamp.
        /// </summary>
        [SerializeField] private uint maxAmount;
        public string Key { get { return key; } }
        public Sprite IconSprite { get { return icon; } }
        public Sound Sound { get { return sound; } }
        public bool WillAbbrivate { get { return willAbbrivate; } }
        public bool WillFormat { get { return willFormat; } }
        public string SpecialFormat { get { return specialFormat; } }
        public bool WillTrackFlow { get { return willTrackFlow; } }
        public double CurrencyPerPoint { get { return currenyPerPoint; } }
        public uint MaxAmount { get { return maxAmount; } }
        /// <summary>
        /// The balance is saved per key, so two assets with the same key read and write one shared
        /// balance; key "Gold" is stored under "CurrencyModuleData_Gold".
        /// </summary>
        string saveKey => "CurrencyModuleData_" + key;
        public Action<double, bool> OnVisibleCurrencyUpdate { get; set; }
        public Action<double, Vector3, Action> OnCurrencyUpdateFlow { get; set; }
        #region Currency
        public double Currency
        {
            // Each read goes to the save system and yields 0 when nothing has been stored under
            // the key yet.
            get { return SaveSystem.Instance.Get(saveKey, 0d); }
            private set { SaveSystem.Instance.Set(saveKey, value); }
        }

        /// <summary>
        /// This overload stores the clamped amount and broadcasts the event without invoking either
        /// UI delegate.
        /// </summary>
        public double SetCurrency(double amount, bool isAnimated = false)
        {
            double finalAmount = Math.Min(amount, maxAmount);
            Currency = finalAmount;
            EventManager.Send(CurrencyUpdatedEvent.Create(this.Key, finalAmount));
            return finalAmount;
        }

        /// <summary>
        /// willTrackFlow picks the route: the particle flow delegate gets the sender position and
        /// onComplete, otherwise the visible delegate is called with isInstant false.
        /// </summary>
        public double SetCurrency(double amount, Vector3 senderPos, Action onComplete = null)
        {
            double finalAmount = Math.Min(amount, maxAmount);
            if (willTrackFlow) {
                OnCurrencyUpdateFlow?.Invoke(finalAmount, senderPos, onComplete);
            }
            else {
                OnVisibleCurrencyUpdate?.Invoke(finalAmount, false);
            }
            Currency = finalAmount;
            EventManager.Send(CurrencyUpdatedEvent.Create(this.Key, finalAmount));
            return finalAmount;
        }

        /// <summary>
        /// Adds to the stored balance, so a negative amount subtracts; neither delegate nor
        /// maxAmount limits the result.
        /// </summary>
        public double AddCurrency(double amount, bool isAnimated = false) {
            double finalAmount = Currency + amount;
            OnVisibleCurrencyUpdate?.Invoke(finalAmount, false);
            Currency = finalAmount;
            EventManager.Send(CurrencyUpdatedEvent.Create(this.Key, finalAmount));
            return finalAmount;
        }

        /// <summary>
        /// Same sum as the other AddCurrency, but routes the new balance through the flow delegate
        /// when willTrackFlow is set.
        /// </summary>
        public double AddCurrency(double amount, Vector3 senderPos, Action onComplete = null) {
            double finalAmount = Currency + amount;
            if (willTrackFlow) {
                OnCurrencyUpdateFlow?.Invoke(finalAmount, senderPos, onComplete);
            }
            else {
                OnVisibleCurrencyUpdate?.Invoke(finalAmount, false);
            }
            Currency = finalAmount;
            EventManager.Send(CurrencyUpdatedEvent.Create(this.Key, finalAmount));
            return finalAmount;

        }
        
        #endregion

    }
}
