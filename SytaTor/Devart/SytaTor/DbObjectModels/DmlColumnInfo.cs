namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A column as a DML statement writes it: ConvertType is the type its values are written as.
	/// </summary>
	public class DmlColumnInfo
	{
		public string ConvertType { get; set; }
	}
}
