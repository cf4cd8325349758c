using System;
using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// Holds the commands and routes their update and invoke requests to the command targets.
	/// </summary>
	[System.Runtime.InteropServices.Guid("056AABD7-E7AF-563B-A067-2412A3E0BB02")]
	public interface ICommandService
	{
		void RegisterCommandGroup(string group, Guid moduleId);

		ICommand AddCommand(string name, string group, string category, string text, string toolTip, int imageIndex, CommandBehaviour behaviour = CommandBehaviour.None);

		ICommand FindCommand(string name, string group);

		CommandStatus UpdateCommand(ICommand command, object instance);

		CommandStatus InvokeCommand(ICommand command, object instance);

		CommandStatus InvokeCommand(string name, string group, object instance);

		/// <summary>
		/// The command's state as the targets given (a dialog's own controls) set it.
		/// </summary>
		CommandStatus UpdateCommand(ICommand command, object instance, IEnumerable<ICommandTarget> targets);

		/// <summary>
		/// Runs the command on the first of the targets given that handles it.
		/// </summary>
		CommandStatus InvokeCommand(ICommand command, object instance, IEnumerable<ICommandTarget> targets);
	}
}
