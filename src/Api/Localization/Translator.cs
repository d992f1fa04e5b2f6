/*
 * Reads every JSON file in one folder once, at construction, into a table keyed by language code,
 * then answers lookups from memory. Translate tries the requested language, then the "en" table,
 * and throws if both miss.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Jalvavik.Api.Localization;

/// <summary>
///  Provides localization services by translating keys based on the specified language.
///  It supports loading translations from JSON files and provides a fallback mechanism for missing translations.
/// </summary>
/// <param name="translationsPath">
///  Path to the directory containing JSON translation files.
///  The JSON files are named after the language code (e.g., "en.json", "fr.json")
/// </param>
public class Translator(string translationsPath)
{
    // Dictionary to hold translations, where the first-level key is the language code and the second-level key is the translation key.
    private readonly Dictionary<string, Dictionary<string, string>> _translations = LoadTranslations(translationsPath);
    /// <summary>
    /// Translate indexes this entry directly, so the folder must hold en.json; without it, any miss
    /// in the requested language throws from the indexer instead of the message below.
    /// </summary>
    private readonly string _defaultLanguage = "en";

    /// <summary>
    ///  Loads translations from ".json" files in the specified path.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> LoadTranslations(string path)
    {
        var result = new Dictionary<string, Dictionary<string, string>>();

        foreach (var file in Directory.GetFiles(path, "*.json"))
        {
            // The file name stem becomes the language code, so fr.json yields "fr", matched
            // case-sensitively by the default comparer.
            var langCode = Path.GetFileNameWithoutExtension(file);
            var content = File.ReadAllText(file);
            var dict = JsonSerializer.Deserialize<Dictionary<string, string>>(content);
            // A file containing the JSON literal null is stored as an empty table.
            result[langCode] = dict ?? new Dictionary<string, string>();
        }

        return result;
    }

    /// <summary>
    ///  Translates a key to the specified language. If the translation for the specified language is not found,
    ///  it falls back to the default language. If the translation is not found in both languages,
    ///  a KeyNotFoundException is thrown.
    /// </summary>
    /// <param name="key">The translation key to look up.</param>
    /// <param name="language">The language code to use for translation (e.g., "en", "fr").</param>
    /// <returns>The translated string corresponding to the key and language.</returns>
    public string Translate(string key, string language)
    {
        // An unknown language and a missing key both fall through to the fallback lookup.
        if (_translations.TryGetValue(language, out var langDict) && 
            langDict.TryGetValue(key, out var translated))
        {
            return translated;
        }

        if (_translations[_defaultLanguage].TryGetValue(key, out var fallback))
        {
            return fallback;
        }

        throw new KeyNotFoundException($"Translation key '{key}' not found in '{language}' or fallback language.");
    }

}
