/*
 * The Adjust SDK target environment, marked Serializable so Unity can store it.
 */
using System;

namespace com.adjust.sdk
{
    [Serializable]
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
