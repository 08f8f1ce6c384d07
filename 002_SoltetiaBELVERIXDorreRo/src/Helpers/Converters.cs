/*
 * Converts between a long and an eight-byte big-endian array. On little-endian hosts the bytes are
 * reversed first, so the array 00 00 00 00 00 00 00 01 gives 1.
 */
using System;

namespace Soltetia.BELVERIX.DorreRo.Helpers
{
    public static class Converters
    {
        public static long RowVersionToLong(byte[] RowVersion)
        {
            // Null or empty gives 0. A shorter non-empty array makes ToInt64 throw, and a longer
            // one uses only its first eight bytes.
            if (RowVersion == null || RowVersion.Length == 0) return 0;
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(RowVersion);
                long UpdateVersion = BitConverter.ToInt64(RowVersion, 0);
                // The reversal above works in place, so reversing again gives the caller's array
                // back unchanged.
                Array.Reverse(RowVersion);
                return UpdateVersion;
            }
            return BitConverter.ToInt64(RowVersion, 0);
        }

        public static byte[] LongToRowVersion(long UpdateVersion)
        {
            byte[] RowVersion = BitConverter.GetBytes(UpdateVersion);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(RowVersion);
            }

            return RowVersion;
        }


    }
}
