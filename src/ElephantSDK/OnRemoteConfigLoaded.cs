/*
 * Declares a parameterless void callback with the same signature as OnInitialized.
 */
namespace ElephantSDK;

[Il2CppDummyDll.TokenAttribute(Token = "0x200006D")]
public delegate void OnRemoteConfigLoaded();
