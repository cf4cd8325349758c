/*
 * Provides PostgreSQL's DML rules: it reports that no pre-DML step changes the session
 * irreversibly, and it refuses any request for pre-DML statements. It also returns its stored
 * post-DML list and permits inserting into and updating every column.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.PostgreSql
{
	internal class PgSqlDmlObjectHelper : IDmlObjectHelper
	{
		private IList<string> postDmlStatements;

		public bool PreDmlModifiesSessionIrreversibly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<string> GetPreDmlStatements(IDbTable table, IList<int> usedColumns)
		{
			// Callers must not ask this helper for pre-DML statements, because every call fails
			// instead of returning an empty list.
			throw new NotSupportedException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<string> GetPostDmlStatements()
		{
			return postDmlStatements;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CanInsertInto(IDbColumn column)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CanUpdateColumn(IDbColumn column)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlDmlObjectHelper()
		{
		}
	}
}
