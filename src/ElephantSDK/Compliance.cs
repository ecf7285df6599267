/*
 * Bundles four compliance sections into one serializable object: a blocked response, a tos
 * response and two sections of type ComplianceCcpaResponse.
 */
namespace ElephantSDK;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x200005C")]
public class Compliance
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000223")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
    public ComplianceBlockedResponse blocked;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000220")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public ComplianceTosResponse tos;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000221")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public ComplianceCcpaResponse ccpa;

    /// <summary>
    /// gdpr_ad_consent reuses the ComplianceCcpaResponse type, so it has the same fields as ccpa;
    /// any section left unset stays null.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000222")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public ComplianceCcpaResponse gdpr_ad_consent;
}
