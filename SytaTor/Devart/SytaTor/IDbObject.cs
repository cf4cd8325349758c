using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor
{
	/// <summary>
	/// A database object as the comparison and synchronization see it: its name, its kind
	/// ("Table", "View", "CustomQuery", "Column") and the object model it was described as.
	/// </summary>
	public interface IDbObject
	{
		string Name { get; }

		string ObjectType { get; }

		IDbObjectModel Model { get; }
	}
}
