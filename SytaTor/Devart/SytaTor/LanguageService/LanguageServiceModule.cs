using System;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The shell module of a dialect's language service, for one database provider. It adds no
	/// commands or windows; it supplies the language service by its id and the editor's options.
	/// </summary>
	public abstract class LanguageServiceModule : IModule
	{
		readonly Guid provider;

		protected LanguageServiceModule(Guid provider)
		{
			this.provider = provider;
		}

		/// <summary>
		/// The id of the provider whose container holds the dialect's parts.
		/// </summary>
		public Guid Provider
		{
			get { return provider; }
		}

		public virtual object GetService(Guid serviceId)
		{
			return null;
		}

		public void Attach()
		{
		}

		public void Detach()
		{
		}

		public void SetupUI()
		{
		}

		public IToolWindowControl CreateToolWindowControl(Guid windowId)
		{
			return null;
		}

		/// <summary>
		/// The editor's "Language" options.
		/// </summary>
		public IOptionGroup CreateOptionGroup(string id)
		{
			return id == "Language" ? new LanguageOptionGroup() : null;
		}

		/// <summary>
		/// Text Editor > Advanced, which edits the "Language" options.
		/// </summary>
		public IOptionPage CreateOptionPage(string id)
		{
			return id == "TextEditorAdvanced" ? new TextEditorAdvancedOptions() : null;
		}
	}
}
