using System;

namespace Devart.Shell
{
	/// <summary>
	/// An option switch given on the command line: its name as written ("tran"), its value
	/// (the text after the colon, empty when none) and the type the option takes.
	/// </summary>
	public interface ICommandLineOption
	{
		string Name { get; }

		string Value { get; }

		Type ValueType { get; }
	}
}
