/*
 * Shows four product resource links in a borderless list that fills the control, with URLs read
 * from the shell's product info. Fill adds the links, and moving over an item reports its link as
 * status text. Item backgrounds are painted by the owning frame, so Frame must be set before the
 * list draws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devexpress = DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Devart.SytaTor.StartPage
{
	using Devart.Shell;

	internal sealed class ResourcesControl : Control, IContentControl
	{
		IFrameControl frame;
		ContentListBox lbxResources;
		public event EventHandler ContentResized;

		public Size MinimalSize
		{
			get {
				// Width is fixed at 190; height is one row per item plus 10. For example, 4 items
				// at the 18-pixel ItemHeight give 82.
				return new Size (190, this.lbxResources.ItemHeight * this.lbxResources.Items.Count + 10);
			}
		}

		public IFrameControl Frame
		{ get { return frame; } set { frame = value; } }

		public ResourcesControl()
		{
			InitializeComponent();
		}

		public void Fill()
		{
			// This guard keeps repeated calls from adding the links twice.
			if (lbxResources.Items.Count == 0)
			{
				IProductInfo info = ServiceManager.Shell.ProductInfo;
				lbxResources.Items.Add(new ItemLink(StudioSR.StartPageDevart, info.GetString(ProductInfoString.UDProductHomeUrl), 47));
				lbxResources.Items.Add(new ItemLink(StudioSR.StartPageProductHome, info.GetString(ProductInfoString.ProductHomeUrl), 48));
				lbxResources.Items.Add(new ItemLink(StudioSR.StartPageForum, info.GetString(ProductInfoString.ProductForumUrl), 50));
				lbxResources.Items.Add(new ItemLink(StudioSR.StartPageSupport, info.GetString(ProductInfoString.UDProductSupportAndFeedback), 49));
			}
		}

		protected override void OnSizeChanged (EventArgs e) {
			base.OnSizeChanged (e);
			lbxResources.Invalidate();
		}

		private void InitializeComponent()
		{
			lbxResources = new ContentListBox();
			SuspendLayout();
			// 
			// lbxResources
			// 
			this.lbxResources.Name = "lbxResources";
			this.lbxResources.BorderStyle = BorderStyles.NoBorder;
			this.lbxResources.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.lbxResources.Dock = DockStyle.Fill;
			this.lbxResources.Location = new System.Drawing.Point(0, 0);
			this.lbxResources.BackColor = Color.White;
			lbxResources.OpenLinksByDefault = true;
			lbxResources.ShowStatusText = true;
			lbxResources.ItemHeight = 18;
			lbxResources.Appearance.ForeColor = Color.FromArgb(82, 127, 189);
			lbxResources.StatusTextRequested += new StatusTextRequestedHandler(lbxResources_StatusTextRequested);
			lbxResources.DrawItemBackground += new DrawItemBackgroundHandler(this.lbxResources_DrawItemBackground);
			// 
			// ResourceControl
			//
			this.Name = "ResourceControl";
			this.BackColor = Color.White;
			this.Size = new System.Drawing.Size(190, 70);
			this.TabStop = false;
			this.Controls.Add(this.lbxResources);
			this.ResumeLayout(false);
		}

		private void lbxResources_StatusTextRequested(int index, ref string text)
		{
			text = ((ItemLink)lbxResources.Items[index]).Link;
		}

		private void lbxResources_DrawItemBackground(object sender, Devexpress.ListBoxDrawItemEventArgs e)
		{
			// Frame is assigned when a ContentFrameControl takes this control as its Content.
			// Marking the event handled leaves the frame's image as the only item background.
			this.frame.DrawBackground((Control)sender, e.Graphics, e.Bounds, System.Drawing.Point.Empty);
			e.Handled = true;
		}
	}
}
