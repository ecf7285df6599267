/*
 * Wraps a string data payload with the long id of the session it belongs to and two flags,
 * is_offline and is_fail.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x200004B")]
public class ElephantData
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001BF")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public string data;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C0")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public long current_session_id;

    /// <summary>
    /// Both flags default to false, so an instance built without setting them reads as online and
    /// not failed.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C1")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public bool is_offline;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C2")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x21")]
    public bool is_fail;
}
