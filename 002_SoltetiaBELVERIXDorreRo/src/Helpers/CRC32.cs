using System.Text;

namespace Soltetia.BELVERIX.DorreRo.Helpers
{
    /// <summary>
    /// The standard CRC-32 over the UTF-8 bytes of every string added, as the configuration
    /// barcode (set:CRC32hex:payload) carries it.
    /// </summary>
    public class CRC32
    {
        readonly System.IO.Hashing.Crc32 crc = new System.IO.Hashing.Crc32();

        public void Add(string text)
        {
            crc.Append(Encoding.UTF8.GetBytes(text));
        }

        public uint Value => crc.GetCurrentHashAsUInt32();
    }
}
