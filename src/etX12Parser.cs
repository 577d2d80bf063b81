// ReSharper disable once CheckNamespace

namespace Lanrera
{    
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    using ParserBase;
    using Utils;

    /// <summary>
    /// X12 parser component.
    /// </summary>
    [DesignTimeVisible(true)]
    [ToolboxItem(typeof(etX12ParserToolboxItem))]
    public partial class etX12Parser : Component, IetX12Parser, IetX12ParserEvents, IDisposable
    {
        private int _bufferSize;
        private byte[] _buffer;
        
        private readonly List<etSegment> _segments;

        /// <summary>
        /// X12 SegmentGroup
        /// </summary>
        private class etX12SegGroup
        {
            public string segment;
            public int eventID;

            public etX12SegGroup()
            {
            }
        }

        private readonly List<etX12SegGroup> _x12SegmentGroup;
        private readonly IetX12ParserConfiguration _configuration;
        private List<byte> _symbolsList;
        private int _endOfSegmNamePosition;
        private const int isaLength = 106;

        /// <summary>
        /// Parser starts here
        /// </summary>
        public etX12Parser()
        {
            InitializeComponent();
            this._buffer = null;
            this._bufferSize = 0;

            _segments = new List<etSegment>();

            _x12SegmentGroup = new List<etX12SegGroup>
                               {
                new etX12SegGroup { segment = "ISA", eventID = (int)etParserEventID.EventInterchangeHeadRead },
                new etX12SegGroup { segment = "GS", eventID = (int)etParserEventID.EventGroupHeadRead },
                new etX12SegGroup { segment = "ST" , eventID = (int)etParserEventID.EventTransactionHeadRead},
                new etX12SegGroup { segment = "SE" , eventID = (int)etParserEventID.EventTransactionTailRead},
                new etX12SegGroup { segment = "GE" , eventID = (int)etParserEventID.EventGroupTailRead},
                new etX12SegGroup { segment = "IEA" , eventID = (int)etParserEventID.EventInterchangeTailRead}                   
            };

            _configuration = etX12ParserConfiguration.DefaultConfiguration();
        }
        

        /// <summary>
        /// Constructor with component type param
        /// </summary>        
        /// <param name="c"></param>
        public etX12Parser(IContainer c) : this()
        {
            c.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// InterchangeHead read event
        /// </summary>
        public event EventHandler<InterchangeHeadReadEventArgs> OnInterchangeHeadRead;
        /// <summary>
        /// GroupHead read event
        /// </summary>
        public event EventHandler<GroupHeadReadEventArgs> OnGroupHeadRead;
        /// <summary>
        /// TransactionHead read event
        /// </summary>
        public event EventHandler<TransactionHeadReadEventArgs> OnTransactionHeadRead;

        /// <summary>
        /// Segment read event
        /// </summary>
        public event EventHandler<SegmentReadEventArgs> OnSegmentRead;

        /// <summary>
        /// InterchangeTail read event
        /// </summary>
        public event EventHandler<InterchangeTailReadEventArgs> OnInterchangeTailRead;

        /// <summary>
        /// Transaction read event
        /// </summary>
        public event EventHandler<TransactionTailReadEventArgs> OnTransactionTailRead;

        /// <summary>
        /// GroupTail read event
        /// </summary>
        public event EventHandler<GroupTailReadEventArgs> OnGroupTailRead;

        /// <summary>
        /// RawData event
        /// </summary>
        public event EventHandler<RawDataReadEventArgs> OnRawDataRead;

        /// <summary>
        /// X12Error event.
        /// </summary>
        public event EventHandler<X12ErrorEventArgs> OnX12Error;
        /// <summary>
        /// SegmentReadArray event.
        /// </summary>
        public event EventHandler<SegmentReadArrayEventArgs> OnSegmentReadArray;

        /// <summary>
        /// Parse document
        /// </summary>         
        public void Parse()
        {
            using (var fstream = new System.IO.FileStream(_configuration.FileName,
                                                            System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                long fileSize = fstream.Length;

                if (fileSize == 0)
                {
                    // An empty file throws before any separator detection or event.
                    throw new Exception("Input file is empty!");
                }

                // detectSeparators clears Stop; with detection off it is cleared here.
                _configuration.Stop = false;

                // fstream will be passed into ParseStreamInternal
                // do not close it here
                // set the position in the stream
                if (_configuration.DetectSeparators)
                {
                    fstream.Seek(0, System.IO.SeekOrigin.Begin);

                    // Only the first 500 bytes at most are read for detection; a 300-byte file
                    // reads 300.
                    int bSize = (int)Math.Min(fileSize, 500);
                    _buffer = new byte[bSize];
                    fstream.Read(_buffer, 0, bSize);
                    if (!detectSeparators(bSize))
                    {
                        // Returning here skips ParseStreamInternal and Cleanup.
                        return;
                    }
                }

                ParseStreamInternal(fstream);
            }

            Cleanup();
        }

        /// <summary>
        /// Parse document from string
        /// </summary>
        /// <param name="inputString">Document for parsing</param>        
        public void ParseString(string inputString)
        {
            this.ParseString(BufferHelpers.GetBytes(inputString));
        }

        /// <summary>
        /// Parse document from byte array
        /// </summary>
        /// <param name="inputString">Document for parsing</param>
        public void ParseString(byte[] inputString)
        {
            this._buffer = inputString;
            this._bufferSize = inputString.Length;
            // A zero-length array throws; a null one fails on Length first.
            if (_bufferSize == 0)
            {
                throw new Exception("Input data is empty!");
            }

            // Unlike Parse, detection runs here even when DetectSeparators is off; it then just
            // returns true.
            int size = Math.Min(this._bufferSize, 500);
            if (!this.detectSeparators(size))
            {
                return;
            }

            ParseStringInternal();
            Cleanup();
        }

        /// <summary>
        /// X12ParseConfiguration for the component
        /// </summary>
        public IetX12ParserConfiguration Configuration { get { return _configuration; } }
        
        /// <summary>
        /// Parse procentages
        /// </summary>
        public int PercentDone { get; private set; }
                
        /// <summary>
        /// Detect elems seps in bits
        /// </summary>
        /// <param name="data"></param>        
        private bool Detect(byte[] data)
        {            
            byte[] ISA_Test = System.Text.Encoding.ASCII.GetBytes("ISA");
            byte[] UNB_Test = System.Text.Encoding.ASCII.GetBytes("UNB");
            int isaTagLength = ISA_Test.Length;

            // The EDIFACT check comes first; a match sets fixed separators and reads nothing from
            // the header.
            if (Utils.BufferHelpers.MemCmp(data, UNB_Test, UNB_Test.Length))
            {
                _configuration.ElementSeparator = System.Text.Encoding.ASCII.GetBytes("+")[0];
                _configuration.SegmentSeparator = System.Text.Encoding.ASCII.GetBytes("'")[0];
                _configuration.SubElementSeparator = System.Text.Encoding.ASCII.GetBytes(":")[0];

                _configuration.RepetitionSeparator = System.Text.Encoding.ASCII.GetBytes("^")[0];

                return true;
            }
            
            if (Utils.BufferHelpers.MemCmp(data, ISA_Test, isaTagLength))
            {
                if (data.Length < isaLength)
                {
                    return false;
                }
                else
                {
                    // isaTagLength is 3 ("ISA"), so delta is 106 - 3 = 103: the element
                    // separator is byte 103, the sub-element separator 104, the segment terminator
                    // 105, and the repetition separator 103 - 21 = 82.
                    int delta = isaLength - isaTagLength;

                    if (delta < isaLength)
                    {
                        _configuration.ElementSeparator = data[delta];
                        _configuration.SubElementSeparator = data[delta + 1];
                        _configuration.SegmentSeparator = data[delta + 2];                        
                        _configuration.RepetitionSeparator = data[delta - 21];

                        // Byte 3, right after "ISA", must equal the separator read from byte 103,
                        // or the header is rejected.
                        if (data[isaTagLength] != _configuration.ElementSeparator)
                        {
                            return false;
                        }
                        
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }
                
        /// <summary>
        /// Detecting envelope characteristics
        /// </summary>        
        /// <param name="endOfSearch"></param>
        /// <param name="fireError"></param>
        /// <returns></returns>
        private bool detectSeparators(int endOfSearch, bool fireError = true)
        {
            // With detection off this starts true, so the configured separators are used and no
            // ISA error is raised.
            bool detectSep = !_configuration.DetectSeparators;
            // Stop is cleared here, so a stop requested in an earlier run does not end this one.
            _configuration.Stop = false;
            byte[] headBuffer = new byte[isaLength];

            int j = 0;
            int maxVolume = (isaLength - 1);

            // Filtered characters such as line breaks are skipped here, so a header wrapped over
            // several lines still packs into the 106 fixed positions Detect reads.
            for (int i = 0; i < endOfSearch; i++)
            {
                byte currentSymbol = _buffer[i];
                // Once 105 bytes are collected, the 106th byte is taken even if it is a filtered
                // control character, so a CR or LF used as segment terminator still lands at index
                // 105.
                if (j>= maxVolume || 
                    !IllegalSymbol(currentSymbol,_configuration.AllowIllegalF, _configuration.AllowIllegalN, _configuration.AllowIllegalR, _configuration.AllowIllegalT ))
                {
                    headBuffer[j] = currentSymbol; j++;
                    if (j == isaLength)
                    {
                        break;
                    }
                }
            }

            if (_configuration.DetectSeparators)
            {
                detectSep = Detect(headBuffer);
            }

            if (!detectSep & fireError)
            {
                if (_configuration.EventIsSelected(etX12ParserEvents.EventOnX12Error))
                {
                    Fire_OnX12Error("ISA", enX12Error.ISANotFound);
                }
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Parser session 
        /// </summary>
        /// <param name="fstream">Document for parsing</param>        
        private void ParseStreamInternal(System.IO.FileStream fstream)
        {            
            bool[] validationEventsMask = NewValidationEventsMask();

            Int64 fileSize = fstream.Length;
            fstream.Seek(0, System.IO.SeekOrigin.Begin);            
            PercentDone = 0;
            // Percent per byte; a 400-byte input gives 0.25.
            double percentsTotal = (100.0) / fileSize;

            _symbolsList = new List<byte>();         
            _endOfSegmNamePosition = 0;
            
            int count;
            int sum = 0;
            const int bufferSize = (1024*1024);
            _buffer = new byte[bufferSize];

            // обработка дошла до повторения изд разделителя - пересчитываем компоненты конверта
            bool readIsaHeadForEnvelope = false;   
         
            // Each read is at most 1 MB and never past fileSize. _symbolsList and
            // _endOfSegmNamePosition are fields, so a segment split over two chunks continues in
            // the next one.
            while ((count = fstream.Read(_buffer, 0, (int)Math.Min(bufferSize, fileSize - sum))) > 0)
            {
                // A new interchange may use other separators, so they are read again from the
                // start of the chunk before it is split into segments.
                if (readIsaHeadForEnvelope)
                {
                    // standand allows 80 characters between the elements of ISA
                    // 500 count for break for safety

                    int size = _buffer.Length > 500 ? 500 : _buffer.Length;
                    // Errors are not fired here, and the result is ignored.
                    detectSeparators(size, false);
                    readIsaHeadForEnvelope = false;
                }

                int error = ParseByteArray(count, validationEventsMask, sum, percentsTotal);
                // A handler set Stop. PercentDone is not set to 100 and envelope validation is
                // skipped; Parse still runs Cleanup.
                if (error == -1)
                {
                    return;
                }                
                if (error == -2)
                {
                    // break when error and OnIEA in tail and StopOnIEA
                    break;
                }

                if (error > 0)
                {
                    // ParseByteArray returned the offset just past the IEA terminator, 1 when the
                    // terminator was the first byte of this read. The stream
                    // is moved back there so the next read starts at the next ISA. Example: sum 0,
                    // IEA terminator at index 4999, next read starts at byte 5000.
                    fstream.Seek(sum + error, System.IO.SeekOrigin.Begin);
                    sum+=error;

                    // Separators are read again only when more than 106 bytes remain; a shorter
                    // tail is parsed with the current ones.
                    if (fileSize - sum > isaLength)
                    {
                        readIsaHeadForEnvelope = true;
                    }                    
                }
                else
                {                
                    sum += count;
                }

                if (sum >= fileSize)
                {
                    break;
                }
            }

            PercentDone = 100;
            CheckFileOnErrors(validationEventsMask);
        }
        
        /// <summary>
        /// Parser session 
        /// </summary>
        /// <param name="count">Count for parsing</param>
        /// <param name="validationEventsMask">Validation events mask</param>
        /// <param name="sum">summary length of file</param>
        /// <param name="percentsTotal">Percent per byte</param>
        /// <param name="start">Index in the buffer to go on from</param>
       
        private int ParseByteArray(int count, bool[] validationEventsMask, int sum, double percentsTotal, int start = 0)
        {
            int resultError = 0;

            for (int i = start; i < count; i++)
            {
                var symbol = _buffer[i];

                if (symbol == _configuration.SegmentSeparator)
                {
                    // The terminator is kept, so the buffer and length passed to Read include it.
                    // A segment with no element separator leaves the name length at 0, giving an
                    // empty name and event 0.
                    _symbolsList.Add(symbol);
                    byte[] segmentNameBuffer = new byte[_endOfSegmNamePosition];
                    BufferHelpers.MemSet(ref segmentNameBuffer, 0, segmentNameBuffer.Length);
                    byte[] currentSegmentBuffer = _symbolsList.ToArray();
                    Buffer.BlockCopy(currentSegmentBuffer, 0, segmentNameBuffer, 0, _endOfSegmNamePosition);

                    string strSegmentName = BufferHelpers.GetString(segmentNameBuffer, segmentNameBuffer.Length).Trim(' ', '\t', '\r', '\n', '\f');
                    int eventID = CheckEventID(strSegmentName, validationEventsMask);

                    using (etSegment segment = SetEventsForSegment())
                    {
                        segment.Read(_configuration, eventID, currentSegmentBuffer, strSegmentName, _endOfSegmNamePosition - 1, currentSegmentBuffer.Length);
                    }
                    
                    _symbolsList = new List<byte>();
                    _endOfSegmNamePosition = 0;
                    // Example: 2,000-byte file, so percentsTotal is 0.05; a segment ending at i =
                    // 999 in the first chunk gives (999 + 0 + 1) * 0.05 = 50.
                    PercentDone = (int)((i + sum + 1) * percentsTotal);
                    // Checked after the segment's events fire, so a handler can end parsing by
                    // setting Configuration.Stop.
                    if (_configuration.Stop)
                    {
                        return -1;
                    }

                    if (eventID == (int)etParserEventID.EventInterchangeTailRead)
                    {
                        if (_configuration.StopOnIEA)
                        {
                            // Ends the chunk at the first IEA; the caller then stops reading and
                            // still validates.
                            resultError = -2;
                            break;
                        }
                        else
                        {
                            // Without StopOnIEA, the caller is handed the offset past the IEA: Parse
                            // seeks there and reads the separators again when another ISA fits in
                            // the rest of the file, ParseString goes on with the same separators.
                            return i + 1;
                        }
                    }                   
                }
                else if (symbol == _configuration.ElementSeparator && _endOfSegmNamePosition == 0)
                {
                    this._endOfSegmNamePosition = _symbolsList.Count;
                    // The name must be at least 2 bytes, so a segment such as "A*..." throws.
                    if (this._endOfSegmNamePosition < 2)
                    {
                        throw new ApplicationException("Can't find element separator in file");
                    }
                }
                else
                {
                    if (!IllegalSymbol(symbol, _configuration.AllowIllegalF, _configuration.AllowIllegalN, _configuration.AllowIllegalR, _configuration.AllowIllegalT))
                    {
                        // Spaces are dropped only at the start of a segment, such as padding after
                        // a terminator; spaces inside a segment are kept.
                        if (_symbolsList.Count == 0 && symbol == 32)
                        {
                            continue;
                        }

                        _symbolsList.Add(symbol);
                    }
                }
            }
            return resultError;
        }
        
        
        /// <summary>
        /// validate on illegal character
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="allowIllegalF"></param>
        /// <param name="allowIllegalN"></param>
        /// <param name="allowIllegalR"></param>
        /// <param name="allowIllegalT"></param>
        /// <returns></returns>
        private static bool IllegalSymbol(byte symbol, bool allowIllegalF, bool allowIllegalN, bool allowIllegalR, bool allowIllegalT)
        {
            switch ((char)symbol)
            {
                case '\f':
                    return !allowIllegalF;

                case '\n':
                    return !allowIllegalN;

                case '\r':
                    return !allowIllegalR;

                case '\t':
                    return !allowIllegalT;
            }

            // Other control characters below 32 pass; any byte above 126 is dropped.
            return symbol > 126;
        }

        /// <summary>
        /// CheckEventID
        /// </summary>
        /// <param name="strSegmentName"></param>
        /// <param name="validationEventsMask"></param>
        /// <returns></returns>
        private int CheckEventID(string strSegmentName, bool[] validationEventsMask)
        {
            int eventID = 0;
            for (int i = 0; i < _x12SegmentGroup.Count; i++)
            {
                if (strSegmentName == _x12SegmentGroup[i].segment)
                {
                    eventID = _x12SegmentGroup[i].eventID;
                    break;
                }
            }
            if (eventID > 0)
            {
                // The mask index is eventID - 1: ISA 0, GS 1, ST 2, SE 3, GE 4, IEA 5. The
                // comparison is case-sensitive.
                validationEventsMask[eventID - 1] = true;
            }

            return eventID;
        }

        /// <summary>
        /// Parser session for strings
        /// </summary>        
        private void ParseStringInternal()
        {
            _symbolsList = new List<byte>();            
            _endOfSegmNamePosition = 0;
            bool[] validationEventsMask = NewValidationEventsMask();
            PercentDone = 0;
            // Percent per byte; a 400-byte input gives 0.25.
            double percentsTotal = (100.0) / _bufferSize;
            // The whole input is one chunk: parsing goes on past each IEA, and the separators
            // are not read again.
            int next = 0;
            do
            {
                next = ParseByteArray(_bufferSize, validationEventsMask, 0, percentsTotal, next);
            }
            while (next > 0);
            // A handler set Stop: as in Parse, PercentDone is not set to 100 and the envelope is
            // not checked.
            if (next == -1)
            {
                return;
            }
            PercentDone = 100;
            CheckFileOnErrors(validationEventsMask);
        }

        /// <summary>
        /// Validation Events Mask
        /// </summary>
        /// <returns></returns>
        private static  bool[] NewValidationEventsMask()
        {
            return new bool[6] { false, false, false, false, false, false };
        }

        /// <summary>
        /// Checking file on errors in envelope
        /// </summary>        
        private void CheckFileOnErrors(bool[] validationEventsMask)
        {
            // No errors are raised unless Validate is on and the error event is selected.
            if (_configuration.Validate)
            {
                if (_configuration.EventIsSelected(etX12ParserEvents.EventOnX12Error))
                {
                    // This only reports segment kinds absent from the whole input; pairing and
                    // order are not checked. ISA and IEA share the ISANotFound code.
                    if (!validationEventsMask[0])
                    {
                        Fire_OnX12Error("ISA - Transaction Head not found", enX12Error.ISANotFound);
                    }

                    if (!validationEventsMask[5])
                    {
                        Fire_OnX12Error("IEA - Interchange Tail not found", enX12Error.ISANotFound);
                    }
                    if (!validationEventsMask[1])
                    {
                        Fire_OnX12Error("GS - Transaction Head not found", enX12Error.FGroupNotFound);
                    }

                    if (!validationEventsMask[4])
                    {
                        Fire_OnX12Error("GE - Group Tail not found", enX12Error.FGroupNotFound);
                    }

                    if (!validationEventsMask[2])
                    {
                        Fire_OnX12Error("ST - Transaction Head not found", enX12Error.TransNotFound);
                    }
                    if (!validationEventsMask[3])
                    {
                        Fire_OnX12Error("SE - Transaction Tail not found", enX12Error.TransNotFound);
                    }
                }
            }
        }

        /// <summary>
        /// Setting events for segment
        /// </summary>
        /// <returns></returns>
        private etSegment SetEventsForSegment()
        {
            // A new segment is made per segment and gets the handlers attached at this moment; the
            // using block disposes it once Read has run.
            etSegment segment = new etSegment();

            segment.OnGroupHeadRead += OnGroupHeadRead;
            segment.OnGroupTailRead += OnGroupTailRead;
            segment.OnInterchangeHeadRead += OnInterchangeHeadRead;
            segment.OnInterchangeTailRead += OnInterchangeTailRead;
            segment.OnRawDataRead += OnRawDataRead;
            segment.OnSegmentRead += OnSegmentRead;
            segment.OnSegmentReadArray += OnSegmentReadArray;
            segment.OnTransactionHeadRead += OnTransactionHeadRead;
            segment.OnTransactionTailRead += OnTransactionTailRead;

            return segment;
        }

        /// <summary>
        /// Clean
        /// </summary>
        private void Cleanup()
        {
            this._buffer = null;
            this._bufferSize = 0;
                        
            if (_segments != null)
            {
                foreach (var segment in _segments)
                {
                    segment.Dispose();
                }
                _segments.Clear();
            }

            _symbolsList = null;           
            _endOfSegmNamePosition = 0;
        }

        private void Fire_OnX12Error(string segment, enX12Error errCode)
        {
            // Nothing is raised when no handler is attached.
            if (this.OnX12Error != null)
            {
                var x12ErrorEventArgs = new X12ErrorEventArgs(segment, errCode);
                this.OnX12Error(this, x12ErrorEventArgs);
            }
        }

        /// <summary>
        ///  Dispose
        /// </summary>
        public void Dispose()
        {
            Cleanup();
            base.Dispose();
        }

        // ReSharper disable once RedundantOverridenMember
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }        
    }
}
