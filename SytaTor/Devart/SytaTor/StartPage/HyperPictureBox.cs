/*
 * Picture box that acts as a hyperlink. While it is hot, it shows HotImage and a hand cursor.
 * ChangeState swaps the two images and keeps the original in normalImage. Mouse enter and leave
 * drive that swap unless IsSelected holds the hot state. A click opens HyperLink, and Image setter
 * resizing may follow each swap.
 */
using Devart.Shell;
using Devart.Shell.Common.Utils;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// Picturebox with Hyper Link Support.
	/// Changes image on mouse over
	/// Imitates link look&feel
	/// </summary>
	internal sealed class HyperPictureBox : TransparentPictureBox
	{
		#region Variables

		/// <summary>
		/// Holds the original image only while HotImage is displayed; non-null means the hot state
		/// is active.
		/// </summary>
		private Image normalImage;
		private bool isSelected; 

		#endregion

		#region Construnctor
		public HyperPictureBox()
		{
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Link for navigation
		/// </summary>
		public string HyperLink { get; set; }

		/// <summary>
		/// Hot tracked Image
		/// </summary>
		public Image HotImage { get; set; }

		/// <summary>
		/// Indicates that link is selected
		/// </summary>
		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				ChangeState(isSelected);
			}
		} 
		#endregion

		#region Public methods
		internal void ChangeState(bool active)
		{
			if (active)
			{
				Cursor = Cursors.Hand;

				// The normalImage check keeps a second activation from saving the hot image as the
				// original.
				if (normalImage == null && HotImage != null)
				{
					normalImage = Image;
					Image = HotImage;
				}

				return;
			}

			Cursor = Cursors.Default;

			if (normalImage != null)
			{
				Image = normalImage;
				normalImage = null;
			}
		} 
		#endregion

		#region Event handlers

		protected override void OnMouseEnter(System.EventArgs e)
		{
			if (Enabled)
			{
				// A selected box stays hot, so hover changes are ignored.
				if (!isSelected)
				{
					ChangeState(true);
				}
			}

			base.OnMouseEnter(e);
		}


		protected override void OnMouseLeave(System.EventArgs e)
		{
			if (Enabled)
			{
				if (!isSelected)
				{
					ChangeState(false);
				}
			}

			base.OnMouseLeave(e);
		}

		protected override void OnClick(System.EventArgs e)
		{
			if (!string.IsNullOrEmpty(HyperLink))
			{
				// mailto links are handed to the shell so the default mail client opens; other
				// links open through MiscUtils.OpenLinkNewWindow.
				if (HyperLink.StartsWith("mailto:", System.StringComparison.OrdinalIgnoreCase))
				{
					Process p = new Process();
					p.StartInfo.FileName = HyperLink;
					p.StartInfo.UseShellExecute = true;
					p.Start();
					return;
				}
				MiscUtils.OpenLinkNewWindow(ServiceManager.Shell.ProductInfo, HyperLink, "startpage");
			}
			else
			{
				// The base Click event is raised only when no link is set.
				base.OnClick(e);
			}
		} 
		#endregion
	}
}
