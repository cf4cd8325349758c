using System.Collections.Generic;
using Devart.SytaTor;
using Devart.Shell;
using System.Collections;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.DbObjects.Sql {
  /// <summary>
  /// Represents the difference between two indexes.
  /// </summary>
  public class SqlIndexDifference : Difference<SqlIndex> {
    /// <summary>
    /// Represents the name property state.
    /// </summary>
    public const int NameState = 0;
    /// <summary>
    /// Represents the columns property state.
    /// </summary>
    public const int ColumnsState = 1;
    /// <summary>
    /// Represents the columns sort order property state.
    /// </summary>
    public const int ColumnsSortOrderState = 2;
    /// <summary>
    /// Represents the owner property state.
    /// </summary>
    public const int OwnerState = 3;
    /// <summary>
    /// Represents the pad index property state.
    /// </summary>
    public const int PadIndexState = 4;
    /// <summary>
    /// Represents the fill factor property state.
    /// </summary>
    public const int FillFactorState = 5;
    /// <summary>
    /// Represents the ignore dup key property state.
    /// </summary>
    public const int IgnoreDupKeyState = 6;
    /// <summary>
    /// Represents the statistics norecompute property state.
    /// </summary>
    public const int StatisticsNorecomputeState = 7;
    /// <summary>
    /// Represents the online property state.
    /// </summary>
    public const int OnlineState = 8;
    /// <summary>
    /// Represents the allow row locks property state.
    /// </summary>
    public const int AllowRowLocksState = 9;
    /// <summary>
    /// Represents the allow page locks property state.
    /// </summary>
    public const int AllowPageLocksState = 10;
    /// <summary>
    /// Represents the constraint property state.
    /// </summary>
    public const int ConstraintState = 11;
    /// <summary>
    /// Represents the clustered property state.
    /// </summary>
    public const int ClusteredState = 12;
    /// <summary>
    /// Represents the filter property state.
    /// </summary>
    public const int FilterState = 13;
    /// <summary>
    /// Represents the included columns property state.
    /// </summary>
    public const int IncludedColumsState = 14;
    /// <summary>
    /// Represents the data compressions property state.
    /// </summary>
    public const int DataCompressionsState = 15;
    /// <summary>
    /// Represents the partition property state.
    /// </summary>
    public const int PartitionState = 16;
    /// <summary>
    /// Represents the filegroup property state.
    /// </summary>
    public const int FilegroupState = 17;
    /// <summary>
    /// Represents the filestream filegroup property state.
    /// </summary>
    public const int FilestreamFilegroupState = 18;
    /// <summary>
    /// Represents the property count.
    /// </summary>
    public const int PropertiesCount = 19;    
    /// <summary>
    /// Represents the grid tesselation property state.
    /// </summary>
    public const int GridTesselationState = ConstraintState;
    /// <summary>
    /// Represents the bounding box property state.
    /// </summary>
    public const int BoundingBoxState = ClusteredState;
    /// <summary>
    /// Represents the grid density property state.
    /// </summary>
    public const int GridDensityState = FilterState;
    /// <summary>
    /// Represents the cells per object property state.
    /// </summary>
    public const int CellsPerObjectState = IncludedColumsState;
    /// <summary>
    /// Represents the file group property state.
    /// </summary>
    public const int FileGroupState = DataCompressionsState;
    /// <summary>
    /// Represents the spatial property count.
    /// </summary>
    public const int SpatialPropertiesCount = FileGroupState + 1;
    /// <summary>
    /// Represents the primary index property state.
    /// </summary>
    public const int PrimaryIndexState = ConstraintState;
    /// <summary>
    /// Represents secondary type property state.
    /// </summary>
    public const int SecondaryTypeState = ClusteredState;
    /// <summary>
    /// Represents the XML property count.
    /// </summary>
    public const int XmlPropertiesCount = SecondaryTypeState + 1;

    /// <summary>
    /// Initializes a new instance of the SqlIndexDifference class.
    /// </summary>
    /// <param name="source">A SqlIndex object to synchronize.</param>
    /// <param name="target">A SqlIndex object to synchronize with.</param>
    /// <param name="propertyStates">A collection of property states.</param>
    /// <param name="options">Sql options.</param>
    public SqlIndexDifference(SqlIndex source, SqlIndex target, DifferencePropertyStates[] propertyStates, IOptionGroup options) : base(source, target, options) {
      // The array is indexed by the state constants above; its length depends on the index kind,
      // so spatial and XML indexes reuse slots 11 to 15 under other names.
      this.propertyStates = propertyStates;
    }

    #region Overrides

    /// <summary>
    /// Index differences are grouped with other index rebuilds rather than with table changes.
    /// </summary>
    public override RebuildType RebuildType {
      get { return RebuildType.Indexes; }
    }

    /// <summary>
    /// Any property difference, even a fill factor or lock option, is synchronized by dropping and
    /// recreating the index; the object actions passed in are not used.
    /// </summary>
    public override IList<ScriptAction> GetSyncActions(IList<ScriptAction> objectActions) {
      // The recreate actions are the drop and add actions that SqlIndex turns into DDL in
      // GetActionScript.
      return GetRecreateActions();
    }
    #endregion
  }

}
