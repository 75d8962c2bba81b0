using UnityEngine;

/// <summary>
/// Shared logging entry points, called with tag-prefixed messages such as the REST helper's.
/// </summary>
public static class GameUtil 
{
	public static string filter = string.Empty;
	
	public static void Log(string logMessage) 
	{
	}
	
	// Overloading the default (static) Log-method
	public static void Log(string tag, string logMessage) { 
	}
	
	public static void LogWarning(string logMessage) 
	{
	}
	
	// Overloading the default (static) LogWarning-method
	public static void LogWarning(string tag, string logMessage) { 
	}
}
