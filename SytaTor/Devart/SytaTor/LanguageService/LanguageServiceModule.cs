using System;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The shell module of a dialect's language service, for one database provider. It adds no
	/// commands, windows or options; it supplies the language service by its id.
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

		public IOptionGroup CreateOptionGroup(string id)
		{
			return null;
		}

		public IOptionPage CreateOptionPage(string id)
		{
			return null;
		}
	}
}
