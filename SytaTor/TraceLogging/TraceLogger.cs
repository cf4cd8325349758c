/*
 * Sends System.Diagnostics trace output into Log.txt under a given folder and keeps only lines
 * that contain a tag. Initialize must be called before anything reaches the file. LogInfo and
 * LogError put the time and the tag in front of each message, so their own lines pass the filter.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace TraceLogging
{
	internal class TraceLogger
	{
		private class FilteredTraceListener
		: TextWriterTraceListener
		{
			private string filter;

			public FilteredTraceListener(TextWriter e, string f) : base(e)
			{
				filter = f;
			}

			public override void WriteLine(string e)
			{
				// The static filterTag, when set, overrides the tag this listener was built with,
				// so a later Initialize call changes what the existing listener lets through.
				if (e.Contains(filterTag ?? filter))
				{
					base.WriteLine(e);
				}
			}

			public override void WriteLine(string e, string f)
			{
				if (e.Contains(filterTag ?? filter))
				{
					base.WriteLine(e, f);
				}
			}
		}
		private class TraceFileWriter
		: IDisposable
		{
			private FilteredTraceListener listener;

			public TraceFileWriter(string e, string f)
			{
				try
				{
					// Appends to any existing log and lets other processes read it while it is
					// open. If the file cannot be opened, no listener is added and nothing is
					// written to the file.
					listener = new FilteredTraceListener(new StreamWriter(new FileStream(e, FileMode.Append, FileAccess.Write, FileShare.Read), Encoding.UTF8), f);
					Trace.Listeners.Add(listener);
					Trace.AutoFlush = true;
				}
				catch
				{
					listener = null;
				}
			}

			public void Dispose()
			{
				if (listener != null)
				{
					Trace.Listeners.Remove(listener);
					listener.Dispose();
				}
			}
		}
		private static string logFilePath;
		private static object syncRoot = new object();
		private static string filterTag;
		private static TraceFileWriter fileWriter;
		internal static void Initialize(string e, string f)
		{
			filterTag = f;
			// Only the first call creates the file and writes the separator line. Later calls only
			// replace the tag.
			if (string.IsNullOrEmpty(logFilePath))
			{
				logFilePath = Path.Combine(e, "Log.txt");
				if (fileWriter == null)
				{
					fileWriter = new TraceFileWriter(logFilePath, filterTag);
				}
				LogInfo("-------------------------------------------------------------------------------------------------------------" + DateTime.Now);
			}
		}

		internal static void LogInfo(string e)
		{
			// The lock serializes writers so that concurrent messages are not interleaved.
			lock (syncRoot)
			{
				Trace.TraceInformation(DateTime.Now.ToShortTimeString() + "\t" + filterTag + "\t" + e);
			}
		}

		internal static void LogError(string e)
		{
			lock (syncRoot)
			{
				Trace.TraceError(DateTime.Now.ToShortTimeString() + "\t" + filterTag + "\t" + e);
			}
		}
	}
}
