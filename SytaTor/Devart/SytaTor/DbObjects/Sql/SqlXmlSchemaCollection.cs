/*
 * Models a SQL Server XML schema collection as a name, a schema and a body text, and builds CREATE
 * XML SCHEMA COLLECTION and DROP scripts for it. The body is loaded from the text column of a
 * metadata row or copied by CopyTo, and it is the only state this class adds to DbObject.
 * GetDifference marks name and body changes in a two-slot state array and builds a difference
 * object only when one of them differs. The script-action methods send Create and Drop actions to
 * the DDL builders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using Devart.SytaTor.DbObjects;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Sql
{
	public class SqlXmlSchemaCollection : DbObject, IDbDifferenceProvider, ISynchronizableDbObject, IScriptActionView
	{
		/// <summary>
		/// Raw collection text; it is null until it is loaded or set, and the DDL builder turns
		/// null into an empty literal.
		/// </summary>
		private string body;

		public SqlXmlSchemaCollection(string xmlCollectionName, string owner, IDataConnectionSupport connectionSupport,
			IServerInformation serverInformation)
			: base(xmlCollectionName, owner, string.Empty, connectionSupport, serverInformation)
		{
		}

		public SqlXmlSchemaCollection(IDataReader reader, string owner)
			: this(string.Empty, owner, null, null)
		{
			// Hands the reader to the base class's one-argument overload once the chained
			// constructor has run.
			base.InitializeFromReader(reader);
		}

		[ReadOnly(true)]
		public string Body
		{
			get { return body; }
			set { body = value; }
		}

		public override string ObjectType
		{
			get { return "XmlSchemaCollection"; }
		}

		public override void CopyTo(DbObject o)
		{
			base.CopyTo(o);

			SqlXmlSchemaCollection xmlSchCols = o as SqlXmlSchemaCollection;
			xmlSchCols.body = body;
		}

		public override bool Equals(object obj)
		{
			var another = obj as SqlXmlSchemaCollection;
			// A null body is accepted here, as in the script and difference code.
			return base.Equals(obj) && string.Equals(body, another.Body);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override void InitializeFromReader(IDataReader reader, bool isReaderComplex)
		{
			Name = reader.GetString(reader.GetOrdinal("name"));
			SchemaName = reader.GetString(reader.GetOrdinal("schema_name"));
			// The text column becomes the body that GetDdlText later quotes.
			Body = reader.GetString(reader.GetOrdinal("text"));
		}

		public override string GetDdlText(IOptionGroup options, IServerInformation serverInformation)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("CREATE XML SCHEMA COLLECTION ");
			sb.Append(GetNameWithSchema(Name, options, serverInformation));
			// AppendLine puts the quoted body on its own line after AS.
			sb.AppendLine(" AS");
			// Single quotes are doubled so that the body stays one N-prefixed Unicode literal; for
			// example, a body a'b becomes N'a''b', and a null body gives N''.
			sb.Append("N'" + (body ?? string.Empty).Replace("'", "''") + "'");
			return sb.ToString();
		}

		public override string GetDropText(IOptionGroup options, IServerInformation serverInformation)
		{
			return FormatDdl("DROP XML SCHEMA COLLECTION {0}", GetNameWithSchema(Name, options, serverInformation));
		}

		public IDbDifference GetDifference(IDbObject target, IOptionGroup options)
		{
			SqlXmlSchemaCollectionDifference difference = null;
			SqlXmlSchemaCollection anotherXmlSch = target as SqlXmlSchemaCollection;
			if (anotherXmlSch == null)
				return null;

			// Slot 0 holds the name state and slot 1 the body state; unchanged slots keep the enum
			// default.
			var propStates = new DifferencePropertyStates[2];
			bool isDifferent = false;

			// Names go through the shared SQL name converter, unlike the ordinal body check below.
			if (MsSql.SqlNameConverter.Instance.Compare(Name, anotherXmlSch.Name, true) != 0)
			{
				propStates[0] = DifferencePropertyStates.Alter;
				isDifferent = true;
			}

			// Bodies are compared ordinal and case-sensitively, so texts that differ only in
			// letter case give a difference.
			if (string.Compare(Body, anotherXmlSch.Body, StringComparison.Ordinal) != 0)
			{
				propStates[1] = DifferencePropertyStates.Alter;
				isDifferent = true;
			}

			// No difference object is built when both checks pass, so callers get null, as they do
			// for a target of another type.
			if (isDifferent)
			{
				difference = new SqlXmlSchemaCollectionDifference(this, anotherXmlSch, options);
				difference.PropertyStates = propStates;
			}

			return difference;
		}

		public IList<ScriptAction> RemoveDependencies(IList<DependencyInfo> dependencies, bool shouldRestoreDependencies)
		{
			return null;
		}

		public bool NeedRemoveDependency(DependencyInfo dependency, IList<ScriptAction> actions)
		{
			// Every dependency is reported as needing removal, regardless of the actions passed
			// in.
			return true;
		}

		public string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation)
		{
			// Only Create and Drop map to script text; other action types return null.
			if (action.Type == ActionType.Create)
				return GetDdlText(options, serverInformation);
			else if (action.Type == ActionType.Drop)
				return GetDropText(options, serverInformation);

			return null;
		}

		public string GetActionTypeDescription(ScriptAction action)
		{
			// Labels come from the MsSql resource set rather than the DbObjectSR set used by the
			// user data type.
			if (action.Type == ActionType.Create)
				return MsSql.DbObjectSqlSR.CreateXmlSchemaCollections;
			else if (action.Type == ActionType.Drop)
				return MsSql.DbObjectSqlSR.DropXmlSchemaCollections;

			return string.Empty;
		}

		public string GetActionDescription(ScriptAction action)
		{
			// The per-object description formats the collection's schema-qualified name into the
			// resource text.
			if (action.Type == ActionType.Create)
				return FormatDdl(MsSql.DbObjectSqlSR.CreateXmlSchemaCollection, NameWithSchema);
			else if (action.Type == ActionType.Drop)
				return FormatDdl(MsSql.DbObjectSqlSR.DropXmlSchemaCollection, NameWithSchema);

			return string.Empty;
		}
	}
}
