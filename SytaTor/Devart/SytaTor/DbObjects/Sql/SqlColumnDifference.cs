/*
 * Compares a source and a target SQL Server column and produces the T-SQL steps that synchronize
 * them. Decisions are driven by per-property flags in the inherited propertyStates array, indexed
 * by the state constants. RebuildType chooses between altering the column and recreating its
 * object or table. GetSyncActions emits an ordered list of ScriptAction codes, and the
 * IScriptActionView methods turn each code back into DDL text and descriptions. Warnings are
 * computed lazily from the same flags, SetInconsistentProperties adds Server flags for
 * combinations SQL Server rejects, and Merge copies Target values into a merged column.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

using System.Collections;
using Devart.SytaTor.MsSql;
using Devart.Shell;
using Devart.SytaTor;

namespace Devart.SytaTor.DbObjects.Sql
{
    #region SqlColumnDifference

    /// <summary>
    /// Each instance wraps one source/target column pair. propertyStates[i] holds
    /// DifferencePropertyStates bits for property i. The class also acts as the IScriptActionView
    /// that renders the actions it creates with this as owner.
    /// </summary>
    public sealed class SqlColumnDifference : Difference<SqlColumn>, IScriptActionView
    {
        /// <summary>
        /// Indexes into propertyStates, 0 through 13. PropertiesCount (14) is the loop bound used
        /// by Warnings and IsRenamed, so a new property needs the next index and a larger count.
        /// </summary>
        public const int NameState = 0;
        public const int DefaultValueState = 1;
        public const int DataTypeState = 2;
        public const int IdentityState = 3;
        public const int ReplicableState = 4;
        public const int CollationState = 5;
        public const int NullableState = 6;
        public const int FileStreamState = 7;
        public const int RowGuidState = 8;
        public const int SparseState = 9;
        public const int ComputedExpressionState = 10;
        public const int PersistedState = 11;
        public const int DefaultNameState = 12;
        public const int RuleState = 13;
        public const int PropertiesCount = 14;

        /// <summary>
        /// Codes for the actions this class renders itself in GetActionScript. They start at 100,
        /// clear of AlterColumnAction (3).
        /// </summary>
        private const int RenameAction = 100;
        private const int UnbindDefaultAction = 101;
        private const int UnbindRuleAction = 102;
        private const int BindDefaultAction = 103;
        private const int AddDefaultAction = 104;
        private const int BindRuleAction = 105;
        private const int UpdateNullValuesAction = 106;
        /// <summary>
        /// Placeholders: {0} is the table name with schema, {1} the column name (used twice), and
        /// {2} the replacement value from CurrentDefaultValue. Lines are joined with CRLF.
        /// </summary>
        private const string UpdateNullValuesFormat = "UPDATE {0}\r\n  SET {1} = {2}\r\n  WHERE {1} IS NULL";

        /// <summary>
        /// The Set* codes are bases: AddChangeSyncActions adds 1 when the Target attribute is true,
        /// so SetRowGuidAction 102 becomes 103 for a row-guid column. These actions and
        /// DropColumnDefaultAction are created with Target, not this, as their owner.
        /// </summary>
        private const int AlterColumnAction = 3;
        private const int DropColumnDefaultAction = 109;
        private const int SetSparseAction = 100;
        private const int SetRowGuidAction = 102;
        private const int SetPersistedAction = 104;
        private const int SetNotForReplicationAction = 106;

        #region Constructor

        public SqlColumnDifference(SqlColumn source, SqlColumn target, IOptionGroup options)
            : base(source, target, options)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Checks run in priority order and the first hit wins. A computed target whose nullability
        /// or expression differs needs RecreateObject. A differing identity or FILESTREAM setting
        /// needs RecreateTable. A differing data type is graded by SqlTypesCompatibility. Here
        /// "different" means the Source bit is set while the Target bit is clear.
        /// </summary>
        public override RebuildType RebuildType
        {
            get
            {
                DifferencePropertyStates modified = DifferencePropertyStates.Target | DifferencePropertyStates.Source;
                DifferencePropertyStates isDifferent = DifferencePropertyStates.Source;
                // Starts as AlterColumn; the checks below only ever raise it.
                RebuildType result = RebuildType.AlterColumn;

                if (Target.IsComputed &&
                    (((propertyStates[NullableState] & modified) == isDifferent)
                        || ((propertyStates[ComputedExpressionState] & modified) == isDifferent)))
                    result = RebuildType.RecreateObject;
                else
                    if ((propertyStates[IdentityState] & modified) == isDifferent)
                        result = RebuildType.RecreateTable;
                    else
                        if ((propertyStates[FileStreamState] & modified) == isDifferent)
                            result = RebuildType.RecreateTable;
                        else
                            if ((propertyStates[DataTypeState] & modified) == isDifferent)
                            {
                                // NotCompatible takes precedence and selects RecreateObject.
                                // Otherwise a change lacking PossibleConversion returns
                                // RecreateTable at once, and a possible conversion keeps
                                // AlterColumn.
                                ConversionFlags flags = SqlTypesCompatibility.Instance.IsTypesCompatible(Target, Source);
                                if ((flags & ConversionFlags.NotCompatible) == ConversionFlags.NotCompatible)
                                    result = RebuildType.RecreateObject;
                                else
                                    if ((flags & ConversionFlags.PossibleConversion) != ConversionFlags.PossibleConversion)
                                        return RebuildType.RecreateTable;
                            }

                // The ForceColumnOrder option upgrades any lighter result to RecreateTable. For
                // example, a pure collation change that would be AlterColumn becomes a table
                // rebuild when the option is true.
                if (result != RebuildType.RecreateTable)
                    if (((bool)options.GetValue("ForceColumnOrder")))
                        result = RebuildType.RecreateTable;

                return result;
            }
        }

        /// <summary>
        /// Cached on first read of Warnings. Server flags set afterwards, for example by
        /// SetInconsistentProperties, are not picked up, so run that method first if its flags
        /// should count.
        /// </summary>
        private List<WarningInfo> _warnings = null;
        public override IList<WarningInfo> Warnings
        {
            get
            {
                if (_warnings == null)
                {
                    _warnings = new List<WarningInfo>();
                    // Type-conversion and null-replacement warnings go in first, then at most one
                    // inconsistency warning: the loop breaks at the first property carrying the
                    // Server bit.
                    DetermineWarcnings();

                    for (int i = 0; i < PropertiesCount; i++)
                        if ((propertyStates[i] & DifferencePropertyStates.Server) == DifferencePropertyStates.Server)
                        {
                            _warnings.Add(GetWarning(
                                              MsSqlSR.SchemaCompareWarnings_InconsistentColumnAttributes,
                                              string.Format(CultureInfo.CurrentCulture, "Column {0} has some inconsistent attributes", Target.Name),
                                              this.Target.OwnerObject, ErrorCategory.Warning));
                            break;
                        }
                }

                return _warnings;
            }
        }

        /// <summary>
        /// True when no property other than the name differs. The name itself is not checked, so a
        /// pair with no differences at all also returns true. GetSyncActions then emits only the
        /// rename action.
        /// </summary>
        public bool IsRenamed
        {
            get
            {
                for (int i = 0; i < PropertiesCount; i++)
                    if ((i != NameState) && IsPropertiesDifferent(false, i))
                        return false;
                return true;
            }
        }

        public bool CheckTypesCompatibility
        {
            get
            {
                // True when the type is unchanged or both types sit in the same data group.
                // Defaults and rules are bound again only when this holds.
                return !IsPropertiesDifferent(false, DataTypeState) || SqlTypesCompatibility.AreDataGroupsEqual(Target, Source);
            }
        }
        #endregion

        #region UpdateNullValues

        /// <summary>
        /// The null-replacement case requires three things: the target column allows NULL, it is
        /// not computed, and the nullability flag has Source without Target. Computed columns are
        /// excluded because SQL Server cannot set them with UPDATE.
        /// </summary>
        internal bool NeedReplaceNullValues
        {
            get
            {
                DifferencePropertyStates modified = DifferencePropertyStates.Target | DifferencePropertyStates.Source;

                return
                    (Target.Nullable && !Target.IsComputed &&
                     ((propertyStates[NullableState] & modified)) == DifferencePropertyStates.Source);
            }
        }

        /// <summary>
        /// Replacement needs a non-empty value. A null or empty CurrentDefaultValue leads to
        /// CannotUpdateNulls warnings instead of an UPDATE.
        /// </summary>
        internal bool CanReplaceNullValues
        {
            get { return !string.IsNullOrEmpty(CurrentDefaultValue); }
        }

        /// <summary>
        /// Reads IgnoreDefaultConstraints, which is false when unset. Normally the source column's
        /// default supplies the replacement; when defaults are ignored, the target's own default is
        /// used.
        /// </summary>
        string CurrentDefaultValue
        {
            get
            {
                bool IgnoreDefaultConstraints = (bool)DbObject.GetOptionValue(options, "IgnoreDefaultConstraints", false);
                if (!IgnoreDefaultConstraints)
                    return Source.DefaultValue;
                else
                    return Target.DefaultValue;
            }
        }
        #endregion

        #region Script

        /// <summary>
        /// Starts from the target's constraint name and value and switches to the source's when
        /// either the default name or the value differs. A system-named default gets no name, so
        /// the script uses plain ADD DEFAULT and SQL Server generates one. For example, source name
        /// DF_X with value (0) yields ALTER TABLE t ADD CONSTRAINT DF_X DEFAULT (0) FOR c.
        /// </summary>
        string RestoreDefaultScript
        {
            get
            {
                string targetDefaultConstraintName = SqlNameConverter.Instance.Validate(Target.DefaultName);
                string targetDefaultValue = Target.DefaultValue;

                if (IsPropertiesDifferent(false, DefaultNameState, DefaultValueState))
                {
                    targetDefaultConstraintName = Source.IsSystemNamedDefault ? null : SqlNameConverter.Instance.Validate(Source.DefaultName);
                    targetDefaultValue = Source.DefaultValue;
                }
                else
                    if (Target.IsSystemNamedDefault)
                        targetDefaultConstraintName = null;

                // The table name comes from the target's owner, while the column name in the FOR
                // clause comes from the source.
                string ddl = DbObject.FormatDdl("ALTER TABLE {0}\r\n", Target.OwnerObject.NameWithSchema);
                if (string.IsNullOrEmpty(targetDefaultConstraintName))
                    return DbObject.FormatDdl("{0}  ADD\r\n    DEFAULT {1} FOR {2}", ddl, targetDefaultValue, Source.ValidName);

                return DbObject.FormatDdl("{0}  ADD\r\n    CONSTRAINT {1} DEFAULT {2} FOR {3}", ddl, targetDefaultConstraintName, targetDefaultValue, Source.ValidName);
            }
        }

        /// <summary>
        /// Unbinds a default attached with sp_bindefault. The object name passed is table.column,
        /// formatted from the target column.
        /// </summary>
        string RemoveBoundDefaultScript
        {
            get { return DbObject.FormatDdl("EXEC sp_unbindefault @objname = N'{0}.{1}'", Target.OwnerObject.GetNameWithSchema(true), Target.ValidName); }
        }

        /// <summary>
        /// Binds the source's default name when the default names differ, else the target's, to the
        /// column named from the source side.
        /// </summary>
        string RestoreBoundDefaultScript
        {
            get
            {
                string targetDefaultName = SqlNameConverter.Instance.Validate(IsPropertiesDifferent(false, DefaultNameState) ? Source.DefaultName : Target.DefaultName);
                return DbObject.FormatDdl("EXEC sp_bindefault @defname = N'{0}', @objname = N'{1}.{2}'",
                    targetDefaultName, Source.OwnerObject.NameWithSchema, Source.ValidName);
            }
        }

        string RemoveRuleScript
        {
            get { return DbObject.FormatDdl("EXEC sp_unbindrule @objname = N'{0}.{1}'", Target.OwnerObject.NameWithSchema, Target.ValidName); }
        }

        string RestoreRuleScript
        {
            get
            {
                // Same choice as for defaults: the source's rule name when rules differ, otherwise
                // the target's.
                string targetRuleName = SqlNameConverter.Instance.Validate(this.IsPropertiesDifferent(false, RuleState) ? Source.RuleName : Target.RuleName);
                return DbObject.FormatDdl("EXEC sp_bindrule @rulename = N'{0}', @objname = N'{1}.{2}'",
                    targetRuleName, Source.OwnerObject.NameWithSchema, Source.ValidName);
            }
        }

        /// <summary>
        /// Get a sequence of ScriptActions for this difference.
        /// </summary>
        /// <param name="objectActions">A list of ScriptActions for columns and constraints.</param>
        /// <returns>A sequence of ScritpActions.</returns>
        public override IList<ScriptAction> GetSyncActions(IList<ScriptAction> objectActions)
        {
            List<ScriptAction> actions = new List<ScriptAction>();

            // A pure rename needs nothing else, so one rename action is added and the method
            // returns early.
            if (IsRenamed)
            {
                actions.Add(new ScriptAction(RenameAction, ScriptActionCategory.AlterTable, this));
                return actions;
            }
            // A change to any of these attributes forces existing defaults and rules off the
            // column. They are put back after the column change where still valid.
            bool attributesChanged = IsPropertiesDifferent(true, DefaultNameState, DefaultValueState, RowGuidState, PersistedState, ReplicableState, RuleState, SparseState);
            bool newDefaultExists = false;
            bool ruleChanged = false;
            // first, check whether we need to unbind default/rule

            if (attributesChanged || IsPropertiesDifferent(false, DefaultNameState, DefaultValueState))
            {
                // A default bound with sp_bindefault is removed by this class's unbind script. A
                // constraint default is dropped through an action owned by Target with code 109.
                if (!string.IsNullOrEmpty(Target.DefaultName))
                {
                    if (Target.IsDefaultLinked) // called sp_bindefault
                        actions.Add(new ScriptAction(UnbindDefaultAction, ScriptActionCategory.AlterObject, this));
                    else
                        actions.Add(new ScriptAction(DropColumnDefaultAction, ScriptActionCategory.AlterObject, Target));
                }

                // newDefaultExists decides whether a default is added back after the column
                // change. When the default differs, the source's default is used. Otherwise the
                // same target default that was just removed is re-added, but only while the types
                // stay compatible.
                if (IsPropertiesDifferent(false, DefaultNameState, DefaultValueState))
                {
                    newDefaultExists = !string.IsNullOrEmpty(Source.DefaultName);
                }
                else if (CheckTypesCompatibility && !string.IsNullOrEmpty(Target.DefaultName))
                {
                    newDefaultExists = true;
                }
            }

            if (attributesChanged || IsPropertiesDifferent(false, RuleState))
            {
                if (!string.IsNullOrEmpty(Target.RuleName))
                {
                    // if rule is used 
                    actions.Add(new ScriptAction(UnbindRuleAction, ScriptActionCategory.AlterObject, this));   // rule
                }

                // The rule to bind is the source's when rules differ, else the target's. It is
                // bound again only when one exists and CheckTypesCompatibility holds, so a type
                // change into another data group leaves the column without its rule.
                ruleChanged = !string.IsNullOrEmpty(IsPropertiesDifferent(false, RuleState) ? Source.RuleName : Target.RuleName) && CheckTypesCompatibility;
            }

            // Removal actions come before this step and re-binding actions after it, so the column
            // is altered or recreated with no default or rule attached. SQL Server refuses ALTER
            // COLUMN on a column that a default depends on.
            if (RebuildType == RebuildType.RecreateObject)
                actions.AddRange(GetRecreateActions());
            else
                AddChangeSyncActions(actions);

            // A source default attached via sp_bindefault is bound again the same way; otherwise
            // an ADD DEFAULT constraint is scripted.
            if (newDefaultExists)
            {
                // restore default
                if (Source.IsDefaultLinked)  // called sp_bindefault
                    actions.Add(new ScriptAction(BindDefaultAction, ScriptActionCategory.CreateObject, this));
                else
                    actions.Add(new ScriptAction(AddDefaultAction, ScriptActionCategory.CreateObject, this));
            }
            if (ruleChanged)
            {
                actions.Add(new ScriptAction(BindRuleAction, ScriptActionCategory.CreateObject, this));
            }
            return actions;
        }

        #endregion

        #region Merge

        /// <summary>
        /// Applies Target values to the matching column in a merged result. When no match is found,
        /// nothing changes.
        /// </summary>
        public override void Merge(IDbObject result)
        {
            SqlColumn mergedObject = GetCorrespondingColumn(result);
            if (mergedObject == null)
                return;

            base.Merge(mergedObject);

            // haveSource first holds the Target bit. Identity seed and increment are copied
            // together with IsIdentity whenever either the Target or the Server bit is set;
            // collation and default need the Target bit.
            DifferencePropertyStates haveSource = DifferencePropertyStates.Target;

            if ((propertyStates[IdentityState] & (haveSource | DifferencePropertyStates.Server)) != 0)
            {
                mergedObject.IsIdentity = Target.IsIdentity;
                mergedObject.IdentityIncrement = Target.IdentityIncrement;
                mergedObject.IdentitySeed = Target.IdentitySeed;
            }

            if ((propertyStates[CollationState] & haveSource) == haveSource)
                mergedObject.Collation = Target.Collation;

            if ((propertyStates[DefaultValueState] & haveSource) == haveSource)
            {
                mergedObject.DefaultName = Target.DefaultName;
                mergedObject.DefaultValue = Target.DefaultValue;
            }

            // A second pass uses the Server bit, which SetInconsistentProperties adds. Data type,
            // sparsity and default then come from Target.
            haveSource = DifferencePropertyStates.Server;

            if ((propertyStates[DataTypeState] & haveSource) == haveSource)
                mergedObject.DataType = Target.DataType;

            if ((propertyStates[SparseState] & haveSource) == haveSource)
                mergedObject.IsSparse = Target.IsSparse;

            if ((propertyStates[DefaultValueState] & haveSource) == haveSource)
            {
                mergedObject.DefaultValue = Target.DefaultValue;
                mergedObject.DefaultName = Target.DefaultName;
            }
        }
        #endregion

        #region Inconsistent Properties

        /// <summary>
        /// Sets all possibly inconsistent properties for this sync script.
        /// </summary>
        public void SetInconsistentProperties()
        {
            // All checks read the source column's type. A collation change on a type that is
            // neither string nor text flags the data type, since SQL Server accepts a collation
            // only on character types.
            SqlColumnType dataType = Source.DataType as SqlColumnType;
            if ((propertyStates[CollationState] & (DifferencePropertyStates.Source | DifferencePropertyStates.Target)) == (DifferencePropertyStates.Source | DifferencePropertyStates.Target))
                if (!dataType.IsString && !dataType.IsText)
                    propertyStates[DataTypeState] |= DifferencePropertyStates.Server;

            // A default change conflicts with timestamp, identity and sparse columns, none of
            // which may carry a default in SQL Server. Each conflict gets the Server bit; identity
            // is flagged only when its own Target bit is clear.
            if ((propertyStates[DefaultValueState] & (DifferencePropertyStates.Source | DifferencePropertyStates.Target)) == (DifferencePropertyStates.Source | DifferencePropertyStates.Target))
            {
                if (dataType.Name == "timestamp")
                    propertyStates[DataTypeState] |= DifferencePropertyStates.Server;

                if (Source.IsIdentity && ((propertyStates[IdentityState] & DifferencePropertyStates.Target) == 0))
                    propertyStates[IdentityState] |= DifferencePropertyStates.Server;

                if (Source.IsSparse)
                    propertyStates[SparseState] |= DifferencePropertyStates.Server;
            }

            // Identity requires an integer type or an exact numeric with scale 0: decimal(10,0)
            // passes, but decimal(10,2) or float gets the Server bit on the data type. An existing
            // source default whose value lacks the Target bit is flagged too.
            if ((propertyStates[IdentityState] & (DifferencePropertyStates.Source | DifferencePropertyStates.Target)) == (DifferencePropertyStates.Source | DifferencePropertyStates.Target))
            {
                if (!dataType.IsInteger && (!dataType.IsExactNumeric || (dataType.Scale != 0)))
                    propertyStates[DataTypeState] |= DifferencePropertyStates.Server;

                if (!string.IsNullOrEmpty(Source.DefaultName) && ((propertyStates[DefaultValueState] & DifferencePropertyStates.Target) == 0))
                {
                    propertyStates[DefaultNameState] |= DifferencePropertyStates.Server;
                    propertyStates[DefaultValueState] |= DifferencePropertyStates.Server;
                }
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Accepts either the column itself or a table to search by the source column name. Names
        /// are compared with case-sensitive ordinal equality, so Col and col do not match. An
        /// unmatched name returns null.
        /// </summary>
        SqlColumn GetCorrespondingColumn(IDbObject mergedObject)
        {
            SqlColumn column = mergedObject as SqlColumn;
            if (column != null)
                return column;

            SqlTable table = mergedObject as SqlTable;
            foreach (SqlColumn res in table.Columns)
                if (Source.Name == res.Name)
                    return res;

            return null;
        }

        /// <summary>
        /// Emits the in-place change actions in a fixed order. Null replacement comes first, so
        /// existing NULLs are gone before the ALTER makes the column NOT NULL. Then comes the
        /// column alteration, then one action each for row guid, persisted, not-for-replication and
        /// sparse.
        /// </summary>
        private void AddChangeSyncActions(List<ScriptAction> actions)
        {
            ScriptAction action;
            List<WarningInfo> warnings = null;

            if (NeedReplaceNullValues)
            {
                if (CanReplaceNullValues)
                {
                    action = new ScriptAction(UpdateNullValuesAction, ScriptActionCategory.AlterTable, this);
                    action.Warnings = new List<WarningInfo>();
                    action.Warnings.Add(GetWarning(MsSqlSR.UpdateNullValues, string.Format(MsSqlSR.UpdateNullValuesDescription, Target.Name), Target.OwnerObject, ErrorCategory.Error));
                    actions.Add(action);
                }
                else
                {
                    // No UPDATE is emitted without a usable value. The CannotUpdateNulls error
                    // warning is kept here and attached to the alter-column action below.
                    warnings = new List<WarningInfo>();
                    warnings.Add(GetWarning(MsSqlSR.SchemaCompareWarnings_CannotUpdateNulls, string.Format(MsSqlSR.SchemaCompareWarnings_CannotUpdateNullsDescription, Target.Name), Target.OwnerObject, ErrorCategory.Error));
                }
            }

            // Data type, collation and nullability share one ALTER COLUMN statement built by
            // ScriptAlter.
            if (IsPropertiesDifferent(false, DataTypeState, CollationState, NullableState))
            {
                action = new ScriptAction(AlterColumnAction, ScriptActionCategory.AlterTable, this);
                action.Warnings = warnings;
                actions.Add(action);
            }

            if (IsPropertiesDifferent(false, RowGuidState))
            {
                // The code is the base plus 1 when Target has the attribute, for example 102 or
                // 103 for row guid.
                actions.Add(new ScriptAction(SetRowGuidAction + (Target.IsRowGuid ? 1 : 0), ScriptActionCategory.AlterTable, Target));
            }

            if (IsPropertiesDifferent(false, PersistedState))
            {
                actions.Add(new ScriptAction(SetPersistedAction + (Target.IsPersisted ? 1 : 0), ScriptActionCategory.AlterTable, Target));
            }

            if (IsPropertiesDifferent(false, ReplicableState))
            {
                actions.Add(new ScriptAction(SetNotForReplicationAction + (Target.IsNotForReplication ? 1 : 0), ScriptActionCategory.AlterTable, Target));
            }

            if (IsPropertiesDifferent(false, SparseState))
            {
                actions.Add(new ScriptAction(SetSparseAction + (Target.IsSparse ? 1 : 0), ScriptActionCategory.AlterTable, Target));
            }
        }

        /// <summary>
        /// Each part takes the Target value when that property carries the Target bit, else the
        /// Source value. COLLATE is added only for string types whose chosen collation differs,
        /// ignoring case, from the server's. A nullable result gets no NULL clause. Example: chosen
        /// type string int, not nullable, gives ALTER TABLE t ALTER COLUMN c int NOT NULL over
        /// three CRLF-separated lines.
        /// </summary>
        string ScriptAlter()
        {
            StringBuilder sb = new StringBuilder(128);

            SqlColumnType dataType = (((propertyStates[DataTypeState] & DifferencePropertyStates.Target) == DifferencePropertyStates.Target)
                ? Target.DataType : Source.DataType) as SqlColumnType;
            sb.AppendFormat("ALTER TABLE {0}\r\n  ALTER\r\n    COLUMN {1} {2}", Target.OwnerObject.NameWithSchema, Target.ValidName, dataType.GetTypeString());

            string targetCollation = (((propertyStates[CollationState] & DifferencePropertyStates.Target) == DifferencePropertyStates.Target)
                ? Target.Collation : Source.Collation);
            string serverCollation = (string)Target.ServerInformation.GetProperty("Collation");
            if ((dataType.IsString && !string.IsNullOrEmpty(targetCollation))
                && String.Compare(targetCollation, serverCollation, StringComparison.OrdinalIgnoreCase) != 0)
                sb.Append(" COLLATE " + targetCollation);

            bool isTargetNullable = (((propertyStates[NullableState] & DifferencePropertyStates.Target) == DifferencePropertyStates.Target)
                ? Target.Nullable : Source.Nullable);
            if (!isTargetNullable)
                sb.Append(" NOT NULL");

            return sb.ToString();
        }

        /// <summary>
        /// Fills _warnings, which the Warnings getter has just created. A data type change with
        /// Source set and Target clear is graded by SqlTypesCompatibility: ConversionError gives an
        /// error and takes precedence over DataLoss, which gives a warning.
        /// </summary>
        void DetermineWarcnings()
        {
            DifferencePropertyStates modified = DifferencePropertyStates.Target | DifferencePropertyStates.Source;

            if ((propertyStates[DataTypeState] & modified) == DifferencePropertyStates.Source)
            {
                ConversionFlags flags = SqlTypesCompatibility.Instance.IsTypesCompatible(Target, Source);
                string description;
                if ((flags & ConversionFlags.ConversionError) == ConversionFlags.ConversionError)
                {
                    description = string.Format(CultureInfo.CurrentCulture, MsSqlSR.SchemaCompareWarnings_RestoreDataFailDescription, Target.Name, this.Target.DataType, this.Source.DataType);
                    _warnings.Add(GetWarning(MsSqlSR.SchemaCompareWarnings_RestoreDataFail, description, Target.OwnerObject, ErrorCategory.Error));
                }
                else
                    if ((flags & ConversionFlags.DataLoss) == ConversionFlags.DataLoss)
                    {
                        description = string.Format(CultureInfo.CurrentCulture, MsSqlSR.SchemaCompareWarnings_DataLoseDescription, Target.Name, this.Target.DataType, this.Source.DataType);
                        _warnings.Add(GetWarning(MsSqlSR.SchemaCompareWarnings_DataLose, description, Target.OwnerObject, ErrorCategory.Warning));
                    }
            }

            // Matches the check in AddChangeSyncActions: nulls that need replacing with no value
            // available also produce a warning here.
            if (NeedReplaceNullValues && !CanReplaceNullValues)
                _warnings.Add(GetWarning(MsSqlSR.SchemaCompareWarnings_DataMayNotBeRestored, MsSqlSR.SchemaCompareWarnings_CannotRestoreNullValues, Target.OwnerObject, ErrorCategory.Warning));
        }

        #endregion

        #region IScriptActionView Members

        /// <summary>
        /// Maps the codes this class assigned with itself as owner back to DDL. The options and
        /// serverInformation arguments are not read, and any unlisted code yields an empty string.
        /// </summary>
        public string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation)
        {
            switch (action.Type)
            {
                case AlterColumnAction:
                    return ScriptAlter();
                case RenameAction:
                    return RenameScriptBuilder.BuildRenameDdl(Target, Source.Name);
                case UnbindDefaultAction:
                    return RemoveBoundDefaultScript;
                case UnbindRuleAction:
                    return RemoveRuleScript;
                case AddDefaultAction:
                    return RestoreDefaultScript;
                case BindDefaultAction:
                    return RestoreBoundDefaultScript;
                case BindRuleAction:
                    return RestoreRuleScript;
                case UpdateNullValuesAction:
                    // Uses the same CurrentDefaultValue that CanReplaceNullValues checked. For
                    // example, table t, column c and value 0 give UPDATE t SET c = 0 WHERE c IS
                    // NULL.
                    return DbObject.FormatDdl(UpdateNullValuesFormat, Target.OwnerObject.NameWithSchema,
                        Target.ValidName, CurrentDefaultValue);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Group captions: both unbind actions share one caption, and the three bind or add actions
        /// share another.
        /// </summary>
        public string GetActionTypeDescription(ScriptAction action)
        {
            switch (action.Type)
            {
                case AlterColumnAction:
                    return DbObjectSR.AlterColumns;
                case RenameAction:
                    return DbObjectSR.RenameObjects;
                case UnbindDefaultAction:
                case UnbindRuleAction:
                    return DbObjectSqlSR.UnbindColumnDefaultsAndRules;
                case BindDefaultAction:
                case AddDefaultAction:
                case BindRuleAction:
                    return DbObjectSqlSR.BindColumnDefaultsAndRules;
                case UpdateNullValuesAction:
                    return MsSqlSR.UpdateNullValues;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Per-action text. The unbind description names the Source column and the bind description
        /// the Target column.
        /// </summary>
        public string GetActionDescription(ScriptAction action)
        {
            switch (action.Type)
            {
                case AlterColumnAction:
                    return DbObject.FormatDdl(DbObjectSR.AlterColumn, Target.NameWithSchema);
                case RenameAction:
                    return DbObject.FormatDdl(DbObjectSR.RenameObject, Target.NameWithSchema, Source.NameWithSchema);
                case UnbindDefaultAction:
                case UnbindRuleAction:
                    return DbObject.FormatDdl(DbObjectSqlSR.UnbindColumnDefaultsAndRulesDescription, Source.NameWithSchema);
                case BindDefaultAction:
                case AddDefaultAction:
                case BindRuleAction:
                    return DbObject.FormatDdl(DbObjectSqlSR.BindColumnDefaultsAndRulesDescription, Target.NameWithSchema);
                case UpdateNullValuesAction:
                    return DbObject.FormatDdl(MsSqlSR.UpdateNullValuesDescription, Target.Name);
                default:
                    return string.Empty;
            }
        }

        #endregion
    };
    #endregion
}
