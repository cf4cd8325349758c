/*
 * Owner-draws a DevExpress list box whose items, usually ItemLink entries, appear as an optional
 * icon followed by text, and treats the text area as a clickable link. A click counts only when
 * the left button goes down and comes up on the same item, tracked in lastDown. Hit-testing
 * through IndexFromPointCustom also rejects points to the right of the measured text.
 * OnItemClicked lets ItemClick handlers claim the click first and then, when OpenLinksByDefault is
 * set, opens mailto links through the shell, helpkeyword links through help, and any other link in
 * the web browser service or a new window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Common;
using Devart.SytaTor.Utils;
using Devart.Shell;
using WinUtils = Devart.Shell.Common.Utils.WinUtils;
using MiscUtils = Devart.Shell.Common.Utils.MiscUtils;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// Displays outlook item list
	/// </summary>
	internal class ContentListBox : DevExpress.XtraEditors.ListBoxControl
	{
		protected const int NoMatches = -1;
		/// <summary>
		/// Index of the item under the last left-button press, or -1 when no click is pending; it
		/// is reset on mouse up, on mouse leave and when the pointer moves to another item.
		/// </summary>
		private int lastDown = -1;

		/// <summary>
		/// Matched case-insensitively and only at the start of the link text.
		/// </summary>
		private const string MailPrefix = @"mailto:";
		private const string HelpPrefix = @"helpkeyword:";

		private bool watchMouseMovement;
		private bool showStatusText;
		private bool openLinksByDefault;

		private bool drawSelectedBackground = false;

		/// <summary>
		/// Last vertical scroll state seen by InvalidateIfScrollChanged; only nPos is compared.
		/// </summary>
		private NativeMethods.SCROLLINFO lastVScrollInfo;

		public ContentListBox() : base ()
		{
			WinUtils.FixFPU();
			// Pixel units keep the text height fixed in pixels; systems reporting large fonts get
			// 11.5 instead of 11.
			Font = new Font("Arial", 11, FontStyle.Regular, GraphicsUnit.Pixel);
			if (WinUtils.SystemHasLargeFonts)
				Font = new Font("Arial", 11.5f, FontStyle.Regular, GraphicsUnit.Pixel);

      // These subscriptions route the DevExpress events into the virtual OnMeasureItem and
      // PaintItem.
      DrawItem += ContentListBox_DrawItem;
      MeasureItem += ContentListBox_MeasureItem;
      ScrollInfo.VScroll.VisibleChanged += VScroll_VisibleChanged;
		}

		public override int ItemHeight
		{
			get
			{
				// The getter always derives the height from the font, so a value passed to the
				// setter does not change what it returns. Example: Font.Height 13 gives 17.
				return Font.Height + 4;
			}
			set
			{
				base.ItemHeight = value;
			}
		}

		public bool WatchMouseMovement
		{
			get { return watchMouseMovement; }
			set { watchMouseMovement = value; }
		}

		public bool ShowStatusText
		{
			get { return showStatusText; }
			set 
			{
				// Status text is produced from mouse movement, so enabling it also enables
				// movement tracking; disabling it leaves tracking as it was.
				if (value)
					watchMouseMovement = true;
				showStatusText = value; 
			}
		}

		public bool OpenLinksByDefault
		{
			get { return openLinksByDefault; }
			set { openLinksByDefault = value; }
		}

		public bool DrawSelectedBackground
		{
			get { return drawSelectedBackground; }
			set { drawSelectedBackground = value; }
		}

		/// <summary>
		/// Holds the cursor to restore; it is non-null only while the hand cursor is shown over an
		/// item.
		/// </summary>
		private Cursor oldCursor;

		protected virtual void OnMeasureItem(MeasureItemEventArgs e)
		{
			e.ItemHeight = ItemHeight;
		}

    #region DrawingRelativeEvents
    #region Events

    /// <summary>
    /// ItemClick handlers return a bool, and a true result stops OnItemClicked from opening the
    /// link itself.
    /// </summary>
    public event ItemNotificationHandler ItemClick;
    public event ItemNotificationHandler MouseMoveOverItem;
    public event StatusTextRequestedHandler StatusTextRequested;
    public event DrawItemBackgroundHandler DrawItemBackground;
    #endregion
    #region Methods

    protected override void OnPaint(PaintEventArgs e)
    {
      // With no items, a single background pass covering the whole control, with a null item and
      // index 0, is offered to DrawItemBackground handlers instead of normal painting.
      if (ItemCount == 0)
      {
        DevExpress.XtraEditors.ListBoxDrawItemEventArgs args = new DevExpress.XtraEditors.ListBoxDrawItemEventArgs(new DevExpress.Utils.Drawing.GraphicsCache(e.Graphics),
          Appearance, Bounds, null, 0, DrawItemState.Default);

        OnDrawItemBackground(args);
      }
      else
        base.OnPaint(e);
    }

    protected virtual void OnDrawItemBackground(DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
      if (DrawItemBackground != null)
      {
        // The arguments are copied for the handler, and its Handled flag is copied back to the
        // caller's arguments.
        DevExpress.XtraEditors.ListBoxDrawItemEventArgs args = new DevExpress.XtraEditors.ListBoxDrawItemEventArgs(e.Cache,
          e.Appearance, e.Bounds, e.Item, e.Index, e.State);

        DrawItemBackground(this, args);
        e.Handled = args.Handled;
      }
    }

    protected virtual void PaintItem(DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
      string s = Items[e.Index].ToString();
      SizeF strSize = e.Graphics.MeasureString(s, e.Appearance.Font);
      Rectangle itemRect = e.Bounds;
      // The last item's rectangle is stretched to the bottom of the control so the background also
      // covers the empty area below it. Example: Height 200 and a top of 170 give a height of 30.
      if (e.Index == this.Items.Count - 1)
        itemRect.Height = this.Height - itemRect.Top;

      bool customBackgroundPainting = true;
      if (DrawItemBackground != null)
      {
        DevExpress.XtraEditors.ListBoxDrawItemEventArgs args = new DevExpress.XtraEditors.ListBoxDrawItemEventArgs(e.Cache,
          e.Appearance, itemRect, e.Item, e.Index, e.State);

        OnDrawItemBackground(args);
        // A handler that sets Handled on its arguments suppresses the default background fill.
        customBackgroundPainting = !args.Handled;
      }
      if (customBackgroundPainting)
        e.Graphics.FillRectangle(e.Cache.GetSolidBrush(e.Appearance.BackColor), itemRect);

      int imageLeftOffset = 0;
      // Items that are not ItemLink entries, or that have a negative ImageId, are drawn as text
      // only.
      ItemLink link = Items[e.Index] as ItemLink;
      Image imageToDraw = null;
      if (link != null && link.ImageId >= 0)
      {
        imageToDraw = Devart.Shell.ServiceManager.Images.GetImage(link.ImageId);
        if (imageToDraw != null)
          imageLeftOffset = imageToDraw.Width + 4;
      }

      // The focus rectangle spans only the text plus icon width, not the whole row; NoFocusRect is
      // removed from the state so DrawFocusRectangle actually draws.
      if (e.Index == this.SelectedIndex && Focused)
      {
        // draw a standard drag borders
        DrawItemEventArgs drawItemArgs = new DrawItemEventArgs(e.Graphics, e.Appearance.Font, new Rectangle(e.Bounds.X, e.Bounds.Y, Convert.ToInt32(strSize.Width) + imageLeftOffset, ItemHeight), e.Index, e.State
          & ~DrawItemState.NoFocusRect, e.Appearance.ForeColor, e.Appearance.BackColor);
        if (customBackgroundPainting && DrawSelectedBackground)
          drawItemArgs.DrawBackground();
        drawItemArgs.DrawFocusRectangle();
      }

      if (imageToDraw != null)
        e.Graphics.DrawImage(imageToDraw, e.Bounds.X, e.Bounds.Y + (ItemHeight - imageToDraw.Height) / 2, imageToDraw.Width, imageToDraw.Height);

      // Text starts after the icon and its 4 pixel gap, centred vertically within ItemHeight.
      Point textLocation = new Point(e.Bounds.X + imageLeftOffset, e.Bounds.Y + (ItemHeight - Font.Height) / 2);
      e.Graphics.DrawString(s, Appearance.Font, e.Cache.GetSolidBrush(Appearance.ForeColor), textLocation.X, textLocation.Y);
    }
    #endregion
    #endregion

		#region Overriden methods

		protected override void OnGotFocus(EventArgs e)
		{
			// hack for winxp: select first item if we get focus from someone else and nothing is selected
			// otherwise user will not see the focus
			if (this.SelectedIndex < 0 && Items.Count > 0)
				this.SelectedIndex = 0;

			base.OnGotFocus(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

      // While this control holds the mouse capture, movement can scroll the list, so the scroll
      // position is checked for a repaint.
      if (UnsafeNativeMethods.GetCapture() == Handle)
        InvalidateIfScrollChanged();

			int itemIndex = IndexFromPointCustom(e.X, e.Y);

			// Moving off the pressed item cancels the pending click.
			if (lastDown > -1 && itemIndex != lastDown)
				lastDown = -1;

			if (!watchMouseMovement)
				return;

			// The original cursor is saved only once, on entering an item, and restored once on
			// leaving.
			if (itemIndex >= 0)
			{
				if (oldCursor == null)
				{
					oldCursor = Cursor;
					Cursor = Cursors.Hand;
				}
			}
			else
			{
				if (oldCursor != null)
				{
					Cursor = oldCursor;
					oldCursor = null;
				}
			}

			// Called with -1 when the pointer is not over an item's text.
			OnMouseMoveOverItem(itemIndex);
		}

		protected virtual void OnMouseMoveOverItem(int itemIndex)
		{
			if (MouseMoveOverItem != null)
				MouseMoveOverItem(itemIndex);

			if (showStatusText)
				OnStatusTextRequested(itemIndex);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			lastDown = -1;

			if (showStatusText)
				OnStatusTextRequested(-1);
		}

		protected virtual void OnStatusTextRequested(int index)
		{
			if (StatusTextRequested != null)
			{
				string statusText = null;

				// An out-of-range index, such as -1 on mouse leave, leaves statusText null and so
				// clears the status bar.
				if (index >= 0 && index < Items.Count)
					StatusTextRequested(index, ref statusText);
				
				if (statusText == null)
					ServiceManager.StatusBar.SetText(string.Empty);
				else
					ServiceManager.StatusBar.SetText(statusText);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Left)
			{
				int itemIndex = IndexFromPointCustom(e.X, e.Y);

				// Fires only if the release lands on the same item that was pressed.
				if (itemIndex >= 0 && itemIndex == lastDown)
				{
					OnItemClicked(itemIndex);
				}

				lastDown = -1;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button == MouseButtons.Left)
			{
				lastDown = IndexFromPointCustom(e.X, e.Y);

				// Double clicks and presses outside any item do not arm a click.
				if (lastDown < 0 || lastDown >= Items.Count || e.Clicks > 1)
				{
					lastDown = -1;
				}
			}
		}

		protected virtual void OnItemClicked(int itemIndex)
		{
			if (ItemClick != null)
			{
				if (ItemClick(itemIndex))
					return;
			}

			if (openLinksByDefault && itemIndex >= 0 && Items[itemIndex] is ItemLink)
			{
				string link = (Items[itemIndex] as ItemLink).Link;
				if (String.IsNullOrEmpty(link))
					return;

				// IndexOf equal to 0 tests that the lowercased link starts with the prefix.
				if (link.ToLower().IndexOf(MailPrefix) == 0)
				{
					System.Diagnostics.Process proc = new System.Diagnostics.Process();
					proc.StartInfo.FileName = link;
					proc.StartInfo.UseShellExecute = true;
					proc.Start();
					return;
				}

				if (link.ToLower().IndexOf(HelpPrefix) == 0)
				{
					// Example: "helpkeyword:Foo" is passed to help as "Foo".
					MiscUtils.ShowHelpFromF1Keyword(link.Replace(HelpPrefix, string.Empty));
					return;
				}

				// Without a registered web browser service the link opens in a new window instead.
				IWebBrowserService wbService = (IWebBrowserService)ServiceManager.GetService(typeof(IWebBrowserService));
				if (wbService != null)
					wbService.Navigate(link);
				else
					MiscUtils.OpenLinkNewWindow(link);
			}
		}

		protected virtual int IndexFromPointCustom(int x, int y)
		{
			int itemIndex = base.IndexFromPoint(new Point(x, y));
			// The base index is bounded by the item count before Items is indexed.
			if (itemIndex >= Items.Count)
				itemIndex = -1;
  
			if (itemIndex >= 0)
			{
				using (Graphics g = CreateGraphics())
				{
					ItemLink link = Items[itemIndex] as ItemLink;
					SizeF textSize = g.MeasureString(Items[itemIndex].ToString(), Font);
					int itemWidth = (int)textSize.Width;
					// A fixed 20 pixels is allowed for the icon. Example: text 80 wide with an
					// icon accepts x up to 100; x of 101 returns -1.
					if (link != null && link.ImageId >= 0)
						itemWidth += 20;

					if (x > itemWidth)
						itemIndex = -1;
				}
			}
			return itemIndex;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			// Enter activates the selected item just as a mouse click does.
			if (e.KeyChar == '\r')
			{
				// SelectedIndex may be -1 here; OnItemClicked checks it before
				// indexing Items.
				OnItemClicked(this.SelectedIndex);
			}
		}

    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);

      InvalidateIfScrollChanged();
    }

    private void InvalidateIfScrollChanged()
    {
      // Range, page and position are requested, but only the position decides whether to repaint.
      NativeMethods.SCROLLINFO scrollInfo = new NativeMethods.SCROLLINFO(false);
      scrollInfo.fMask = NativeMethods.ScrollInfoMask.SIF_RANGE | NativeMethods.ScrollInfoMask.SIF_PAGE | NativeMethods.ScrollInfoMask.SIF_POS | NativeMethods.ScrollInfoMask.SIF_TRACKPOS;
      UnsafeNativeMethods.GetScrollInfo(Handle, (int)NativeMethods.ScrollBarTypes.SB_VERT, ref scrollInfo);

      // Example: nPos going from 3 to 5 stores the new state and repaints; an unchanged nPos does
      // nothing.
      if (lastVScrollInfo.nPos != scrollInfo.nPos)
      {
        lastVScrollInfo = scrollInfo;
        Invalidate();
      }
    }
		#endregion

    private void ContentListBox_MeasureItem(object sender, MeasureItemEventArgs e)
    {
      OnMeasureItem(e);
    }

    private void ContentListBox_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
      if (e.Index < 0 || ItemCount == 0)
        return;

      // Handled stops the default DevExpress drawing, since PaintItem draws the whole item.
      e.Handled = true;
      PaintItem(e);
    }

    private void VScroll_VisibleChanged(object sender, EventArgs e)
    {
      // Showing or hiding the scroll bar changes the usable width, so the cached view info is
      // reset and layout recalculated.
      ViewInfo.Reset();
      LayoutChanged();
    }
	}
}
