using Lanrera.ParserBase;
using System;

namespace Lanrera
{
  /// <summary>
  /// Interface do przekazania do Event'u. 
  /// </summary>
  public interface IRawDataReadEventArgs
  {
    /// <summary>
    /// Odczytany segment.
    /// </summary>
    String Segment { get; set; }

    /// <summary>
    /// Odczytany skłądnik
    /// </summary>
    String RawData { get; set; }
  }
}
