/*
 * Declares a callback that receives the gdprRequired flag and a ComplianceTosResponse.
 */
namespace ElephantSDK;

[Il2CppDummyDll.TokenAttribute(Token = "0x200006C")]
public delegate void OnOpenResult(bool gdprRequired, ComplianceTosResponse tos);
