/*
 * Builds the tests' inputs and records parser events as text. Interchange produces a complete
 * envelope around one N1 segment with changeable separators, TempFile writes a string to a new
 * temp file for Parse, and Log subscribes to every event and returns the list the tests compare
 * line by line.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lanrera;

/// <summary>
/// Inputs the tests build for themselves, and a log of every event a parser raises.
/// </summary>
internal static class X12
{
    /// <summary>
    /// One interchange with a 106-byte ISA header: the element separator at byte 3 and 103, the
    /// repetition separator at 82, the sub-element separator at 104, the segment terminator at 105.
    /// </summary>
    public static string Interchange(char e = '*', char seg = '~', string control = "000000001", string body = "")
    {
        // Every ISA field has a fixed width, so with a nine-character control number the header is
        // 106 bytes whatever e and seg are; the repetition '^' and sub-element '>' stay fixed.
        string isa = "ISA" + e + "00" + e + "          " + e + "00" + e + "          " + e + "ZZ" + e + "SENDER         " + e +
                     "ZZ" + e + "RECEIVER       " + e + "210101" + e + "1200" + e + "^" + e + "00501" + e + control + e + "0" + e + "P" + e + ">" + seg;
        // The segments after the ISA are written with '*' and '~' and then mapped to e and seg,
        // while body is inserted between N1 and SE as given, without that mapping.
        return isa + "\r\nGS*PO*1~\r\nST*850*0001~\r\nN1*ST**92~\r\n".Replace('*', e).Replace('~', seg) + body +
               "SE*3*0001~\r\nGE*1*1~\r\nIEA*1*".Replace('*', e).Replace('~', seg) + control + seg + "\r\n";
    }

    public static string TempFile(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, Encoding.ASCII.GetBytes(text));
        return path;
    }

    public static List<string> Log(IetX12ParserEvents parser)
    {
        var log = new List<string>();
        parser.OnInterchangeHeadRead += (s, a) => log.Add("InterchangeHead " + a.ElementId + " " + a.Element);
        parser.OnGroupHeadRead += (s, a) => log.Add("GroupHead " + a.ElementId + " " + a.Element);
        parser.OnTransactionHeadRead += (s, a) => log.Add("TransactionHead " + a.ElementId + " " + a.Element);
        parser.OnSegmentRead += (s, a) => log.Add("Segment " + a.Segment + " " + a.ElementId + " " + a.Element);
        parser.OnTransactionTailRead += (s, a) => log.Add("TransactionTail " + a.ElementId + " " + a.Element);
        parser.OnGroupTailRead += (s, a) => log.Add("GroupTail " + a.ElementId + " " + a.Element);
        parser.OnInterchangeTailRead += (s, a) => log.Add("InterchangeTail " + a.ElementId + " " + a.Element);
        // Array lines join the element data with '|' whatever separator the input uses.
        parser.OnSegmentReadArray += (s, a) => log.Add("Array " + a.Segment + " " + string.Join("|", a.Elements.ConvertAll(x => x.DataAsString)));
        parser.OnRawDataRead += (s, a) => log.Add("Raw " + a.Segment + " " + a.RawData);
        // Keeps only the first space-separated word of Segment.
        parser.OnX12Error += (s, a) => log.Add("Error " + a.ErrorCode + " " + a.Segment.Split(' ')[0]);
        return log;
    }
}
