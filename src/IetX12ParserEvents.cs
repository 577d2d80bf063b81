using System;

namespace Lanrera
{
  /// <summary>
  /// Interface do klasy, która ma eventy. 
  /// </summary>
  public interface IetX12ParserEvents
  {
    /// <summary>
    /// Przy odczycie ISA.
    /// </summary>
    event EventHandler<InterchangeHeadReadEventArgs> OnInterchangeHeadRead;

    /// <summary>
    /// Przy odczycie GS.
    /// </summary>
    event EventHandler<GroupHeadReadEventArgs> OnGroupHeadRead;

    /// <summary>
    /// Przy odczycie ST.
    /// </summary>
    event EventHandler<TransactionHeadReadEventArgs>OnTransactionHeadRead;

    /// <summary>
    /// Przy odczycie segmentu.
    /// </summary>
    event EventHandler<SegmentReadEventArgs> OnSegmentRead;
        
    /// <summary>
    /// Przy odczycie IEA.
    /// </summary>
    event EventHandler<InterchangeTailReadEventArgs> OnInterchangeTailRead;

    /// <summary>
    /// Przy odczycie GE.
    /// </summary>
    event EventHandler<GroupTailReadEventArgs> OnGroupTailRead;

    /// <summary>
    /// Przy odczycie SE.
    /// </summary>
    event EventHandler<TransactionTailReadEventArgs> OnTransactionTailRead;

    /// <summary>
    /// Przy znalezieniu jakiegoś szumu (czegoś co nie jest segmentem).
    /// </summary>
    event EventHandler<RawDataReadEventArgs> OnRawDataRead;

    /// <summary>
    /// Event dotyczący błędów w pliku.
    /// </summary>
    event EventHandler<X12ErrorEventArgs> OnX12Error;

    /// <summary>
    /// Event dotyczący konkretnie segmentu.
    /// </summary>
    event EventHandler<SegmentReadArrayEventArgs> OnSegmentReadArray;
  }

  /// <summary>
  /// Bledy.
  /// </summary>
  public enum enX12Error: int
  {
    /// <summary>
    /// Brakuje ISA.
    /// </summary>
    ISANotFound = 1,

    /// <summary>
    /// Brakuje GS.
    /// </summary>
    FGroupNotFound = 2, 

    /// <summary>
    /// Brakuje ST.
    /// </summary>
    TransNotFound = 3
  };

  /// <summary>
  /// Event ID.
  /// </summary>
  [Flags]
  public enum etX12ParserEvents: int
  {
    /// <summary>
    /// Skreśli ID dla Eventu - ISA(InterchangeHeadRead). 
    /// </summary>
    EventOnInterchangeHeadRead = 0x0001,

    /// <summary>
    /// Skreśli ID dla Eventu - GS(GroupHeadRead). 
    /// </summary>
    EventOnGroupHeadRead = 0x0002,

    /// <summary>
    /// Skreśli ID dla Eventu - ST(TransactionHedRead). 
    /// </summary>
    EventOnTransactionHeadRead = 0x0004,

    /// <summary>
    /// Skreśli ID dla Eventu - odczytany segment. 
    /// </summary>
    EventOnSegmentRead = 0x0008,

    /// <summary>
    /// Skreśli ID dla Eventu - IEA(InterchangeTailRead). 
    /// </summary>
    EventOnInterchangeTailRead = 0x0010,

    /// <summary>
    /// Skreśli ID dla Eventu - GE(GroupTailRead). 
    /// </summary>
    EventOnGroupTailRead = 0x0020,

    /// <summary>
    /// Skreśli ID dla Eventu - SE(TransactionTailRead). 
    /// </summary>
    EventOnTransactionTailRead = 0x0040,

    /// <summary>
    /// Skreśli ID dla Eventu - odczytane dane. 
    /// </summary>
    EventOnRawDataRead = 0x0080,

    /// <summary>
    /// Skreśli ID dla Eventu - odczytany błąd. 
    /// </summary>
    EventOnX12Error = 0x0100,

    /// <summary>
    /// Skreśli ID dla Eventu - odczytany segment z elementami. 
    /// </summary>
    EventOnSegmentReadArray = 0x0200
  }
}
