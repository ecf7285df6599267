/*
 * Serializable pairing of an emoji sprite with its EmojiType.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.Feedback.Emoji
{
    [Serializable]
    public struct EmojiDetail
    {
        public Sprite emojiSprite;
        public EmojiType type;
    }  
}
