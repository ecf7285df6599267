/*
 * Declares a static class in com.adjust.sdk that has no members and holds no state.
 */
namespace com.adjust.sdk;

[Il2CppDummyDll.TokenAttribute(Token = "0x20002B7")]
public static class AdjustUrlStrategyExtension
{
}
