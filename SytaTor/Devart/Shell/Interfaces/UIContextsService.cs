using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.Shell.Interfaces
{
	internal sealed class UIContextsService : IUIContextsService
	{
		readonly Dictionary<string, Guid> contexts = new Dictionary<string, Guid>();
		readonly Dictionary<string, List<string>> barContexts = new Dictionary<string, List<string>>();

		public void RegisterUIContext(string name, Guid id)
		{
			contexts[name] = id;
		}

		public void SetCommandBarAutoVisibility(string barName, string contextName)
		{
			List<string> names;
			if (!barContexts.TryGetValue(barName, out names))
				barContexts[barName] = names = new List<string>();
			if (!names.Contains(contextName))
				names.Add(contextName);
		}

		public void SetToolWindowAutoVisibility(Guid toolWindowId, string contextName)
		{
			SetCommandBarAutoVisibility(toolWindowId.ToString("B"), contextName);
		}

		/// <summary>
		/// Whether the bar is shown: it is tied to no context, or to the one of the active
		/// document (Document.UIContext).
		/// </summary>
		internal bool IsBarShown(string barName)
		{
			IList<string> names = GetBarContexts(barName);
			IDocumentWindow window = ServiceManager.Windows == null ? null : ServiceManager.Windows.ActiveWindow as IDocumentWindow;
			Document document = window == null ? null : window.Document as Document;
			Guid id;
			return names.Count == 0 || document != null && names.Any(n => contexts.TryGetValue(n, out id) && id == document.UIContext);
		}

		/// <summary>
		/// The contexts a bar is shown in; empty for a bar shown whatever is active.
		/// </summary>
		internal IList<string> GetBarContexts(string barName)
		{
			List<string> names;
			return barContexts.TryGetValue(barName, out names) ? names : new List<string>();
		}
	}
}
