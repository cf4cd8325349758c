namespace Devart.Shell
{
	/// <summary>
	/// A module that serves command-line arguments ("/datacompare"): the shell runs the
	/// provider it gives instead of opening the main window.
	/// </summary>
	public interface ICommandLineSupport
	{
		/// <summary>
		/// The provider of the argument (the switch without its slash); ArgumentException when
		/// the module does not serve it.
		/// </summary>
		ICommandLineProvider GetCommandLineProvider(string argument);
	}
}
