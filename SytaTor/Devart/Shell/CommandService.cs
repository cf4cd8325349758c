/*
 * Commands are stored under a "group.name" key, and every update or invoke walks a sequence of
 * command targets that stops at the first answer other than Unchanged. Targets() reads the filter
 * list and the service manager's windows, modules and shell each time it is enumerated. A filter
 * or module added later therefore takes part in the next request. Invoking also turns an exception
 * from a target into Fail after reporting it.
 */
using System;
using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// The shell's commands. A request goes to the filters, then to the active window, the modules
	/// and the shell, until one target handles it.
	/// </summary>
	internal sealed class CommandService : ICommandService, IFilterCommands
	{
		/// <summary>
		/// Keyed by group + "." + name. Adding a command with an existing key replaces it, so
		/// FindCommand returns the latest one.
		/// </summary>
		readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();
		/// <summary>
		/// Maps a group to a module id; registering the same group again overwrites its id.
		/// </summary>
		readonly Dictionary<string, Guid> groups = new Dictionary<string, Guid>();
		readonly List<ICommandTarget> filters = new List<ICommandTarget>();

		public void RegisterCommandGroup(string group, Guid moduleId)
		{
			groups[group] = moduleId;
		}

		public void AddCommandsFilter(ICommandTarget filter)
		{
			filters.Add(filter);
		}

		public ICommand AddCommand(string name, string group, string category, string text, string toolTip, int imageIndex, CommandBehaviour behaviour = CommandBehaviour.None)
		{
			Command command = new Command(name, group, category, text, toolTip, imageIndex, behaviour);
			commands[group + "." + name] = command;
			return command;
		}

		public ICommand FindCommand(string name, string group)
		{
			Command command;
			commands.TryGetValue(group + "." + name, out command);
			return command;
		}

		/// <summary>
		/// An iterator, so targets are produced only as the caller asks for them. A handler found
		/// among the filters stops the walk before modules are read. A missing window service or a
		/// non-document active window contributes no target.
		/// </summary>
		IEnumerable<ICommandTarget> Targets()
		{
			foreach (ICommandTarget filter in filters)
				yield return filter;
			IDocumentWindow window = ServiceManager.Windows == null ? null : ServiceManager.Windows.ActiveWindow as IDocumentWindow;
			if (window != null && window.Document is ICommandTarget)
				yield return (ICommandTarget)window.Document;
			foreach (object module in ServiceManager.Modules.LoadedModules)
				if (module is ICommandTarget)
					yield return (ICommandTarget)module;
			if (ServiceManager.Shell is ICommandTarget)
				yield return (ICommandTarget)ServiceManager.Shell;
		}

		/// <summary>
		/// A command that no target handles is shown disabled.
		/// </summary>
		public CommandStatus UpdateCommand(ICommand command, object instance)
		{
			return UpdateCommand(command, instance, Targets());
		}

		public CommandStatus InvokeCommand(ICommand command, object instance)
		{
			// Any exception from a target goes to the shell's handler, and the caller gets Fail
			// instead of an exception.
			try
			{
				return InvokeCommand(command, instance, Targets());
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(this, ex);
			}
			return CommandStatus.Fail;
		}

		public CommandStatus InvokeCommand(string name, string group, object instance)
		{
			ICommand command = FindCommand(name, group);
			// An unknown name/group pair fails without consulting any target.
			return command == null ? CommandStatus.Fail : InvokeCommand(command, instance);
		}

		public CommandStatus UpdateCommand(ICommand command, object instance, IEnumerable<ICommandTarget> targets)
		{
			foreach (ICommandTarget target in targets)
			{
				CommandStatus status = target.UpdateCommand(command, instance);
				if (status != CommandStatus.Unchanged)
					return status;
			}
			// No target answered, so the command is left disabled, yet Unchanged is returned.
			command.Enabled = false;
			return CommandStatus.Unchanged;
		}

		public CommandStatus InvokeCommand(ICommand command, object instance, IEnumerable<ICommandTarget> targets)
		{
			foreach (ICommandTarget target in targets)
			{
				CommandStatus status = target.InvokeCommand(command, instance);
				if (status != CommandStatus.Unchanged)
					return status;
			}
			// Unlike updating, an invoke that no target handles reports Fail.
			return CommandStatus.Fail;
		}
	}
}
