namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// One column of a row description (or one parameter of a statement). The fields carry the
	/// names the reader uses; the properties the names of the two protocol handlers.
	/// </summary>
	internal sealed class FieldDescriptor
	{
		public string name;
		public int tableOid;
		public short columnNumber;
		/// <summary>Type oid the reader decodes with (it may swap in a compatible one).</summary>
		public int typeOid;
		/// <summary>Type oid as the server sent it.</summary>
		public int sourceTypeOid;
		public short typeSize;
		public int dataTypeModifier;
		public short formatCode;
		/// <summary>The PgSqlType the oid maps to.</summary>
		public int dataType;

		public string Name { get { return name; } set { name = value; } }
		public int TableOid { get { return tableOid; } set { tableOid = value; } }
		public short ColumnNumber { get { return columnNumber; } set { columnNumber = value; } }
		public int TypeOid { get { return typeOid; } set { typeOid = value; sourceTypeOid = value; } }
		public short TypeSize { get { return typeSize; } set { typeSize = value; } }
		public int TypeModifier { get { return dataTypeModifier; } set { dataTypeModifier = value; } }
		public short FormatCode { get { return formatCode; } set { formatCode = value; } }
		public int DataType { get { return dataType; } set { dataType = value; } }

		public string a { get { return name; } set { name = value; } }
		public int e { get { return typeOid; } set { typeOid = value; sourceTypeOid = value; } }
		public short f { get { return typeSize; } set { typeSize = value; } }
		public int g { get { return dataTypeModifier; } set { dataTypeModifier = value; } }
		public int d { get { return dataType; } set { dataType = value; } }
	}
}
