namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A data type with its size: length, precision and scale, as far as the type has them.
	/// </summary>
	public interface IDataTypeModel : IDbObjectModel
	{
		int? Length { get; set; }
		int? Precision { get; set; }
		int? Scale { get; set; }
		bool IsArray { get; set; }
	}
}
