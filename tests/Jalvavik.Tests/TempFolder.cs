using System.Collections.Generic;
using System.IO;

namespace Jalvavik.Tests;

/// <summary>
/// Writes translation files into a new temporary folder.
/// </summary>
internal static class TempFolder
{
	/// <summary>
	/// Creates a folder holding one file per entry, named by the key, with the value as content.
	/// </summary>
	public static string With(IDictionary<string, string> files)
	{
		string path = Directory.CreateTempSubdirectory("jalvavik-").FullName;
		foreach (var file in files)
			File.WriteAllText(Path.Combine(path, file.Key), file.Value);
		return path;
	}
}
