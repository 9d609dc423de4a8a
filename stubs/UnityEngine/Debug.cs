// Stand-in for Unity's engine (not Unity's code): Debug, the log (written to standard output).
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { System.Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { System.Console.Out.WriteLine("Error: " + message); }
		public static void LogException(System.Exception e)
		{
			System.Console.Out.WriteLine(e.GetType().Name + ": " + e.Message + System.Environment.NewLine + e.StackTrace);
		}
	}
}
