/*
 * Stores the current language code either process-wide or per async flow through AsyncLocal,
 * depending on UseScopedLanguageChoice. A read with nothing set returns "en" and stores it.
 */
using System.Threading;

namespace Jalvavik.Localization;

public static class TranslatorLanguageContext
{
	private static string? _selectedLanguage;
	private static readonly AsyncLocal<string?> _currentLanguage = new();

	public static bool UseScopedLanguageChoice { get; set; } = false;

	public static string Current
	{
		get
		{
			if (UseScopedLanguageChoice)
				return _currentLanguage.Value ??= "en";
			else
				return _selectedLanguage ??= "en";
		}
		set
		{
			if (UseScopedLanguageChoice)
				_currentLanguage.Value = value;
			else
				_selectedLanguage = value;
		}
	}
}
