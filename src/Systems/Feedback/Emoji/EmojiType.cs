/*
 * Lists the emoji kinds that feedback can show. None comes first, so it equals 0, the value an
 * unassigned EmojiType field takes. Reordering the members shifts every later numeric value.
 */
namespace LanroTra.Systems.Feedback.Emoji
{
    public enum EmojiType
    {
        None,
        Shy,
        LipOutFace,
        HeartEyes,
        GlassFace,
        SphereEyeLaugh,
        SlitEye,
        CrySmiling,
        ElipticalEye,
        SlitEye2,
        SweatingFace,
        LoudCrying,
        OneEyeSlit,
        Muck,
        RollCrySmiling,
        SimpleSmile,
        Sad,
        Normal,
        ThumbsUp,
        RedHeart,
        MaxGood,
        Good,
        Great,
        Amazing
    }
}
