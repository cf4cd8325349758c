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
			StringBuilder builder;
			if (!panes.TryGetValue(pane, out builder))
				panes[pane] = builder = new StringBuilder();
			builder.AppendLine(text);
			if (Written != null)
				Written(pane, text);
			if (activate && ServiceManager.Windows != null)
			{
				IToolWindow window = ServiceManager.Windows.FindToolWindow(WindowId);
				if (window != null)
					window.Activate();
			}
		}

		internal string GetText(string pane)
		{
			StringBuilder builder;
			return panes.TryGetValue(pane, out builder) ? builder.ToString() : string.Empty;
		}
	}
}
