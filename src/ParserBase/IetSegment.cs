/*
 * Describes an in-memory segment: its bytes, id, offset, parsed elements and repeat count, plus a
 * Read method that takes configuration, buffer, offset and size.
 */
using System;
using System.Collections.Generic;

namespace Lanrera.ParserBase
{
  /// <summary>
  /// Interface do klas.
  /// </summary>
  public interface IetSegment : IDisposable
  {
    void IncrementRepeatCount();

    byte[] Segment { get; }

    int Id { get; set; }
    int Offset { get; set; }
    List<etElement> Elements { get; set; }
    int RepeatCount { get; set; }
    int Read(IetX12ParserConfiguration parserConfig, int eventId,
      byte[] data, String segment, int offset, int size);

  }
}
