/*
 * Declares a callback with no arguments and no return value.
 */
namespace ElephantSDK;

[Il2CppDummyDll.TokenAttribute(Token = "0x200006B")]
public delegate void OnInitialized();
