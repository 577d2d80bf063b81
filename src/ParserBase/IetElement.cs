using System;

namespace Lanrera.ParserBase
{
  /// <summary>
  /// Interface do elementu.
  /// </summary>
  public interface IetElement : IDisposable
  {
    /// <summary>
    /// Size is expected to describe this buffer's length.
    /// </summary>
    byte[] Data { get; }
    int Size { get; }
    String DataAsString { get; }
  }
}
