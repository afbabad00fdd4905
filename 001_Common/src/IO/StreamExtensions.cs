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
            // The buffer is sized from stream.Length, so the stream must report a length; bytes
            // are read from the current position with a single read call.
            var bytes = new byte[stream.Length];
            await stream.ReadAsync(bytes, 0, bytes.Length);
            return bytes;
        }

        public static byte[] ReadAsBytes(this System.IO.Stream stream)
        {
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            return bytes;
        }

        public static string ToBase64(this Stream stream)
        {
            if(stream == null)
                return null;
            using  var ms = new MemoryStream();
            // Copying into a MemoryStream reads from the current position to the end without
            // needing the stream's length.
            stream.CopyTo(ms);
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
