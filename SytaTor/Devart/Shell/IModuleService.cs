using System;
using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// The modules of the program, registered by type and known by the type's [Guid].
	/// </summary>
	[System.Runtime.InteropServices.Guid("873D5D4A-48CA-5C4B-970C-DD47796446A3")]
	public interface IModuleService
	{
		void RegisterModule(Type moduleType);

		bool IsModuleRegistered(Guid moduleId);

		IEnumerable<IModule> LoadedModules { get; }
	}
}
