namespace Devart.Shell.Common
{
	/// <summary>
	/// An action run by a control of the user interface (a start page tile, a link).
	/// </summary>
	public abstract class CommandBase
	{
		public abstract void Execute(object parameter);
	}
}
