// Stand-in for DevExpress.XtraEditors.HyperLinkEdit (DevExpress WinForms), written from the
// program's callers: shows its text as a link; a click raises OpenLink, then opens the link unless
// a handler did.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
	public class HyperLinkEdit : BaseEdit
	{
		readonly LinkLabel link;

		public HyperLinkEdit()
		{
			link = new LinkLabel();
			link.Dock = DockStyle.Fill;
			link.AutoEllipsis = true;
			link.LinkClicked += delegate { PerformOpenLink(); };
			Controls.Add(link);
			InnerControl = link;
			Size = new Size(100, 20);
		}

		public event OpenLinkEventHandler OpenLink;

		public override string Text
		{
			get { return link.Text; }
			set
			{
				link.Text = value;
				EditValue = value;
				OnTextChanged(EventArgs.Empty);
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			link.Font = Font;
		}

		void PerformOpenLink()
		{
			OpenLinkEventArgs e = new OpenLinkEventArgs(EditValue ?? Text);
			if (OpenLink != null)
				OpenLink(this, e);
			string target = Convert.ToString(e.EditValue);
			if (!e.Handled && !string.IsNullOrEmpty(target))
				System.Diagnostics.Process.Start(target);
		}
	}
}
