using UnityEngine;

namespace LanroTra.Systems.Save
{
    public static class TextureExtentions
    {
        /// <summary>
        /// A sprite over the whole texture, with the pivot at the centre.
        /// </summary>
        public static Sprite ToSprite(this Texture2D texture)
        {
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        public static Texture2D ByteArrayToTexture2D(this byte[] bytes)
        {
            var texture = new Texture2D(2, 2);
            texture.LoadImage(bytes);
            return texture;
        }
    }
}
