using System;

namespace Lanrera
{
  /// <summary>
  /// Interface do konfiguracji parsera. 
  /// </summary>
  public interface IetX12ParserConfiguration
  {
    /// <summary>
    /// Przekazaj kod eventu, a funkcja zwróci True gdy event jest wybrany, lub false, gdy nie.
    /// </summary>
    /// <param name="e">Kod eventu.</param>
    /// <returns>True event jest wybrany, False - nie.</returns>
    Boolean EventIsSelected(etX12ParserEvents e);

    /// <summary>
    /// Jeżeli TRUE parsowanie pliku sie zatrzyma.
    /// </summary>
    Boolean Stop { get; set; }

    /// <summary>
    /// Jeżeli TRUE wygenerowany zostanie Event, gdy segment nie zostanie odczytany.
    /// </summary>
    Boolean RaiseError { get; set; }

    /// <summary>
    /// Jeżeli true  - to parser będzie usuwał cały szum z pliku (wszystko to co nie jest ramką ISA)(prawdopodobnie mamy do czynienia
    /// z plikiem wymiany edytora z uwagi na przeklejenie kilku istotnych plików do jednego).
    /// Jeżeli false - parser będzie zwracał błąd  w postaci Event'u gdy napotka na cały pozostały szum.
    /// </summary>
    Boolean TrimNoise { get; set; }

    /// <summary>
    /// Jeżeli true - walidacja Elementów (dla każdego zegmentu osobno + dla  pętli) - wystąpi Event gdy walidacja niepoprawna.
    /// Dla niepoprawnej walidacji segmentu, parser pomija odczyt składników, ale czyta dalej
    /// </summary>
    Boolean ValidateElems { get; set; }

    /// <summary>
    /// Jeżeli  - parser będzie sprawdzał czy np ST - SE oraz GS -GE i ISA - IEA mają dopasowane numery kontrolne
    /// Jeżeli wystąpi EW - to wygenerowany zostanie Event.
    /// </summary>
    Boolean ValidateCtrlNum { get; set; }

    /// <summary>
    /// Jeżeli true parser będzie próbował wykryć separatory segmentu oraz separator elementu
    /// w przypadku dokumentów które nie są skompresowane (normalne)
    /// Domyślnie parser tego nie robi (domyślnie separatory są określone standardem 4010).
    /// Dla skompresowanych dokumentów parser zawsze wyszukuje tych separatorów.
    ///
    /// W normalnych plikach Separatory dla pliku Wychodzącego (Twojego systemu) oraz wchodzącego (do Twojego system)
    /// powinny być takie same.
    /// </summary>
    Boolean DetectSeparators { get; set; }

    /// <summary>
    /// Zdefiniowany w pliku subelement separator.
    /// Domyślnie jest to 0x3A (:)
    /// </summary>
    Int16 SubElementSeparator { get; set; }

    /// <summary>
    /// Zdefiniowany w pliku segment separator.
    /// Domyślnie jest to 0x7E (~)
    /// </summary>
    Int16 SegmentSeparator { get; set; }

    /// <summary>
    /// Zdefiniowany w pliku element separator.
    /// Domyślnie jest to 0x2A (*)
    /// </summary>
    Int16 ElementSeparator { get; set; }

    /// <summary>
    /// Zdefiniowany w pliku Repetition Separator.
    /// Domyślnie jest to 0x7F. Dla spotów 0x5E (^)
    /// </summary>
    Int16 RepetitionSeparator { get; set; }

    /// <summary>
    /// Czy walidować Wejśćiowy plik 
    /// </summary>
    Boolean Validate { get; set; }

    /// <summary>
    /// Nazwa pliku do parse.
    /// </summary>
    String FileName { get; set; }

    /// <summary>
    /// Event Mask.
    /// <see cref="IetX12ParserEvents"/>
    /// np.
    /// Mask = etX12ParserEvents.EventOnSegmentRead | etX12ParserEvents.EventOnInterchangeHeadRead.
    /// </summary>
    Int16 EventMask { get; set; }

    /// <summary>
    /// True - Ustaw na True jeśli chcesz, aby parser zatrzymał się na segmencie IEA.
    /// </summary>
    Boolean StopOnIEA { get; set; }

    /// <summary>
    /// Czy parser w składnikach (ISA) może używać znaków które 
    /// nie są demarkatorami ASCII (32 oraz większymi)
    /// </summary>
    Boolean AllowIllegalF { get; set; }

    /// <summary>
    /// Czy parser w segmencie ISA może używać znaków których nie ma
    /// w standardach (tak jak dla np. `)
    /// </summary>
    Boolean AllowIllegalT { get; set; }

    /// <summary>
    /// Czy parser w segmencie ISA może używać znaków których nie ma
    /// w standardach (tak jak dla np. `)
    /// </summary>
    Boolean AllowIllegalN { get; set; }

    /// <summary>
    /// Czy parser może odczytać plik, w którym w ramce ISA dostępnych jest mniej niż 106 znaków.
    /// </summary>
    Boolean AllowIllegalR { get; set; }
  }
}
