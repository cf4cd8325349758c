using System;

namespace Devart.Shell.Interfaces
{
	/// <summary>
	/// UI contexts (SQL document, text editor, query...) and the bars shown while one is active.
	/// </summary>
	[System.Runtime.InteropServices.Guid("19192138-33C5-54F8-8081-A944A92AB6C9")]
	public interface IUIContextsService
	{
		void RegisterUIContext(string name, Guid id);

		void SetCommandBarAutoVisibility(string barName, string contextName);

		void SetToolWindowAutoVisibility(Guid toolWindowId, string contextName);
	}
}
