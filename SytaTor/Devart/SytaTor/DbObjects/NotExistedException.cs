using System;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// The named object does not exist on the server.
	/// </summary>
	public class NotExistedException : MessageException
	{
		public NotExistedException(string name)
			: base(string.Format(DbErrorsRes.ObjectNotExists, name))
		{
			ObjectName = name;
		}

		public string ObjectName { get; private set; }
	}
}
