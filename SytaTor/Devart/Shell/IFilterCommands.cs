namespace Devart.Shell
{
	/// <summary>
	/// Filters see every command request before the other targets do.
	/// </summary>
	public interface IFilterCommands
	{
		void AddCommandsFilter(ICommandTarget filter);
	}
}
