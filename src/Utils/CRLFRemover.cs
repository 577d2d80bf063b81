namespace Lanrera.Utils
{
    /// <summary>
    /// Removes the line breaks placed after each 80-byte record in fixed-width input.
    /// </summary>
    public class CRLFRemover
    {
        /// <summary>
        /// Copies the result into a new buffer. Returns true when the input is 80 bytes or
        /// shorter (left as is) or when every record boundary is a line break; returns false and
        /// leaves data unchanged when a boundary holds anything else.
        /// </summary>
        public static bool PreProcessData(ref byte[] data, ref int length, int crlfOffset, int additionalStep)
        {
            // crlfOffset is where the first break is expected, and also the number of bytes copied
            // before each break.
            int index = crlfOffset;

            if (length <= 80)
                return true;

            byte[] tempData = new byte[length];
            int j = 0;
            while (index < length)
            {
                if (CRLF(data, index))
                {
                    System.Buffer.BlockCopy(data, index - crlfOffset, tempData, j, crlfOffset);
                    j += crlfOffset;
                    if (index + 80 + additionalStep < length)
                    {
                        // Skips the 2-byte CRLF and the next record. With additionalStep 2 and a
                        // first break at 80, the next break is checked at 162.
                        index += 80 + additionalStep;
                    }
                    else
                    {
                        // Last record: everything after the CRLF is copied, so a final record with
                        // no break of its own is kept.
                        int leftover = length - index - 2;
                        System.Buffer.BlockCopy(data, index + 2, tempData, j, leftover);
                        j += leftover;
                        index += 80 + additionalStep;
                    }
                }
                else if (LF(data, index))
                {
                    System.Buffer.BlockCopy(data, index - crlfOffset, tempData, j, crlfOffset);
                    j += crlfOffset;
                    if (index + 81 < length)
                    {
                        // An 80-byte record plus the 1-byte LF.
                        index += 81;
                    }
                    else
                    {
                        int leftover = length - index - 1;
                        System.Buffer.BlockCopy(data, index + 1, tempData, j, leftover);
                        j += leftover;
                        index += 81;
                    }
                }
                else
                {
                    tempData = null;
                    break;
                }
            }

            if (tempData != null)
            {
                data = tempData;
                length = j;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Does the same work in place inside data. Copies go forward and the destination never
        /// passes the source, so overlaps are handled by BlockCopy. The result is true only when
        /// some bytes were removed and no record boundary held anything else.
        /// </summary>
        public static bool PreProcessData2(ref byte[] data, ref int length, int crlfOffset, int additionalStep)
        {
            int index = crlfOffset;

            if (length < 80)
                return true;

            int j = 0;
            while (index < length)
            {
                if (CRLF(data, index))
                {
                    System.Buffer.BlockCopy(data, index - crlfOffset, data, j, crlfOffset);
                    j += crlfOffset;
                    if (index + 80 + additionalStep < length)
                    {
                        index += 80 + additionalStep;
                    }
                    else
                    {
                        int leftover = length - index - 2;
                        System.Buffer.BlockCopy(data, index + 2, data, j, leftover);
                        j += leftover;
                        index += 80 + additionalStep;
                    }
                }
                else if (LF(data, index))
                {
                    System.Buffer.BlockCopy(data, index - crlfOffset, data, j, crlfOffset);
                    j += crlfOffset;
                    if (index + 81 < length)
                    {
                        index += 81;
                    }
                    else
                    {
                        int leftover = length - index - 1;
                        System.Buffer.BlockCopy(data, index + 1, data, j, leftover);
                        j += leftover;
                        index += 81;
                    }
                }
                else
                {
                    // Unlike PreProcessData, bytes already shifted stay moved even when a bad
                    // boundary stops the loop; length is left as it was.
                    return false;
                }
            }

            if (j != 0 && j != length)
            {
                // The freed tail is zeroed so that readers such as GetString, which skip trailing
                // zeros, ignore it.
                for (int i = j; i < length; ++i)
                {
                    data[i] = 0;
                }
                length = j;

                return true;
            }

            return false;
        }

        /// <summary>
        /// A CRLF that would reach past the end of the array counts as no match instead of
        /// throwing.
        /// </summary>
        private static bool CRLF(byte[] data, int offset)
        {
            bool result = false;

            try
            {
                if (data[offset] == '\r' && data[offset + 1] == '\n')
                {
                    result = true;
                }
            }
            catch   // IndexOutOfRangeException
            {
                result = false;
            }

            return result;
        }

        private static bool LF(byte[] data, int offset)
        {
            bool result = false;

            try
            {
                if (data[offset] == '\n')
                {
                    result = true;
                }
            }
            catch   // IndexOutOfRangeException
            {
                result = false;
            }

            return result;
        }
    }
}
