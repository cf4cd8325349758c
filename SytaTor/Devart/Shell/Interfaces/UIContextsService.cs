using System;
using System.Collections.Generic;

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
		/// The contexts a bar is shown in; empty for a bar shown whatever is active.
		/// </summary>
		internal IList<string> GetBarContexts(string barName)
		{
			List<string> names;
			return barContexts.TryGetValue(barName, out names) ? names : new List<string>();
		}
	}
}
