using System;
using Lanrera.ParserBase;

namespace Lanrera
{
  /// <summary>
  /// Interface  do przekazania do Event'u. 
  /// </summary>
  public interface ISegmentReadEventArgs
  {
    /// <summary>
    /// Odczytany segment.
    /// </summary>
    String Segment { get; set; }

    /// <summary>
    /// Odczytany skłądnik
    /// </summary>
    Int16 ElementId { get; set; }

    /// <summary>
    /// Element, który odczytano (8, 30, 142).
    /// </summary>
    String Element { get; set; }
  }
}
