/*
 * Shows documentation topics as a custom-drawn list in which each item is a coloured header above
 * a wrapped description. Fill loads the items once through LoadDocumentationTopics, which reads a
 * DocumentationTopics XML stream and turns Topic elements into ItemLink objects with LoadTopic; if
 * there is no stream, a single error item is added instead. OnMeasureItem and GetRealItemSize size
 * each item from its measured text, and PaintItem draws it over the background supplied by the
 * parent frame. IndexFromPointCustom narrows hit-testing to the header text, so only the header
 * acts as a link. Frame must be set before the first paint.
 */
using Devart.Shell;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Devart.Shell.Controls;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// A ListBox that loads the Topics of Documentation from XML
	/// Along with the topics, loads also topic links
	/// </summary>
	internal sealed class DocumentationControl : ContentListBox, IContentControl
	{
		#region Variables

		private IFrameControl frame;
		private Font fontHeader;
		private Font fontDesc;
		private SolidBrush brushHeader;
		private SolidBrush brushDesc;
		/// <summary>
		/// Width of the StudioSR.Points string in the header font, measured once in the constructor
		/// and reused wherever a shortened header needs room for that suffix.
		/// </summary>
		private float pointsWidth;

		#endregion

		public event EventHandler ContentResized;

		#region Constructor & Destructor

		/// <summary>
		/// Constructor
		/// </summary>
		public DocumentationControl()
		{
			BackColor = Color.White;
			BorderStyle = BorderStyles.NoBorder;
			WatchMouseMovement = true;

			fontHeader = VisualStyleConstants.FontUIBold;
			fontDesc = VisualStyleConstants.FontUI;
			brushHeader = new SolidBrush(Color.FromArgb(82, 127, 189));
			brushDesc = new SolidBrush(Color.FromArgb(0, 0, 0));

			Size = new Size(250, 300);
			OpenLinksByDefault = true;

			// A temporary Graphics is needed because no paint event is available yet to measure
			// text with.
			using (Graphics g = CreateGraphics())
			{
				pointsWidth = g.MeasureString(StudioSR.Points, fontHeader).Width;
			}
		}

		/// <summary>
		/// Free resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Only the brushes are created here; the fonts come from VisualStyleConstants and are
			// not disposed.
			if (disposing)
			{
				if (brushDesc != null)
				{
					brushDesc.Dispose();
					brushDesc = null;
				}
				if (brushHeader != null)
				{
					brushHeader.Dispose();
					brushHeader = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region IContentControl interface
		/// <summary>
		/// Minimal size of content control to enable user interacation
		/// </summary>
		public System.Drawing.Size MinimalSize
		{
			get
			{
				return new Size(250, 300);
			}
		}

		/// <summary>
		/// Access to parent frame
		/// </summary>
		public IFrameControl Frame
		{
			get
			{
				return frame;
			}
			set
			{
				frame = value;
			}
		}

		/// <summary>
		/// Fills content of control
		/// </summary>
		public void Fill()
		{
			// Keeps repeated Fill calls from loading the items twice.
			if (Items.Count == 0)
			{
				LoadDocumentationTopics();
			}
		}
		#endregion

		#region ListBox Overrides

		protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
		{
			if (e.Graphics != null && (e.Index >= 0 && e.Index < Items.Count))
			{
				// Items are laid out in the client width minus the vertical scrollbar when it is
				// shown, so text wraps before the scrollbar.
				int width = Width - (ScrollInfo.VScrollVisible ? SystemInformation.VerticalScrollBarWidth : 0);
				Size size = GetRealItemSize(e.Index, width);
				e.ItemHeight = size.Height;
				e.ItemWidth = width;
			}
		}

		
		protected override void PaintItem(ListBoxDrawItemEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Rectangle rect = e.Bounds;
			// The last item's background is stretched to the bottom of the control so the empty
			// area below the list is painted too; the height is restored before the text is laid
			// out.
			if (e.Index == Items.Count - 1)
			{
				rect.Height = Height - rect.Top;
			}
			frame.DrawBackground(this, graphics, rect, Point.Empty);

			rect.Height = e.Bounds.Height;
			ItemLink itemLink = (ItemLink)Items[e.Index];

			bool flag;
			SizeF headerSize = GetHeaderSize(graphics, itemLink.Name, rect.Width, out flag);
			SizeF sizeF = graphics.MeasureString(itemLink.Description, fontDesc, rect.Width);

			// The header is drawn in its possibly shortened width, with the Points string right
			// after it when it was cut; the description goes directly below the header.
			RectangleF lL = new RectangleF();
			lL.X = rect.Left;
			lL.Y = rect.Top;
			lL.Width = headerSize.Width;
			lL.Height = headerSize.Height;
			graphics.DrawString(itemLink.Name, fontHeader, brushHeader, lL);
			if (flag)
			{
				lL.X = lL.Right;
				lL.Width = pointsWidth;
				graphics.DrawString(StudioSR.Points, fontHeader, brushHeader, lL);
			}

			lL.X = rect.Left;
			lL.Y = rect.Top + headerSize.Height;
			lL.Width = rect.Width;
			lL.Height = sizeF.Height;
			graphics.DrawString(itemLink.Description, fontDesc, brushDesc, lL);

			if (e.Index == SelectedIndex && Focused)
			{
				// NoFocusRect is cleared from the state because DrawFocusRectangle draws nothing
				// while that flag is set.
				new DrawItemEventArgs(graphics, e.Appearance.Font, rect, e.Index, e.State & ~DrawItemState.NoFocusRect, e.Appearance.ForeColor, e.Appearance.BackColor).DrawFocusRectangle();
			}
		}

		/// <summary>
		/// Overriden method that gets item index under the point
		/// </summary>
		/// <param name="x">Horizontal coordinate of the point (in client coordinates)</param>
		/// <param name="y">Vertical coordinate of the point (in client coordinates)</param>
		/// <returns></returns>
		protected override int IndexFromPointCustom(int x, int y)
		{
			int index = IndexFromPoint(new Point(x, y));   // first approach: fast method with incorrect results
			if (index >= Items.Count)
			{
				index = -1;
			}
			if (index >= 0)
			{
				// second approach: slow but more accurate
				using (Graphics g = CreateGraphics())
				{
					bool isShort;
					// A max width of 65535 keeps the header from being shortened, so the full
					// header width is used for the hit test unless the text is wider still.
					var szHeader = GetHeaderSize(g, ((ItemLink)Items[index]).Name, 65535, out isShort);
					if (isShort)
					{
						szHeader.Width += pointsWidth;
					}
					if (szHeader.Width < x)
					{
						index = -1;
					}
					else
					{
						// calculate item offset in client
						int offset = 0;
						// The item's top is found by adding the heights of the visible items above
						// it, starting from TopIndex; a hit counts only inside the header band of
						// that item.
						for (int i = TopIndex; i < index; i++)
						{
							offset += GetRealItemSize(i, Width - (ScrollInfo.VScrollVisible ? SystemInformation.VerticalScrollBarWidth : 0)).Height;
						}
						if (y < offset || y > offset + szHeader.Height)
						{
							index = -1;
						}
					}
				}
			}
			return index;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Item layout depends on Width, so the whole list is repainted after a resize.
			Invalidate();
			base.OnSizeChanged(e);
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Gets size of header item
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="header">String</param>
		/// <param name="maxWidth">Available width</param>
		/// <param name="shorten">Header string was shorten to avoid exceed of available width</param>
		/// <returns>Size of rendered item</returns>
		private SizeF GetHeaderSize(Graphics g, string header, int maxWidth, out bool shorten)
		{
			shorten = false;
			SizeF szHeader = g.MeasureString(header, fontHeader);
			// Example: a header 300 wide with maxWidth 250 and pointsWidth 12 gives delta 50 and a
			// width of 300 - 62 = 238, so header plus suffix fills exactly 250.
			float delta = szHeader.Width - maxWidth;
			if (delta > 0)
			{
				szHeader.Width -= delta + pointsWidth;
				shorten = true;
			}
			return szHeader;
		}

		private Size GetRealItemSize(int itemIndex, int width)
		{
			Size size = new Size();
			var item = (ItemLink)Items[itemIndex];
			using (Graphics g = CreateGraphics())
			{
				bool flag;
				SizeF szHeader = GetHeaderSize(g, item.Name, width, out flag);
				if (flag)
				{
					szHeader.Width += pointsWidth;
				}
				SizeF szDesc = g.MeasureString(item.Description, fontDesc, width);

				// The 10 pixels are spacing added below each item; the width is the wider of the
				// header (with its suffix) and the description.
				size.Height = (int)(szHeader.Height + szDesc.Height + 10);
				size.Width = (int)Math.Max(szHeader.Width, szDesc.Width);
			}
			return size;
		}

		private ItemLink LoadTopic(XmlReader xml)
		{
			ItemLink l;
			string name;
			string desc;
			string link;

			// Reading is purely positional and relies on whitespace being skipped: each field is
			// the text of the next child element, so element names are not checked, only their
			// order. The ItemLink constructor takes the link before the description.
			xml.Read();	xml.Read(); name = xml.Value;
			xml.Read(); xml.Read(); xml.Read(); desc = xml.Value;
			xml.Read(); xml.Read(); xml.Read(); link = xml.Value;
			xml.Read();

			// After the third field, the reader must be on the Topic end tag; any extra child
			// element fails here.
			if (xml.NodeType != XmlNodeType.EndElement)
			{
				throw new ArgumentException("EndElement expected but not found");
			}

			l = new ItemLink(name, link, desc, -1);
			return l;
		}

		private void LoadDocumentationTopics()
		{
			string filename = null;
			Stream s = null;
			if (!string.IsNullOrEmpty(filename))
			{
				s = Assembly.GetEntryAssembly().GetManifestResourceStream(filename);
			}
			if (s == null)
			{
				Items.Add(new ItemLink("Error on loading documentation topics",
								 ServiceManager.Shell.ProductInfo.GetString(ProductInfoString.SupportEmail),
								 "No topics found.", -1));
				return;
			}

			try
			{
				XmlTextReader r = new XmlTextReader(s);
				// No external entities or DTDs are resolved while reading the stream.
				r.XmlResolver = null;
				r.WhitespaceHandling = WhitespaceHandling.None;
				r.MoveToContent();
				if (r.Name != "DocumentationTopics")
				{
					throw new ArgumentException("First Root element must be 'DocumentationTopics'");
				}
				while (true)
				{
					if (!r.Read())
						throw new ArgumentException("An element was expected but could not be read in");
					// The loop stops at the root's end tag or at any node not named Topic.
					if ((r.NodeType == XmlNodeType.EndElement) && (r.Name == "DocumentationTopics") || (r.Name != "Topic"))
					{
						break;
					}

					var Item = LoadTopic(r);
					Items.Add(Item);

					// advance
					r.Read();

					if (r.EOF)
					{
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// Parse errors are only traced; items added before the error stay in the list.
				ServiceManager.TraceException(null, ex);
			}
			finally
			{
				if (s != null)
				{
					s.Close();
				}
			}
		}
		#endregion
	}
}
