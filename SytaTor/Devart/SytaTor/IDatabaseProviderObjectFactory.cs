using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// A database provider's objects, made by key ("DataConnectionSupport", "ConnectionString",
	/// "LanguageService", ...).
	/// </summary>
	public interface IDatabaseProviderObjectFactory
	{
		/// <summary>
		/// The provider's id.
		/// </summary>
		Guid Guid { get; }

		object CreateObject(string objectType);
	}
}
