// Stand-in for UnityEngine.Texture, Texture2D and Sprite: RGBA8 pixels in memory, real PNG encoding and decoding.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] private protected int m_Width;
        [SerializeField] private protected int m_Height;

        private protected Texture() { }

        public int width => m_Width;
        public int height => m_Height;
    }

    /// <summary>Pixels are RGBA bytes, row 0 at the bottom as in Unity.</summary>
    public class Texture2D : Texture
    {
        [SerializeField] private byte[] m_Pixels = Array.Empty<byte>();

        private Texture2D() { }

        public Texture2D(int width, int height)
        {
            Resize(width, height);
            // A new texture starts out a light grey, as Unity's does.
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = 205;
        }

        private void Resize(int w, int h)
        {
            m_Width = w;
            m_Height = h;
            m_Pixels = new byte[w * h * 4];
        }

        #region PNG

        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] crcTable;

        /// <summary>An 8-bit RGBA PNG, rows written top first.</summary>
        public byte[] EncodeToPNG()
        {
            using var ms = new MemoryStream();
            ms.Write(Signature);
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, (uint)m_Width);
            WriteBE(ihdr, 4, (uint)m_Height);
            ihdr[8] = 8; ihdr[9] = 6; // bit depth 8, colour type RGBA; compression, filter, interlace 0
            WriteChunk(ms, "IHDR", ihdr);
            using (var raw = new MemoryStream())
            {
                using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                {
                    int stride = m_Width * 4;
                    for (int row = m_Height - 1; row >= 0; row--)
                    {
                        z.WriteByte(0);
                        z.Write(m_Pixels, row * stride, stride);
                    }
                }
                WriteChunk(ms, "IDAT", raw.ToArray());
            }
            WriteChunk(ms, "IEND", Array.Empty<byte>());
            return ms.ToArray();
        }

        /// <summary>Replaces size and pixels with a decoded PNG (8-bit RGB or RGBA, not interlaced); false if it cannot be read.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG is read here, while Unity's LoadImage also reads JPG.
            try
            {
                if (data == null || data.Length < 8 || !data.AsSpan(0, 8).SequenceEqual(Signature)) return false;
                int pos = 8, w = 0, h = 0, colorType = -1;
                using var idat = new MemoryStream();
                while (pos + 8 <= data.Length)
                {
                    int len = (int)ReadBE(data, pos);
                    string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                    int body = pos + 8;
                    if (type == "IHDR")
                    {
                        w = (int)ReadBE(data, body);
                        h = (int)ReadBE(data, body + 4);
                        colorType = data[body + 9];
                        if (data[body + 8] != 8 || data[body + 12] != 0 || (colorType != 6 && colorType != 2)) return false;
                    }
                    else if (type == "IDAT") idat.Write(data, body, len);
                    else if (type == "IEND") break;
                    pos = body + len + 4;
                }
                if (w <= 0 || h <= 0) return false;
                int bpp = colorType == 6 ? 4 : 3, stride = w * bpp;
                var rows = new byte[h * stride];
                idat.Position = 0;
                using (var z = new ZLibStream(idat, CompressionMode.Decompress))
                {
                    var prev = new byte[stride];
                    var cur = new byte[stride];
                    for (int y = 0; y < h; y++)
                    {
                        int filter = z.ReadByte();
                        z.ReadExactly(cur, 0, stride);
                        Unfilter(filter, cur, prev, bpp);
                        Buffer.BlockCopy(cur, 0, rows, y * stride, stride);
                        (prev, cur) = (cur, prev);
                    }
                }
                Resize(w, h);
                for (int y = 0; y < h; y++)
                {
                    int dstRow = (h - 1 - y) * w * 4;
                    for (int x = 0; x < w; x++)
                    {
                        int s = y * stride + x * bpp, d = dstRow + x * 4;
                        m_Pixels[d] = rows[s]; m_Pixels[d + 1] = rows[s + 1]; m_Pixels[d + 2] = rows[s + 2];
                        m_Pixels[d + 3] = bpp == 4 ? rows[s + 3] : (byte)255;
                    }
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is ArgumentException || e is IndexOutOfRangeException || e is EndOfStreamException)
            {
                return false;
            }
        }

        private static void Unfilter(int filter, byte[] cur, byte[] prev, int bpp)
        {
            for (int i = 0; i < cur.Length; i++)
            {
                int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                switch (filter)
                {
                    case 0: break;
                    case 1: cur[i] = (byte)(cur[i] + a); break;
                    case 2: cur[i] = (byte)(cur[i] + b); break;
                    case 3: cur[i] = (byte)(cur[i] + ((a + b) >> 1)); break;
                    case 4:
                        int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                        cur[i] = (byte)(cur[i] + (pa <= pb && pa <= pc ? a : pb <= pc ? b : c));
                        break;
                    default: throw new InvalidDataException("PNG filter " + filter);
                }
            }
        }

        private static void WriteChunk(Stream s, string type, byte[] body)
        {
            var head = new byte[8];
            WriteBE(head, 0, (uint)body.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(body, 0, body.Length);
            var crc = new byte[4];
            WriteBE(crc, 0, Crc32(head.AsSpan(4, 4), body));
            s.Write(crc, 0, 4);
        }

        private static uint Crc32(ReadOnlySpan<byte> type, byte[] body)
        {
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                crcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (var b in type) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            foreach (var b in body) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        private static void WriteBE(byte[] buf, int at, uint v)
        {
            buf[at] = (byte)(v >> 24); buf[at + 1] = (byte)(v >> 16); buf[at + 2] = (byte)(v >> 8); buf[at + 3] = (byte)v;
        }

        private static uint ReadBE(byte[] buf, int at) => (uint)(buf[at] << 24 | buf[at + 1] << 16 | buf[at + 2] << 8 | buf[at + 3]);

        #endregion
    }

    public class Sprite : Object
    {
        [SerializeField] private Texture2D m_Texture;
        [SerializeField] private Rect m_Rect;
        [SerializeField] private Vector2 m_Pivot;

        private Sprite() { }

        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;
        /// <summary>In pixels from the rect's corner, as Unity gives it.</summary>
        public Vector2 pivot => m_Pivot;

        /// <summary>pivot is normalized (0..1) over the rect.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
    }
}
