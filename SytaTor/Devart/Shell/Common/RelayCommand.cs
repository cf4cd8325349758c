using System;

namespace Devart.Shell.Common
{
	/// <summary>
	/// A WPF command that runs an action; it can always run.
	/// </summary>
	public class RelayCommand : System.Windows.Input.ICommand
	{
		readonly Action action;

		public RelayCommand(Action action)
		{
			if (action == null)
				throw new ArgumentNullException("action");
			this.action = action;
		}

		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			action();
		}
	}
}
