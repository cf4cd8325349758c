using System.Collections.Generic;

namespace Devart.Shell.Utils
{
	/// <summary>
	/// A command target that keeps handlers by command name and group.
	/// </summary>
	public class CommandTargetHelper : ICommandTarget
	{
		readonly Dictionary<string, CommandHandler[]> handlers = new Dictionary<string, CommandHandler[]>();

		public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
		{
			handlers[commandGroup + "." + commandName] = new[] { invoke, update };
		}

		public void UnregisterCommandHandlers(string commandName, string commandGroup)
		{
			handlers.Remove(commandGroup + "." + commandName);
		}

		/// <summary>
		/// A command with an invoke handler but no update handler is shown enabled; one with
		/// neither is left to other targets.
		/// </summary>
		public virtual CommandStatus UpdateCommand(ICommand command, object instance)
		{
			CommandHandler[] pair;
			if (!handlers.TryGetValue(command.Group + "." + command.Name, out pair))
				return CommandStatus.Unchanged;
			CommandStatus status = CommandStatus.Valid;
			if (pair[1] != null)
				pair[1](command, ref status, instance);
			else if (pair[0] != null)
				command.Enabled = command.Visible = true;
			else
				status = CommandStatus.Unchanged;
			return status;
		}

		public virtual CommandStatus InvokeCommand(ICommand command, object instance)
		{
			CommandHandler[] pair;
			if (!handlers.TryGetValue(command.Group + "." + command.Name, out pair) || pair[0] == null)
				return CommandStatus.Unchanged;
			CommandStatus status = CommandStatus.Valid;
			pair[0](command, ref status, instance);
			return status;
		}
	}
}
