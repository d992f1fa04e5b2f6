/*
 * Holds translation text per language by parsing and validating JSON contents keyed by file name.
 * It then looks up keys for the language in TranslatorLanguageContext.Current, with an English
 * fallback. AddTranslations must run first; until it does, TryTranslate returns false.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Diagnostics.CodeAnalysis;

namespace Jalvavik.Localization;

internal class TranslationManager
{
	private Dictionary<string, Dictionary<string, string>>? _translations; // key: language code (e.g., "en"), value: key-value pairs for translations

	public void AddTranslations(IDictionary<string, string> translationsFiles)
	{
		var validator = new TranslationValidator(translationsFiles);
		validator.Validate();

		var newTranslations = LoadTranslations(translationsFiles);
		// Only the first loaded set is kept. Later calls still validate their input, but they
		// leave the stored set unchanged.
		if (_translations == null)
		{
			_translations = newTranslations;
		}
	}

	public bool TryTranslate(string key, [NotNullWhen(true)] out string? translation)
	{
		translation = null;
		if (_translations == null)
			return false;

		string lang = TranslatorLanguageContext.Current;

		if (_translations.TryGetValue(lang, out var dict) && dict.TryGetValue(key, out var translated))
		{
			translation = translated;
			return true;
		}

		// Fallback to English if missing
		if (_translations["en"].TryGetValue(key, out var fallback))
		{
			translation = fallback;
			return true;
		}

		return false;
	}

	private Dictionary<string, Dictionary<string, string>> LoadTranslations(IDictionary<string, string> translationsFiles)
	{
		var translations = new Dictionary<string, Dictionary<string, string>>();

		foreach (var file in translationsFiles)
		{
			// A file named "en.json" becomes language "en". The "en" indexer in TryTranslate
			// relies on this, and the validator requires that file to exist.
			string language = Path.GetFileNameWithoutExtension(file.Key);
			var dict = JsonSerializer.Deserialize<Dictionary<string, string>>(file.Value);
			translations[language] = dict ?? [];
		}

		return translations;
	}
}
