/*
 * Reports whether something is banned, with a message and a link string; is_banned defaults to
 * false and both strings default to null.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x2000053")]
public class IapStatusResponse
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001F5")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public string link;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001F3")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public bool is_banned;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001F4")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public string message;
}
