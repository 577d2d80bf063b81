using System;

using Lanrera.ParserBase;

namespace Lanrera
{
  /// <summary>
  /// Interface do klasy parsera. 
  /// </summary>
  public interface IetX12Parser : IDisposable
  {
    /// <summary>
    /// Parsuje plik.
    /// </summary>
    void Parse();

    /// <summary>
    /// Parsuje string.
    /// </summary>
    /// <param name="inputString">String do parsowania.</param>
    void ParseString(String inputString);

    /// <summary>
    /// Parsuje bufor bajtów.
    /// </summary>
    /// <param name="inputString">Bufor do parsowania.</param>
    void ParseString(byte[] inputString);

    /// <summary>
    /// Konfiguracja parsera.
    /// </summary>
    IetX12ParserConfiguration Configuration { get; }
  }
}
