namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// The data type of a column: its name and size.
	/// </summary>
	public interface IDbColumnType
	{
		string Name { get; }

		int Length { get; }

		int? Precision { get; }

		int? Scale { get; }
	}
}
