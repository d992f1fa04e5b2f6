/*
 * Checks a translator that takes the language on each call: a key resolves in that language, falls
 * back to English when the language or key is absent, and throws KeyNotFoundException when English
 * lacks it too.
 */
using System.Collections.Generic;
using Jalvavik.Api.Localization;
using Xunit;

namespace Jalvavik.Tests;

public class ApiTranslatorTests
{
	[Fact]
	public void Translate_UsesLanguageThenEnglishThenThrows()
	{
		var translator = new Translator(TempFolder.With(new Dictionary<string, string>
		{
			["en.json"] = """{ "hello": "Hello", "bye": "Goodbye" }""",
			["fr.json"] = """{ "hello": "Bonjour" }""",
		}));

		Assert.Equal("Bonjour", translator.Translate("hello", "fr"));
		Assert.Equal("Hello", translator.Translate("hello", "de"));
		Assert.Equal("Goodbye", translator.Translate("bye", "fr"));
		Assert.Throws<KeyNotFoundException>(() => translator.Translate("missing", "fr"));
	}
}
