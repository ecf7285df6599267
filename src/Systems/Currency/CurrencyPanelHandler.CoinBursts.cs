/*
 * Plays the coin feedback for a finished level. After half a second it turns the level's earned
 * coins into a number of coin bursts, spawning each through CurrencySpawner with a light
 * vibration, 0.2 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.EventSystem.Event_IDs;
using LanroTra.Systems.Vibration;
using LanroTra.Systems.Windows;
using Lean.Pool;
using MoreMountains.NiceVibrations;
using Sirenix.Serialization;
using UnityEngine;

namespace LanroTra.Systems.Currency
{
    public partial class CurrencyPanelHandler : MonoBehaviour
    {
        private IEnumerator IncrementCurrency()
        {
            yield return new WaitForSeconds(.5f);
            int totalCoins = _PlayerVariables.LevelCoinsEarned;
            int into100 = totalCoins / 100;
            int thousand = 0;
            // Worked example: 2350 coins gives into100 = 23, so thousand = 2 and two
            // SpawnCoin(500) bursts. 450 coins gives four SpawnCoin(50) bursts. Anything under 100
            // coins falls through to the single burst below.
            if (into100 >= 10)
            {
                thousand = into100 / 10;
                for (int i = 0; i < thousand; i++)
                {
                    CurrencySpawner.Instance.SpawnCoin(500);
                    yield return new WaitForSeconds(0.2f);
                    VibrationSystem.Instance.TriggerLight();
                }
            }
            else if (into100 < 10 && into100 > 0)
            {
                for (int i = 0; i < into100; i++)
                {
                    CurrencySpawner.Instance.SpawnCoin(50);
                    yield return new WaitForSeconds(0.2f);
                    VibrationSystem.Instance.TriggerLight();
                }
            }
            else
            {
                CurrencySpawner.Instance.SpawnCoin(50);
                VibrationSystem.Instance.TriggerLight();
            }
        }
    }
}
