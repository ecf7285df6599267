/*
 * Holds one string key and one string value, the same shape as AdConfigParameter but a separate
 * type.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x2000057")]
public class MirrorData
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000205")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public string key;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000206")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public string value;
}
