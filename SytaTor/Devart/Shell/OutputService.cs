using System;
using System.Collections.Generic;
using System.Text;

namespace Devart.Shell
{
	/// <summary>
	/// Keeps the text of each Output pane and hands new lines to the Output window.
	/// </summary>
	internal sealed class OutputService : IOutputService
	{
		internal static readonly Guid WindowId = new Guid("{B0D3D6C9-8E43-4C63-9B2F-0B1B3B5A1C20}");

		readonly Dictionary<string, StringBuilder> panes = new Dictionary<string, StringBuilder>();

		/// <summary>
		/// A line was added to a pane (pane, line).
		/// </summary>
		internal event Action<string, string> Written;

		public void OutputString(string pane, string text, bool activate)
		{
			// The Shell option ShowEventTime starts each line of the text with the time it was written.
			if (true.Equals(ServiceManager.Options.GetValue("Shell", "ShowEventTime")))
			{
				string time = DateTime.Now.ToLongTimeString() + " ";
				text = time + text.Replace("\n", "\n" + time);
			}
			// Lines written by a worker (an SQL run) reach the window on the main thread.
			if (ServiceManager.MarshalingControl.InvokeRequired)
			{
				ServiceManager.MarshalingControl.BeginInvoke(new Action<string, string, bool>(Show), pane, text, activate);
				return;
			}
			Show(pane, text, activate);
		}

		public void OutputErrorString(string pane, string text, IError error)
		{
			OutputString(pane, text, false);
		}

		readonly HashSet<string> fixedPanes = new HashSet<string>();

		public void SetScroll(string pane, bool scroll)
		{
			lock (fixedPanes)
				if (scroll)
					fixedPanes.Remove(pane);
				else
					fixedPanes.Add(pane);
		}

		internal bool Scrolls(string pane)
		{
			lock (fixedPanes)
				return !fixedPanes.Contains(pane);
		}

		public IToolWindow Window
		{
			get { return ServiceManager.Windows.FindToolWindow(WindowId); }
		}

		/// <summary>
		/// The line joins its pane's text here, on the main thread, as it is handed to the window:
		/// a window made in between copies the text without the lines still queued.
		/// </summary>
		void Show(string pane, string text, bool activate)
		{
			StringBuilder builder;
			lock (panes)
			{
				if (!panes.TryGetValue(pane, out builder))
					panes[pane] = builder = new StringBuilder();
				builder.AppendLine(text);
			}
			if (Written != null)
				Written(pane, text);
			// The window shows its only pane: activating the pane shows the window (its tab) and
			// leaves the selected tab (the document that runs) as it is.
			if (activate && ServiceManager.Windows != null)
			{
				IToolWindow window = ServiceManager.Windows.FindToolWindow(WindowId);
				if (window != null)
					window.ShowNoActivate();
			}
		}

		internal string GetText(string pane)
		{
			StringBuilder builder;
			lock (panes)
				return panes.TryGetValue(pane, out builder) ? builder.ToString() : string.Empty;
		}
	}
}
