/*
 * Splits one X12 segment held in a byte buffer into elements and reports them through events. Read
 * scans from just past offset and cuts an etElement at each element or segment separator named in
 * the parser configuration. For each cut it raises the one per-element event chosen by eventId.
 * After the scan it raises OnSegmentReadArray with the collected elements and OnRawDataRead with
 * the whole scanned span. Elements stay in the instance until Dispose releases them.
 */
using System;
using System.Collections.Generic;
using Lanrera.Utils;

namespace Lanrera.ParserBase
{
  /// <summary>
  /// Klasa reprezentuje w pamięci segment.
  /// </summary>
  public class etSegment : IetSegment
  {
    #region Variables
    /// <summary>
    /// The constructor's zeroed four-byte buffer is only a placeholder; Read always replaces it
    /// with the bytes of the segment name.
    /// </summary>
    private byte[] _segment;  // Segment
    private int _id;          // Id elementu na podstawie którego określamy indywidualny numer porządkowy dla segmentu.
    private int _offset;      // Pozycja w pliku.
    private List<etElement> _elements; // Elementy danego segmentu.
    private int _repeatCount; // Ile razy dany segment został powtórzony.
    public bool IsDisposed;   // czy zasoby zostały zwolnione.
#endregion

#region Events
    /// <summary>
    /// Each event is optional: Read raises it only when it has a subscriber and its flag is enabled
    /// in the configuration.
    /// </summary>
    public event EventHandler<SegmentReadEventArgs> OnSegmentRead;
    public event EventHandler<InterchangeHeadReadEventArgs> OnInterchangeHeadRead;
    public event EventHandler<GroupHeadReadEventArgs> OnGroupHeadRead;
    public event EventHandler<TransactionHeadReadEventArgs> OnTransactionHeadRead;
    public event EventHandler<TransactionTailReadEventArgs> OnTransactionTailRead;
    public event EventHandler<GroupTailReadEventArgs> OnGroupTailRead;
    public event EventHandler<InterchangeTailReadEventArgs> OnInterchangeTailRead;
    public event EventHandler<SegmentReadArrayEventArgs> OnSegmentReadArray;
    public event EventHandler<RawDataReadEventArgs> OnRawDataRead;
#endregion


#region Constructor
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public etSegment()
    {
      _offset = 0;
      _id = 0;
      _repeatCount = 0;
      _segment = new byte[4];
      _elements = new List<etElement>();
      BufferHelpers.MemSet(ref _segment, 0, _segment.Length); // Ustaw pamięć.
    }
#endregion

    /// <summary>
    /// Read never changes this count; only this method and the setter do.
    /// </summary>
    public void IncrementRepeatCount()
    {
      _repeatCount++;
    }
    /// <summary>
    /// Returns the number of bytes scanned after offset, up to the stopping separator. Example: for
    /// "ST*850*0001~" with offset on the first '*' (index 2), the '*' at index 6 yields element 1
    /// "850" and the '~' at index 11 yields element 2 "0001", so the result is 11 - 3 = 8. size is
    /// compared with an absolute index, so it is an end position in data, not a length counted from
    /// offset.
    /// </summary>
    public int Read(IetX12ParserConfiguration parserConfig, int eventId,
      byte[] data, String segment, int offset, int size)
    {
      Int16 elemId = 0;
      var Idx = offset;
      int rawLength;

      _offset = offset;
      _segment = BufferHelpers.GetBytes(segment); // get bytes of segment.

      // Scanning starts one byte after offset, so the byte at offset never becomes part of an
      // element; Idx and curIdx advance in step, with Idx used for the bound and curIdx for
      // reading.
      var curIdx = offset + 1;
      int lastElementMarker = curIdx;
      int dataStart = curIdx;

      while (++Idx < size)
      {
        // The Int16 separators are compared numerically with the byte, so a separator is found
        // only when its value lies in 0 to 255; a segment separator also closes the last element.
        if (parserConfig.ElementSeparator == data[curIdx] || parserConfig.SegmentSeparator == data[curIdx])
        {
          // Znaleziony separator.
          elemId++;

          // An element runs from the byte after the previous separator up to this one, so two
          // adjacent separators give an empty element that still advances elemId.
          var elementData = new byte[curIdx - lastElementMarker];
          Buffer.BlockCopy(data, lastElementMarker, elementData, 0, elementData.Length);
          var ele = new etElement(elementData);
          // The list is not cleared when Read starts, so a second Read on the same object appends
          // to the elements from the first call.
          _elements.Add(ele);
          lastElementMarker = curIdx + 1;

          // eventId selects a single event type for every element of this segment; a value outside
          // etParserEventID matches no case, but elements are still collected.
          switch ((etParserEventID) eventId)
          {
            case etParserEventID.EventSegmentRead:
              if (OnSegmentRead != null && parserConfig.EventIsSelected(etX12ParserEvents.EventOnSegmentRead))
              {
                var ea = new SegmentReadEventArgs(BufferHelpers.GetString(_segment, segment.Length), elemId,
                  BufferHelpers.GetString(elementData, elementData.Length));
                OnSegmentRead(this, ea);
              }
              break;
            case etParserEventID.EventInterchangeHeadRead:
              if (OnInterchangeHeadRead != null &&
                  parserConfig.EventIsSelected(etX12ParserEvents.EventOnInterchangeHeadRead))
              {
                var ea = new InterchangeHeadReadEventArgs(elemId, BufferHelpers.GetString(elementData, elementData.Length));
                OnInterchangeHeadRead(this, ea);
              }
              break;
            case etParserEventID.EventGroupHeadRead:
              if (OnGroupHeadRead != null && parserConfig.EventIsSelected(etX12ParserEvents.EventOnGroupHeadRead))
              {
                var ea = new GroupHeadReadEventArgs(elemId, BufferHelpers.GetString(elementData, elementData.Length));
                OnGroupHeadRead(this, ea);
              }
              break;
            case etParserEventID.EventTransactionHeadRead:
              if (OnTransactionHeadRead != null &&
                  parserConfig.EventIsSelected(etX12ParserEvents.EventOnTransactionHeadRead))
              {
                var ea = new TransactionHeadReadEventArgs(elemId, BufferHelpers.GetString(elementData, elementData.Length));
                OnTransactionHeadRead(this, ea);
              }
              break;
            case etParserEventID.EventTransactionTailRead:
              if (OnTransactionTailRead != null &&
                  parserConfig.EventIsSelected(etX12ParserEvents.EventOnTransactionTailRead))
              {
                var ea = new TransactionTailReadEventArgs(elemId, BufferHelpers.GetString(elementData, elementData.Length));
                OnTransactionTailRead(this, ea);
              }
              break;
            case etParserEventID.EventGroupTailRead:
              if (OnGroupTailRead != null && parserConfig.EventIsSelected(etX12ParserEvents.EventOnGroupTailRead))
              {
                var ea = new GroupTailReadEventArgs(elemId, BufferHelpers.GetString(elementData, elementData.Length));
                OnGroupTailRead(this, ea);
              }
              break;
            case etParserEventID.EventInterchangeTailRead:
              if (OnInterchangeTailRead != null &&
                  parserConfig.EventIsSelected(etX12ParserEvents.EventOnInterchangeTailRead))
              {
                var ea = new InterchangeTailReadEventArgs(elemId, BufferHelpers.GetString(elementData, elementData.Length));
                OnInterchangeTailRead(this, ea);
              }
              break;
          } // switch.
        } // if ele or seg separator.

        // Stops once the segment separator's element has been stored; if size is reached first,
        // the bytes after the last separator are not stored as an element.
        if (parserConfig.SegmentSeparator == data[curIdx]) break;
      
        curIdx++;

      }
      // Raw data.

      rawLength = curIdx - dataStart;
      // rawLength is zero when the first scanned byte is the segment separator or when the loop
      // never runs; in either case neither closing event fires, although the first case has
      // already stored an empty element.
      if (rawLength > 0)
      {
        if (OnSegmentReadArray != null && parserConfig.EventIsSelected(etX12ParserEvents.EventOnSegmentReadArray))
        {
          // The event receives _elements itself, which holds every element this instance has
          // gathered so far.
          var ev = new SegmentReadArrayEventArgs(BufferHelpers.GetString(_segment, segment.Length), _elements);
          OnSegmentReadArray(this, ev);
        }
        if (OnRawDataRead != null && parserConfig.EventIsSelected(etX12ParserEvents.EventOnRawDataRead))
        {
          var rawData = new byte[rawLength + 1];
          Buffer.BlockCopy(data, dataStart, rawData, 0, rawLength);

          var ev = new RawDataReadEventArgs(BufferHelpers.GetString(_segment, segment.Length),
            BufferHelpers.GetString(rawData, rawData.Length));
          OnRawDataRead(this, ev);
        } // if raw data read.
      }
      // Return.
      return (curIdx - dataStart);
    }
#region Getters & Setters

    public byte[] Segment => _segment;

    public int Id
    {
      get
      {
        return _id;
      }
      set { _id = value; }
    }
    public int Offset
    {
      get
      {
        return _offset;
      }
      set { _offset = value; }
    }

    public List<etElement> Elements
    {
      get { return _elements; }
      set { _elements = value; }
    }

    public int RepeatCount
    {
      get { return _repeatCount; }
      set { _repeatCount = value; }
    }
#endregion

    #region Destructor
    /// <summary>
    /// Destruktor. Zwalnia zasoby.
    /// </summary>
    public void Dispose()
    {
      // After this, Elements returns null; a second call finds no list and only sets IsDisposed
      // again.
      if (_elements != null)
      {
        foreach (var e in _elements)
        {
          e.Dispose();
        }
        _elements.Clear();
        _elements = null;
      }
      IsDisposed = true;
    }

#endregion
  }
}
