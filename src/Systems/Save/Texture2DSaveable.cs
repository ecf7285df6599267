/*
 * Holds a Texture2D as saveable data. GetByteArray encodes it to PNG bytes for writing, and
 * SetWritable rebuilds it from such bytes. InitializeValue gives a fresh 2x2 texture before any
 * saved data is read.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.Systems.Save
{
    [Serializable]
    public class Texture2DSaveable : IDirectWritable
    {
        #region Private Inspector Fields

        [Title("Data")]
        [ReadOnly]
        [SerializeField]
        private Texture2D texture;

        #endregion

        #region Methods

        public Texture2D GetTexture2D() => texture;

        public Sprite GetSprite() => texture.ToSprite();

        public byte[] GetByteArray() => texture.EncodeToPNG();

        public void SetWritable(byte[] byteArray)
        {
            texture = byteArray.ByteArrayToTexture2D();
        }

        public void InitializeValue()
        {
            texture = new Texture2D(2, 2);
        }

        #endregion
    }
}
