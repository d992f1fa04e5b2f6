using System;

namespace Jalvavik.Monitoring;

/// <summary>
/// Reports failures that the library catches, on standard error.
/// </summary>
public class MonitoringService
{
	/// <summary>
	/// The one instance of the service.
	/// </summary>
	public static MonitoringService Instance { get; } = new();

	/// <summary>
	/// Writes the type and message of the exception to standard error.
	/// </summary>
	/// <param name="ex">The exception to log.</param>
	public void LogException(Exception ex)
	{
		Console.Error.WriteLine($"{ex.GetType().FullName}: {ex.Message}");
	}
}
