/*
 * Builds and hands out shared DevExpress editor class descriptors for grid cells holding bit,
 * binary, blob, clob and XML values. The static constructor creates all five once, before any
 * static member is first read, and the static properties return those same instances. Binary and
 * blob share one image, while clob and xml share another. Each LOB descriptor takes its LOB data
 * format from the editor and repository types it is built with. The internal edit item properties
 * create a new item on every read.
 */
using System;

using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using Devart.Shell;
using JallaRel.SqlDirect;

namespace Devart.SytaTor
{
  public sealed class SqlLobEditInfo
  {
    static SqlLobEditorClassInfo binary;
    static SqlLobEditorClassInfo blob;
    static SqlLobEditorClassInfo clob;
    static SqlLobEditorClassInfo xml;
    static EditorClassInfo bit;

    /// <summary>
    /// Private, so the class cannot be instantiated; every member is static.
    /// </summary>
    SqlLobEditInfo()
    {
    }

    /// <summary>
    /// Gets binary editor's class info.
    /// </summary>
    public static EditorClassInfo BinaryInfo
    {
      get {
        return SqlLobEditInfo.binary;
      }
    }

    /// <summary>
    /// Gets blob editor's class info.
    /// </summary>
    public static EditorClassInfo BlobInfo
    {
      get {
        return SqlLobEditInfo.blob;
      }
    }

    /// <summary>
    /// Gets clob editor's class info.
    /// </summary>
    public static EditorClassInfo ClobInfo
    {
      get {
        return SqlLobEditInfo.clob;
      }
    }

    /// <summary>
    /// Gets bit editor's class info.
    /// </summary>
    public static EditorClassInfo BitInfo
    {
      get {
        return SqlLobEditInfo.bit;
      }
    }
    /// <summary>
    /// Gets XML editor's class info.
    /// </summary>
    public static EditorClassInfo XmlInfo
    {
      get
      {
        return SqlLobEditInfo.xml;
      }
    }

    static SqlLobEditInfo()
    {
      // The bit descriptor is a plain EditorClassInfo, with no image and no LOB data.
      bit = new EditorClassInfo("SqlBitEdit", typeof(BitEdit), typeof(BitEditItem), typeof(CheckEditViewInfo), new DevExpress.XtraEditors.Drawing.CheckEditPainter(), false);
      System.Drawing.Image image = ServiceManager.Images.GetImage(3016);
      binary = new SqlLobEditorClassInfo("SqlBinaryEdit", typeof(SqlBinaryEdit), typeof(BinaryEditItem), typeof(BinaryEditViewInfo), new ClobEditPainter(image), false, image);
      blob = new SqlLobEditorClassInfo("SqlBlobEdit", typeof(SqlBlobEdit), typeof(BlobEditItem),
        typeof(BlobEditViewInfo), new SqlLobEditPainter(image), false, image);
      // Reassigning image here leaves binary and blob with the first image and gives clob and xml
      // this one.
      image = ServiceManager.Images.GetImage(3015);
      clob = new SqlLobEditorClassInfo("SqlClobEdit", typeof(SqlClobEdit), typeof(ClobEditItem),
        typeof(ClobEditViewInfo), new ClobEditPainter(image), false, image);
      xml = new SqlLobEditorClassInfo("SqlXmlEdit", typeof(SqlXmlEdit), typeof(XmlEditItem),
        typeof(ClobEditViewInfo), new ClobEditPainter(image), false, image);

    }

    #region Internal references to edit items

    /// <summary>
    /// Returns a new item on each read rather than a shared one.
    /// </summary>
    internal static BinaryEditItem BinaryEditItem
    {
      get
      {
        return new BinaryEditItem();
      }
    }

    internal static BlobEditItem BlobEditItem
    {
      get
      {
        return new BlobEditItem();
      }
    }

    internal static ClobEditItem ClobEditItem
    {
      get
      {
        return new ClobEditItem();
      }
    }
    #endregion

  }

  public class SqlLobEditorClassInfo : LobEditorClassInfo
  {
    public SqlLobEditorClassInfo(string name, Type editorType, Type repositoryType,
      Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, System.Drawing.Image image)
      : base(name, editorType, repositoryType, viewInfoType, painter, designTimeVisible, image)
    {
      // Editor type is tested before repository type: SqlBinaryEdit or SqlBlobEdit gives Blob, an
      // XmlEditItem repository (as for SqlXmlEdit) gives LongXml, and anything else, such as
      // SqlClobEdit, gives LongText.
      SqlType formatType;
      if (editorType == typeof(SqlBlobEdit) || editorType == typeof(SqlBinaryEdit))
        formatType = SqlType.Blob;
      else if (repositoryType == typeof(XmlEditItem))
        formatType = SqlType.LongXml;
      else
        formatType = SqlType.LongText;
      base.LobData = new SqlDirectLobData(formatType);
    }
  }
}
