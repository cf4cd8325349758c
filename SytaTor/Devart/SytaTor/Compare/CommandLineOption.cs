using System;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// An option switch as the command line gave it.
	/// </summary>
	internal sealed class CommandLineOption : ICommandLineOption
	{
		public CommandLineOption(string name, string value, Type valueType)
		{
			Name = name;
			Value = value;
			ValueType = valueType;
		}

		public string Name { get; private set; }

		public string Value { get; private set; }

		public Type ValueType { get; private set; }
	}
}
