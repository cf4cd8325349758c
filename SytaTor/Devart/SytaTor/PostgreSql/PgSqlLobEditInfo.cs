/*
 * Defines the shared editor class info for bit-array columns, which combines the bit editor, its
 * repository item, the clob view info and a painter built with a search image.
 */
namespace Devart.SytaTor.PostgreSql
{
  using System.Drawing;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Registrator;
  using DevExpress.XtraEditors.ViewInfo;
  using DevExpress.XtraEditors.Drawing;
  using Devart.Shell;
  using BitArrayEditors;
  using BitArrayRepository;

  public static class PgSqlLobEditInfo
  {
    /// <summary>
    /// Declared before BitArrayInfo so that static initialization has the image ready when the
    /// painter is built.
    /// </summary>
    static Image searchImage = ServiceManager.Images.GetImage(2209);

    public static readonly EditorClassInfo BitArrayInfo = new PgSqlLobEditorClassInfo("PgSqlBitArrayEdit",
      typeof(BitArrayEdit), typeof(BitArrayRepositoryItem),
      typeof(ClobEditViewInfo), new ClobEditPainter(searchImage), false, null);
  }
}
