using System;

namespace Devart.Shell
{
	/// <summary>
	/// An error whose message is meant for the user as it stands.
	/// </summary>
	public class MessageException : Exception
	{
		public MessageException(string message) : base(message)
		{
		}
	}
}
