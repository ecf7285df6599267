/*
 * Carries a single verified flag, which stays false unless something sets it.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x2000054")]
public class IapVerification
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x40001F6")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public bool verified;
}
