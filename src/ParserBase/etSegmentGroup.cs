using System;
using System.Collections.Generic;

namespace Lanrera.ParserBase
{
  /// <summary>
  /// Reprezentacja w pamięci grupy segmentów Iea, Gea, Sea.
  /// </summary>
  public class etSegmentGroup : IDisposable
  {
    #region Variables
    /// <summary>
    /// Nothing in this class assigns these fields. Dispose releases nothing, so owners need not
    /// rely on it to free segments.
    /// </summary>
    List<etSegment> _segments;
    byte[] _ctrlNum;     // Numer bieżący IDA, GEA, SEA.
    byte[] _endCtrlNum;  // Numer referencyjny IDA GEA SEA.
    int _segmentCount;   // Ile segmentów zostało odczytanych ogólnie w transakcji (SEA).
    int _endSegmentCount; // Ile segmentów zlicza IEA, GEA, SEA.
#endregion

    /// <summary>
    /// Destruktor.
    /// </summary>
    public void Dispose()
    {
      // do nothing.
    }
  }
}
