/// <summary>
/// Holds serializable data about one ad impression: the ad network, instance name, ad unit, a
/// precision string and a revenue amount.
/// </summary>
[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x2000010")]
public class IronSourceImpressionData
{
    // Fields

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000060")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public string adNetwork;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000062")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public string adUnit;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000061")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public string instanceName;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000064")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x38")]
    public string precision;

    /// <summary>
    /// revenue is a nullable double, so a missing amount stays null instead of reading as 0.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000063")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
    public System.Nullable<double> revenue;
}
