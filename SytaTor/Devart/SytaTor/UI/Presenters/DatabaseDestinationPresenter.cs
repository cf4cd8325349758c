using Devart.SytaTor.UI.Interfaces;

namespace Devart.SytaTor.UI.Presenters
{
	/// <summary>
	/// A database destination: the chosen connection and database; choosing another connection
	/// takes that connection's database (empty when it names none).
	/// </summary>
	public class DatabaseDestinationPresenter : DestinationPresenter, IDatabaseDestinationPresenter
	{
		string databaseName = string.Empty;

		public new IDataConnection Connection
		{
			get { return base.Connection; }
			set
			{
				base.Connection = value;
				DatabaseName = value == null || value.ConnectionSupport == null ? null : value.ConnectionSupport.Database;
			}
		}

		IDataConnection IDestinationPresenter.Connection
		{
			get { return Connection; }
			set { Connection = value; }
		}

		public string DatabaseName
		{
			get { return databaseName; }
			set { databaseName = value ?? string.Empty; }
		}
	}
}
