using Lanrera.ParserBase;
using System;

namespace Lanrera
{
  /// <summary>
  /// Interface do przekazania do Event'u. 
  /// </summary>
  public interface IInterchangeTailReadEventArgs
  {
    /// <summary>
    /// Id elementu, który odczytano (8, 30, 142).
    /// </summary>
    Int16 ElementId { get; set; }

    /// <summary>
    /// Element, który odczytano (8, 30, 142).
    /// </summary>
    String Element { get; set; }
  }
}
