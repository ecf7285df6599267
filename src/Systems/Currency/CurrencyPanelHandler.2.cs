using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.EventSystem.Event_IDs;
using LanroTra.Systems.Helpers;
using LanroTra.Systems.Player;
using LanroTra.Systems.Windows;
using Lean.Pool;
using MoreMountains.NiceVibrations;
using Sirenix.Serialization;
using UnityEngine;

namespace LanroTra.Systems.Currency
{
    public class CurrencyPanelHandler : MonoBehaviour
    {
        /// <summary>
        /// Spawns coin particles in bursts according to coins earned, with a light haptic pulse
        /// after each burst.
        /// </summary>
        private IEnumerator IncrementCurrency()
        {
            yield return new WaitForSeconds(.5f);
            int totalCoins = _PlayerVariables.LevelCoinsEarned;
            // Integer division: 2350 coins gives 23 hundreds and 2 thousands, so 2 bursts of 500
            // are spawned.
            int into100 = totalCoins / 100;
            int thousand = 0;
            if (into100 >= 10)
            {
                thousand = into100 / 10;
                for (int i = 0; i < thousand; i++)
                {
                    CurrencyParticleFlow.SpawnCurrencies(500);
                    yield return new WaitForSeconds(0.2f);
                    MMVibrationManager.Haptic(HapticTypes.LightImpact);
                }
            }
            else if (into100 < 10 && into100 > 0)
            {
                for (int i = 0; i < into100; i++)
                {
                    CurrencyParticleFlow.SpawnCurrencies(50);
                    yield return new WaitForSeconds(0.2f);
                    MMVibrationManager.Haptic(HapticTypes.LightImpact);
                }
            }
            else
            {
                // Fewer than 100 coins, zero or negative included, still plays a single burst of
                // 50.
                CurrencyParticleFlow.SpawnCurrencies(50);
                MMVibrationManager.Haptic(HapticTypes.LightImpact);
            }
        }
    }
}
