using System;
using System.Collections.Generic;
using System.IO;
using Jalvavik.Localization;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalvavik.Tests;

public class MonitoringServiceTests
{
	private static string RegisterAndCaptureError(Dictionary<string, string> files)
	{
		var services = new ServiceCollection();
		var error = new StringWriter();
		var original = Console.Error;
		Console.SetError(error);
		try
		{
			Assert.Same(services, services.AddTranslationsFromPath(TempFolder.With(files)));
		}
		finally
		{
			Console.SetError(original);
		}
		return error.ToString();
	}

	[Fact]
	public void FailedRegistration_IsWrittenToStandardError()
	{
		string unsupported = RegisterAndCaptureError(new Dictionary<string, string>
		{
			["en.json"] = """{ "monitor.a": "A" }""",
			["de.json"] = """{ "monitor.a": "A" }""",
		});
		Assert.Contains("Unsupported language file: 'de'", unsupported);

		string invalid = RegisterAndCaptureError(new Dictionary<string, string>
		{
			["en.json"] = """{ "monitor.b": "B", "monitor.c": "C" }""",
			["fr.json"] = """{ "monitor.b": "B" }""",
		});
		Assert.Contains("Missing keys in 'fr.json'", invalid);
	}
}
