/*
 * Example contract whose implementers log a greeting when LogGreeting is called.
 */
namespace LanroTra.Utility.TypeReferences.Example
{
    using UnityEngine;

    public interface IGreetingLogger
    {
        void LogGreeting();
    }
}
