using System;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A database provider registered in its provider container: its id, the module that serves
	/// its object factory, and its name. The factory comes from the module, which checks the
	/// evaluation before it makes one.
	/// </summary>
	public abstract class DatabaseProvider : IDatabaseProvider, IFactory
	{
		protected DatabaseProvider(Guid providerId, Guid moduleId, string name)
		{
			Id = providerId;
			ModuleId = moduleId;
			DisplayName = name;
		}

		public Guid Id { get; private set; }

		public Guid ModuleId { get; private set; }

		public string DisplayName { get; private set; }

		public object CreateObject(string objectType)
		{
			IDatabaseProviderObjectFactory factory = null;
			foreach (IModule module in ServiceManager.Modules.LoadedModules)
				if (module.GetType().GUID == ModuleId)
					factory = module.GetService(Id) as IDatabaseProviderObjectFactory;
			if (factory == null)
				throw new InvalidOperationException(string.Format(SR.ProviderNotLoaded, DisplayName));
			return objectType == "Factory" ? factory : factory.CreateObject(objectType);
		}
	}
}
