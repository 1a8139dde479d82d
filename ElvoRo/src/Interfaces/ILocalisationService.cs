/*
 * Holds the current culture, the cultures offered, and whether choosing a language is enabled.
 */
using System.Globalization;

namespace ElvoRo.Interfaces;

public interface ILocalisationService
{
    bool IsLanguageChoiceAvailable { get; set; }

    List<CultureInfo> AvailableCultures { get; }

    CultureInfo CurrentCulture { get; set; }
}
