using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Whether the values of a source column can be compared with a target column's: the same
	/// type, or types of one family of the provider. A column of unknown type is taken as it is.
	/// </summary>
	public abstract class TypesCompatibility
	{
		/// <summary>
		/// The family of a type name (as "integer" for int2, int4, int8); null for a type of its own.
		/// </summary>
		protected abstract string GetTypeFamily(string typeName);

		public bool AreCompatible(IColumnModel source, IColumnModel target)
		{
			string sourceType = TypeName(source), targetType = TypeName(target);
			if (sourceType == null || targetType == null || sourceType == targetType)
				return true;
			string family = GetTypeFamily(sourceType);
			return family != null && family == GetTypeFamily(targetType);
		}

		static string TypeName(IColumnModel column)
		{
			IDataTypeModel type = column.DataType != null ? column.DataType.Object : null;
			return type != null ? type.Name.ToLowerInvariant() : null;
		}
	}
}
