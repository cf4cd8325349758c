/*
 * Wraps the base LOB painter with a given image, adding nothing.
 */
using DevExpress.XtraEditors.Drawing;

namespace Devart.SytaTor
{
  public class SqlLobEditPainter : LobEditPainter
  {
    public SqlLobEditPainter(System.Drawing.Image image)
      : base(image)
    {

    }
  }
}
