/*
 * A value kept as raw bytes that can be read, written, or reset to its initial value.
 */
namespace LanroTra.Systems.Save
{
    public interface IDirectWritable
    {
        public byte[] GetByteArray();

        public void SetWritable(byte[] byteArray);

        public void InitializeValue();
    }
}
