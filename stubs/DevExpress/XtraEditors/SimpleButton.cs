// Stand-in for DevExpress.XtraEditors.SimpleButton (DevExpress WinForms), written from the
// program's callers: a push button with a look-and-feel setting.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
	public enum ImageLocation { Default, MiddleLeft, MiddleCenter, MiddleRight }

	public class SimpleButton : Button
	{
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		ImageLocation imageLocation;

		public SimpleButton()
		{
			lookAndFeel.StyleChanged += delegate
			{
				FlatStyle = lookAndFeel.UseDefaultLookAndFeel || lookAndFeel.Style == LookAndFeelStyle.Style3D
					? FlatStyle.Standard : FlatStyle.Flat;
			};
		}

		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

		/// <summary>Where the image sits; MiddleCenter draws it over the text.</summary>
		public ImageLocation ImageLocation
		{
			get { return imageLocation; }
			set
			{
				imageLocation = value;
				ImageAlign = value == ImageLocation.MiddleCenter ? System.Drawing.ContentAlignment.MiddleCenter
					: value == ImageLocation.MiddleRight ? System.Drawing.ContentAlignment.MiddleRight : System.Drawing.ContentAlignment.MiddleLeft;
				TextImageRelation = value == ImageLocation.MiddleCenter ? TextImageRelation.Overlay
					: value == ImageLocation.MiddleRight ? TextImageRelation.TextBeforeImage : TextImageRelation.ImageBeforeText;
			}
		}
	}
}
