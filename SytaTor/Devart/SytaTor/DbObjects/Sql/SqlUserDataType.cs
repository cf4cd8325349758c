/*
 * Models a SQL Server user-defined alias type, which is a base column type plus nullability, and
 * builds CREATE TYPE and DROP TYPE scripts for it. Values come from a metadata row through
 * InitializeFromReader or from another instance through CopyTo. Length, precision and scale all
 * forward to one SqlColumnType instance that this object owns. GetDifference compares name, base
 * type and nullability with another instance and builds a difference object only when at least one
 * of them differs. The script-action methods send Create and Drop actions to the DDL builders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using Devart.SytaTor.DbObjects;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Sql
{
	public class SqlUserDataType : DbObject, IDbDifferenceProvider, ISynchronizableDbObject, IScriptActionView
	{
		/// <summary>
		/// Created once in the constructor and never replaced; setters, CopyTo and
		/// InitializeFromReader write into this instance instead of swapping it.
		/// </summary>
		private SqlColumnType baseType;
		/// <summary>
		/// Defaults to true, so an object never loaded from a reader scripts as NULL.
		/// </summary>
		private bool nullable = true;

		public SqlUserDataType(string udtName, string owner, IDataConnectionSupport connectionSupport,
			IServerInformation serverInformation)
			: base(udtName, owner, string.Empty, connectionSupport, serverInformation)
		{
			isSchemaObject = false;
			baseType = (SqlColumnType) Activator.CreateInstance(typeof(SqlColumnType));
		}

		public SqlUserDataType(IDataReader reader, string owner)
			: this(string.Empty, owner, null, null)
		{
			isSchemaObject = false;
			// Runs after the chained constructor has created the base type, and hands the reader
			// to the base class's one-argument overload.
			base.InitializeFromReader(reader);
		}

		[ReadOnly(true)]
		public SqlColumnType BaseType
		{
			get { return baseType; }
			set
			{
				if (value == null)
					throw new ArgumentException(DbErrorsRes.DbColumn_CannotAssignNull);
				// Only the name is taken from the assigned type; the stored length, precision and
				// scale stay as they were.
				baseType.Name = value.Name;
			}
		}

		[ReadOnly(true)]
		public bool Nullable
		{
			get { return nullable; }
			set { nullable = value; }
		}

		public override string ObjectType
		{
			get { return "UserDataType"; }
		}

		[ReadOnly(true)]
		public virtual int Length
		{
			get { return baseType.Length; }
			set { baseType.Length = value; }
		}

		[ReadOnly(true)]
		public int Precision
		{
			get { return baseType.Precision; }
			set { baseType.Precision = value; }
		}

		[ReadOnly(true)]
		public int Scale
		{
			get { return baseType.Scale; }
			set { baseType.Scale = value; }
		}

		public override void CopyTo(DbObject o)
		{
			base.CopyTo(o);

			SqlUserDataType udt = o as SqlUserDataType;
			baseType.CopyTo(udt.baseType);
			udt.nullable = nullable;
		}

		public override bool Equals(object obj)
		{
			var another = obj as SqlUserDataType;
			// Equality adds the base-type comparison to the base check; nullability is not part of
			// it.
			return base.Equals(obj) && baseType.IsEqual(another.baseType);
		}

		public override int GetHashCode()
		{
			// Hashes only what the base class hashes, which stays consistent with Equals because
			// equal objects must also pass base.Equals.
			return base.GetHashCode();
		}

		public override void InitializeFromReader(IDataReader reader, bool isReaderComplex)
		{
			Name = reader.GetString(reader.GetOrdinal("name"));
			SchemaName = reader.GetString(reader.GetOrdinal("schema_name"));

			// The raw base-type name is written before any max handling, and bt refers to this
			// same instance, so the check below sees the name exactly as read.
			BaseType.Name = reader.GetString(reader.GetOrdinal("base_type"));
			var bt = BaseType;
			// Sizes are zeroed first so that a DBNull column leaves 0 rather than a value from an
			// earlier load.
			baseType.Precision = baseType.Scale = baseType.Length = 0;

			object o = null;

			o = reader.GetValue(reader.GetOrdinal("precision"));
			if (!(o is DBNull))
				baseType.Precision = Convert.ToInt32(o, CultureInfo.InvariantCulture);

			o = reader.GetValue(reader.GetOrdinal("scale"));
			if (!(o is DBNull))
				baseType.Scale = Convert.ToInt32(o, CultureInfo.InvariantCulture);

			o = reader.GetValue(reader.GetOrdinal("length"));
			if (!(o is DBNull))
				baseType.Length = Convert.ToInt32(o, CultureInfo.InvariantCulture);

			// A length of -1 marks the max form: for example, base_type nvarchar with length -1
			// becomes the name nvarchar(max), while base types other than the three listed keep
			// their name.
			if (baseType.Length == -1)
			{
				if (bt.Name == "varchar")
					BaseType.Name = "varchar(max)";
				else if (bt.Name == "nvarchar")
					BaseType.Name = "nvarchar(max)";
				else if (bt.Name == "varbinary")
					BaseType.Name = "varbinary(max)";
			}

			Nullable = reader.GetBoolean(reader.GetOrdinal("is_nullable"));
		}

		public override string GetDdlText(IOptionGroup options, IServerInformation serverInformation)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("CREATE TYPE ");
			sb.Append(GetNameWithSchema(Name, options, serverInformation));
			sb.Append(" FROM ");
			sb.Append(baseType.Name);

			// Precision and scale are appended only for exact numeric base types with nonzero
			// precision; for example, a decimal base that reports IsExactNumeric with precision 10
			// and scale 2 gives FROM decimal(10, 2).
			if (baseType.IsExactNumeric)
				if (baseType.Precision != 0)
				{
					sb.Append("(").Append(baseType.Precision.ToString(CultureInfo.InvariantCulture));
					sb.Append(", ").Append(baseType.Scale.ToString(CultureInfo.InvariantCulture));
					sb.Append(")");
				}

			// A length of 0 means none was read, so no size suffix is added for string, text,
			// binary or blob types.
			if (baseType.IsBlob || baseType.IsString || baseType.IsText || baseType.IsBinary)
				if (baseType.Length != 0)
					sb.Append("(").Append(baseType.Length.ToString(CultureInfo.InvariantCulture)).Append(")");

			if (nullable)
				sb.Append(" NULL");
			else
				sb.Append(" NOT NULL");

			return sb.ToString();
		}

		public override string GetDropText(IOptionGroup options, IServerInformation serverInformation)
		{
			return FormatDdl("DROP TYPE {0}", GetNameWithSchema(Name, options, serverInformation));
		}

		public IDbDifference GetDifference(IDbObject target, IOptionGroup options)
		{
			SqlUserDataTypeDifference difference = null;
			SqlUserDataType anotherUdt = target as SqlUserDataType;
			if (anotherUdt == null)
				return null;

			// Slots hold the name, base type and nullability states in that order; unchanged slots
			// keep the enum's default value.
			var propStates = new DifferencePropertyStates[3];
			bool isDifferent = false;

			// Names are compared through the shared SQL name converter rather than a plain string
			// comparison.
			if (MsSql.SqlNameConverter.Instance.Compare(Name, anotherUdt.Name, true) != 0)
			{
				propStates[0] = DifferencePropertyStates.Alter;
				isDifferent = true;
			}

			if (!baseType.IsEqual(anotherUdt.BaseType))
			{
				propStates[1] = DifferencePropertyStates.Alter;
				isDifferent = true;
			}

			if (Nullable != anotherUdt.Nullable)
			{
				propStates[2] = DifferencePropertyStates.Alter;
				isDifferent = true;
			}

			// When nothing differs the method returns null, just as it does for a target of
			// another type.
			if (isDifferent)
			{
				difference = new SqlUserDataTypeDifference(this, anotherUdt, options);
				difference.PropertyStates = propStates;
			}

			return difference;
		}

		public IList<ScriptAction> RemoveDependencies(IList<DependencyInfo> dependencies, bool shouldRestoreDependencies)
		{
			return null;
		}

		/// <summary>
		/// Every dependency is reported as needing removal, whatever actions are already listed.
		/// </summary>
		public bool NeedRemoveDependency(DependencyInfo dependency, IList<ScriptAction> actions)
		{
			return true;
		}

		public string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation)
		{
			// Only Create and Drop produce script text; any other action type yields null.
			if (action.Type == ActionType.Create)
				return GetDdlText(options, serverInformation);
			else if (action.Type == ActionType.Drop)
				return GetDropText(options, serverInformation);

			return null;
		}

		public string GetActionTypeDescription(ScriptAction action)
		{
			// Any action type other than Create or Drop falls back to an empty label.
			if (action.Type == ActionType.Create)
				return DbObjectSR.CreateTypes;
			else if (action.Type == ActionType.Drop)
				return DbObjectSR.DropTypes;

			return string.Empty;
		}

		public string GetActionDescription(ScriptAction action)
		{
			if (action.Type == ActionType.Create)
				return FormatDdl(DbObjectSR.CreateType, NameWithSchema);
			else if (action.Type == ActionType.Drop)
				return FormatDdl(DbObjectSR.DropType, NameWithSchema);

			return string.Empty;
		}
	}
}
