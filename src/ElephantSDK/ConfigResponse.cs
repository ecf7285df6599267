/*
 * Pairs a string tag with a RemoteParameters payload; the class is internal, so only code in its
 * own assembly can use it.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x2000089")]
internal class ConfigResponse
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x400030F")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public string tag;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000310")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public RemoteParameters data;
}
