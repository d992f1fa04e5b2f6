/*
 * Tests the injected translator end to end, with translations from a temporary folder or embedded
 * resources and the language from the static TranslatorLanguageContext; the string extension
 * methods must answer like the injected instance.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalvavik.Localization;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

// The DI translator is one object per process and the language is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalvavik.Tests;

public class TranslatorTests
{
	[Fact]
	public void AddTranslationsFromPath_TranslatesThroughInjectionAndExtensions()
	{
		string folder = TempFolder.With(new Dictionary<string, string>
		{
			["en.json"] = """{ "path.hello": "Hello", "path.welcome": "Welcome, {0}!" }""",
			["fr.json"] = """{ "path.hello": "Bonjour", "path.welcome": "Bienvenue, {0} !" }""",
		});
		var translator = new ServiceCollection().AddTranslationsFromPath(folder)
			.BuildServiceProvider().GetRequiredService<ITranslator>();

		// Changing Current between calls on one instance changes the result, since the language is
		// read on each call.
		TranslatorLanguageContext.Current = "en";
		Assert.Equal("Hello", translator.Translate("path.hello"));
		TranslatorLanguageContext.Current = "fr";
		Assert.Equal("Bonjour", translator.Translate("path.hello"));
		Assert.Equal("Bonjour", "path.hello".Translate());
		Assert.Equal("Bienvenue, Ana !", translator.TranslateFmt("path.welcome", "Ana"));
		Assert.Equal("Bienvenue, Ana !", "path.welcome".TranslateFmt("Ana"));
		// An unknown key comes back unchanged rather than throwing.
		Assert.Equal("path.unknown", translator.Translate("path.unknown"));
		TranslatorLanguageContext.Current = "de";
		// A language with no file falls back to English.
		Assert.Equal("Hello", "path.hello".Translate());
	}

	[Fact]
	public void AddTranslationsFromResource_TranslatesEmbeddedFiles()
	{
		// Reads the en and fr files embedded in the test assembly.
		var translator = new ServiceCollection().AddTranslationsFromResource(typeof(TranslatorTests).Assembly)
			.BuildServiceProvider().GetRequiredService<ITranslator>();

		TranslatorLanguageContext.Current = "fr";
		Assert.Equal("Titre embarqué", translator.Translate("resource.title"));
		TranslatorLanguageContext.Current = "en";
		Assert.Equal("Embedded title", "resource.title".Translate());
	}

	[Fact]
	public async Task ScopedLanguageChoice_DoesNotFlowBackFromChildTask()
	{
		// The flag is static, so it is reset in finally to keep it from changing later tests.
		TranslatorLanguageContext.UseScopedLanguageChoice = true;
		try
		{
			TranslatorLanguageContext.Current = "en";
			string inner = await Task.Run(() =>
			{
				TranslatorLanguageContext.Current = "fr";
				return TranslatorLanguageContext.Current;
			});

			// The task sees its own value, while after the await the caller still sees "en".
			Assert.Equal("fr", inner);
			Assert.Equal("en", TranslatorLanguageContext.Current);
		}
		finally
		{
			TranslatorLanguageContext.UseScopedLanguageChoice = false;
		}
	}
}
