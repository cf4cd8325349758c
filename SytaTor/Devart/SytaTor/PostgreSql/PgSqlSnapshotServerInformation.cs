/*
 * Server information taken from a snapshot: assigning Info, directly or through
 * SetProperty("SnapshotInfo"), passes the snapshot's recorded server version to the base class.
 * Version, Redshift and feature checks then follow the snapshot, and other property names go to
 * the base class.
 */
using System.CodeDom.Compiler;
using System.Data.Common;

using Devart.SytaTor.Snapshot;

namespace Devart.SytaTor.PostgreSql
{
  /// <summary>
  /// Provides information about snapshot database server
  /// </summary>
  internal class PgSqlSnapshotServerInformation : PgSqlServerInformation
  {
    #region Fields

    private ISnapshotInfo info;

    #endregion

    #region Constructors

    public PgSqlSnapshotServerInformation()
    {
    }

    #endregion

    #region Properties

    public ISnapshotInfo Info
    {
      get { return info; }
      set
      {
        info = value;
        // Calls the base directly, skipping this class's override; a null Info fails here.
        base.SetProperty("ServerVersion", info.ServerVersion);
      }
    }

    #endregion
    #region Methods

    public override object GetProperty(string propertyName)
    {
      if (propertyName == "SnapshotInfo")
        return info;
      return base.GetProperty(propertyName);
    }

    public override void SetProperty(string propertyName, object value)
    {
      if (propertyName == "SnapshotInfo")
      {
        Info = (ISnapshotInfo)value;
        return;
      }
      base.SetProperty(propertyName, value);
    }

    #endregion
  }
}
