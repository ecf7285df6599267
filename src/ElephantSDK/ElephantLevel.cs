/*
 * Records a level as an int, a string original_level kept beside it, and a long level_time.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x200004C")]
public class ElephantLevel
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C3")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public int level;

    /// <summary>
    /// original_level is a string rather than an int, so it can hold text that the int level cannot
    /// represent.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C4")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public string original_level;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001C5")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public long level_time;
}
