/*
 * Carries a blocked flag together with the texts that go with it (title, content, warning_text and
 * button_text), all as plain serializable fields.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x2000047")]
public class ComplianceBlockedResponse
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001B8")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public string content;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001BA")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x30")]
    public string button_text;

    /// <summary>
    /// is_blocked defaults to false and the four strings default to null, so an instance with
    /// nothing set reads as not blocked and has no text.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x40001B6")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public bool is_blocked;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001B7")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public string title;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001B9")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
    public string warning_text;
}
