/*
 * Save encodings. Binary comes first, so it is the default value (0).
 */
namespace LanroTra.Systems.Save
{
    public enum SaveFormat
    {
        Binary,
        JSON
    }
}
