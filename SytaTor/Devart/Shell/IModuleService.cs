using System;
using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// The modules of the program, registered by type and known by the type's [Guid].
	/// </summary>
	public interface IModuleService
	{
		void RegisterModule(Type moduleType);

		bool IsModuleRegistered(Guid moduleId);

		IEnumerable<IModule> LoadedModules { get; }
	}
}
