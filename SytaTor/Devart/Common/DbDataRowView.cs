using System.Data;

namespace Devart.Common
{
	/// <summary>
	/// A row of a DbDataTable as bound controls see it.
	/// </summary>
	public class DbDataRowView
	{
		private readonly DataRowView view;

		public DbDataRowView(DataRowView view)
		{
			this.view = view;
		}

		public DataRowView View { get { return view; } }

		public DataRow Row { get { return view.Row; } }
	}
}
