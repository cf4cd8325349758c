/*
 * Builds the shared look of start pages. Initialize loads header, footer, logo and frame bitmaps
 * from the executing assembly's resources, stacks them into docked image panels, and adds
 * one-pixel child controls whose length sets the AutoScroll extent. On load, FillContent calls the
 * subclass hooks DoFillContent and then DoArrangeContent, and WM_PAINT is ignored while they run.
 * ContentFrameControl hosts an IContentControl inside a border drawn from slices of the shared
 * frame bitmap, and ImagePanel paints a background image that can be tiled across its width.
 * Bitmaps, brushes and the caption font are static, so every instance shares them.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Devart.SytaTor.StartPage
{
	using Devart.Common;
	using Devart.Shell;
	using Devart.Shell.Common.Utils;
	using Devart.Shell.Controls;

	internal abstract class StartPageControlBase : ToolWindowControl {
		/// <summary>
		/// The frame control handles this Windows background-erase message and draws its border
		/// there.
		/// </summary>
		const int WM_ERASEBKGND = 0x0014;

		static Point captionOffset = new Point(0, 14);
		static float fontSize = 13.0f;
		/// <summary>
		/// Default value only; Initialize replaces it with the loaded header image's height.
		/// </summary>
		static int headerHeight = 92;
		/// <summary>
		/// Frame bitmap layout in pixels: the corner columns are cornerWidth wide, the top band
		/// holding the caption is cornerHeight1 tall, the bottom band is cornerHeight2 tall, and
		/// the borderWidth strip between them is what gets stretched along the edges.
		/// </summary>
		static int borderWidth = 2;
		static int cornerWidth = 16; 
		static int cornerHeight1 = 43;
		static int cornerHeight2 = 16;
		static Bitmap imageHeader;
		static Bitmap imageFooter;
		static Bitmap imageFrame;
		static SolidBrush brushBackgroud;
		static SolidBrush brushCaptionText;
		static Font fontFrameCaption;
		/// <summary>
		/// Initialize sets this to 0. ContentFrameControl subtracts it when placing content, so at
		/// 0 the content sits exactly inside the corners.
		/// </summary>
		static int cornerRadius;
		/// <summary>
		/// This is the frame bitmap's inner area between the corners, computed in Initialize and
		/// sampled by DrawBackground and GetBackColor.
		/// </summary>
		static int backAreaWidth;
		static int backAreaHeight;

		ImagePanel panel;
		ImagePanel headerPanel;
		ImagePanel footerPanel;
		ImagePanel footerStripePanel;
		/// <summary>
		/// These are one-pixel child controls at the origin. With AutoScroll on, their length marks
		/// how far the page can scroll.
		/// </summary>
		Control verticalScroll;
		Control horizontalScroll;
		/// <summary>
		/// Set when a non-forced fill is skipped because the control cannot take focus;
		/// OnVisibleChanged then runs the fill.
		/// </summary>
		bool shouldFillLater;
		/// <summary>
		/// While this is false, WndProc drops WM_PAINT.
		/// </summary>
		bool enablePaint = true;
		/// <summary>
		/// Counts live instances. The last instance disposed releases the shared brushes.
		/// </summary>
		static int instanceCount;

		public StartPageControlBase() {
			instanceCount++;
		}

		/// <summary>
		/// Same as the full overload, but with no header background and no footer strip.
		/// </summary>
		protected void Initialize(string headerImageResource, string footerImageResource, string logoImageResource, AnchorStyles logoAnchor) {
            Initialize(headerImageResource, null, footerImageResource, null, logoImageResource, logoAnchor);
        }
		/// <summary>
		/// This must run before MainPanel is used. The header and frame bitmaps load only on the
		/// first call, so later calls ignore a different headerImageResource. The footer panel is
		/// added to Controls before the main panel.
		/// </summary>
		protected void Initialize(string headerImageResource, string headerBackgroundResource, string footerImageResource, string footerStripResource, string logoImageResource, AnchorStyles logoAnchor) {
			this.Size = new Size(640, 480);
			cornerRadius = 0;

			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			// The images, brushes and font are static and shared by all instances, so they load
			// once; disposing the last instance releases the shared brushes.
			if (imageHeader == null) {
				imageHeader = MiscUtils.GetBitmap(executingAssembly, headerImageResource);
                headerHeight = imageHeader.Height;
			}
			// A loaded footer bitmap is reused even if a later call names another resource. A null
			// resource clears it, so the latest call decides the footer for instances built after
			// it.
			if (imageFooter == null && footerImageResource != null) {
				imageFooter = MiscUtils.GetBitmap(executingAssembly, footerImageResource);
			}
			else if (footerImageResource == null) {
				imageFooter = null;
			}
			if (imageFrame == null) {
				imageFrame = MiscUtils.GetBitmap(executingAssembly, "groupbox.png");
			}
			if (imageFrame != null) {
				// The page color is taken from the frame bitmap's top-left pixel.
				this.BackColor = imageFrame.GetPixel(0, 0);
				backAreaWidth = imageFrame.Width - cornerWidth * 2;
				backAreaHeight = imageFrame.Height - cornerHeight1 - cornerHeight2;
			}
			// The brush is created only once, from the BackColor of the first initialized
			// instance.
			if (brushBackgroud == null) {
				brushBackgroud = new SolidBrush(this.BackColor);
			}
			if (brushCaptionText == null) {
				brushCaptionText = new SolidBrush(Color.White);
			}
			if (fontFrameCaption == null) {
                WinUtils.FixFPU();
				fontFrameCaption = new Font("Arial", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
			}

            this.SuspendLayout();

			if (imageFooter != null)
			{
				footerPanel = new ImagePanel(imageFooter);
				footerPanel.Stretch = true;
				footerPanel.Name = "footerPanel";
				footerPanel.Location = new Point(0, 0);
				footerPanel.TabIndex = 1;
				footerPanel.TabStop = false;

				// The strip image is optional. With it, the footer image docks left at its natural
				// size inside a strip panel docked to the bottom. Without it, the footer panel
				// itself docks to the bottom.
				Bitmap imageFooterStrip = string.IsNullOrEmpty(footerStripResource) ? null : MiscUtils.GetBitmap(executingAssembly, footerStripResource);
				if (imageFooterStrip!= null)
				{
					footerStripePanel = new ImagePanel(imageFooterStrip);
					footerStripePanel.Stretch = true;
					footerStripePanel.Name = "footerStripePanel";
					footerStripePanel.Location = new Point(0, 0);
					footerStripePanel.TabIndex = 1;
					footerStripePanel.TabStop = false;
					footerStripePanel.Dock = DockStyle.Bottom;
					footerPanel.Dock = DockStyle.Left;
					footerPanel.Size = imageFooter.Size;

					this.Controls.Add(footerStripePanel);
					footerStripePanel.Controls.Add(footerPanel);
				}
				else
				{
					footerPanel.Dock = DockStyle.Bottom;
					
					this.Controls.Add(footerPanel);
				}
			}

			Bitmap headerImage2 = null;
			if (!string.IsNullOrEmpty(headerBackgroundResource))
			{
				headerImage2 = MiscUtils.GetBitmap(executingAssembly, headerBackgroundResource);
			}

			// With a header background, the main panel tiles that background and the header image
			// sits in its own top-left panel. Without one, the header image itself is the main
			// panel's background.
			this.panel = new ImagePanel(headerImage2 ?? imageHeader);
			this.panel.Name = "panel";
			this.panel.Location = new Point(0, 0);
			this.panel.TabIndex = 0;
			this.panel.TabStop = false;

			this.panel.Dock = DockStyle.Fill;
			
			if (headerImage2 != null)
			{
				this.panel.Stretch = true;
				this.headerPanel = new ImagePanel(imageHeader);
				this.headerPanel.Name = "headerPanel";
				this.headerPanel.Location = new Point(0, 0);
				this.headerPanel.TabIndex = 0;
				this.headerPanel.TabStop = false;
				this.headerPanel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
				this.headerPanel.Size = imageHeader.Size;

				this.panel.Controls.Add(this.headerPanel);
			}
			this.Controls.Add(this.panel);
			// The logo links to the product home URL and is placed flush with the panel's current
			// right edge; logoAnchor then governs how it moves on resize.
			HyperPictureBox logoPictureBox = AddHyperButton(0, 0, logoImageResource, null, ServiceManager.Shell.ProductInfo.GetString(ProductInfoString.UDProductHomeUrl), logoAnchor);
			logoPictureBox.Left = panel.Width - logoPictureBox.Width;

			this.Name = "StartPageControl";
			this.AutoScroll = true;
            this.ResumeLayout(false);

			// The Control(parent, text) constructor makes each one a child of this page.
			// ArrangeContent later stretches verticalScroll's height and horizontalScroll's width.
			verticalScroll = new Control (this, string.Empty); 
			verticalScroll.Width = 1;
			verticalScroll.TabStop = false;
			verticalScroll.Location = new Point (0, 0);
			verticalScroll.Visible = true;
			horizontalScroll = new Control (this, string.Empty);
			horizontalScroll.Height = 1;
			horizontalScroll.TabStop = false;
			horizontalScroll.Location = new Point (0, 0);
			horizontalScroll.Visible = true;
			horizontalScroll.Width = 500;
		}

		protected override void OnDefaultStyleChanged (IVisualStyleService visualStyleService) {
			base.OnDefaultStyleChanged (visualStyleService);
			// Keeps the page white whenever the visual style changes, overriding the frame-pixel
			// color set in Initialize.
			this.BackColor = Color.White;
		}

		protected override void Dispose(bool disposing)
		{
			// The IsDisposed check keeps a repeated Dispose from decrementing the count twice.
			// Only the brushes are released; the bitmaps and font stay loaded.
			if (disposing && !IsDisposed && --instanceCount == 0)
			{
				if (brushBackgroud != null)
				{
					brushBackgroud.Dispose();
					brushBackgroud = null;
				}
				if (brushCaptionText != null)
				{
					brushCaptionText.Dispose();
					brushCaptionText = null;
				}
			}
			base.Dispose(disposing);
		}

		protected System.Windows.Forms.Panel MainPanel
		{
			get
			{
				if (panel == null)
				{
					throw new InvalidOperationException("The StartPageBaseControl is not initialized. Call 'Initialize before using it.'");
				}
				return panel;
			}
		}

		/// <summary>
		/// Returns the main panel that fills the page, not the separate header image panel.
		/// </summary>
		protected ImagePanel HeaderPanel {
			get { return this.panel; }
		}

		protected int HeaderHeight
		{
			get { return headerHeight; }
		}

		/// <summary>
		/// Null unless a footer strip image was loaded.
		/// </summary>
		protected System.Windows.Forms.Panel Footer {
			get { return this.footerStripePanel; }
		}

		protected int FooterHeight
		{
			get
			{
				if (footerPanel == null)
				{
					return 0;
				}
				return footerPanel.Height;
			}
		}

		/// <summary>
		/// This is the minimum scroll extent. ArrangeContent sizes the marker controls to it, so a
		/// smaller window shows scroll bars.
		/// </summary>
		protected virtual int MinWidth
		{
			get
			{
				return 500;
			}
		}

        protected virtual int MinHeight
        {
            get
            {
                return 400;
            }
        }

		/// <summary>
		/// The finally block turns painting back on even if subclass layout throws. When called
		/// from FillContent, painting is already enabled once this returns.
		/// </summary>
		internal void ArrangeContent()
		{
			enablePaint = false;
			try {
				DoArrangeContent();
				this.horizontalScroll.Width = MinWidth;
				this.verticalScroll.Height = MinHeight;
			}
			finally
			{
				enablePaint = true;
			}
		}

        protected bool IsRuVersion
        {
            get
            {
                // True when the shell locale's two-letter language code is "ru", compared
                // case-insensitively.
                return string.Compare(ServiceManager.Shell.LocaleInfo.TwoLetterISOLanguageName, "ru", StringComparison.InvariantCultureIgnoreCase) == 0;
            }
        }

		void FillContent(bool force) {
			// An unforced fill is postponed and recorded in shouldFillLater for OnVisibleChanged
			// to replay.
			if (!force && !this.CanFocus) {
				shouldFillLater = true;
				return;
			}

			shouldFillLater = false;
			enablePaint = false;
			try {
				DoFillContent();
				ArrangeContent();
			}
			finally {
				enablePaint = true;
			}
		}

		protected virtual void DoFillContent()
		{

		}

		protected virtual void DoArrangeContent()
		{
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			this.FillContent(true);
		}

		protected override void WndProc(ref Message m) {
			// WM_PAINT is answered without base handling, so half-built content is not drawn
			// during filling or arrangement.
			if (m.Msg == NativeMethods.WM_PAINT && !enablePaint) {
				m.Result = (IntPtr)1;
				return;
			}
			base.WndProc(ref m);
		}

		#region Control creation

		/// <summary>
		/// The header image panel exists only when a header background was given. Sending it back
		/// keeps buttons drawn above it. MainPanel throws if Initialize has not created the panel
		/// yet.
		/// </summary>
		protected HyperPictureBox AddHyperButton(int left, int top, string imageResource, string hotImageResource, string hyperLink, AnchorStyles anchor, bool addToHeaderPanel = false) {
			HyperPictureBox buttonsHolder = CreateHyperButton(left, top, imageResource, hotImageResource, hyperLink, anchor);
			if (addToHeaderPanel)
				this.headerPanel.Controls.Add(buttonsHolder);
			else
				this.MainPanel.Controls.Add(buttonsHolder);

		    if (headerPanel != null)
		    {
                headerPanel.SendToBack();
		    }
		    return buttonsHolder;
		}

		/// <summary>
		/// If a bitmap lookup returns null, that image property stays unset. The caller is
		/// responsible for adding the button to a parent.
		/// </summary>
		protected HyperPictureBox CreateHyperButton(int left, int top, string imageResource, string hotImageResource, string hyperLink, AnchorStyles anchor)
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			HyperPictureBox buttonsHolder = new HyperPictureBox();
		    Bitmap imageNormal = MiscUtils.GetBitmap(executingAssembly, imageResource);
		    if (imageNormal != null)
		    {
                buttonsHolder.Image = imageNormal;
		    }
		    Bitmap imageHot = MiscUtils.GetBitmap(executingAssembly, hotImageResource);
		    if (imageHot != null)
		    {
                buttonsHolder.HotImage = imageHot;
		    }
			buttonsHolder.HyperLink = hyperLink;
			buttonsHolder.Left = left;
			buttonsHolder.Top = top;
			buttonsHolder.Anchor = anchor;
			buttonsHolder.BackColor = Color.Transparent;
			return buttonsHolder;
		}

		#endregion

		#region Frame

		/// <summary>
		/// Returns true when the message is fully handled, and false to let the base WndProc run.
		/// The frame is drawn on WM_ERASEBKGND, so WM_PAINT here only validates the update region
		/// through BeginPaint/EndPaint, which sends the erase message when the region needs
		/// erasing.
		/// </summary>
		public static bool ProcessFrameControlMessage(ContentFrameControl control, ref Message m) {
			switch (m.Msg) {
				case NativeMethods.WM_PAINT:
					Rectangle updateRect = Rectangle.Empty;
					// A zero result means nothing needs repainting, so the message goes to the
					// base handler.
					if (UnsafeNativeMethods.GetUpdateRect(control.Handle, ref updateRect, 0) != 0) {
						NativeMethods.PAINTSTRUCT ps = new NativeMethods.PAINTSTRUCT();
						UnsafeNativeMethods.BeginPaint(control.Handle, ref ps);
						UnsafeNativeMethods.EndPaint(control.Handle, ref ps);
						m.Result = (IntPtr)0;
						return true;
					}
					return false;
				case NativeMethods.WM_SIZE: {
					int width = control.Width;
					int height = control.Height;
					// LParam packs the new client width in the low 16 bits and the height in the
					// high 16 bits. For example, 300x200 arrives as 0x00C8012C.
					int newWidth = m.LParam.ToInt32() & 65535;
					int newHeight = m.LParam.ToInt32() >> 0x10;
					// Invalidates the changed strip plus one corner so the right and bottom
					// borders redraw. For example, with control.Width 200 and newWidth 260,
					// dirtyWidth is 60+16=76, so the strip x 124..200 is invalidated. The bottom
					// strip uses the taller corner height, 43.
					int dirtyWidth = Math.Abs(width - newWidth) + cornerWidth;
					int dirtyHeight = Math.Abs(height - newHeight) + Math.Max(cornerHeight1, cornerHeight2);
					control.Invalidate(new Rectangle(width - dirtyWidth, 0, dirtyWidth, height));
					control.Invalidate(new Rectangle(0, height - dirtyHeight, width - dirtyWidth, dirtyHeight));
					return false;
				}
				case WM_ERASEBKGND:
					// Draws the border as eight slices plus the caption: three top pieces with the
					// caption over them, two side edges stretched vertically from a
					// borderWidth-tall strip, and three bottom pieces. The inner area is left for
					// content to paint through DrawBackground. Returning 1 reports the background
					// as erased.
					using (Graphics g = Graphics.FromHdc(m.WParam)) {
						int width = control.Width;
						int height = control.Height;
						g.DrawImage(imageFrame, new Rectangle(0, 0, cornerWidth, cornerHeight1), 0, 0, cornerWidth, cornerHeight1, GraphicsUnit.Pixel);
						g.DrawImage(imageFrame, new Rectangle(cornerWidth, 0, width - cornerWidth * 2 + 1, cornerHeight1), cornerWidth, 0, borderWidth, cornerHeight1, GraphicsUnit.Pixel);
						g.DrawImage(imageFrame, new Rectangle(width - cornerWidth, 0, cornerWidth, cornerHeight1), cornerWidth + borderWidth, 0, cornerWidth, cornerHeight1, GraphicsUnit.Pixel);
						g.DrawString(control.Text, fontFrameCaption, brushCaptionText, (PointF)new Point(cornerWidth + captionOffset.X, captionOffset.Y));

						g.DrawImage(imageFrame, new Rectangle(0, cornerHeight1, cornerWidth, height - cornerHeight1 - cornerHeight2), 0, cornerHeight1, cornerWidth, borderWidth, GraphicsUnit.Pixel);
						g.DrawImage(imageFrame, new Rectangle(width - cornerWidth, cornerHeight1, cornerWidth, height - cornerHeight1 - cornerHeight2), cornerWidth + borderWidth, cornerHeight1, cornerWidth, borderWidth, GraphicsUnit.Pixel);

						g.DrawImage(imageFrame, new Rectangle(0, height - cornerHeight2, cornerWidth, cornerHeight2), 0, cornerHeight1 + borderWidth, cornerWidth, cornerHeight2, GraphicsUnit.Pixel);
						g.DrawImage(imageFrame, new Rectangle(cornerWidth, height - cornerHeight2, width - cornerWidth * 2 + 1, cornerHeight2), cornerWidth, cornerHeight1 + borderWidth, borderWidth, cornerHeight2, GraphicsUnit.Pixel);
						g.DrawImage(imageFrame, new Rectangle(width - cornerWidth, height - cornerHeight2, cornerWidth, cornerHeight2), cornerWidth + borderWidth, cornerHeight1 + borderWidth, cornerWidth, cornerHeight2, GraphicsUnit.Pixel);
					}
					m.Result = (IntPtr)1;
					return true;
				default:
					return false;
			}
		}

		protected override Point ScrollToControl(Control activeControl)
		{
			// Returns the origin instead of the activated child's position, so focusing a control
			// does not scroll the page.
			return new Point(0);
		}

		#endregion

		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			if (!this.shouldFillLater) {
				return;
			}
			this.FillContent(true);
		}

		internal sealed class ContentFrameControl : Control, IFrameControl
		{
			IContentControl content;

			public ContentFrameControl()
			{
				this.Size = new System.Drawing.Size(128, 128);
			}

			/// <summary>
			/// Clears the previous content's Frame before attaching the new one. The new control is
			/// parented inside the frame, and the frame is resized around it. With cornerRadius 0,
			/// a 190x70 content gives a 222x129 frame with the content at (16,43).
			/// </summary>
			public IContentControl Content
			{
				get { return content; }
				set
				{
					if (content != null)
					{
						content.Frame = null;
					}
					content = value;
					if (content != null)
					{
						content.Frame = this;
						Control control = (Control)content;
						control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
						this.Size = new Size(control.Width + (cornerWidth - cornerRadius) * 2, control.Height + cornerHeight1 + cornerHeight2 - cornerRadius * 2);
						control.Location = new Point(cornerWidth - cornerRadius, cornerHeight1 - cornerRadius);
						control.Parent = this;
						content.ContentResized += InnerContentResized;
					}
				}
			}

			/// <summary>
			/// Adds the same border padding as the Content setter. Without content, it returns the
			/// current size.
			/// </summary>
			public Size MinimalSize
			{
				get
				{
					if (content != null)
					{
						Size size = content.MinimalSize;
						return new Size(size.Width + (cornerWidth - cornerRadius) * 2, size.Height + cornerHeight1 + cornerHeight2 - cornerRadius * 2);
					}
					return this.Size;
				}
			}

			/// <summary>
			/// Summing Locations while walking up from control to this frame gives control's
			/// position in frame coordinates, so control must be this frame or one of its
			/// descendants. For example, content at (16,43) yields destRect starting at (0,0). The
			/// bitmap's inner area is then stretched over the frame interior and clipped to bounds.
			/// </summary>
			public void DrawBackground(Control control, Graphics g, Rectangle bounds, Point offset) {
				for (Control c = control; c != this; c = c.Parent) {
					offset.X += c.Location.X;
					offset.Y += c.Location.Y;
				}

				Rectangle destRect = new Rectangle(- offset.X + cornerWidth, - offset.Y + cornerHeight1, Width - cornerWidth * 2, Height - cornerHeight1 - cornerHeight2);
				RectangleF oldRect = g.ClipBounds;
				g.SetClip(bounds);
				g.DrawImage(imageFrame, destRect, cornerWidth, cornerHeight1, backAreaWidth, backAreaHeight, GraphicsUnit.Pixel);
				g.SetClip(oldRect);
			}

			/// <summary>
			/// u and v are fractions of the inner area. Subtracting 0.00001 keeps 1.0 inside it:
			/// with backAreaWidth 2, u=1 gives x = 16 + (int)1.99998 = 17, not 18.
			/// </summary>
			public Color GetBackColor(float u, float v) {
				return imageFrame.GetPixel(cornerWidth + (int)(backAreaWidth * (u - 0.00001f)), cornerHeight1 + (int)(backAreaHeight * (v - 0.00001f)));
			}

			protected override void WndProc(ref Message m) {
				if (ProcessFrameControlMessage(this, ref m)) {
					return;
				}
				base.WndProc(ref m);
			}

			#region Update/Invalidate/Erase containment.
			void InnerContentResized(object sender, EventArgs e)
			{
				if (this.ContentResized != null)
				{
					this.ContentResized(sender, e);
				}
			}

			public event EventHandler ContentResized;

			#endregion
		}
	}

	/// <summary>
	/// Double-buffered panel showing its image at natural size from the top-left, with height set
	/// to the image's height. With Stretch, the image is tiled across the full width over that
	/// band. The texture brush is created on first use and disposed with the panel.
	/// </summary>
	internal sealed class ImagePanel : Panel
	{
		TextureBrush brush;

		public ImagePanel(Image image)
		{
			this.DoubleBuffered = true;
			this.BackgroundImage = image;
			this.BackgroundImageLayout = ImageLayout.None;
			this.Height = image.Height;
		}

		protected override void Dispose(bool disposing) {
			if (brush != null) {
				this.brush.Dispose();
			}
			base.Dispose (disposing);
		}

		public bool Stretch { get; set; }

		protected override void OnPaint (PaintEventArgs e) {
			base.OnPaint (e);
			if (Stretch && this.BackgroundImage != null) {
				// Tiling runs only when the panel is wider than the image.
				if (this.Width - this.BackgroundImage.Width > 0) {
					if (this.brush == null) {
                        this.brush = new TextureBrush(this.BackgroundImage);
					}
					e.Graphics.FillRectangle(this.brush, new System.Drawing.Rectangle(0, 0, this.Width, this.BackgroundImage.Height));
				}
			}
		}
	}
}
