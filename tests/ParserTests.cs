/*
 * Exercises etX12Parser by comparing the exact sequence of lines that X12.Log records for its
 * events. Inputs come from X12.Interchange, either written to a temp file for Parse or passed to
 * ParseString as text or bytes. The tests cover separator detection from an ISA or UNB header and
 * its renewal after each IEA, the envelope errors raised when Validate is set, EventMask
 * filtering, Stop and StopOnIEA, and the exceptions thrown for empty input and one-byte segment
 * names.
 */
using System;
using System.Linq;
using System.Text;
using Lanrera;
using Xunit;

public class ParserTests
{
    /// <summary>
    /// Expected log after the ISA events of a default interchange: each segment's element events,
    /// then an Array line joined by '|' and a Raw line joined by the element separator; N1's empty
    /// second element shows as an empty element and as two adjacent separators.
    /// </summary>
    static readonly string[] SampleAfterIsa =
    {
        "GroupHead 1 PO", "GroupHead 2 1", "Array GS PO|1", "Raw GS PO*1",
        "TransactionHead 1 850", "TransactionHead 2 0001", "Array ST 850|0001", "Raw ST 850*0001",
        "Segment N1 1 ST", "Segment N1 2 ", "Segment N1 3 92", "Array N1 ST||92", "Raw N1 ST**92",
        "TransactionTail 1 3", "TransactionTail 2 0001", "Array SE 3|0001", "Raw SE 3*0001",
        "GroupTail 1 1", "GroupTail 2 1", "Array GE 1|1", "Raw GE 1*1",
        "InterchangeTail 1 1", "InterchangeTail 2 000000001", "Array IEA 1|000000001", "Raw IEA 1*000000001",
    };

    [Fact]
    public void ParseFileRaisesAnEventPerElementWithTheSeparatorsOfTheIsaHeader()
    {
        var parser = new etX12Parser();
        var log = X12.Log(parser);
        // A header wrapped over two lines: the line break is skipped before the separators are read.
        parser.Configuration.FileName = X12.TempFile(X12.Interchange().Insert(50, "\r\n"));

        parser.Parse();

        var c = parser.Configuration;
        // The detected separators match the header X12.Interchange builds: element '*',
        // sub-element '>', segment '~' and repetition '^'.
        Assert.Equal("*>~^", new string(new[] { c.ElementSeparator, c.SubElementSeparator, c.SegmentSeparator, c.RepetitionSeparator }.Select(x => (char)x).ToArray()));
        Assert.Equal(new[] { "InterchangeHead 1 00", "InterchangeHead 2           " }, log.Take(2));
        // Entries 14 and 15 are ISA elements 15 and 16; the last of them, '>', is the sub-element
        // separator.
        Assert.Equal(new[] { "InterchangeHead 15 P", "InterchangeHead 16 >" }, log.Skip(14).Take(2));
        // The Array event follows the 16 element events at index 16, and the Raw event comes at
        // index 17.
        Assert.StartsWith("Array ISA 00|          |00|", log[16]);
        Assert.StartsWith("Raw ISA 00*          *00*", log[17]);
        Assert.Equal(SampleAfterIsa, log.Skip(18));
        Assert.Equal(100, parser.PercentDone);
    }

    [Fact]
    public void ParseStringGivesTheSameEventsAsParseAlsoPastAnIea()
    {
        // Two interchanges back to back, so parsing has to continue past the first IEA; the file,
        // string and byte runs must give identical logs.
        string text = X12.Interchange() + X12.Interchange(control: "000000002");
        var fromFile = new etX12Parser();
        var fileLog = X12.Log(fromFile);
        fromFile.Configuration.FileName = X12.TempFile(text);
        fromFile.Parse();
        var fromString = new etX12Parser();
        var stringLog = X12.Log(fromString);
        fromString.ParseString(text);
        var fromBytes = new etX12Parser();
        var bytesLog = X12.Log(fromBytes);
        fromBytes.ParseString(Encoding.ASCII.GetBytes(text));

        Assert.Equal(2, fileLog.Count(l => l.StartsWith("InterchangeTail 2")));
        Assert.Equal(fileLog, stringLog);
        Assert.Equal(fileLog, bytesLog);
        Assert.Equal(100, fromString.PercentDone);
    }

    [Theory]
    [InlineData(-50)]   // the first IEA ends just before the first 1 MB read ends
    [InlineData(1000)]  // a segment of the first interchange runs over into the second read
    [InlineData(3)]     // the first IEA's terminator is the first byte of the second read
    public void ParseReadsTheSeparatorsAgainAfterEachIea(int ieaEndAfterOneMegabyte)
    {
        // Sized so the first interchange is 1 MB plus the offset long; since it ends with the IEA
        // terminator and CR LF, the terminator sits at index 1048576 + offset - 3, which is
        // 1048576 for an offset of 3.
        int padding = 1024 * 1024 + ieaEndAfterOneMegabyte - X12.Interchange(body: "NTE*~\r\n").Length;
        string first = X12.Interchange(body: "NTE*" + new string('x', padding) + "~\r\n");
        var parser = new etX12Parser();
        var log = X12.Log(parser);
        parser.Configuration.FileName = X12.TempFile(first + X12.Interchange('|', '!', "000000002"));

        parser.Parse();

        Assert.Contains("Segment NTE 1 " + new string('x', padding), log);
        Assert.Equal(new[] { "InterchangeTail 2 000000001", "InterchangeTail 2 000000002" }, log.Where(l => l.StartsWith("InterchangeTail 2")));
        // The second interchange uses '|' and '!', so this line appears only if its separators
        // were read from its own ISA.
        Assert.Contains("Raw N1 ST||92", log);
        Assert.DoesNotContain(log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void InputWithoutIsaHeaderRaisesIsaNotFoundAndParsesNothing()
    {
        var parser = new etX12Parser();
        var log = X12.Log(parser);

        parser.ParseString("GS*PO*1~ST*850*0001~SE*1*0001~GE*1*1~");

        // Only this one error is logged; the GS, ST and later segments raise no events.
        Assert.Equal(new[] { "Error ISANotFound ISA" }, log);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EachEnvelopeSegmentMissingFromTheInputRaisesOneErrorWhenValidating(bool validate)
    {
        var parser = new etX12Parser();
        var log = X12.Log(parser);
        parser.Configuration.DetectSeparators = false;
        parser.Configuration.ElementSeparator = (short)'*';
        parser.Configuration.SegmentSeparator = (short)'~';
        parser.Configuration.Validate = validate;

        // The segment has no envelope around it, so with Validate set each of the six envelope
        // segments is reported once, and nothing is reported without it.
        parser.ParseString("N1*ST~");

        var expected = new[]
        {
            "Error ISANotFound ISA", "Error ISANotFound IEA", "Error FGroupNotFound GS", "Error FGroupNotFound GE",
            "Error TransNotFound ST", "Error TransNotFound SE",
        };
        Assert.Equal(validate ? expected : new string[0], log.Where(l => l.StartsWith("Error")));
    }

    [Fact]
    public void EventMaskChoosesTheEventsThatFire()
    {
        var parser = new etX12Parser();
        var log = X12.Log(parser);
        parser.Configuration.EventMask = (short)(etX12ParserEvents.EventOnSegmentRead | etX12ParserEvents.EventOnGroupTailRead);

        parser.ParseString(X12.Interchange());
        // Nothing is logged for this input, not even an error, because OnX12Error is outside the
        // mask.
        parser.ParseString("no header");

        Assert.Equal(new[] { "Segment N1 1 ST", "Segment N1 2 ", "Segment N1 3 92", "GroupTail 1 1", "GroupTail 2 1" }, log);
    }

    [Fact]
    public void StopSetByAHandlerEndsParsingAfterThatSegment()
    {
        var parser = new etX12Parser();
        var log = X12.Log(parser);
        EventHandler<SegmentReadEventArgs> stop = (s, e) => parser.Configuration.Stop = true;
        parser.OnSegmentRead += stop;
        parser.Configuration.FileName = X12.TempFile(X12.Interchange());

        parser.Parse();

        // The log ends with N1's Raw line, so the segment whose element set Stop is finished
        // before parsing ends.
        Assert.Equal("Raw N1 ST**92", log.Last());
        Assert.DoesNotContain(log, l => l.StartsWith("TransactionTail"));
        Assert.InRange(parser.PercentDone, 1, 99);

        log.Clear();
        parser.ParseString(X12.Interchange());

        Assert.Equal("Raw N1 ST**92", log.Last());
        Assert.InRange(parser.PercentDone, 1, 99);

        // That stop does not end the next run, also one with the separators fixed.
        parser.OnSegmentRead -= stop;
        parser.Configuration.DetectSeparators = false;
        // Reuses the FileName set above; with detection off, the run depends on the '*' and '~'
        // detected in the earlier runs still being configured.
        parser.Parse();

        Assert.Equal("Raw IEA 1*000000001", log.Last());
        Assert.Equal(100, parser.PercentDone);
    }

    [Fact]
    public void StopOnIeaEndsAtTheFirstIeaAndStillChecksTheEnvelope()
    {
        // The 106-byte ISA plus CR LF, followed directly by an IEA with no group in between.
        string isaAndIeaOnly = X12.Interchange().Substring(0, 108) + "IEA*0*000000001~";
        var parser = new etX12Parser();
        var log = X12.Log(parser);
        parser.Configuration.StopOnIEA = true;
        parser.Configuration.FileName = X12.TempFile(isaAndIeaOnly + X12.Interchange(control: "000000002"));

        parser.Parse();

        // No interchange event comes after the first IEA, and the missing GS, GE, ST and SE of
        // that first interchange are still reported.
        Assert.Equal("InterchangeTail 2 000000001", log.Last(l => l.StartsWith("Interchange")));
        Assert.Equal(new[] { "Error FGroupNotFound GS", "Error FGroupNotFound GE", "Error TransNotFound ST", "Error TransNotFound SE" },
                     log.Where(l => l.StartsWith("Error")));
    }

    [Fact]
    public void WithoutDetectionTheConfiguredSeparatorsAreUsed()
    {
        var parser = new etX12Parser();
        var log = X12.Log(parser);
        parser.Configuration.DetectSeparators = false;
        parser.Configuration.ElementSeparator = (short)'|';
        parser.Configuration.SegmentSeparator = (short)'!';
        parser.Configuration.Validate = false;
        // No ISA is present and Validate is off, so no envelope errors are expected.
        parser.Configuration.FileName = X12.TempFile("N1|ST||92!REF|ZZ!");

        parser.Parse();

        Assert.Equal(new[] { "Segment N1 1 ST", "Segment N1 2 ", "Segment N1 3 92", "Array N1 ST||92", "Raw N1 ST||92",
                             "Segment REF 1 ZZ", "Array REF ZZ", "Raw REF ZZ" }, log);
    }

    [Fact]
    public void EdifactUnbHeaderGetsEdifactSeparators()
    {
        var parser = new etX12Parser();
        var log = X12.Log(parser);
        parser.Configuration.Validate = false;

        parser.ParseString("UNB+UNOA:1+SENDER+RECEIVER'UNH+1+ORDERS:D'");

        var c = parser.Configuration;
        // Separators taken from a UNB header: element '+', segment ''', sub-element ':', with
        // repetition '^'; UNB's own elements come through as ordinary segment events.
        Assert.Equal("+':^", new string(new[] { c.ElementSeparator, c.SegmentSeparator, c.SubElementSeparator, c.RepetitionSeparator }.Select(x => (char)x).ToArray()));
        Assert.Equal(new[] { "Segment UNB 1 UNOA:1", "Segment UNB 2 SENDER", "Segment UNB 3 RECEIVER" }, log.Take(3));
        Assert.Contains("Raw UNH 1+ORDERS:D", log);
    }

    [Fact]
    public void EmptyInputAndOneByteSegmentNamesThrow()
    {
        var parser = new etX12Parser();
        parser.Configuration.FileName = X12.TempFile("");

        Assert.Throws<Exception>(() => parser.Parse());
        Assert.Throws<Exception>(() => parser.ParseString(new byte[0]));
        // The first 106 bytes are the whole ISA including its terminator, followed by a segment
        // whose name is one byte; Assert.Throws requires exactly the type given, so the empty
        // inputs must throw Exception itself and this one ApplicationException.
        Assert.Throws<ApplicationException>(() => parser.ParseString(X12.Interchange().Substring(0, 106) + "A*1~"));
    }

    [Fact]
    public void CallerHoldingTheInterfacesConfiguresSubscribesAndParses()
    {
        IetX12Parser parser = new etX12Parser();
        // The cast requires etX12Parser to implement both interfaces; events are subscribed
        // through one, while configuration, parsing and disposal go through the other.
        var events = (IetX12ParserEvents)parser;
        var elements = new System.Collections.Generic.List<string>();
        events.OnSegmentRead += (s, e) => elements.Add(e.Element);
        parser.Configuration.EventMask = (short)etX12ParserEvents.EventOnSegmentRead;

        parser.ParseString(X12.Interchange());
        parser.Dispose();

        Assert.Equal(new[] { "ST", "", "92" }, elements);
    }
}
