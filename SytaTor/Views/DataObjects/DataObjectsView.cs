/*
 * Returns a table's schema name: its Owner when the table has no model, otherwise the name of the
 * model's parent.
 */
using Devart.SytaTor.Compare;
using Devart.Shell;
using Devart.SytaTor;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using Devart.Data.PostgreSql;

namespace Views.DataObjects
{
	class DataObjectsView : DataObjectsViewControl
	{
		protected override string GetTableSchema(IDbTable table)
		{
			return table.Model == null ?
				table.Owner :
				table.Model.Parent.Name;
		}
	}
}
