using Microsoft.Extensions.DependencyInjection;
using Jalvavik.Monitoring;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Jalvavik.Localization;
using System.Diagnostics.CodeAnalysis;

namespace Jalvavik.Localization
{
	/// <summary>
	/// Provides extension methods for configuring the translation services.
	/// </summary>
	public static class TranslatorInjectorExtension
	{
		/// <summary>
		/// Created lazily by TranslatorInstance; both registration methods share this one object,
		/// so calling both adds two managers to the same translator.
		/// </summary>
		private static Translator? _translator;

		/// <summary>
		/// The lazy check is not locked, so two threads reaching it first could each build a
		/// Translator.
		/// </summary>
		private static Translator TranslatorInstance
		{
			get
			{
				// Singleton Instance of Translator. get over root inject to be always wise to where a new translator instance is needed and for safety if this is used somewhere else
				if (_translator == null)
					_translator = new Translator();
				return _translator;
			}
		}

		/// <summary>
		/// Adds translations from a specified directory path to the service collection.
		/// </summary>
		/// <param name="services">The service collection.</param>
		/// <param name="translationPath">The path to the translation files.</param>
		/// <returns>The service collection with the added translations.</returns>
		public static IServiceCollection AddTranslationsFromPath(this IServiceCollection services, string? translationPath)
		{
			// Any failure, including a missing folder or an unsupported file name, is logged and
			// thrown on to the caller; if the throw comes after registration, that registration
			// stays in place.
			try
			{
				services.AddSingleton<ITranslator>(x => TranslatorInstance);  // all injections will receive the same singleton in this manner
				Translator.SetInstance(TranslatorInstance); // static instance set for cases there is not possibility for injection like in XAML elements or styles
				var manager = new TranslationManager();
				string[] files = System.IO.Directory.GetFiles(translationPath, "*.json");

				var translations = new Dictionary<string, string>();
				foreach (var file in files)
				{
					// Only the bare file name counts, so "EN.json" is accepted as "en" and stored
					// under "en.json".
					string fileLang = System.IO.Path.GetFileNameWithoutExtension(file).ToLowerInvariant(); // e.g. "en", "fr", ...
					// One unexpected .json file in the folder aborts the whole load, not just that
					// file.
					if (!SupportedLanguages.Contains(fileLang))
						throw new InvalidOperationException($"Unsupported language file: '{fileLang}'");

					string content = System.IO.File.ReadAllText(file);
					// The ".json" suffix is re-added because the validator looks up "en.json" by
					// exact key.
					translations[fileLang + ".json"] = content;
				}
				manager.AddTranslations(translations);
				TranslatorInstance.AddManager(manager);
			}
			catch (Exception ex)
			{
				MonitoringService.Instance.LogException(ex);
				throw;
			}

			return services;
		}

		/// <summary>
		/// Both loaders check file and resource names against this set before anything is parsed.
		/// </summary>
		private static readonly HashSet<string> SupportedLanguages =
		[
			"en",
	        "fr",
	        "ar"
		];
		/// <summary>
		/// Adds translations from the embedded resources of the specified assembly.
		/// </summary>
		/// <param name="services">The service collection.</param>
		/// <param name="assembly">The assembly containing the embedded resources.</param>
		/// <returns>The service collection with the added translations.</returns>
		public static IServiceCollection AddTranslationsFromResource(this IServiceCollection services, Assembly assembly)
		{
			try
			{
				services.AddSingleton<ITranslator>(x => TranslatorInstance);  // all injections will receive the same singleton in this manner
				Translator.SetInstance(TranslatorInstance); // static instance set for cases there is not possibility for injection like in XAML elements or styles
				var manager = new TranslationManager();
				string[] embeddedTranslations = assembly.GetManifestResourceNames();

				var translations = new Dictionary<string, string>();

				// The match is case-sensitive, so a resource ending in ".JSON" is skipped
				// silently.
				foreach (var resourceName in embeddedTranslations.Where(n => n.EndsWith(".json")))
				{
					// Example resource name: "Resources.Translations.en.json"
					string[] parts = resourceName.Split('.');
					// Takes the last two dot-separated parts, e.g.
					// "Resources.Translations.en.json" gives "en.json" and then "en".
					string fileLang = System.IO.Path.GetFileNameWithoutExtension(string.Join('.', parts.TakeLast(2))).ToLowerInvariant(); // e.g. "en", "fr", ...
					// Lower-cased like fileLang, so "EN.json" is stored under the "en.json" that the
					// validator looks up.
					string fileName = string.Join(".", parts.TakeLast(2)).ToLowerInvariant();
					if (!SupportedLanguages.Contains(fileLang))
						throw new InvalidOperationException($"Unsupported language resource: '{fileLang}'");

					using Stream? stream = assembly.GetManifestResourceStream(resourceName);
					// A null stream is skipped quietly, so that language is left out rather than
					// reported.
					if (stream != null)
					{
						using var reader = new StreamReader(stream);
						string content = reader.ReadToEnd();
						translations[fileName] = content;
					}
				}
				manager.AddTranslations(translations);
				TranslatorInstance.AddManager(manager);
			}
			catch (Exception ex)
			{
				MonitoringService.Instance.LogException(ex);
				throw;
			}

			return services;
		}
	}
}
