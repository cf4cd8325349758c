using System.Drawing;

namespace Devart.SytaTor
{
	/// <summary>
	/// Paints a text LOB editor.
	/// </summary>
	public class ClobEditPainter : LobEditPainter
	{
		public ClobEditPainter(Image image)
			: base(image)
		{
		}
	}
}
