using Lanrera.ParserBase;
using System;
using System.Collections.Generic;

namespace Lanrera
{
  /// <summary>
  /// Interface do przekazania do Event'u. 
  /// </summary>
  public interface ISegmentReadArrayEventArgs
  {
    /// <summary>
    /// Odczytany segment.
    /// </summary>
    String Segment { get; set; }

    /// <summary>
    /// Odczytany skłądnik
    /// </summary>
    List<etElement> Elements { get; set; }
  }
}
