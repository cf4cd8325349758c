using System;
using System.Collections.Generic;
using System.Data;
using Devart.Common;
using Devart.Data.PostgreSql;
using Devart.SytaTor.DbObjectModels.PostgreSql;

namespace Devart.SytaTor.DbObjectModels.Controllers
{
	/// <summary>
	/// The data type of a custom query's column, from its schema row.
	/// </summary>
	public partial class PgSqlDbCustomQueryModelDescriber
	{
		/// <summary>
		/// The type named by the row's provider type code (an array code names its element type
		/// and marks the type as an array), with the precision and scale when the row has them.
		/// </summary>
		private static IDataTypeReference GetDataType(PgSqlDataTypeHelper typeHelper, DataRow row)
		{
			int code = (int)row[SchemaTableColumn.ProviderType];
			bool isArray = !Enum.IsDefined(typeof(PgSqlType), code);
			string name = isArray ? PgSqlDataTypeHelper.GetTypeName((PgSqlArrayType)code) : PgSqlDataTypeHelper.GetTypeName((PgSqlType)code);
			List<string> parameters = new List<string>();
			object precision = row[SchemaTableColumn.NumericPrecision];
			if (!(precision is DBNull) && (short)precision > 0)
			{
				object scale = row[SchemaTableColumn.NumericScale];
				parameters.Add(precision.ToString());
				parameters.Add(scale is DBNull ? "0" : scale.ToString());
			}
			IDataTypeReference reference = typeHelper.CreateTypeReference(new[] { name }, parameters, null);
			PgSqlDataTypeModel model = reference.Object as PgSqlDataTypeModel;
			if (model != null)
				model.IsArray = isArray;
			return reference;
		}
	}
}
