/*
 * Emoji popup: picks the sprite for the chosen EmojiType and tunes the base animation per type
 * before it plays; the type resets to Normal on each spawn through SetDefaults.
 */
using LanroTra.Systems.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Feedback.Emoji
{
  public class EmojiFeedback : BaseFeedback
  {
    [SerializeField] private Image image;
    [SerializeField] private EmojiSpriteData emojiSpriteData;

    private EmojiType emojiType;

    public EmojiFeedback SetEmojiType(EmojiType emojiType)
    {
      this.emojiType = emojiType;
      
      return this;
    }

    protected override void SetDefaults()
    {
      base.SetDefaults();

      emojiType = EmojiType.Normal;
    }

    protected override void OnPreAppear()
    {
      base.OnPreAppear();

      image.sprite = emojiSpriteData.GetSprite(emojiType);

      // These assignments run after the caller's settings and override them, e.g. ThumbsUp always
      // appears at scale 0.3; types without a case, Normal included, keep the caller's or default
      // values.
      switch (emojiType)
      {
        case EmojiType.ThumbsUp:
          Scale = 0.3f;
          RotationAngle = 40;
          break;
        
        case EmojiType.RedHeart:
          RotationAngle = 8;
          HasFadeOffDisappear = false;
          break;
        
        case EmojiType.MaxGood:
          RotationAngle = 10;
          DisappearAncOffset = new Vector2(0, 30);
          break;
        
        case EmojiType.Good:
          RotationAngle = 5;
          DisappearAncOffset = new Vector2(0, 30);
          break;
        
        case EmojiType.Great:
          RotationAngle = 5;
          break;
        
        case EmojiType.Amazing:
          RotationAngle = 10;
          break;
      }
    }
  }

}
