/*
 * SQL document for PostgreSQL. After the base class builds each view control, it turns off
 * changing the database and makes the view named "Data" read-only.
 */
using Devart.SytaTor;
using Devart.Shell;
using System.Data.Common;
using System.Text;

namespace Devart.SytaTor.PostgreSql
{
  public class PgSqlDocument : SqlDocument
  {
    public PgSqlDocument(IIocContainer container, string fileName, string initialView, Encoding encoding, 
      IHierarchy hierarchy, INode item)
      : base(container, fileName, initialView, encoding, hierarchy, item)
    {
    }

    protected override void CreateViewControl(IDocumentView view)
    {
      base.CreateViewControl(view);
      this.AllowChangeDatabase = false;

      if (view.Name == "Data")
        ((IDataView)view.Control).ReadOnly = true;
    }
  }
}
