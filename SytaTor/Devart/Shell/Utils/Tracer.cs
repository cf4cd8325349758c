using System;
using System.Diagnostics;

namespace Devart.Shell.Utils
{
	/// <summary>
	/// Writes what the program skips over to the trace listeners.
	/// </summary>
	public static class Tracer
	{
		public static void WriteException(Exception ex)
		{
			Trace.WriteLine(ex.ToString());
		}

		public static void WriteInfoLine(string format, params object[] args)
		{
			Trace.WriteLine(string.Format(format, args));
		}
	}
}
