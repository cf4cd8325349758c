// Stand-in for DevExpress.XtraEditors.PanelControl and XtraScrollableControl (DevExpress WinForms),
// written from the program's callers: a panel with a border style, and a scrollable container.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
	public class PanelControl : Panel
	{
		BorderStyles borderStyle;

		public PanelControl()
		{
			BorderStyle = BorderStyles.Default;
		}

		public new BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
					: System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}
	}

	public class XtraScrollableControl : ScrollableControl
	{
		public XtraScrollableControl()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
	}
}
