using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Collections.Generic;
using System;

namespace Jalvavik.Localization;

/// <summary>
/// Validates translation files.
/// </summary>
public class TranslationValidator
{
	private readonly IDictionary<string, string> _translationsFiles;
	/// <summary>
	/// English is the reference: every other file must have exactly its keys, not a subset or
	/// superset.
	/// </summary>
	private readonly string _primaryLanguageFile = "en.json";

	/// <summary>
	/// Initializes a new instance of the <see cref="TranslationValidator"/> class.
	/// </summary>
	/// <param name="translationsFiles">The translation files to validate.</param>
	public TranslationValidator(IDictionary<string, string> translationsFiles)
	{
		_translationsFiles = translationsFiles ?? throw new ArgumentNullException(nameof(translationsFiles));
	}

	/// <summary>
	/// Validates the translation files.
	/// </summary>
	/// <exception cref="System.IO.FileNotFoundException">Thrown when the primary language file is missing.</exception>
	/// <exception cref="System.IO.InvalidDataException">Thrown when there are missing or extra keys in the translation files.</exception>
	public void Validate()
	{
		// The lookup uses the dictionary's own comparer, so whether "EN.json" matches depends on
		// how the caller built it.
		if (!_translationsFiles.TryGetValue(_primaryLanguageFile, out var primaryLanguageFile))
		{
			// Throw only if the primary language file is missing
			throw new FileNotFoundException($"Primary translation file '{_primaryLanguageFile}' is missing.");
		}

		// Extract the primary language keys
		var primaryKeys = ExtractKeys(_primaryLanguageFile, primaryLanguageFile);

		// English is compared with itself too, which always passes, and the first bad file stops
		// the check.
		foreach (var file in _translationsFiles)
		{
			var availableKeys = ExtractKeys(file.Key, file.Value);
			var missingKeys = primaryKeys.Except(availableKeys).ToList();
			var extraKeys = availableKeys.Except(primaryKeys).ToList();

			if (missingKeys.Any())
			{
				// Throw if there are missing keys
				throw new InvalidDataException($"Missing keys in '{file.Key}': {string.Join(", ", missingKeys)}");
			}

			if (extraKeys.Any())
			{
				// Throw only if there are extra keys
				throw new InvalidDataException($"Extra keys in '{file.Key}' not found in '{_primaryLanguageFile}': {string.Join(", ", extraKeys)}");
			}
		}
	}

	/// <summary>
	/// Extracts the keys from a translation file.
	/// </summary>
	/// <param name="fileName">The name of the translation file, e.g. "en.json".</param>
	/// <param name="fileContent">The content of the translation file.</param>
	/// <returns>A set of keys extracted from the translation file.</returns>
	private ImmutableHashSet<string> ExtractKeys(string fileName, string fileContent)
	{
		// An empty or whitespace file counts as having no keys, so anything other than an empty
		// English file then fails for missing keys.
		if (string.IsNullOrWhiteSpace(fileContent))
			return ImmutableHashSet<string>.Empty;

		// Values must be strings; a number or nested object makes deserialization fail and is
		// reported as an invalid file.
		try
		{
			var jsonObject = JsonSerializer.Deserialize<Dictionary<string, string>>(fileContent);
			return jsonObject?.Keys.ToImmutableHashSet() ?? ImmutableHashSet<string>.Empty;
		}
		catch (Exception ex)
		{
			// Wrap the exception with additional context
			throw new Exception($"Invalid translation file '{fileName}': {ex.Message}");
		}
	}
}
