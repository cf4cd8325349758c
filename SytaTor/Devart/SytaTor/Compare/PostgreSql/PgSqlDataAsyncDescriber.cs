using System;
using System.Collections.Generic;
using System.Data;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Describe;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.DbObjectModels.PostgreSql.Describe;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// Describes a PostgreSQL database for a data comparison: the catalog queries of
	/// PgMetadataSql, one per kind of object, each row made a model by CreateObjectModelHelper.
	/// The models are those of the database model, its schemas, tables, views, columns,
	/// constraints, indexes, triggers, rules and trigger functions; the binder joins them.
	/// </summary>
	public class PgSqlDataAsyncDescriber : PgSqlServerObjectsMapper, IDataAsyncDescriber
	{
		private readonly ISchemaObjectNameConverter converter;
		private readonly DataTypeHelper dataTypeHelper;
		private ServerLocation location;
		private bool cancelRequested;

		bool IAsyncOperation.CancelRequested
		{
			get { return cancelRequested; }
		}

		void IAsyncOperation.Cancel()
		{
			cancelRequested = true;
			Cancel();
		}

		public PgSqlDataAsyncDescriber(IIocContainer container)
		{
			converter = container.IsRegistered<ISchemaObjectNameConverter>() ? container.Resolve<ISchemaObjectNameConverter>() : null;
			dataTypeHelper = (DataTypeHelper)container.Resolve<IDataTypeHelper>();
		}

		/// <summary>
		/// The database of one side of a data comparison, which the comparison describes.
		/// </summary>
		public void Initialize(ServerObjectSourceConnection connection, IOptionGroup options)
		{
			Connection = connection;
		}

		public ServerObjectSourceConnection Connection { get; private set; }

		protected override IList<DescribeObjectsQuery> GetQueries(IServerInformation serverInformation)
		{
			return new List<DescribeObjectsQuery>
			{
				new DescribeObjectsQuery(PgMetadataSql.GetSchemasText(serverInformation),
					(reader, info) => Add(CreateObjectModelHelper.CreateSchema(reader, location, DatabaseName, converter)), "Schemas"),
				new DescribeObjectsQuery(PgMetadataSql.GetTablesText(serverInformation),
					(reader, info) => Add(CreateObjectModelHelper.CreateTable(reader, location, DatabaseName, converter)), "Tables"),
				new DescribeObjectsQuery(PgMetadataSql.GetViewsText(serverInformation),
					(reader, info) => Add(CreateObjectModelHelper.CreateView(reader, location, DatabaseName, converter)), "Views"),
				new DescribeObjectsQuery(PgMetadataSql.GetColumnsText(serverInformation, DbObjectType.Table | DbObjectType.View),
					(reader, info) => Add(CreateObjectModelHelper.CreateColumn(reader, location, DatabaseName, dataTypeHelper, converter)), "Columns"),
				new DescribeObjectsQuery(PgMetadataSql.GetConstraintsText(serverInformation),
					(reader, info) => Add(WithFullDefinition(CreateObjectModelHelper.CreateConstraint(reader, location, DatabaseName, converter), reader)), "Constraints"),
				new DescribeObjectsQuery(PgMetadataSql.GetIndexesText(serverInformation),
					(reader, info) => Add(CreateObjectModelHelper.CreateIndex(reader, location, DatabaseName, converter)), "Indexes"),
				new DescribeObjectsQuery(PgMetadataSql.GetTriggersText(serverInformation),
					(reader, info) => Add(CreateObjectModelHelper.CreateTrigger(reader, location, DatabaseName, converter)), "Triggers"),
				new DescribeObjectsQuery(PgMetadataSql.GetRulesText(serverInformation),
					(reader, info) => Add(CreateObjectModelHelper.CreateRule(reader, location, DatabaseName, converter)), "Rules"),
				new DescribeObjectsQuery(PgMetadataSql.GetFunctionsText(serverInformation),
					(reader, info) => Add(CreateObjectModelHelper.CreateFunction(reader, location, DatabaseName, converter)), "Functions")
			};
		}

		/// <summary>
		/// The models are located on the connection the queries run on, in the side's database;
		/// the database model, the root of the others, is made before the first query.
		/// </summary>
		protected override DescribeQueryExecutor CreateExecutor(IList<DescribeObjectsQuery> queries, IDataConnectionSupport connectionSupport)
		{
			location = new ServerLocation(connectionSupport);
			IDbObjectModel database = CreateObjectModelHelper.CreateDatabase(DatabaseName, location, converter);
			describeData.SetRootObject(DbObjectType.Database, database);
			Add(database);
			DescribeQueryExecutor executor = base.CreateExecutor(queries, connectionSupport);
			executor.Database = DatabaseName;
			return executor;
		}

		/// <summary>
		/// A foreign key's definition as 007's DDL adds it back: the server's definition (its
		/// columns and REFERENCES part) after the key's name, with the referenced table
		/// qualified by its schema. A check constraint's or unique key's definition is put
		/// after its name, so each is added back under it.
		/// </summary>
		private IDbObjectModel WithFullDefinition(DbObjectModel model, IDataReader reader)
		{
			if (model is PgSqlCheckConstraintModel || model is PgSqlUniqueKeyModel)
			{
				IPgSqlConstraintPropertyProvider constraint = (IPgSqlConstraintPropertyProvider)model;
				constraint.DefinitionText = "CONSTRAINT " + model.ModelName.ValidName + " " + constraint.DefinitionText;
				return model;
			}
			PgSqlForeignKeyModel key = model as PgSqlForeignKeyModel;
			const string references = "REFERENCES ";
			int start = key != null ? key.DefinitionText.IndexOf(references, StringComparison.Ordinal) : -1;
			int end = start < 0 ? -1 : key.DefinitionText.IndexOf('(', start);
			if (end < 0)
				return model;
			start += references.Length;
			string table = converter.Validate(reader.GetString(reader.GetOrdinal(PgMetadataConstraintColumns.ReferencedTableSchema)), ValidateOptions.QuotedIfRequired) + "."
				+ converter.Validate(reader.GetString(reader.GetOrdinal(PgMetadataConstraintColumns.ReferencedTableName)), ValidateOptions.QuotedIfRequired);
			key.DefinitionText = "CONSTRAINT " + key.ModelName.ValidName + " " + key.DefinitionText.Substring(0, start) + table + key.DefinitionText.Substring(end);
			return model;
		}

		private void Add(IDbObjectModel model)
		{
			describeData.Objects.Add(model);
		}
	}
}
