/*
 * Holds two ints, retry_period and retry_count, with no methods; both start at 0 when nothing sets
 * them.
 */
namespace ElephantSDK;

[Il2CppDummyDll.TokenAttribute(Token = "0x2000051")]
public class HealthCheckResponse
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001F1")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public int retry_period;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001F2")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
    public int retry_count;
}
