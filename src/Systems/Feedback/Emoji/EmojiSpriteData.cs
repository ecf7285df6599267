/*
 * Asset mapping EmojiTypes to sprites; GetSprite returns the sprite of the first list entry with
 * the matching type, so an earlier duplicate wins.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Feedback.Emoji
{
  [CreateAssetMenu (fileName = "EmojiSpriteData", menuName = "ScriptableObject/Feedback/EmojiSpriteData")]
  public class EmojiSpriteData : ScriptableObject
  {
    [SerializeField] private List<EmojiDetail> emojiDetails;
    
    public Sprite GetSprite(EmojiType emojiType)
    {
      var detail = emojiDetails.Find(p => p.type == emojiType);
      return detail.emojiSprite;
    }
  }
}
