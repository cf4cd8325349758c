// Stand-in for DevExpress.XtraTab (DevExpress WinForms), written from the program's callers: a tab
// control whose pages carry a tooltip.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
	public class XtraTabPage : TabPage
	{
		public XtraTabPage()
		{
			UseVisualStyleBackColor = true;
		}

		/// <summary>The tip shown over the page's tab.</summary>
		public string Tooltip
		{
			get { return ToolTipText; }
			set { ToolTipText = value; }
		}
	}

	public class XtraTabControl : TabControl
	{
		public XtraTabControl()
		{
			ShowToolTips = true;
		}

		public XtraTabPage SelectedTabPage
		{
			get { return SelectedTab as XtraTabPage; }
			set { SelectedTab = value; }
		}
	}
}
