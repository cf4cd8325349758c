namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A column of a compared table.
	/// </summary>
	public interface IDbColumn : IDbObject
	{
	}
}
