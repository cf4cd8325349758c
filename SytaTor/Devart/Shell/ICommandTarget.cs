namespace Devart.Shell
{
	/// <summary>
	/// Something that handles commands: the shell, a module, a document, a filter.
	/// </summary>
	public interface ICommandTarget
	{
		void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update);

		CommandStatus UpdateCommand(ICommand command, object instance);

		CommandStatus InvokeCommand(ICommand command, object instance);
	}
}
