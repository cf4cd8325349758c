/*
 * Models one column: its data type is kept in the inherited reference collection under the key
 * "DataType", while nullability, auto-increment, uniqueness, primary-key membership and the
 * default expression are held directly.
 */
namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A column of a table or view.
	/// </summary>
	public class ColumnModel : DbObjectModel, IColumnModel
	{
		/// <summary>
		/// A new column counts as nullable until a describer sets otherwise.
		/// </summary>
		private bool nullable = true;
		private bool isAutoIncrement;
		private bool isUnique;
		private bool isPrimary;

		public ColumnModel(ObjectModelName modelName, ILocation location)
			: base(modelName, DbObjectType.Column, location)
		{
		}

		public IDataTypeReference DataType
		{
			// A stored entry that is not an IDataTypeReference makes this cast throw.
			get { return (IDataTypeReference)references["DataType"]; }
			set { references["DataType"] = value; }
		}

		public bool Nullable
		{
			get { return nullable; }
			set { nullable = value; }
		}

		public bool IsAutoIncrement
		{
			get { return isAutoIncrement; }
			set { isAutoIncrement = value; }
		}

		public bool IsUnique
		{
			get { return isUnique; }
			set { isUnique = value; }
		}

		public bool IsPrimary
		{
			get { return isPrimary; }
			set { isPrimary = value; }
		}

		/// <summary>
		/// The column's default expression; null for none.
		/// </summary>
		public string DefaultValue { get; set; }
	}
}
