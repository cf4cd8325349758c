/*
 * Adapts the shared restore logic to PostgreSQL by treating the word "database" as the database
 * keyword and by tokenizing script text with the PostgreSQL symbol and keyword tables.
 */
using System;
using System.Runtime.CompilerServices;
using Devart.Common;
using Devart.Data.PostgreSql;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.DbObjects.PostgreSql;

namespace Devart.SytaTor.PostgreSql
{
	internal class PgSqlRestore : Restore
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool IsDatabaseSynonym(string lexem)
		{
			// Case is ignored, so "DATABASE" matches too; any other word, or null, gives false.
			return string.Equals(lexem, "database", StringComparison.InvariantCultureIgnoreCase);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Lexer GetLexer(string text)
		{
			// Each call builds a new lexer, so no tokenizing state carries over between texts.
			return new Lexer(text, PgSqlLexem.symbols, PgSqlLexem.keywords, (LexerBehavior)3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlRestore()
		{
		}
	}
}
