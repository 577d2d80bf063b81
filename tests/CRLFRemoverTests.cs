/*
 * Tests that CRLFRemover's copying and in-place routines drop the CR LF or LF after each 80-byte
 * record and return true, and that a record boundary holding any other bytes makes them return
 * false.
 */
using System.Text;
using Lanrera.Utils;
using Xunit;

public class CRLFRemoverTests
{
    static readonly string A = new string('a', 80), B = new string('b', 80);

    /// <summary>
    /// Calls PreProcessData2 when inPlace is set and PreProcessData otherwise; both take the buffer
    /// and its length by ref, so the result is decoded only up to the length they leave.
    /// </summary>
    static bool Remove(string text, bool inPlace, out string result)
    {
        byte[] data = Encoding.ASCII.GetBytes(text);
        int length = data.Length;
        bool removed = inPlace ? CRLFRemover.PreProcessData2(ref data, ref length, 80, 2)
                               : CRLFRemover.PreProcessData(ref data, ref length, 80, 2);
        result = Encoding.ASCII.GetString(data, 0, length);
        return removed;
    }

    [Theory]
    [InlineData("\r\n", false)]
    [InlineData("\n", false)]
    [InlineData("\r\n", true)]
    [InlineData("\n", true)]
    public void TheBreakAfterEach80ByteRecordIsDropped(string lineBreak, bool inPlace)
    {
        Assert.True(Remove(A + lineBreak + B + lineBreak + "ccc", inPlace, out string partialLast));
        Assert.Equal(A + B + "ccc", partialLast);
        Assert.True(Remove(A + lineBreak + B, inPlace, out string fullLast));
        Assert.Equal(A + B, fullLast);
        Remove(A, inPlace, out string loneRecord);
        Assert.Equal(A, loneRecord);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ABoundaryHoldingAnythingElseReturnsFalse(bool inPlace)
    {
        Assert.False(Remove(A + "\r\n" + B + "XYccc", inPlace, out string result));
        // 80 + 2 + 80 + 5 = 167, the input's own length, so nothing was dropped.
        Assert.Equal(167, result.Length);
        Assert.False(Remove(A + "XY" + B, inPlace, out result));
        Assert.Equal(A + "XY" + B, result);
    }
}
