using System;

namespace Devart.Shell.Common
{
	/// <summary>
	/// An action run by a control of the user interface (a start page tile, a link); a WPF view
	/// binds it as its command.
	/// </summary>
	public abstract class CommandBase : System.Windows.Input.ICommand
	{
		public virtual void Execute(object parameter)
		{
		}

		public virtual bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}
	}
}
