using System;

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
	}
}
