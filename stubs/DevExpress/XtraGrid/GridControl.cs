// Stand-in for DevExpress.XtraGrid (DevExpress WinForms), written from the program's callers, which
// only import the namespace: a data grid on the WinForms DataGridView.
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
	public class GridControl : DataGridView
	{
	}
}
