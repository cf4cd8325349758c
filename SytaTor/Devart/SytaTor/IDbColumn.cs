namespace Devart.SytaTor
{
	/// <summary>
	/// A column of a compared table.
	/// </summary>
	public interface IDbColumn : IDbObject
	{
	}
}
