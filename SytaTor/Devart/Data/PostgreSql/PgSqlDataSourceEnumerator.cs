using System.Data;
using System.Data.Common;
using System.Net.Sockets;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Lists the PostgreSQL servers it can find: one listening on this machine's default port.
	/// </summary>
	public class PgSqlDataSourceEnumerator : DbDataSourceEnumerator
	{
		public override DataTable GetDataSources()
		{
			DataTable table = new DataTable("DataSources");
			table.Columns.Add("Host", typeof(string));
			table.Columns.Add("Port", typeof(int));
			try
			{
				using (TcpClient client = new TcpClient())
				{
					if (client.ConnectAsync("localhost", 5432).Wait(1000))
						table.Rows.Add("localhost", 5432);
				}
			}
			catch (System.AggregateException)
			{
			}
			return table;
		}
	}
}
