/*
 * Checks that failed registrations both throw and report the failure on standard error, by
 * swapping Console.Error for a StringWriter so the report can be read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jalvavik.Localization;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalvavik.Tests;

public class MonitoringServiceTests
{
	/// <summary>
	/// The original writer is restored in finally, even when the assertion fails, so the
	/// process-wide console is not left redirected.
	/// </summary>
	private static string CaptureErrorOfFailed(Action register)
	{
		var error = new StringWriter();
		var original = Console.Error;
		Console.SetError(error);
		try
		{
			Assert.ThrowsAny<Exception>(register);
		}
		finally
		{
			Console.SetError(original);
		}
		return error.ToString();
	}

	[Fact]
	public void FailedRegistration_IsWrittenToStandardErrorAndThrown()
	{
		// 'de' is expected to be unsupported, so de.json fails although its keys match English.
		string unsupported = CaptureErrorOfFailed(() => new ServiceCollection().AddTranslationsFromPath(TempFolder.With(new Dictionary<string, string>
		{
			["en.json"] = """{ "monitor.a": "A" }""",
			["de.json"] = """{ "monitor.a": "A" }""",
		})));
		Assert.Contains("Unsupported language file: 'de'", unsupported);

		string invalid = CaptureErrorOfFailed(() => new ServiceCollection().AddTranslationsFromPath(TempFolder.With(new Dictionary<string, string>
		{
			["en.json"] = """{ "monitor.b": "B", "monitor.c": "C" }""",
			["fr.json"] = """{ "monitor.b": "B" }""",
		})));
		Assert.Contains("Missing keys in 'fr.json'", invalid);

		// The library assembly is expected to embed no en.json.
		string noResources = CaptureErrorOfFailed(() => new ServiceCollection().AddTranslationsFromResource(typeof(ITranslator).Assembly));
		Assert.Contains("Primary translation file 'en.json' is missing", noResources);
	}
}
