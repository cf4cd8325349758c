using System.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace Devart.SytaTor
{
	/// <summary>
	/// Paints a LOB editor: a button editor whose button shows the image.
	/// </summary>
	public class LobEditPainter : ButtonEditPainter
	{
		public LobEditPainter(Image image)
		{
			Image = image;
		}

		public Image Image { get; private set; }
	}
}
