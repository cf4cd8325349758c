namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A column: its data type (a reference whose Object is the data type model) and flags.
	/// </summary>
	public interface IColumnModel : IDbObjectModel
	{
		IDataTypeReference DataType { get; set; }
		bool Nullable { get; set; }
		bool IsAutoIncrement { get; set; }
		bool IsUnique { get; set; }
		bool IsPrimary { get; set; }
	}
}
