using System.Collections.Generic;
using System.IO;

namespace Devart.Shell
{
	/// <summary>
	/// Runs the work of a command-line argument: its help, its samples and the run itself.
	/// </summary>
	public interface ICommandLineProvider
	{
		/// <summary>
		/// The switches of the argument (without their slash) and what each one does.
		/// </summary>
		IDictionary<string, string> GetOptionsDescription(string argument);

		/// <summary>
		/// Sample command lines of the argument, or of one of its switches.
		/// </summary>
		string GetSamples(string argumentName, string optionName);

		/// <summary>
		/// Runs the argument with the switches that follow it, writing what it does to output;
		/// returns the program's exit code.
		/// </summary>
		int Execute(string argument, IList<string> switches, TextWriter output);
	}
}
