using System;

namespace Devart.Shell
{
	/// <summary>
	/// The user cancelled the operation; nothing is reported.
	/// </summary>
	public class OperationAbortedException : Exception
	{
	}
}
