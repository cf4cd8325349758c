/*
 * Creates a PgSqlCommand whose UnpreparedExecute flag starts set to true.
 */
using System.Data.Common;
using Devart.Common;
using Devart.Data.PostgreSql;

internal class UnpreparedPgSqlCommand : PgSqlCommand
{
	public UnpreparedPgSqlCommand() : base()
	{
		// Set after the base constructor runs, so each new instance starts with it.
		UnpreparedExecute = true;
	}
}
