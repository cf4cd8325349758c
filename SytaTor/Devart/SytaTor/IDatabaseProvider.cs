using JallaRel.DbTools.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// A database provider the program knows: its name and the objects of its factory.
	/// </summary>
	public interface IDatabaseProvider : IDataProvider
	{
		string DisplayName { get; }

		/// <summary>
		/// An object of the provider's factory; "Factory" is the factory itself.
		/// </summary>
		object CreateObject(string objectType);
	}
}
