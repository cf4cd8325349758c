/*
 * Supplies the PostgreSQL executor, which runs each describe query as its own command instead of
 * one joined script. It walks the query list with an enumerator and reuses one command, replacing
 * its text and executing it on each call. Because each call runs one query in list order, result
 * set n still pairs with queries[n].
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;

using Devart.Common;
using Devart.Data.PostgreSql;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Describe;
using Devart.SytaTor.Repository;
using Devart.Shell;

namespace Devart.SytaTor.DbObjectModels.PostgreSql.Describe
{
	public abstract class PgSqlServerObjectsMapper : ServerObjectsDescriber
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DescribeQueryExecutor CreateExecutor(IList<DescribeObjectsQuery> queries, IDataConnectionSupport connectionSupport)
		{
			return new PgSqlDescribeQueryExecutor(queries, connectionSupport);
		}
	}

	public class PgSqlDescribeQueryExecutor : DescribeQueryExecutor
	{
		private IEnumerator<DescribeObjectsQuery> enumerator;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlDescribeQueryExecutor(IList<DescribeObjectsQuery> queries, IDataConnectionSupport connectionSupport)
			: base(queries, connectionSupport)
		{
			this.enumerator = queries.GetEnumerator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IDataReader MoveFirst()
		{
			InitializeConnection();
			// for initialize next MoveNext()
			command = CreateCommand(string.Empty);
			// Consumes the first query, so the describer must read that result before calling
			// MoveNext.
			return MoveNext();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IDataReader MoveNext()
		{
			if (enumerator.MoveNext())
			{
				command.CommandText = enumerator.Current.Text;
				return dataReader = command.ExecuteReader();
			}
			// Null once every query has run, which ends the describer's loop.
			return null;
		}
	}
}
