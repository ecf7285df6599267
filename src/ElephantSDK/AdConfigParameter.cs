/*
 * Holds one key and value pair, both strings, in a serializable class; either field stays null
 * until something assigns it.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x2000081")]
public class AdConfigParameter
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40002E5")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public string key;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40002E6")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public string value;
}
