/*
 * Byte-buffer helpers for comparing a prefix, filling a prefix, and converting ASCII both ways,
 * where GetString drops trailing zero bytes before decoding.
 */
using System;
using System.Text;

namespace Lanrera.Utils
{
    internal class BufferHelpers
    {
        internal static bool MemCmp(byte[] b1, byte[] b2, int length)
        {
            // Both arrays must hold at least length bytes, or the call throws before comparing
            // anything.
            if (length > b1.Length || length > b2.Length)
                throw new IndexOutOfRangeException();

            for (int i = 0; i != length; i++)
            {
                if (b1[i] != b2[i])
                    return false;
            }

            return true;
        }

        internal static void MemSet(ref byte[] buffer, byte data, int length)
        {
            if (length > buffer.Length)
                throw new IndexOutOfRangeException();

            for (int i = 0; i != length; i++)
                buffer[i] = data;
        }

        internal static string GetString(byte[] buffer, int length)
        {
            int len = 0;

            // Scans backward for the last non-zero byte. For example, bytes 0x41 0x42 0x00 0x00
            // with length 4 stop at index 1, which gives len 2 and the text "AB". An all-zero
            // buffer leaves len at 0 and returns an empty string.
            for (int i = length - 1; i >= 0; i--)
            {
                if (buffer[i] != 0)
                {
                    len = i + 1;
                    break;
                }
            }

            if (len > length)
            {
                len = length;
            }
            else if (len == 0)
            {
                return string.Empty;
            }

            return Encoding.ASCII.GetString(buffer, 0, len);
        }

        internal static byte[] GetBytes(string s)
        {
            return Encoding.ASCII.GetBytes(s);
        }
    }
}
