namespace Devart.SytaTor
{
	/// <summary>
	/// A compared view: a table whose keys, constraints and triggers are not switched as a table's.
	/// </summary>
	public interface IDbView : IDbTable
	{
	}
}
