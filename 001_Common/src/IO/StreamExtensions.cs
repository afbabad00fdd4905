/*
 * Reads a stream into a byte array or a Base64 string.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Common.IO
{
    public static class StreamExtensions
    {
        public static async Task<byte[]> ReadAsBytesAsync(this Stream stream)
        {
            // Bytes are read from the current position to the end, over as many reads as the
            // stream needs, without needing the stream's length.
            using var ms = new MemoryStream();
            await stream.CopyToAsync(ms);
            return ms.ToArray();
        }

        public static byte[] ReadAsBytes(this Stream stream)
        {
            using var ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }

        public static string ToBase64(this Stream stream)
        {
            if(stream == null)
                return null;
            return Convert.ToBase64String(stream.ReadAsBytes());
        }
    }
}
