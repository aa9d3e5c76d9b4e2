// Stand-in for UnityEngine's Debug: log lines written to Debug.Output (default Console.Out) with a
// prefix per kind.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		private static readonly object s_Lock = new object();

		/// <summary>Where log lines go; null silences them.</summary>
		public static TextWriter Output = Console.Out;

		public static void Log(object message)
		{
			// Here Log, LogWarning and LogError write the message line alone; Unity by default
			// records a stack trace with each entry.
			Write("[Log] ", Text(message), null);
		}

		public static void LogWarning(object message)
		{
			Write("[Warning] ", Text(message), null);
		}

		public static void LogError(object message)
		{
			Write("[Error] ", Text(message), null);
		}

		public static void LogException(Exception exception)
		{
			Write("[Exception] ", exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
		}

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		private static void Write(string prefix, string condition, string stackTrace)
		{
			lock (s_Lock)
			{
				TextWriter output = Output;
				if (output != null)
				{
					output.WriteLine(prefix + condition);
					if (stackTrace != null)
						output.WriteLine(stackTrace);
				}
			}
		}

		internal static void ResetState()
		{
			Output = Console.Out;
		}
	}
}
