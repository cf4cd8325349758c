using System;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Utils;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The shell module of a provider's comparison: its commands are routed here, its parts come
	/// from the provider's container (Container), and it makes the comparison's option groups.
	/// </summary>
	public abstract class CompareModule : CommandTargetHelper, IModule
	{
		/// <summary>
		/// The container of the provider's compare parts.
		/// </summary>
		protected abstract IIocContainer Container { get; }

		internal IIocContainer ComparisonContainer
		{
			get { return Container; }
		}

		public virtual void Attach()
		{
			ServiceManager.Commands.RegisterCommandGroup(CompareUI.CommandGroup, GetType().GUID);
		}

		public virtual void Detach()
		{
		}

		public virtual void SetupUI()
		{
		}

		/// <summary>
		/// The document factory of the provider's comparison documents, asked for as IDocumentFactory
		/// or by the GUID of its own type (as the document service asks).
		/// </summary>
		public virtual object GetService(Guid serviceId)
		{
			if (!Container.IsRegistered<IDocumentFactory>())
				return null;
			IDocumentFactory factory = Container.Resolve<IDocumentFactory>();
			return serviceId == typeof(IDocumentFactory).GUID || serviceId == factory.GetType().GUID ? factory : null;
		}

		public virtual IToolWindowControl CreateToolWindowControl(Guid windowId)
		{
			return null;
		}

		/// <summary>
		/// The option groups the module makes; none by default.
		/// </summary>
		public virtual IOptionGroup CreateOptionGroup(string id)
		{
			return null;
		}

		public virtual IOptionPage CreateOptionPage(string id)
		{
			return null;
		}
	}
}
