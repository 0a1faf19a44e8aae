/*
 * Wraps Unity's console logging in one set of static helpers. Each public Log method passes a
 * severity and an optional context object to _log, which picks the matching UnityEngine.Debug
 * call. Assert throws only when the ASSERTS_ENABLED symbol is defined.
 */
using System;
using System.Diagnostics;

namespace ObleDor.Core.Debug
{
	public static class Debugger
	{
		public enum DebugLogType
		{
			INFO,
			WARNING,
			ERROR,
			EXCEPTION
		}

		/// <summary>
		/// Without that symbol the compiler drops the calls, so the argument expressions are not
		/// evaluated.
		/// </summary>
		[Conditional("ASSERTS_ENABLED")]
		public static void Assert(bool condition, string message)
		{
			if (!condition)
			{
				throw new Exception(message);
			}
		}

		private static void _log(object message, DebugLogType logType, UnityEngine.Object context)
		{
			switch (logType)
			{
				case DebugLogType.ERROR:
					UnityEngine.Debug.LogError(message, context);
					break;
				case DebugLogType.EXCEPTION:
					// The message text is wrapped in a new Exception so that it appears as an
					// exception entry in the console.
					UnityEngine.Debug.LogException(new Exception(message.ToString()), context);
					break;
				case DebugLogType.WARNING:
					UnityEngine.Debug.LogWarning(message, context);
					break;
				// INFO, and any value not listed, goes to the plain Log.
				default:
					UnityEngine.Debug.Log(message, context);
					break;
			}
		}


		public static void Log(object message)
		{
			_log(message, DebugLogType.INFO, null);
		}

		public static void Log(object message, UnityEngine.Object context)
		{
			_log(message, DebugLogType.INFO, context);
		}

		public static void LogInfo(object message)
		{
			_log(message, DebugLogType.INFO, null);
		}

		public static void LogInfo(object message, UnityEngine.Object context)
		{
			_log(message, DebugLogType.INFO, context);
		}

		public static void LogWarning(object message)
		{
			_log(message, DebugLogType.WARNING, null);
		}

		public static void LogWarning(object message, UnityEngine.Object context)
		{
			_log(message, DebugLogType.WARNING, context);
		}

		public static void LogError(object message)
		{
			_log(message, DebugLogType.ERROR, null);
		}

		public static void LogError(object message, UnityEngine.Object context)
		{
			_log(message, DebugLogType.ERROR, context);
		}
	}
}
