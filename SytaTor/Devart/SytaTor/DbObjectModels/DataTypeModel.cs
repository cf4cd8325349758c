namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A data type as a column uses it. A system type is one the dialect knows by name; a type
	/// made on another (a domain, an enum) names that one as its BaseType.
	/// </summary>
	public class DataTypeModel : DbObjectModel, IDataTypeModel
	{
		public DataTypeModel(ObjectModelName modelName, DbObjectType type, ILocation location)
			: base(modelName, type, location)
		{
		}

		public int? Length { get; set; }
		public int? Precision { get; set; }
		public int? Scale { get; set; }
		public decimal? MinValue { get; set; }
		public decimal? MaxValue { get; set; }
		public bool IsArray { get; set; }

		/// <summary>
		/// The number of array dimensions.
		/// </summary>
		public int Dimension { get; set; }

		public bool IsSystemType { get; set; }

		public IDbObjectReference BaseType
		{
			get { return references["BaseType"]; }
			set { references["BaseType"] = value; }
		}
	}
}
