/*
 * Names two log levels, Debug = 1 and Prod = 2; the default value 0 matches neither.
 */
namespace ElephantSDK;

[Il2CppDummyDll.TokenAttribute(Token = "0x2000083")]
public enum ElephantLogLevel
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40002EA")]
    Debug = 1,

    [Il2CppDummyDll.TokenAttribute(Token = "0x40002EB")]
    Prod = 2
}
