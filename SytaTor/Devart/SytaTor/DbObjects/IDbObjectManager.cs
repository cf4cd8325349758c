using System;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// The object cache of a connection: one object per type and full name.
	/// </summary>
	public interface IDbObjectManager : IDisposable
	{
		/// <summary>
		/// The cached object of the type and full name, made from args when there is none.
		/// </summary>
		IDbObject GetObject(string fullName, Type type, object[] args);
	}
}
