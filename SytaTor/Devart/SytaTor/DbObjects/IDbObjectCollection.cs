namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A named group of database objects of a connection or object (e.g. "Databases").
	/// </summary>
	public interface IDbObjectCollection
	{
		string Name { get; }

		int Count { get; }
	}
}
