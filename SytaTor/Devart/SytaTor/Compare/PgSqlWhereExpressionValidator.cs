/*
 * Gives the base validator two PostgreSQL query shapes, in which {0} takes the table and {1} takes
 * the expression.
 */
using Devart.SytaTor.Compare;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.Compare
{
  public sealed class PgSqlWhereExpressionValidator : WhereExpressionValidator
	{
	  public PgSqlWhereExpressionValidator()
		{
			// LIMIT 0 lets the statement run without returning any rows.
			QueryTemplates.Add("SELECT * FROM {0} WHERE {1} LIMIT 0");
			QueryTemplates.Add("SELECT *, CASE WHEN ({1}) THEN 1 ELSE 0 END as Match FROM {0} LIMIT 1");
		}
	}
}
