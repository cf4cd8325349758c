using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// The context menu of objects of one type: the commands it shows for an item, and their
	/// handlers.
	/// </summary>
	public interface IPopupProvider
	{
		IList<CommandInfo> GetPopupCommands(object item, ICommand command);

		CommandStatus UpdateCommand(ICommand command, object instance);

		CommandStatus InvokeCommand(ICommand command, object instance);
	}
}
