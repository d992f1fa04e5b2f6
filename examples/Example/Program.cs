// Usage: dotnet run --project examples/Example -- <folder> <language> <key> [arguments...]
using System;
using Jalvavik.Localization;
using Microsoft.Extensions.DependencyInjection;

// Folder, language and key are required; any further arguments become format values.
if (args.Length < 3)
{
	Console.Error.WriteLine("Usage: Example <folder> <language> <key> [arguments...]");
	return 1;
}

var provider = new ServiceCollection()
	.AddTranslationsFromPath(args[0])
	.BuildServiceProvider();
// The language is held in a static context rather than by the translator, so it is set before
// translating.
TranslatorLanguageContext.Current = args[1];
var translator = provider.GetRequiredService<ITranslator>();

// args[3..] is a string array passed as the params object array, and an unknown key is printed
// unchanged.
Console.WriteLine(args.Length > 3 ? translator.TranslateFmt(args[2], args[3..]) : translator.Translate(args[2]));
return 0;
