using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// A PictureBox that represents an image on the transparent background.
	/// </summary>
	internal class TransparentPictureBox : XtraScrollableControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TransparentPictureBox()
		{
			// !!! these are very IMPORTANT settings, that provide TRANSPARENT BACKGROUND !!! //
			DoubleBuffered = true;
			BackgroundImageLayout = ImageLayout.None;
			Size = new Size(32, 32);
		}

		/// <summary>
		/// Gets or sets image of picturebox
		/// </summary>
		public Image Image
		{
			get
			{
				return BackgroundImage;
			}
			set
			{
				// Size before the change decides which property Changed reports.
				int HeightDiff = Height;
				int WidthDiff = Width;
				BackgroundImage = value;
				// The control resizes to the image; a null image keeps the current size.
				if (value != null)
				{
					Width = value.Width;
					Height = value.Height;
				}
				// Example: a 32x32 box given a 16x16 image reports Size; an equally sized image
				// reports Image.
				OnChanged(HeightDiff == Height && WidthDiff == Width?
				          PictureBoxProperties.Image:
				          PictureBoxProperties.Size);
			}
		}

		/// <summary>
		/// Raises when one of the properties are changed
		/// </summary>
		public event EventHandler<PictureBoxChangedEventArgs> Changed;

		void OnChanged(PictureBoxProperties properties)
		{
			if (Changed != null)
			{
				Changed(this, new PictureBoxChangedEventArgs(properties));
			}
		}
	}

	/// <summary>
	/// EventHandler's Args
	/// </summary>
	internal class PictureBoxChangedEventArgs : EventArgs
	{
		private PictureBoxProperties properties;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="properties"></param>
		public PictureBoxChangedEventArgs(PictureBoxProperties properties)
		{
			this.properties = properties;
		}

		/// <summary>
		/// Gets changed properties
		/// </summary>
		public PictureBoxProperties Properties
		{
			get
			{
				return properties;
			}
		}
	}
}
