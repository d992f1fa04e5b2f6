using System.Collections.Generic;

namespace Jalvavik.Localization;

/// <summary>
/// Translates keys through the translation managers added to it, in the language that
/// <see cref="TranslatorLanguageContext"/> holds.
/// </summary>
public class Translator : ITranslator
{
	private static Translator? _instance;
	private readonly List<TranslationManager> _managers = [];

	/// <summary>
	/// Sets the instance that the static <see cref="Translate(string)"/> and
	/// <see cref="TranslateFmt(string, object[])"/> answer through.
	/// </summary>
	/// <param name="translator">The translator to use.</param>
	public static void SetInstance(Translator translator)
	{
		_instance = translator;
	}

	/// <summary>
	/// Translates the specified key through the instance given to <see cref="SetInstance"/>.
	/// </summary>
	/// <param name="key">The key to translate.</param>
	/// <returns>The translated string, or the key itself when no instance is set.</returns>
	public static string Translate(string key)
	{
		return _instance == null ? key : ((ITranslator)_instance).Translate(key);
	}

	/// <summary>
	/// Translates the specified key through the instance given to <see cref="SetInstance"/> and
	/// formats it with the provided values.
	/// </summary>
	/// <param name="key">The key to translate.</param>
	/// <param name="args">The arguments to replace in the translated string.</param>
	/// <returns>The formatted translated string, or the key itself when no instance is set.</returns>
	public static string TranslateFmt(string key, params object[] args)
	{
		return _instance == null ? key : ((ITranslator)_instance).TranslateFmt(key, args);
	}

	internal void AddManager(TranslationManager manager)
	{
		_managers.Add(manager);
	}

	/// <inheritdoc />
	string ITranslator.Translate(string key)
	{
		foreach (var manager in _managers)
		{
			if (manager.TryTranslate(key, out var translation))
				return translation;
		}

		return key;
	}

	/// <inheritdoc />
	string ITranslator.TranslateFmt(string key, params object[] args)
	{
		return string.Format(((ITranslator)this).Translate(key), args);
	}
}
