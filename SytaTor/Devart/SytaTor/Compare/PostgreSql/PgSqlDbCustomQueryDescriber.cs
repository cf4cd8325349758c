using Devart.Shell;
using Devart.SytaTor.DbObjectModels.Controllers;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// Describes a user's query through 007's PostgreSQL custom-query model describer.
	/// </summary>
	public class PgSqlDbCustomQueryDescriber : DbCustomQueryDescriber
	{
		public PgSqlDbCustomQueryDescriber(IIocContainer container)
			: base(container)
		{
		}

		protected override DbCustomQueryModelDescriber CreateModelDescriber()
		{
			return new PgSqlDbCustomQueryModelDescriber(Container);
		}
	}
}
