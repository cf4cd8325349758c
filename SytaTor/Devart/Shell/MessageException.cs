using System;

namespace Devart.Shell
{
	/// <summary>
	/// An error whose message is meant for the user as it stands.
	/// </summary>
	public class MessageException : Exception
	{
		public MessageException()
		{
		}

		public MessageException(string message) : base(message)
		{
		}

		public MessageException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// An error told to the user; when isWarning, as a warning.
		/// </summary>
		public MessageException(string message, bool isWarning) : base(message)
		{
			IsWarning = isWarning;
		}

		public bool IsWarning { get; private set; }
	}
}
