using Lanrera.ParserBase;

using System;

namespace Lanrera
{
  /// <summary>
  /// Interface do przekazania do Event'u. 
  /// </summary>
  public interface IX12ErrorEventArgs
  {
    /// <summary>
    /// Błąd.
    /// </summary>
    enX12Error ErrorCode { get; set; }

    /// <summary>
    /// Odczytany segment.
    /// </summary>
    String Segment { get; set; }
  }
}
