namespace Lanrera.ParserBase
{
  /// <summary>
  /// Define event Id.
  /// </summary>
  public enum etParserEventID
  {
    /// <summary>
    /// Odczyt segmentu.
    /// </summary>
    EventSegmentRead = 0x0000,   

    /// <summary>
    /// Odczyt "ISA"
    /// </summary>
    EventInterchangeHeadRead,    

    /// <summary>
    /// Odczyt "GS"
    /// </summary>
    EventGroupHeadRead,          

    /// <summary>
    /// Odczyt "ST"
    /// </summary>
    EventTransactionHeadRead,    

    /// <summary>
    /// Odczyt "SE"
    /// </summary>
    EventTransactionTailRead,    

    /// <summary>
    /// Odczyt "GE"
    /// </summary>
    EventGroupTailRead,          

    /// <summary>
    /// Odczyt "IEA"
    /// </summary>
    EventInterchangeTailRead,  
  }
  /// <summary>
  /// Defin data type.
  /// </summary>
  public enum etDataType
  {
    /// <summary>
    /// Integer.
    /// </summary>
    eInteger = 0,

    /// <summary>
    /// String.
    /// </summary>
    eString = 1,

    /// <summary>
    /// Char.
    /// </summary>
    eChar = 2,

    /// <summary>
    /// Number.
    /// </summary>
    eNumber = 3,

    /// <summary>
    /// Date6.
    /// </summary>
    eDate6 = 4,

    /// <summary>
    /// Date8.
    /// </summary>
    eDate8 = 5

  }
}
