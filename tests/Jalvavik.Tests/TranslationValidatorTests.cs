/*
 * Checks the validator that compares each translation file, given as name-to-JSON content, against
 * the keys of en.json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jalvavik.Localization;
using Xunit;

namespace Jalvavik.Tests;

public class TranslationValidatorTests
{
	private const string English = """{ "a": "A", "b": "B" }""";

	/// <summary>
	/// Pairs the shared English content with one other file and validates both.
	/// </summary>
	private static void Validate(string otherFile, string otherContent)
	{
		new TranslationValidator(new Dictionary<string, string> { ["en.json"] = English, [otherFile] = otherContent }).Validate();
	}

	[Fact]
	public void Validate_WithoutEnglish_ThrowsFileNotFound()
	{
		var validator = new TranslationValidator(new Dictionary<string, string> { ["fr.json"] = English });
		Assert.Throws<FileNotFoundException>(validator.Validate);
	}

	[Fact]
	public void Validate_RejectsMissingExtraAndNonStringValues()
	{
		// The same keys in another order pass.
		Validate("fr.json", """{ "b": "B", "a": "A" }""");

		var missing = Assert.Throws<InvalidDataException>(() => Validate("fr.json", """{ "a": "A" }"""));
		Assert.Contains("Missing keys in 'fr.json': b", missing.Message);

		var extra = Assert.Throws<InvalidDataException>(() => Validate("ar.json", """{ "a": "A", "b": "B", "c": "C" }"""));
		Assert.Contains("Extra keys in 'ar.json'", extra.Message);

		// Assert.Throws matches the exact type, so a non-string value must raise plain Exception,
		// not a subclass.
		var invalid = Assert.Throws<Exception>(() => Validate("fr.json", """{ "a": 1, "b": "B" }"""));
		Assert.StartsWith("Invalid translation file 'fr.json'", invalid.Message);
	}
}
