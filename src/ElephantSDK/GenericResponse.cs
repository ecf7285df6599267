/*
 * Pairs a payload of any type T with the outcome of the call that produced it: an error message,
 * two error flags and a long response code.
 */
namespace ElephantSDK;

[Il2CppDummyDll.TokenAttribute(Token = "0x2000050")]
public class GenericResponse<T>
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001F0")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
    public T data;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001ED")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
    public string errorMessage;

    /// <summary>
    /// The two error flags are separate bools, so each one has to be checked on its own; both
    /// default to false.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x40001EF")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
    public bool isHttpError;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001EE")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
    public bool isNetworkError;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001EC")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
    public long responseCode;
}
