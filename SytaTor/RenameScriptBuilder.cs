/*
 * Builds a T-SQL sp_rename statement for one database object, with the name form and type argument
 * chosen by the object's kind. BuildRenameDdl picks a qualified current name and a type keyword,
 * and EscapeLiteral doubles quotes in both names before they fill the RenameFormat placeholders.
 */
using System;
using Devart.SytaTor.Utils;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.MsSql;

internal class RenameScriptBuilder
{
	/// <summary>
	/// Placeholders are the current name, the new name and the type keyword, each inside a quoted
	/// literal.
	/// </summary>
	private const string RenameFormat = "EXEC sp_rename N'{0}', N'{1}', '{2}'";

	public const string TempObjectPrefix = "tmp_devart_";

	public static string BuildRenameDdl(DbObject dbObject, string newName)
	{
		string objectName = dbObject.NameWithSchema;
		string format = null;
		string objectType = dbObject.ObjectType;
		if (objectType != "Column")
		{
			if (objectType != "Index")
			{
				switch (objectType)
				{
					case "Primary":
					case "CheckConstraint":
					case "UniqueKey":
					case "ForeignKey":
					{
						// Constraint names take only the owner's schema and the constraint name,
						// with no table part, and the OBJECT type.
						objectName = SqlNameConverter.Instance.Build(SchemaObjectNameFormat.Default, new string[] { dbObject.OwnerObject.SchemaName, dbObject.Name });
						format = "OBJECT";
						break;
					}
					case "Database":
					case "UserDataType":
					{
						// For example "UserDataType" becomes "USERDATATYPE", while the name stays
						// NameWithSchema.
						format = dbObject.ObjectType.ToUpperInvariant();
						break;
					}
					default:
					{
						format = "OBJECT";
						break;
					}
				}
			}
			else
			{
				// Index names are schema, owning table and index, and "Index" becomes the INDEX
				// type.
				objectName = SqlNameConverter.Instance.Build(SchemaObjectNameFormat.Default, new string[] { dbObject.OwnerObject.SchemaName, dbObject.OwnerObject.Name, dbObject.Name });
				format = dbObject.ObjectType.ToUpperInvariant();
			}
		}
		else
		{
			// Column names take the table-qualified form, schema, owner then column, with the COLUMN type.
			objectName = SqlNameConverter.Instance.Build(SchemaObjectNameFormat.Default, new string[] { dbObject.OwnerObject.SchemaName, dbObject.OwnerObject.Name, dbObject.Name });
			format = dbObject.ObjectType.ToUpperInvariant();
		}
		return DbObject.FormatDdl(RenameFormat, new object[] { EscapeLiteral(objectName), EscapeLiteral(newName), format });
	}

	private static string EscapeLiteral(string value)
	{
		// Doubling quotes keeps a name inside its literal, so O'Brien becomes O''Brien; null stays
		// null.
		return value == null ? null : value.Replace("'", "''");
	}
}
