using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.Event_IDs;
using LanroTra.Systems.Windows;
using Lean.Pool;
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.Systems.Currency
{
    public partial class CurrencyParticleFlow
    {
    }
}
