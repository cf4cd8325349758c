/*
 * Shows one syndication item's title at a time as a link, with previous, next and close buttons.
 * Assigning Feeds resets the shared index and starts a timer whose ticks advance it, wrapping
 * after the last item. Each move goes through Navigate, which shifts the index by one, updates the
 * title and its link tag, and then refreshes which buttons are enabled. Closing only raises
 * CloseClicked for the host to act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.ServiceModel.Syndication;
using System.Windows.Forms;

using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Devart.SytaTor.Studio
{
	/// <summary>
	/// Shows one feed title at a time and moves on every 10 seconds until the user navigates by
	/// hand.
	/// </summary>
	internal class RssNewsPanel : ScalableControl
	{
		List<SyndicationItem> feeds;
		Timer timer;
		/// <summary>
		/// Position in feeds of the item being shown. Navigate shifts it by one and UpdataButtons
		/// reads it.
		/// </summary>
		int currentFeedIndex = 0;

		IContainer components;
		PanelControl panel;
		TransparentButton btNext;
		TransparentButton btPred;
		TransparentButton btClose;
		TableLayoutPanel layout;
		PictureBox image;
		BorderControl topLine;
		HyperLinkEdit lbTitle;
		LabelControl lbText;

		public RssNewsPanel()
		{
			InitializeComponent();
			
			image.Image = ServiceManager.Images.GetImage(47);
			
			btClose.Kind = ButtonPredefines.Close;
			btPred.Kind = ButtonPredefines.DropDownLeftBottom;
			btNext.Kind = ButtonPredefines.DropDownRightBottom;

			timer = new Timer();
			// The interval is in milliseconds, so ticks come every 10 seconds.
			timer.Interval = 10000;
			timer.Tick += timer_Tick;

			// Adding the timer to components lets Dispose release it along with the child
			// controls.
			components.Add(timer);
		}

		public event EventHandler CloseClicked;

		public List<SyndicationItem> Feeds
		{
			get
			{
				return feeds;
			}
			set
			{
				feeds = value;
				// The index starts at -1 so the first Navigate shows item 0. A null or empty list
				// stops the timer and leaves the title untouched.
				if (feeds != null && feeds.Count > 0)
				{
					currentFeedIndex = -1;
					Navigate(true);
					timer.Start();
				}
				else
				{
					timer.Stop();
				}
			}
		}

		private void btPred_Click(object sender, EventArgs e)
		{
			// Manual navigation stops rotation. Only assigning Feeds again restarts the timer.
			timer.Stop();
			Navigate(false);
		}
		
		private void UpdataButtons()
		{
			// With three items, index 0 disables previous, index 2 disables next and index 1
			// enables both.
			btPred.Enabled = currentFeedIndex > 0;
			btNext.Enabled = currentFeedIndex < feeds.Count - 1;
		}

		private void btNext_Click(object sender, EventArgs e)
		{
			timer.Stop();
			Navigate(true);
		}

		private void btClose_Click(object sender, EventArgs e)
		{
			if (CloseClicked != null)
			{
				CloseClicked(this, EventArgs.Empty);
			}
		}

		void Navigate(bool next)
		{
			if (next)
			{
				currentFeedIndex ++;
			}
			else
			{
				currentFeedIndex --;
			}
			// Navigate does not check bounds. The disabled buttons and the timer's wrap keep the
			// index in range.
			lbTitle.Text = feeds[currentFeedIndex].Title.Text;
			// The tag holds only the item's first link, which is later appended to the site root.
			lbTitle.Tag = feeds[currentFeedIndex].Links[0].Uri;
			UpdataButtons();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// When the last item is showing, rotation wraps back to the first.
			if (!btNext.Enabled)
			{
				currentFeedIndex = - 1;
			}
			Navigate(true);
		}

		private void lbTitle_OpenLink(object sender, OpenLinkEventArgs e)
		{
			// Marked handled so the editor does not open the link itself.
			e.Handled = true;
			Control control = (Control) sender;
			// Uses the tag stored by Navigate, formats it into the site address and opens it in a
			// window named "startpage".
			MiscUtils.OpenLinkNewWindow(ServiceManager.Shell.ProductInfo, string.Format("http://www.devart.com/{0}", control.Tag), "startpage");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			panel = new PanelControl();
			lbTitle = new HyperLinkEdit();
			lbText = new LabelControl();
			topLine = new BorderControl();
			layout = new TableLayoutPanel();
			image = new PictureBox();
			btNext = new TransparentButton();
			btPred = new TransparentButton();
			btClose = new TransparentButton();
			layout.SuspendLayout();
			panel.SuspendLayout();
			SuspendLayout();
			// 
			// layout
			// 
			layout.Name = "layout";
			layout.Dock = DockStyle.Fill;
			layout.Location = new Point(0, 0);
			layout.Controls.Add(image, 0, 0);
			layout.Controls.Add(lbTitle, 1, 0);
			layout.Controls.Add(btPred, 2, 0);
			layout.Controls.Add(btNext, 3, 0);
			layout.Controls.Add(btClose, 4, 0);
			layout.RowCount = 1;
			layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			layout.ColumnCount = 5;
			layout.ColumnStyles.Add(new ColumnStyle());
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			layout.ColumnStyles.Add(new ColumnStyle());
			layout.ColumnStyles.Add(new ColumnStyle());
			layout.ColumnStyles.Add(new ColumnStyle());
			// 
			// image
			// 
			image.Name = "image";
			image.Anchor = AnchorStyles.Left;
			image.Size = new Size(16, 16);
			image.Margin = new Padding(4, 0, 4, 0);
			// 
			// btNext
			// 
			btNext.Name = "btNext";
			btNext.ImageLocation = ImageLocation.MiddleCenter;
			btNext.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			btNext.Margin = new Padding(0, 0, 8, 0);
			btNext.Size = new Size(16, 16);
			btNext.Click += btNext_Click;
			// 
			// btPred
			// 
			btPred.Name = "btPred";
			btPred.ImageLocation = ImageLocation.MiddleCenter;
			btPred.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			btPred.Margin = new Padding(0);
			btPred.Size = new Size(16, 16);
			btPred.Click += btPred_Click;
			// 
			// btClose
			// 
			btClose.Name = "btClose";
			btClose.ImageLocation = ImageLocation.MiddleCenter;
			btClose.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			btClose.Margin = new Padding(0);
			btClose.Size = new Size(16, 16);
			btClose.Click += btClose_Click;
			// 
			// topLine
			// 
			topLine.Name = "topLine";
			topLine.Dock = DockStyle.Top;
			topLine.Height = 1;
			// 
			// panel
			// 
			panel.Name = "panel";
			panel.Padding = new Padding(3);
			panel.Dock = DockStyle.Fill;
			panel.Location = new Point(0, 0);
			panel.AutoSize = true;
			panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			panel.BorderStyle = BorderStyles.NoBorder;
			panel.Controls.Add(layout);
			// 
			// lbTitle
			// 
			lbTitle.Font = new Font(lbTitle.Font.FontFamily, 12f);
			lbTitle.Name = "lbTitle";
			lbTitle.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			lbTitle.Margin = new Padding(0);
			lbTitle.BorderStyle = BorderStyles.NoBorder;
			lbTitle.OpenLink += lbTitle_OpenLink;
			// 
			// lbText
			// 
			lbText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lbText.Margin = new Padding(0);
			lbText.Name = "lbText";
			lbText.AllowHtmlString = true;
			lbText.AutoSizeMode = LabelAutoSizeMode.Vertical;
			// 
			// RssNewsPanel
			// 
			Controls.Add(panel);
			Controls.Add(topLine);
			layout.ResumeLayout(false);
			layout.PerformLayout();
			panel.ResumeLayout(false);
			panel.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
