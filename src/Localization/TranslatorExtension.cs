using Jalvavik.Localization;

namespace Jalvavik.Localization;

/// <summary>
/// Provides extension methods for translating keys.
/// </summary>
public static class TranslatorExtension
{
	/// <summary>
	/// Translates the given key.
	/// </summary>
	/// <param name="key">The key to translate.</param>
	/// <returns>The translated value.</returns>
	public static string Translate(this string key)
	{
		// Use the static instance to translate the key as the Translator instance is not available here and will not in several places in future usecases
		return Translator.Translate(key);
	}

	/// <summary>
	/// Translates the given key and formats the result using the specified arguments.
	/// </summary>
	/// <param name="key">The key to translate.</param>
	/// <param name="args">The arguments to format the translation with.</param>
	/// <returns>The formatted translated value.</returns>
	public static string TranslateFmt(this string key, params object[] args)
	{
		// Use the static instance to translate the key as the Translator instance is not available here and will not in several places in future usecases
		return Translator.TranslateFmt(key, args);
	}
}
