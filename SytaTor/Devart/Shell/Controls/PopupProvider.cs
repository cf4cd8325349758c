using System;
using System.Collections.Generic;
using Devart.Shell.Utils;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Base of a context-menu provider for objects of one type: a derived class registers its
	/// commands (RegisterCommandInfo) and their handlers in Initialize.
	/// </summary>
	public abstract class PopupProvider : CommandTargetHelper, IPopupProvider
	{
		readonly List<CommandInfo> commands = new List<CommandInfo>();

		protected PopupProvider(Type itemType, string commandGroup, string commandPrefix)
		{
			ItemType = itemType;
			Initialize(commandGroup, commandPrefix);
		}

		public Type ItemType { get; private set; }

		protected abstract void Initialize(string commandGroup, string commandPrefix);

		protected void RegisterCommandInfo(string commandName, string commandGroup, int position, CommandBarControlType controlType)
		{
			commands.Add(new CommandInfo(commandName, commandGroup, position, controlType));
		}

		/// <summary>
		/// The registered commands, in position order.
		/// </summary>
		public virtual IList<CommandInfo> GetPopupCommands(object item, ICommand command)
		{
			List<CommandInfo> result = new List<CommandInfo>(commands);
			result.Sort((a, b) => a.Position.CompareTo(b.Position));
			return result;
		}
	}
}
