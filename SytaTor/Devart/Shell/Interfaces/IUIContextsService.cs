using System;

namespace Devart.Shell.Interfaces
{
	/// <summary>
	/// UI contexts (SQL document, text editor, query...) and the bars shown while one is active.
	/// </summary>
	public interface IUIContextsService
	{
		void RegisterUIContext(string name, Guid id);

		void SetCommandBarAutoVisibility(string barName, string contextName);

		void SetToolWindowAutoVisibility(Guid toolWindowId, string contextName);
	}
}
