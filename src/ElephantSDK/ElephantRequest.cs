/*
 * Describes one outgoing request: its url and data string, how many times it was tried and when it
 * was last tried, whether it was offline, and the status code it got back.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x200004D")]
public class ElephantRequest
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001CA")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x30")]
    public bool isOffline;

    /// <summary>
    /// tryCount and lastTryTS both start at 0, so a freshly built request reads as never tried.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C8")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public int tryCount;

    /// <summary>
    /// statusCode is an int, unlike the long responseCode in GenericResponse, so values move
    /// between them only by conversion.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x40001CB")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x34")]
    public int statusCode;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C7")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public string data;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C9")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
    public long lastTryTS;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C6")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public string url;
}
