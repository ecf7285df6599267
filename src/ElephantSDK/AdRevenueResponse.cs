/*
 * Groups four serializable response values with no methods or checks attached: two bool flags, an
 * int value and the float d0_rev.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x2000043")]
public class AdRevenueResponse
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x400018E")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public float d0_rev;

    [Il2CppDummyDll.TokenAttribute(Token = "0x400018C")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x11")]
    public bool send_false_events;

    [Il2CppDummyDll.TokenAttribute(Token = "0x400018B")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public bool update_conversion;

    /// <summary>
    /// value is a plain int beside the float d0_rev, so it cannot carry a fractional part the way
    /// d0_rev can.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x400018D")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
    public int value;
}
