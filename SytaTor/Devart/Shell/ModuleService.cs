/*
 * Registers module types without duplicate GUIDs. LoadModules creates one instance of every
 * registered type that has none yet, so later loads only add newly registered types.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.Shell
{
	/// <summary>
	/// Keeps the registered module types by GUID and creates each module once, in registration
	/// order.
	/// </summary>
	internal sealed class ModuleService : IModuleService
	{
		readonly List<Type> types = new List<Type>();
		readonly List<IModule> loaded = new List<IModule>();

		public void RegisterModule(Type moduleType)
		{
			// Interfaces and abstract classes that implement IModule are refused too, since
			// Activator could not create them.
			if (!typeof(IModule).IsAssignableFrom(moduleType) || moduleType.IsAbstract)
				throw new ArgumentException(moduleType.FullName + " is not a module.");
			if (!IsModuleRegistered(moduleType.GUID))
				types.Add(moduleType);
		}

		public bool IsModuleRegistered(Guid moduleId)
		{
			return types.Any(t => t.GUID == moduleId);
		}

		public IEnumerable<IModule> LoadedModules
		{
			get { return loaded.ToArray(); }
		}

		internal void LoadModules()
		{
			foreach (Type type in types.Where(t => !loaded.Any(m => m.GetType() == t)).ToArray())
				loaded.Add((IModule)Activator.CreateInstance(type));
		}
	}
}
