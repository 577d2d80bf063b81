/*
 * Parses the X12 file named by the first command-line argument and prints one console line per
 * parser event: envelope elements labelled ISA, GS, ST, SE, GE or IEA, other elements with their
 * segment ID, a summary line and a raw line per segment, and errors. All handlers are attached
 * before Parse runs, and the percentage done is printed once it returns.
 */
using System;
using Lanrera;

/// <summary>
/// Parses the X12 file named by the first argument and prints one line per element.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        var parser = new etX12Parser();
        parser.Configuration.FileName = args[0];

        parser.OnInterchangeHeadRead += (s, e) => Console.WriteLine("ISA {0:00} {1}", e.ElementId, e.Element);
        parser.OnGroupHeadRead += (s, e) => Console.WriteLine("GS  {0:00} {1}", e.ElementId, e.Element);
        parser.OnTransactionHeadRead += (s, e) => Console.WriteLine("ST  {0:00} {1}", e.ElementId, e.Element);
        // Left-aligns the segment ID in three columns and pads the element ID to two digits, so
        // element 3 of N1 prints as "N1  03 92".
        parser.OnSegmentRead += (s, e) => Console.WriteLine("{0,-3} {1:00} {2}", e.Segment, e.ElementId, e.Element);
        parser.OnTransactionTailRead += (s, e) => Console.WriteLine("SE  {0:00} {1}", e.ElementId, e.Element);
        parser.OnGroupTailRead += (s, e) => Console.WriteLine("GE  {0:00} {1}", e.ElementId, e.Element);
        parser.OnInterchangeTailRead += (s, e) => Console.WriteLine("IEA {0:00} {1}", e.ElementId, e.Element);
        parser.OnSegmentReadArray += (s, e) => Console.WriteLine("{0,-3} array of {1} elements", e.Segment, e.Elements.Count);
        parser.OnRawDataRead += (s, e) => Console.WriteLine("{0,-3} raw {1}", e.Segment, e.RawData);
        parser.OnX12Error += (s, e) => Console.WriteLine("error {0}: {1}", e.ErrorCode, e.Segment);

        parser.Parse();
        Console.WriteLine("done: {0}%", parser.PercentDone);
    }
}
