/*
 * A start-page list box that shows the recent-file list of the document service and opens or
 * activates a file when its entry is clicked. Fill clears the items and rebuilds them from
 * RecentFiles, skipping paths that no longer exist and adding a placeholder entry when nothing is
 * left. A ListChanged event refills at once if the control can take focus; otherwise it sets
 * requiresReFill, which a one-second timer applies later. Measuring, painting and hit testing use
 * the same layout: a left icon column of maxImageWidth, a name line, a path line below it, and
 * fixed paddings. openingDocuments tracks paths sent to the editor whose windows have not yet been
 * created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Devart.Shell;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Devart.Shell.UI;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// Represents clases that provides a method that returns an instance of the FileInfo class by the file path.
	/// </summary>
	/// <param name="fullPath">The path to the file.</param>
	/// <returns>An instance of the FileInfo class.</returns>
	internal delegate FileInfo GetFileInfoDelegate(string fullPath);

	/// <summary>
	/// Represents the ListBox control used for displaying recently open files.
	/// </summary>
	internal sealed partial class RecentFilesControl : ContentListBox, IContentControl
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="RecentFilesControl" /> class.
		/// </summary>
		public RecentFilesControl()
			: this(null, null)
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="RecentFilesControl" /> class.
		/// </summary>
		/// <param name="appearance">A <see cref="RecentFilesControlAppearance" /> object that specifies an appearance of the control.</param>
		/// <param name="getFileInfo">A delegate that returns file information by the file path.</param>
		public RecentFilesControl(RecentFilesControlAppearance appearance, GetFileInfoDelegate getFileInfo)
		{
			// A null appearance falls back to default settings, so the fonts and colors used in
			// painting always exist.
			if (appearance == null)
				appearance = new RecentFilesControlAppearance();
			this.appearance = appearance;
			// UpdateGraphicObjects reads the border color through the Appearance property, so the
			// field has to be assigned before this call.
			UpdateGraphicObjects(appearance);

			// Without a supplied delegate, the control's own GetFileInfo builds the entries.
			// LoadFilesTopics calls whichever delegate is stored here and skips any null result.
			if (getFileInfo == null)
				getFileInfo = new GetFileInfoDelegate(GetFileInfo);
			this.getFileInfo = getFileInfo;

			openingDocuments = new List<string>();
			this.BorderStyle = BorderStyles.NoBorder;
			WatchMouseMovement = true;
			this.Size = new Size(250, 300);
			OpenLinksByDefault = true;
			// EllipsisPath trims the middle of a long path and keeps its end, while formatData
			// trims at the end. Both are no-wrap, so each string stays on one line.
			formatFilePath = new StringFormat();
			formatFilePath.Trimming = StringTrimming.EllipsisPath;
			formatFilePath.FormatFlags = StringFormatFlags.NoWrap;
			formatData = new StringFormat();
			formatData.Trimming = StringTrimming.EllipsisCharacter;
			formatData.FormatFlags = StringFormatFlags.NoWrap;

			// The subscription comes last, so a Fill triggered by ListChanged finds the formats
			// and the delegate already set.
			AdviseRecentEvents();
		}		
		#endregion		

		#region Constants
		private const int maxDataWidth = 200;
		private const int paddingVertical = 5;
		private const int paddingHorisontal = 5;
		private const float twoThirds = 0.6666667f;
		#endregion


		#region Fields
		private RecentFilesControlAppearance appearance;

		private IFrameControl frame;
		private SolidBrush brushHeader;
		private SolidBrush brushDesc;

		private Pen penBorder;
		private StringFormat formatData;
		private StringFormat formatFilePath;
		private IList<string> openingDocuments;

		/// <summary>
		/// The width is recomputed by GetMinSize, and MinimalSize reports this height unchanged.
		/// </summary>
		private Size minSize = new Size(1000, 300);
		private Timer updateTimer;

		/// <summary>
		/// A value indicating whether the re-filling is required of the control.
		/// </summary>
		private bool requiresReFill;
		private Color leftCornerColor = Color.White;
		private Color rightCornerColor = Color.White;
		/// <summary>
		/// Text starts after this column, and hit testing rejects x positions left of it.
		/// </summary>
		private int maxImageWidth = 56;

		private GetFileInfoDelegate getFileInfo;
		#endregion

		
		#region Properties
		/// <summary>
		/// Gets a minimal size of the control.
		/// </summary>
		public Size MinimalSize
		{
			// GetMinSize calls Fill, so every read of this property reloads the items.
			get { return new Size(GetMinSize(), this.minSize.Height); }
		}

		/// <summary>
		/// Provides access to the Frame, an object that can be queried for interfaces and use other features of its parent MDI container.
		/// </summary>
		public IFrameControl Frame
		{
			get { return frame; }
			set
			{
				frame = value;
				if (frame != null)
				{
					// These two colors become the outer ends of the delimiter gradients in
					// PaintItem.
					leftCornerColor = frame.GetBackColor(0, 1);
					rightCornerColor = frame.GetBackColor(1, 1);
				}
			}
		}

		/// <summary>
		/// Gets or sets appearance settings of the control.
		/// </summary>
		/// <value>The appearance settings of the control.</value>
		[Browsable(false)]
		public RecentFilesControlAppearance Appearance
		{
			get { return appearance; }
			set
			{
				appearance = value;
				UpdateGraphicObjects(appearance);
				// Repaints so the next paint uses the brushes that were just rebuilt.
				Invalidate();
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the control was resized
		/// </summary>
		public event EventHandler ContentResized;
		#endregion

		#region Methods
		/// <summary>
		/// Fills up the control
		/// </summary>
		public void Fill()
		{
			// ReloadItems clears the items before loading, so repeated calls do not duplicate
			// entries.
			ReloadItems();
			requiresReFill = false;
		}
		/// <summary>
		/// Raises the MeasureItem event.
		/// </summary>
		/// <param name="e">A MeasureItemEventArgs that contains the event data.</param>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Measurement happens only with a graphics object and an in-range index; otherwise the
			// default item height is kept.
			if (e.Graphics != null && e.Index >= 0 && e.Index < this.Items.Count)
			{
				// The vertical scrollbar width is excluded, as in PaintItem and hit testing, so
				// measured heights match the painted layout.
				int itemWidth = this.Width - (this.ScrollInfo.VScrollVisible ? SystemInformation.VerticalScrollBarWidth : 0);
				Size realItemSize = GetRealItemSize(e.Index, itemWidth);
				e.ItemHeight = realItemSize.Height;
				e.ItemWidth = itemWidth;
			}
		}
		/// <summary>
		/// Draws a ListBox item.
		/// </summary>
		/// <param name="e">A ListBoxDrawItemEventArgs that contains the event data.</param>
		protected override void PaintItem(ListBoxDrawItemEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = e.Bounds;

			// The last item's bounds are stretched to the bottom of the control, so the frame
			// background also covers the empty area below the list.
			if (e.Index == Items.Count - 1)
			{
				bounds.Height = (Height - bounds.Top);
			}

			if (frame != null)
				frame.DrawBackground(this, g, bounds, Point.Empty);

			FileInfo item = (FileInfo)Items[e.Index];
			Image image = item.Image;
			// This local shadows the constant and holds the width available for text.
			int maxDataWidth = bounds.Width - (this.ScrollInfo.VScrollVisible ? SystemInformation.VerticalScrollBarWidth : 0) - paddingHorisontal * 2;
			var lastModifiedSize = g.MeasureString(StudioSR.LastModified + " " + item.LastModifiedString, appearance.ItemDescriptionFont, maxDataWidth);
			// The name's width is limited so it does not run into the last-modified text on the
			// right.
			var headerSize = this.GetHeaderSize(g, item.Name, maxDataWidth - (int)lastModifiedSize.Width - maxImageWidth);
			var descSize = g.MeasureString(item.Path, appearance.ItemDescriptionFont, maxDataWidth, formatFilePath);
			// With an image, the name and path are centered against it. For example, image 48,
			// name 16 and path 14 give (48-30)/2 = 9. Without an image the padding is a fixed 5.
			var padding = image != null ? (image.Height - (int)(headerSize.Height + descSize.Height)) / 2 : paddingVertical;
			// The path block is made at least two thirds as tall as the image (48 gives 32), so
			// the selection rectangle built from descRect.Bottom covers the icon.
			descSize.Height = image != null ? Math.Max(descSize.Height, image.Height * twoThirds) : descSize.Height;
			RectangleF headerRect = new RectangleF() { X = bounds.Left + paddingHorisontal + maxImageWidth, Y = bounds.Top + padding, Width = headerSize.Width, Height = headerSize.Height };
			RectangleF descRect = new RectangleF() { X = bounds.Left + paddingHorisontal + maxImageWidth, Y = bounds.Top + padding + headerSize.Height, Width = bounds.Width, Height = descSize.Height };

			// The placeholder entry is drawn as plain end-trimmed text, without an image,
			// selection or delimiter.
			if (item.IsEmpty)
			{
				g.DrawString(item.Name, appearance.ItemHeaderFont, brushHeader, headerRect, formatData);
				g.DrawString(item.Path, appearance.ItemDescriptionFont, brushDesc, descRect, formatData);
				return;
			}

			// Set to false only for the focused selected item, whose dotted border replaces the
			// delimiter line.
			bool fonDrawn = true;

			if (e.Index == SelectedIndex)
			{
				// The selection spans from the item's top to the bottom of the path block plus one
				// padding.
				Rectangle selectedRect = new Rectangle(bounds.Location, new Size(bounds.Width - 1, (int)descRect.Bottom - bounds.Top + paddingVertical));

				// For a height of 60, topHeight is 40. topBackgroundRect is then the lower strip
				// (offset 40, height 20) with the gradient, and bottomBackgroundRect is the upper
				// 40 pixels in solid SelectionTopColor.
				var topHeight = (int)((float)selectedRect.Height * twoThirds);
				Rectangle topBackgroundRect = new Rectangle(selectedRect.X + 1, selectedRect.Y + topHeight, selectedRect.Width - 1, selectedRect.Height - topHeight);
				Rectangle bottomBackgroundRect = new Rectangle(selectedRect.X + 1, selectedRect.Y + 1, selectedRect.Width - 1, topHeight);

				LinearGradientBrush selectedBrush = new LinearGradientBrush(new Point(0, topBackgroundRect.Top),
					new Point(0, topBackgroundRect.Top + topHeight),
					appearance.SelectionTopColor,
					appearance.SelectionBottomColor);
				SolidBrush selectedBottomBrush = new SolidBrush(appearance.SelectionTopColor);

				// The finally block releases both brushes even if drawing throws.
				try
				{
					g.FillRectangle(selectedBrush, topBackgroundRect);
					g.FillRectangle(selectedBottomBrush, bottomBackgroundRect);

					if (Focused)
					{
						g.DrawRectangle(this.penBorder, selectedRect);
						fonDrawn = false;
					}
				}
				finally
				{
					selectedBrush.Dispose();
					selectedBottomBrush.Dispose();
				}
			}

			if (fonDrawn)
			{
				// The delimiter is two gradient lines that meet at the midpoint keyX, each fading
				// from a corner color to DelimiterColor, so the line blends into the background at
				// both ends.
				int lineStartY = (int)descRect.Y + paddingVertical * 2;
				Pen leftPen = new Pen(new LinearGradientBrush(new Point((int)descRect.X, lineStartY),
					new Point((int)((descRect.X + descRect.Width) * 0.5) + 1, lineStartY),
					leftCornerColor, appearance.DelimiterColor));
				Pen rightPen = new Pen(new LinearGradientBrush(
					new Point((int)((descRect.X + descRect.Width) * 0.5) - 1, lineStartY),
					new Point((int)descRect.Right, lineStartY),
					appearance.DelimiterColor, rightCornerColor));
				// The line sits below the name and path heights plus ten pixels of padding,
				// measured from the item's top.
				int lineHeight = (int)(bounds.Y + headerSize.Height + descSize.Height + paddingVertical * 2);

				int keyX = (int)((descRect.X + descRect.Width) * 0.5);
				g.DrawLine(leftPen, descRect.X + 1, lineHeight, keyX, lineHeight);
				g.DrawLine(rightPen, keyX, lineHeight, (int)descRect.X + descRect.Width, lineHeight);
			}

			// The icon is drawn at the item's top-left corner, inside the maxImageWidth column.
			g.DrawImage(image, bounds.X, bounds.Y, image.Width, image.Height);

			g.DrawString(item.Name, appearance.ItemHeaderFont, brushHeader, headerRect, formatData);
			g.DrawString(item.Path, appearance.ItemDescriptionFont, brushDesc, descRect, formatFilePath);

			// The last-modified text is right-aligned: x is the bounds width minus its measured
			// width minus 5, on the same line as the name.
			if (!string.IsNullOrEmpty(item.LastModifiedString))
				g.DrawString(StudioSR.LastModified + " " + item.LastModifiedString, appearance.ItemDescriptionFont, brushDesc, bounds.Width - lastModifiedSize.Width - paddingHorisontal, headerRect.Y);
		}
		/// <summary>
		/// Narrows a hit to the name text only. The result is -1 for the placeholder, for x outside
		/// maxImageWidth to maxImageWidth plus the name width, and for y outside the name's line.
		/// </summary>
		protected override int IndexFromPointCustom(int x, int y)
		{
			int index = base.IndexFromPoint(new Point(x, y));

			if (index >= Items.Count) index = -1;
			if (index >= 0)
			{
				var fileInfo = (FileInfo)Items[index];
				if (fileInfo.IsEmpty)
				{
					index = -1;
					return index;
				}
				using (Graphics g = this.CreateGraphics())
				{
					// The large width leaves the name effectively unbounded, so its full width is
					// measured.
					var headerSize = GetHeaderSize(g, fileInfo.Name, 65535);

					if ((int)headerSize.Width + maxImageWidth < x || x < maxImageWidth)
					{
						index = -1;
						return index;
					}

					// Adds up the heights of the items from TopIndex to the hit item to find its
					// top, then adds the same padding PaintItem uses. For example, two items of 68
					// above and a padding of 9 put the name band at 145.
					int prevind = 0;
					for (int i = this.TopIndex; i < index; i++)
					{
						prevind += GetRealItemSize(i, this.Width - (this.ScrollInfo.VScrollVisible ? SystemInformation.VerticalScrollBarWidth : 0)).Height;
					}

					var dataWidth = this.Bounds.Width - (this.ScrollInfo.VScrollVisible ? SystemInformation.VerticalScrollBarWidth : 0) - paddingHorisontal * 2;
					var descSize = g.MeasureString(fileInfo.Path, appearance.ItemDescriptionFont, dataWidth, formatFilePath);
					var padding = fileInfo.Image != null ? (fileInfo.Image.Height - (int)(headerSize.Height + descSize.Height)) / 2 : paddingVertical;
					prevind += padding;

					if (y < prevind || y > prevind + (int)headerSize.Height)
						index = -1;
				}
			}
			return index;
		}
		protected override void OnItemClicked(int itemIndex)
		{
			if (itemIndex >= 0 && Items.Count > 0)
			{
				FileInfo infoItem = (FileInfo)Items[itemIndex];
				if (infoItem.IsEmpty)
					return;
				// An open, unmodified document only has its window activated. A document that is
				// not open, or is modified, is opened through OpenEditor.
				IDocument doc = ServiceManager.Documents.FindDocument(infoItem.Path);

				if (doc == null || doc.Modified)
				{
					// For a missing file, an error is shown and the entry is removed. The
					// placeholder is added if the list becomes empty, so the control never shows a
					// blank list.
					if (!System.IO.File.Exists(infoItem.Path))
					{
						ServiceManager.Messages.ShowError(null, SR.InvalidRecentFile, infoItem.Path);
						Items.RemoveAt(itemIndex);
						if (Items.Count == 0)
							Items.Add(new FileInfo(StudioSR.RecentFilesControl_NoRecentFiles, StudioSR.RecentFilesControl_NoRecentFilesDescription));
						return;
					}
						
					ServiceManager.Wait.Start();
					try
					{
						// The WindowCreated handler is attached only when the first pending path
						// is added. Windows_WindowCreated detaches it when the last one leaves, so
						// the handler is never attached twice.
						if (openingDocuments.Count == 0)
							ServiceManager.Windows.WindowCreated += Windows_WindowCreated;
						openingDocuments.Add(infoItem.Path);
						ServiceManager.UIShell.OpenEditor(infoItem.Path, null, Guid.Empty, null, null, null, true);
					}
					finally
					{
						ServiceManager.Wait.Stop();
					}
				}
				else
				{
					if (doc.Window != null)
					{
						// Activation is skipped while this document's window is still pending from
						// an earlier click.
						if (!openingDocuments.Contains(doc.Moniker))
						{
							doc.Window.Activate();
						}
					}
				}
			}
		}

		private void UpdateGraphicObjects(RecentFilesControlAppearance app)
		{
			brushHeader = new SolidBrush(app.ItemHeaderColor);
			brushDesc = new SolidBrush(app.ItemDescriptionColor);
			penBorder = new Pen(Appearance.SelectionBorderColor);
			penBorder.DashStyle = DashStyle.Dot;
			leftCornerColor = rightCornerColor = BackColor;
		}

		/// <summary>
		/// Matches each new document window's moniker against the paths added in OnItemClicked and
		/// drops the matching path from the pending list.
		/// </summary>
		private void Windows_WindowCreated(IWindow window)
		{

			if (window is IDocumentWindow)
			{
				var docWindow = (IDocumentWindow)window;
				if (openingDocuments.Contains(docWindow.Document.Moniker))
				{
					openingDocuments.Remove(docWindow.Document.Moniker);
					if (openingDocuments.Count == 0)
						ServiceManager.Windows.WindowCreated -= Windows_WindowCreated;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Repaints during a left-button drag so the selection highlight follows the mouse.
			if (e.Button == MouseButtons.Left && Items.Count > 0)
			{
				Invalidate();
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			// A double-click that is not over an item's name opens the currently selected item as
			// if it had been clicked.
			if (IndexFromPointCustom(e.X, e.Y) == -1)
				OnItemClicked(SelectedIndex);
			base.OnMouseDoubleClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Invalidate();
			base.OnMouseDown(e);
		}

		private SizeF GetHeaderSize(Graphics g, string header, int maxWidth)
		{

			var headerSize = g.MeasureString(header, appearance.ItemHeaderFont, maxWidth, this.formatData);
			return headerSize;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.formatData.Dispose();
				this.formatFilePath.Dispose();
				this.brushHeader.Dispose();
				this.brushDesc.Dispose();
				// The ListChanged handler is removed only if the document service is loaded, the
				// same condition under which AdviseRecentEvents attached it.
				var rec = ServiceManager.IsServiceLoaded(typeof(IDocumentService))
					? ServiceManager.Documents as IRecentFileProvider
					: null;
				if (rec != null)
				{
					rec.ListChanged -= documents_ListChanged;
				}

				if (updateTimer != null)
				{
					updateTimer.Dispose();
					updateTimer = null;
				}

				// Every item is a FileInfo, so each one is disposed with the control.
				foreach (FileInfo fi in Items)
				{
					fi.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Normal items are max(name + folder height, image height) plus 20; for example, 16 + 14
		/// with a 48 image gives 68. The placeholder has no image, so it gets the text height plus
		/// 10. The width is the wider text plus 10.
		/// </summary>
		private Size GetRealItemSize(int itemIndex, int width)
		{
			Size result = new Size();
			FileInfo item = (FileInfo)Items[itemIndex];

			using (Graphics g = CreateGraphics())
			{
				var headerSize = GetHeaderSize(g, item.Name, width - maxImageWidth);
				var pathSize = g.MeasureString(item.Folder, appearance.ItemDescriptionFont, width - maxImageWidth, formatFilePath);
				int height = (int)(headerSize.Height + pathSize.Height);
				if (item.IsEmpty)
				{
					result.Height = height + paddingVertical * 2;
				}
				else
				{
					height = Math.Max(height, item.Image.Height);

					result.Height = height + paddingVertical * 2 + paddingVertical * 2;

				}
				result.Width = (int)Math.Max(headerSize.Width, pathSize.Width) + paddingVertical * 2;
			}
			return result;
		}

		private int GetMinSize()
		{
			// Refills first, so at least the placeholder item is measured.
			Fill();

			Graphics graphics = Graphics.FromHwnd(Handle);
			int maxMinWidth = 0;
			foreach (FileInfo file in Items)
			{
				SizeF descSize = graphics.MeasureString(StudioSR.LastModified + "  " + file.LastModified, appearance.ItemDescriptionFont, Width);
				// Each item needs the wider of its last-modified text plus the thumb width, and
				// three icon columns plus 10 plus the thumb width (178 plus the thumb width). The
				// widest result is kept.
				minSize = new Size(Math.Max((int)(descSize.Width + SystemInformation.HorizontalScrollBarThumbWidth), maxImageWidth * 2 + maxImageWidth + paddingVertical * 2 +
					SystemInformation.HorizontalScrollBarThumbWidth), MinimumSize.Height);

				if (maxMinWidth < minSize.Width)
					maxMinWidth = minSize.Width;
			}
			minSize = new Size(maxMinWidth, MinimumSize.Height);
			return minSize.Width;
		}

		private void LoadFilesTopics()
		{
			foreach (string filePath in (ServiceManager.Documents as IRecentFileProvider).RecentFiles)
			{
				// Paths that no longer exist on disk are left out of the list.
				if (!System.IO.File.Exists(filePath)) continue;
				FileInfo fileInfo = getFileInfo(filePath);
				if (fileInfo != null)
					Items.Add(fileInfo);
			}
			if (Items.Count == 0)
			{
				Items.Add(new FileInfo(StudioSR.RecentFilesControl_NoRecentFiles, StudioSR.RecentFilesControl_NoRecentFilesDescription));
			}
		}
		
		private void ReloadItems()
		{
			Items.Clear();
			LoadFilesTopics();
		}

		private GraphicsPath GetRoundRect(float x, float y, float width, float height, float radius)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddLine(x + radius, y, x + width - (radius * 2), y);
			path.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
			path.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
			path.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
			path.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
			path.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
			path.AddLine(x, y + height - (radius * 2), x, y + radius);
			path.AddArc(x, y, radius * 2, radius * 2, 180, 90);
			path.CloseFigure();
			return path;
		}
		/// <summary>
		/// If the document service is loaded, the method subscribes to ListChanged and starts the
		/// one-second refill timer. Otherwise it waits for ServiceCreated, whose handler calls this
		/// method again and then unsubscribes.
		/// </summary>
		private void AdviseRecentEvents()
		{
			if (ServiceManager.IsServiceLoaded(typeof(IDocumentService)))
			{
				(ServiceManager.Documents as IRecentFileProvider).ListChanged += documents_ListChanged;
				updateTimer = new Timer();
				updateTimer.Interval = 1000;
				updateTimer.Tick += updateTimer_Tick;
				updateTimer.Start();
			}
			else
			{
				ServiceManager.ServiceCreated += ServiceManager_ServiceCreated;
			}
		}

		private void ServiceManager_ServiceCreated(Guid serviceID, object service)
		{
			if (serviceID == typeof(IDocumentService).GUID)
			{
				AdviseRecentEvents();
				ServiceManager.ServiceCreated -= ServiceManager_ServiceCreated;
			}
		}

		private void documents_ListChanged(object sender, EventArgs e)
		{
			// CanFocus is false while the control is hidden or disabled, so the refill is deferred
			// to the timer instead.
			if (CanFocus)
				Fill();
			else
				this.requiresReFill = true;
		}
		
		private void updateTimer_Tick(object sender, EventArgs e)
		{
			// Applies a deferred refill once the control can take focus again; Fill clears the
			// flag.
			if (CanFocus && requiresReFill)
				Fill();
		}
		#endregion
	}
}
