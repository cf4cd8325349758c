namespace Devart.SytaTor
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class DbStringsRes
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal DbStringsRes()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Devart.SytaTor.DbStringsRes", typeof(DbStringsRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string AbortExportWizard
        {
            get
            {
                return ResourceManager.GetString("AbortExportWizard", resourceCulture);
            }
        }

        internal static string AbortWizard
        {
            get
            {
                return ResourceManager.GetString("AbortWizard", resourceCulture);
            }
        }

        internal static string AddLinkToProject
        {
            get
            {
                return ResourceManager.GetString("AddLinkToProject", resourceCulture);
            }
        }

        internal static string AllColumns
        {
            get
            {
                return ResourceManager.GetString("AllColumns", resourceCulture);
            }
        }

        internal static string BinaryFileFilter
        {
            get
            {
                return ResourceManager.GetString("BinaryFileFilter", resourceCulture);
            }
        }

        internal static string BitmapFileFilter
        {
            get
            {
                return ResourceManager.GetString("BitmapFileFilter", resourceCulture);
            }
        }

        internal static string ButtonEdit_Hint
        {
            get
            {
                return ResourceManager.GetString("ButtonEdit_Hint", resourceCulture);
            }
        }

        internal static string Bytes
        {
            get
            {
                return ResourceManager.GetString("Bytes", resourceCulture);
            }
        }

        internal static string Cache
        {
            get
            {
                return ResourceManager.GetString("Cache", resourceCulture);
            }
        }

        internal static string CacheSize
        {
            get
            {
                return ResourceManager.GetString("CacheSize", resourceCulture);
            }
        }

        internal static string CannotParseObject
        {
            get
            {
                return ResourceManager.GetString("CannotParseObject", resourceCulture);
            }
        }

        internal static string ChooseExistingConnectionButton
        {
            get
            {
                return ResourceManager.GetString("ChooseExistingConnectionButton", resourceCulture);
            }
        }

        internal static string ClickForExtendedHelp
        {
            get
            {
                return ResourceManager.GetString("ClickForExtendedHelp", resourceCulture);
            }
        }

        internal static string Collation
        {
            get
            {
                return ResourceManager.GetString("Collation", resourceCulture);
            }
        }

        internal static string ComboBoxWithActiveItemRefresh
        {
            get
            {
                return ResourceManager.GetString("ComboBoxWithActiveItemRefresh", resourceCulture);
            }
        }

        internal static string CommandLineOptionConnectionString
        {
            get
            {
                return ResourceManager.GetString("CommandLineOptionConnectionString", resourceCulture);
            }
        }

        internal static string CommandLineOptionErrorHandlingMode
        {
            get
            {
                return ResourceManager.GetString("CommandLineOptionErrorHandlingMode", resourceCulture);
            }
        }

        internal static string CommandLineOptionPasswordKey
        {
            get
            {
                return ResourceManager.GetString("CommandLineOptionPasswordKey", resourceCulture);
            }
        }

        internal static string CommandLineOptionTemplateFile
        {
            get
            {
                return ResourceManager.GetString("CommandLineOptionTemplateFile", resourceCulture);
            }
        }

        internal static string CommentScriptGeneral
        {
            get
            {
                return ResourceManager.GetString("CommentScriptGeneral", resourceCulture);
            }
        }

        internal static string CompileDebugCmdText
        {
            get
            {
                return ResourceManager.GetString("CompileDebugCmdText", resourceCulture);
            }
        }

        internal static string CompileDebugCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("CompileDebugCmdToolTip", resourceCulture);
            }
        }

        internal static string CompileObjectCmdText
        {
            get
            {
                return ResourceManager.GetString("CompileObjectCmdText", resourceCulture);
            }
        }

        internal static string CompileObjectCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("CompileObjectCmdToolTip", resourceCulture);
            }
        }

        internal static string ConfirmDeleteObjects
        {
            get
            {
                return ResourceManager.GetString("ConfirmDeleteObjects", resourceCulture);
            }
        }

        internal static string ConfirmDropColumn
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropColumn", resourceCulture);
            }
        }

        internal static string ConfirmDropConstraint
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropConstraint", resourceCulture);
            }
        }

        internal static string ConfirmDropDatabase
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropDatabase", resourceCulture);
            }
        }

        internal static string ConfirmDropDatabaseOpenObject
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropDatabaseOpenObject", resourceCulture);
            }
        }

        internal static string ConfirmDropFunction
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropFunction", resourceCulture);
            }
        }

        internal static string ConfirmDropIndex
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropIndex", resourceCulture);
            }
        }

        internal static string ConfirmDropProcedure
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropProcedure", resourceCulture);
            }
        }

        internal static string ConfirmDropTable
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropTable", resourceCulture);
            }
        }

        internal static string ConfirmDropUser
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropUser", resourceCulture);
            }
        }

        internal static string ConfirmDropView
        {
            get
            {
                return ResourceManager.GetString("ConfirmDropView", resourceCulture);
            }
        }

        internal static string ConfirmFileReplace
        {
            get
            {
                return ResourceManager.GetString("ConfirmFileReplace", resourceCulture);
            }
        }

        internal static string ConnectableToolWindowControl_cbConnectionList_Caption
        {
            get
            {
                return ResourceManager.GetString("ConnectableToolWindowControl_cbConnectionList_Caption", resourceCulture);
            }
        }

        internal static string ConnectableToolWindowControl_cbConnectionList_Hint
        {
            get
            {
                return ResourceManager.GetString("ConnectableToolWindowControl_cbConnectionList_Hint", resourceCulture);
            }
        }

        internal static string ConnectionNewItem
        {
            get
            {
                return ResourceManager.GetString("ConnectionNewItem", resourceCulture);
            }
        }

        internal static string ConnectionNotFound
        {
            get
            {
                return ResourceManager.GetString("ConnectionNotFound", resourceCulture);
            }
        }

        internal static string ConnectionNotFoundCreate
        {
            get
            {
                return ResourceManager.GetString("ConnectionNotFoundCreate", resourceCulture);
            }
        }

        internal static string ConnectionNotFoundText
        {
            get
            {
                return ResourceManager.GetString("ConnectionNotFoundText", resourceCulture);
            }
        }

        internal static string ConnectionNotFoundTextForProject
        {
            get
            {
                return ResourceManager.GetString("ConnectionNotFoundTextForProject", resourceCulture);
            }
        }

        internal static string CopyCmdText
        {
            get
            {
                return ResourceManager.GetString("CopyCmdText", resourceCulture);
            }
        }

        internal static string CreateButton
        {
            get
            {
                return ResourceManager.GetString("CreateButton", resourceCulture);
            }
        }

        internal static string Created
        {
            get
            {
                return ResourceManager.GetString("Created", resourceCulture);
            }
        }

        internal static string CreateNewConnectionButton
        {
            get
            {
                return ResourceManager.GetString("CreateNewConnectionButton", resourceCulture);
            }
        }

        internal static string Cycle
        {
            get
            {
                return ResourceManager.GetString("Cycle", resourceCulture);
            }
        }

        internal static string DatabaseAltered
        {
            get
            {
                return ResourceManager.GetString("DatabaseAltered", resourceCulture);
            }
        }

        internal static string DataConnectionSupport_CommitOnClose
        {
            get
            {
                return ResourceManager.GetString("DataConnectionSupport_CommitOnClose", resourceCulture);
            }
        }

        internal static string DataExportFileFilter
        {
            get
            {
                return ResourceManager.GetString("DataExportFileFilter", resourceCulture);
            }
        }

        internal static string DataOption_InsertCommit
        {
            get
            {
                return ResourceManager.GetString("DataOption_InsertCommit", resourceCulture);
            }
        }

        internal static string DataOption_InsertCommitAfter
        {
            get
            {
                return ResourceManager.GetString("DataOption_InsertCommitAfter", resourceCulture);
            }
        }

        internal static string DataOptionDescription_InsertCommit
        {
            get
            {
                return ResourceManager.GetString("DataOptionDescription_InsertCommit", resourceCulture);
            }
        }

        internal static string DbCheckConstraint_Edit
        {
            get
            {
                return ResourceManager.GetString("DbCheckConstraint_Edit", resourceCulture);
            }
        }

        internal static string DbCheckConstraint_View
        {
            get
            {
                return ResourceManager.GetString("DbCheckConstraint_View", resourceCulture);
            }
        }

        internal static string DbColumn_EditColumn
        {
            get
            {
                return ResourceManager.GetString("DbColumn_EditColumn", resourceCulture);
            }
        }

        internal static string DbColumn_ViewColumn
        {
            get
            {
                return ResourceManager.GetString("DbColumn_ViewColumn", resourceCulture);
            }
        }

        internal static string DbForeignKey_Edit
        {
            get
            {
                return ResourceManager.GetString("DbForeignKey_Edit", resourceCulture);
            }
        }

        internal static string DbForeignKey_View
        {
            get
            {
                return ResourceManager.GetString("DbForeignKey_View", resourceCulture);
            }
        }

        internal static string DbForeignKeyInvalidColumn
        {
            get
            {
                return ResourceManager.GetString("DbForeignKeyInvalidColumn", resourceCulture);
            }
        }

        internal static string DbFunction_Edit
        {
            get
            {
                return ResourceManager.GetString("DbFunction_Edit", resourceCulture);
            }
        }

        internal static string DbIndex_Edit
        {
            get
            {
                return ResourceManager.GetString("DbIndex_Edit", resourceCulture);
            }
        }

        internal static string DbIndex_View
        {
            get
            {
                return ResourceManager.GetString("DbIndex_View", resourceCulture);
            }
        }

        internal static string DbObject_CompileDebugMenu
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileDebugMenu", resourceCulture);
            }
        }

        internal static string DbObject_CompileDependantsCmdText
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileDependantsCmdText", resourceCulture);
            }
        }

        internal static string DbObject_CompileDependantsCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileDependantsCmdToolTip", resourceCulture);
            }
        }

        internal static string DbObject_CompileDependantsDebugCmdText
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileDependantsDebugCmdText", resourceCulture);
            }
        }

        internal static string DbObject_CompileDependantsDebugCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileDependantsDebugCmdToolTip", resourceCulture);
            }
        }

        internal static string DbObject_CompileReferencesCmdText
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileReferencesCmdText", resourceCulture);
            }
        }

        internal static string DbObject_CompileReferencesCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileReferencesCmdToolTip", resourceCulture);
            }
        }

        internal static string DbObject_CompileReferencesDebugCmdText
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileReferencesDebugCmdText", resourceCulture);
            }
        }

        internal static string DbObject_CompileReferencesDebugCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("DbObject_CompileReferencesDebugCmdToolTip", resourceCulture);
            }
        }

        internal static string DbObject_ConfirmDrop
        {
            get
            {
                return ResourceManager.GetString("DbObject_ConfirmDrop", resourceCulture);
            }
        }

        internal static string DbObject_Edit
        {
            get
            {
                return ResourceManager.GetString("DbObject_Edit", resourceCulture);
            }
        }

        internal static string DbObject_MenuDebug
        {
            get
            {
                return ResourceManager.GetString("DbObject_MenuDebug", resourceCulture);
            }
        }

        internal static string DbObjectDocument_SavingObject
        {
            get
            {
                return ResourceManager.GetString("DbObjectDocument_SavingObject", resourceCulture);
            }
        }

        internal static string DbObjectDocument_SavingObjectDone
        {
            get
            {
                return ResourceManager.GetString("DbObjectDocument_SavingObjectDone", resourceCulture);
            }
        }

        internal static string DbObjectName
        {
            get
            {
                return ResourceManager.GetString("DbObjectName", resourceCulture);
            }
        }

        internal static string DbPrimaryKey_Edit
        {
            get
            {
                return ResourceManager.GetString("DbPrimaryKey_Edit", resourceCulture);
            }
        }

        internal static string DbPrimaryKey_View
        {
            get
            {
                return ResourceManager.GetString("DbPrimaryKey_View", resourceCulture);
            }
        }

        internal static string DbProcedure_Edit
        {
            get
            {
                return ResourceManager.GetString("DbProcedure_Edit", resourceCulture);
            }
        }

        internal static string DbSequence_Edit
        {
            get
            {
                return ResourceManager.GetString("DbSequence_Edit", resourceCulture);
            }
        }

        internal static string DbSynonym_Edit
        {
            get
            {
                return ResourceManager.GetString("DbSynonym_Edit", resourceCulture);
            }
        }

        internal static string DbTable_ChartDesigner
        {
            get
            {
                return ResourceManager.GetString("DbTable_ChartDesigner", resourceCulture);
            }
        }

        internal static string DbTable_ConfirmTruncate
        {
            get
            {
                return ResourceManager.GetString("DbTable_ConfirmTruncate", resourceCulture);
            }
        }

        internal static string DbTable_DataLost
        {
            get
            {
                return ResourceManager.GetString("DbTable_DataLost", resourceCulture);
            }
        }

        internal static string DbTable_DataReportCmdText
        {
            get
            {
                return ResourceManager.GetString("DbTable_DataReportCmdText", resourceCulture);
            }
        }

        internal static string DbTable_Edit
        {
            get
            {
                return ResourceManager.GetString("DbTable_Edit", resourceCulture);
            }
        }

        internal static string DbTable_NewPivotTable
        {
            get
            {
                return ResourceManager.GetString("DbTable_NewPivotTable", resourceCulture);
            }
        }

        internal static string DbTable_NewQuery
        {
            get
            {
                return ResourceManager.GetString("DbTable_NewQuery", resourceCulture);
            }
        }

        internal static string DbTable_NewSql
        {
            get
            {
                return ResourceManager.GetString("DbTable_NewSql", resourceCulture);
            }
        }

        internal static string DbTable_RetrieveData
        {
            get
            {
                return ResourceManager.GetString("DbTable_RetrieveData", resourceCulture);
            }
        }

        internal static string DbTable_Truncate
        {
            get
            {
                return ResourceManager.GetString("DbTable_Truncate", resourceCulture);
            }
        }

        internal static string DbTable_TruncateSuccess
        {
            get
            {
                return ResourceManager.GetString("DbTable_TruncateSuccess", resourceCulture);
            }
        }

        internal static string DbTables_ConfirmTruncate
        {
            get
            {
                return ResourceManager.GetString("DbTables_ConfirmTruncate", resourceCulture);
            }
        }

        internal static string DbTables_TruncateFailed
        {
            get
            {
                return ResourceManager.GetString("DbTables_TruncateFailed", resourceCulture);
            }
        }

        internal static string DbTables_TruncateSuccess
        {
            get
            {
                return ResourceManager.GetString("DbTables_TruncateSuccess", resourceCulture);
            }
        }

        internal static string DbTigger_Drop
        {
            get
            {
                return ResourceManager.GetString("DbTigger_Drop", resourceCulture);
            }
        }

        internal static string DbTrigger_Edit
        {
            get
            {
                return ResourceManager.GetString("DbTrigger_Edit", resourceCulture);
            }
        }

        internal static string DbType_Edit
        {
            get
            {
                return ResourceManager.GetString("DbType_Edit", resourceCulture);
            }
        }

        internal static string DbUniqueKey_Edit
        {
            get
            {
                return ResourceManager.GetString("DbUniqueKey_Edit", resourceCulture);
            }
        }

        internal static string DbUniqueKey_View
        {
            get
            {
                return ResourceManager.GetString("DbUniqueKey_View", resourceCulture);
            }
        }

        internal static string DbView_Edit
        {
            get
            {
                return ResourceManager.GetString("DbView_Edit", resourceCulture);
            }
        }

        internal static string DcompFileFilter
        {
            get
            {
                return ResourceManager.GetString("DcompFileFilter", resourceCulture);
            }
        }

        internal static string DdlOptionsCategory_Data
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategory_Data", resourceCulture);
            }
        }

        internal static string DdlOptionsCategory_General
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategory_General", resourceCulture);
            }
        }

        internal static string DdlOptionsCategory_Global
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategory_Global", resourceCulture);
            }
        }

        internal static string DdlOptionsCategory_Partitions
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategory_Partitions", resourceCulture);
            }
        }

        internal static string DdlOptionsCategory_Tables
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategory_Tables", resourceCulture);
            }
        }

        internal static string DdlOptionsCategory_Users
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategory_Users", resourceCulture);
            }
        }

        internal static string DdlOptionsCategoryDescription_Data
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategoryDescription_Data", resourceCulture);
            }
        }

        internal static string DdlOptionsCategoryDescription_General
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategoryDescription_General", resourceCulture);
            }
        }

        internal static string DdlOptionsCategoryDescription_Partitions
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategoryDescription_Partitions", resourceCulture);
            }
        }

        internal static string DdlOptionsCategoryDescription_Tables
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategoryDescription_Tables", resourceCulture);
            }
        }

        internal static string DdlOptionsCategoryDescription_Users
        {
            get
            {
                return ResourceManager.GetString("DdlOptionsCategoryDescription_Users", resourceCulture);
            }
        }

        internal static string DdlWizard
        {
            get
            {
                return ResourceManager.GetString("DdlWizard", resourceCulture);
            }
        }

        internal static string DeleteAllBreakpointsQuestion
        {
            get
            {
                return ResourceManager.GetString("DeleteAllBreakpointsQuestion", resourceCulture);
            }
        }

        internal static string DeleteBreakpointCmdText
        {
            get
            {
                return ResourceManager.GetString("DeleteBreakpointCmdText", resourceCulture);
            }
        }

        internal static string DeleteBreakpointCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("DeleteBreakpointCmdToolTip", resourceCulture);
            }
        }

        internal static string Disable
        {
            get
            {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }

        internal static string DisableAllBreakpoints
        {
            get
            {
                return ResourceManager.GetString("DisableAllBreakpoints", resourceCulture);
            }
        }

        internal static string DisableAllTriggers
        {
            get
            {
                return ResourceManager.GetString("DisableAllTriggers", resourceCulture);
            }
        }

        internal static string Duplicate
        {
            get
            {
                return ResourceManager.GetString("Duplicate", resourceCulture);
            }
        }

        internal static string DuplicateObjectForm_Hide
        {
            get
            {
                return ResourceManager.GetString("DuplicateObjectForm_Hide", resourceCulture);
            }
        }

        internal static string DuplicateQuickly
        {
            get
            {
                return ResourceManager.GetString("DuplicateQuickly", resourceCulture);
            }
        }

        internal static string Enable
        {
            get
            {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }

        internal static string EnableAllBreakpoints
        {
            get
            {
                return ResourceManager.GetString("EnableAllBreakpoints", resourceCulture);
            }
        }

        internal static string EnableAllTriggers
        {
            get
            {
                return ResourceManager.GetString("EnableAllTriggers", resourceCulture);
            }
        }

        internal static string ExpImpText
        {
            get
            {
                return ResourceManager.GetString("ExpImpText", resourceCulture);
            }
        }

        internal static string FindInDbExplorerCmdText
        {
            get
            {
                return ResourceManager.GetString("FindInDbExplorerCmdText", resourceCulture);
            }
        }

        internal static string FindInDbExplorerCmdTooltip
        {
            get
            {
                return ResourceManager.GetString("FindInDbExplorerCmdTooltip", resourceCulture);
            }
        }

        internal static string FindInSecurityManager
        {
            get
            {
                return ResourceManager.GetString("FindInSecurityManager", resourceCulture);
            }
        }

        internal static string FinishPage_Description
        {
            get
            {
                return ResourceManager.GetString("FinishPage_Description", resourceCulture);
            }
        }

        internal static string FinishPage_MessageErrorsOccured
        {
            get
            {
                return ResourceManager.GetString("FinishPage_MessageErrorsOccured", resourceCulture);
            }
        }

        internal static string FinishPage_MessageSuccessOccured
        {
            get
            {
                return ResourceManager.GetString("FinishPage_MessageSuccessOccured", resourceCulture);
            }
        }

        internal static string FinishPage_MessageWarningsOccured
        {
            get
            {
                return ResourceManager.GetString("FinishPage_MessageWarningsOccured", resourceCulture);
            }
        }

        internal static string FolderNotExist
        {
            get
            {
                return ResourceManager.GetString("FolderNotExist", resourceCulture);
            }
        }

        internal static string FunctionAltered
        {
            get
            {
                return ResourceManager.GetString("FunctionAltered", resourceCulture);
            }
        }

        internal static string FunctionCreated
        {
            get
            {
                return ResourceManager.GetString("FunctionCreated", resourceCulture);
            }
        }

        internal static string GenerateScriptAsAlterCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsAlterCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsCreateCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsCreateCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsDeleteCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsDeleteCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsDropAndCreateCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsDropAndCreateCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsDropCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsDropCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsExecuteCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsExecuteCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsInsertCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsInsertCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsSelectCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsSelectCmdText", resourceCulture);
            }
        }

        internal static string GenerateScriptAsUpdateCmdText
        {
            get
            {
                return ResourceManager.GetString("GenerateScriptAsUpdateCmdText", resourceCulture);
            }
        }

        internal static string ImageFileFilter
        {
            get
            {
                return ResourceManager.GetString("ImageFileFilter", resourceCulture);
            }
        }

        internal static string Increment
        {
            get
            {
                return ResourceManager.GetString("Increment", resourceCulture);
            }
        }

        internal static string InitialValue
        {
            get
            {
                return ResourceManager.GetString("InitialValue", resourceCulture);
            }
        }

        internal static string Line
        {
            get
            {
                return ResourceManager.GetString("Line", resourceCulture);
            }
        }

        internal static string LobBinary
        {
            get
            {
                return ResourceManager.GetString("LobBinary", resourceCulture);
            }
        }

        internal static string LobImageBmp
        {
            get
            {
                return ResourceManager.GetString("LobImageBmp", resourceCulture);
            }
        }

        internal static string LobImageGif
        {
            get
            {
                return ResourceManager.GetString("LobImageGif", resourceCulture);
            }
        }

        internal static string LobImageIco
        {
            get
            {
                return ResourceManager.GetString("LobImageIco", resourceCulture);
            }
        }

        internal static string LobImageJpeg
        {
            get
            {
                return ResourceManager.GetString("LobImageJpeg", resourceCulture);
            }
        }

        internal static string LobImagePng
        {
            get
            {
                return ResourceManager.GetString("LobImagePng", resourceCulture);
            }
        }

        internal static string LobImageTif
        {
            get
            {
                return ResourceManager.GetString("LobImageTif", resourceCulture);
            }
        }

        internal static string LobRichText
        {
            get
            {
                return ResourceManager.GetString("LobRichText", resourceCulture);
            }
        }

        internal static string LobText
        {
            get
            {
                return ResourceManager.GetString("LobText", resourceCulture);
            }
        }

        internal static string LobUnknown
        {
            get
            {
                return ResourceManager.GetString("LobUnknown", resourceCulture);
            }
        }

        internal static string LobXml
        {
            get
            {
                return ResourceManager.GetString("LobXml", resourceCulture);
            }
        }

        internal static string Log_ConnectionString
        {
            get
            {
                return ResourceManager.GetString("Log_ConnectionString", resourceCulture);
            }
        }

        internal static string LongObject
        {
            get
            {
                return ResourceManager.GetString("LongObject", resourceCulture);
            }
        }

        internal static string ManageConnectionsItem
        {
            get
            {
                return ResourceManager.GetString("ManageConnectionsItem", resourceCulture);
            }
        }

        internal static string MaxValue
        {
            get
            {
                return ResourceManager.GetString("MaxValue", resourceCulture);
            }
        }

        internal static string MinValue
        {
            get
            {
                return ResourceManager.GetString("MinValue", resourceCulture);
            }
        }

        internal static string Modified
        {
            get
            {
                return ResourceManager.GetString("Modified", resourceCulture);
            }
        }

        internal static string NewFunction
        {
            get
            {
                return ResourceManager.GetString("NewFunction", resourceCulture);
            }
        }

        internal static string NewFunctionShort
        {
            get
            {
                return ResourceManager.GetString("NewFunctionShort", resourceCulture);
            }
        }

        internal static string NewMenu
        {
            get
            {
                return ResourceManager.GetString("NewMenu", resourceCulture);
            }
        }

        internal static string NewProcedure
        {
            get
            {
                return ResourceManager.GetString("NewProcedure", resourceCulture);
            }
        }

        internal static string NewProcedureShort
        {
            get
            {
                return ResourceManager.GetString("NewProcedureShort", resourceCulture);
            }
        }

        internal static string NewSequence
        {
            get
            {
                return ResourceManager.GetString("NewSequence", resourceCulture);
            }
        }

        internal static string NewSequenceShort
        {
            get
            {
                return ResourceManager.GetString("NewSequenceShort", resourceCulture);
            }
        }

        internal static string NewSubQuery
        {
            get
            {
                return ResourceManager.GetString("NewSubQuery", resourceCulture);
            }
        }

        internal static string NewSynonym
        {
            get
            {
                return ResourceManager.GetString("NewSynonym", resourceCulture);
            }
        }

        internal static string NewSynonymShort
        {
            get
            {
                return ResourceManager.GetString("NewSynonymShort", resourceCulture);
            }
        }

        internal static string NewTable
        {
            get
            {
                return ResourceManager.GetString("NewTable", resourceCulture);
            }
        }

        internal static string NewTableShort
        {
            get
            {
                return ResourceManager.GetString("NewTableShort", resourceCulture);
            }
        }

        internal static string NewTrigger
        {
            get
            {
                return ResourceManager.GetString("NewTrigger", resourceCulture);
            }
        }

        internal static string NewTriggerShort
        {
            get
            {
                return ResourceManager.GetString("NewTriggerShort", resourceCulture);
            }
        }

        internal static string NewUser
        {
            get
            {
                return ResourceManager.GetString("NewUser", resourceCulture);
            }
        }

        internal static string NewView
        {
            get
            {
                return ResourceManager.GetString("NewView", resourceCulture);
            }
        }

        internal static string NewViewShort
        {
            get
            {
                return ResourceManager.GetString("NewViewShort", resourceCulture);
            }
        }

        internal static string NoObjectsToExport
        {
            get
            {
                return ResourceManager.GetString("NoObjectsToExport", resourceCulture);
            }
        }

        internal static string Object
        {
            get
            {
                return ResourceManager.GetString("Object", resourceCulture);
            }
        }

        internal static string ObjectAltered
        {
            get
            {
                return ResourceManager.GetString("ObjectAltered", resourceCulture);
            }
        }

        internal static string ObjectBeingDebugged
        {
            get
            {
                return ResourceManager.GetString("ObjectBeingDebugged", resourceCulture);
            }
        }

        internal static string ObjectCreated
        {
            get
            {
                return ResourceManager.GetString("ObjectCreated", resourceCulture);
            }
        }

        internal static string ObjectDuplicatedTo
        {
            get
            {
                return ResourceManager.GetString("ObjectDuplicatedTo", resourceCulture);
            }
        }

        internal static string ObjectRenamed
        {
            get
            {
                return ResourceManager.GetString("ObjectRenamed", resourceCulture);
            }
        }

        internal static string ObjectsNumber
        {
            get
            {
                return ResourceManager.GetString("ObjectsNumber", resourceCulture);
            }
        }

        internal static string OpeningConnection
        {
            get
            {
                return ResourceManager.GetString("OpeningConnection", resourceCulture);
            }
        }

        internal static string PlainTextFileFilter
        {
            get
            {
                return ResourceManager.GetString("PlainTextFileFilter", resourceCulture);
            }
        }

        internal static string PrimaryKeyAbbr
        {
            get
            {
                return ResourceManager.GetString("PrimaryKeyAbbr", resourceCulture);
            }
        }

        internal static string PrintCmdText
        {
            get
            {
                return ResourceManager.GetString("PrintCmdText", resourceCulture);
            }
        }

        internal static string PrintWarning
        {
            get
            {
                return ResourceManager.GetString("PrintWarning", resourceCulture);
            }
        }

        internal static string Privileges
        {
            get
            {
                return ResourceManager.GetString("Privileges", resourceCulture);
            }
        }

        internal static string ProcedureAltered
        {
            get
            {
                return ResourceManager.GetString("ProcedureAltered", resourceCulture);
            }
        }

        internal static string ProcedureCreated
        {
            get
            {
                return ResourceManager.GetString("ProcedureCreated", resourceCulture);
            }
        }

        internal static string ProcedureExecute
        {
            get
            {
                return ResourceManager.GetString("ProcedureExecute", resourceCulture);
            }
        }

        internal static string ProcedureExecuting
        {
            get
            {
                return ResourceManager.GetString("ProcedureExecuting", resourceCulture);
            }
        }

        internal static string PropertiesCaption
        {
            get
            {
                return ResourceManager.GetString("PropertiesCaption", resourceCulture);
            }
        }

        internal static string QueryExecOptionsCategory_Advanced
        {
            get
            {
                return ResourceManager.GetString("QueryExecOptionsCategory_Advanced", resourceCulture);
            }
        }

        internal static string QueryExecOptionsCategory_Ansi
        {
            get
            {
                return ResourceManager.GetString("QueryExecOptionsCategory_Ansi", resourceCulture);
            }
        }

        internal static string QueryExecOptionsCategory_General
        {
            get
            {
                return ResourceManager.GetString("QueryExecOptionsCategory_General", resourceCulture);
            }
        }

        internal static string QueryExecOptionsCategoryDescription_Advanced
        {
            get
            {
                return ResourceManager.GetString("QueryExecOptionsCategoryDescription_Advanced", resourceCulture);
            }
        }

        internal static string QueryExecOptionsCategoryDescription_Ansi
        {
            get
            {
                return ResourceManager.GetString("QueryExecOptionsCategoryDescription_Ansi", resourceCulture);
            }
        }

        internal static string QueryExecOptionsCategoryDescription_General
        {
            get
            {
                return ResourceManager.GetString("QueryExecOptionsCategoryDescription_General", resourceCulture);
            }
        }

        internal static string RefactorButtonText
        {
            get
            {
                return ResourceManager.GetString("RefactorButtonText", resourceCulture);
            }
        }

        internal static string RefactorObjectRenaming
        {
            get
            {
                return ResourceManager.GetString("RefactorObjectRenaming", resourceCulture);
            }
        }

        internal static string RefreshDatabasesItem
        {
            get
            {
                return ResourceManager.GetString("RefreshDatabasesItem", resourceCulture);
            }
        }

        internal static string Refreshing
        {
            get
            {
                return ResourceManager.GetString("Refreshing", resourceCulture);
            }
        }

        internal static string RenameButtonText
        {
            get
            {
                return ResourceManager.GetString("RenameButtonText", resourceCulture);
            }
        }

        internal static string RenameObject
        {
            get
            {
                return ResourceManager.GetString("RenameObject", resourceCulture);
            }
        }

        internal static string RenameObjectRefactor
        {
            get
            {
                return ResourceManager.GetString("RenameObjectRefactor", resourceCulture);
            }
        }

        internal static string RenameWithRefactoringDone
        {
            get
            {
                return ResourceManager.GetString("RenameWithRefactoringDone", resourceCulture);
            }
        }

        internal static string RenameWithRefactoringGenScript
        {
            get
            {
                return ResourceManager.GetString("RenameWithRefactoringGenScript", resourceCulture);
            }
        }

        internal static string RenameWithRefactoringGetDependentObjectsList
        {
            get
            {
                return ResourceManager.GetString("RenameWithRefactoringGetDependentObjectsList", resourceCulture);
            }
        }

        internal static string RenameWithRefactoringRunScript
        {
            get
            {
                return ResourceManager.GetString("RenameWithRefactoringRunScript", resourceCulture);
            }
        }

        internal static string RenameWithRefactoringStart
        {
            get
            {
                return ResourceManager.GetString("RenameWithRefactoringStart", resourceCulture);
            }
        }

        internal static string ReportThisProblemButton
        {
            get
            {
                return ResourceManager.GetString("ReportThisProblemButton", resourceCulture);
            }
        }

        internal static string ReturnParamName
        {
            get
            {
                return ResourceManager.GetString("ReturnParamName", resourceCulture);
            }
        }

        internal static string RichTextFileFilter
        {
            get
            {
                return ResourceManager.GetString("RichTextFileFilter", resourceCulture);
            }
        }

        internal static string RootQuery
        {
            get
            {
                return ResourceManager.GetString("RootQuery", resourceCulture);
            }
        }

        internal static string ScaleFormat
        {
            get
            {
                return ResourceManager.GetString("ScaleFormat", resourceCulture);
            }
        }

        internal static string SchemaExportMenuText
        {
            get
            {
                return ResourceManager.GetString("SchemaExportMenuText", resourceCulture);
            }
        }

        internal static string SchemaExportMenuTooltip
        {
            get
            {
                return ResourceManager.GetString("SchemaExportMenuTooltip", resourceCulture);
            }
        }

        internal static string SchemaImportFileFilter
        {
            get
            {
                return ResourceManager.GetString("SchemaImportFileFilter", resourceCulture);
            }
        }

        internal static string SchemaImportMenuText
        {
            get
            {
                return ResourceManager.GetString("SchemaImportMenuText", resourceCulture);
            }
        }

        internal static string SchemaImportMenuTooltip
        {
            get
            {
                return ResourceManager.GetString("SchemaImportMenuTooltip", resourceCulture);
            }
        }

        internal static string ScompFileFilter
        {
            get
            {
                return ResourceManager.GetString("ScompFileFilter", resourceCulture);
            }
        }

        internal static string ScriptHeadBackup
        {
            get
            {
                return ResourceManager.GetString("ScriptHeadBackup", resourceCulture);
            }
        }

        internal static string SearchCondition
        {
            get
            {
                return ResourceManager.GetString("SearchCondition", resourceCulture);
            }
        }

        internal static string SecurityManager
        {
            get
            {
                return ResourceManager.GetString("SecurityManager", resourceCulture);
            }
        }

        internal static string SelectAllCmdText
        {
            get
            {
                return ResourceManager.GetString("SelectAllCmdText", resourceCulture);
            }
        }

        internal static string SelectedUsers
        {
            get
            {
                return ResourceManager.GetString("SelectedUsers", resourceCulture);
            }
        }

        internal static string SendToCmdText
        {
            get
            {
                return ResourceManager.GetString("SendToCmdText", resourceCulture);
            }
        }

        internal static string ServerVersion
        {
            get
            {
                return ResourceManager.GetString("ServerVersion", resourceCulture);
            }
        }

        internal static string SizeBytes
        {
            get
            {
                return ResourceManager.GetString("SizeBytes", resourceCulture);
            }
        }

        internal static string SizeChars
        {
            get
            {
                return ResourceManager.GetString("SizeChars", resourceCulture);
            }
        }

        internal static string SizeFormat
        {
            get
            {
                return ResourceManager.GetString("SizeFormat", resourceCulture);
            }
        }

        internal static string SortAscCmdText
        {
            get
            {
                return ResourceManager.GetString("SortAscCmdText", resourceCulture);
            }
        }

        internal static string SortAscCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("SortAscCmdToolTip", resourceCulture);
            }
        }

        internal static string SortDescCmdText
        {
            get
            {
                return ResourceManager.GetString("SortDescCmdText", resourceCulture);
            }
        }

        internal static string SortDescCmdToolTip
        {
            get
            {
                return ResourceManager.GetString("SortDescCmdToolTip", resourceCulture);
            }
        }

        internal static string SourceControl_ConnectionText
        {
            get
            {
                return ResourceManager.GetString("SourceControl_ConnectionText", resourceCulture);
            }
        }

        internal static string SourceControl_DatabaseText
        {
            get
            {
                return ResourceManager.GetString("SourceControl_DatabaseText", resourceCulture);
            }
        }

        internal static string SourceControl_EditText
        {
            get
            {
                return ResourceManager.GetString("SourceControl_EditText", resourceCulture);
            }
        }

        internal static string SourceControl_NewText
        {
            get
            {
                return ResourceManager.GetString("SourceControl_NewText", resourceCulture);
            }
        }

        internal static string SourceControl_ProjectText
        {
            get
            {
                return ResourceManager.GetString("SourceControl_ProjectText", resourceCulture);
            }
        }

        internal static string SourceControl_SchemaText
        {
            get
            {
                return ResourceManager.GetString("SourceControl_SchemaText", resourceCulture);
            }
        }

        internal static string SourceDatabase
        {
            get
            {
                return ResourceManager.GetString("SourceDatabase", resourceCulture);
            }
        }

        internal static string SourceSchema
        {
            get
            {
                return ResourceManager.GetString("SourceSchema", resourceCulture);
            }
        }

        internal static string SqlDE
        {
            get
            {
                return ResourceManager.GetString("SqlDE", resourceCulture);
            }
        }

        internal static string SqlFileFilter
        {
            get
            {
                return ResourceManager.GetString("SqlFileFilter", resourceCulture);
            }
        }

        internal static string StartDropDatabase
        {
            get
            {
                return ResourceManager.GetString("StartDropDatabase", resourceCulture);
            }
        }

        internal static string StartDropFunction
        {
            get
            {
                return ResourceManager.GetString("StartDropFunction", resourceCulture);
            }
        }

        internal static string StartDropObject
        {
            get
            {
                return ResourceManager.GetString("StartDropObject", resourceCulture);
            }
        }

        internal static string StartDropTable
        {
            get
            {
                return ResourceManager.GetString("StartDropTable", resourceCulture);
            }
        }

        internal static string StartDropTrigger
        {
            get
            {
                return ResourceManager.GetString("StartDropTrigger", resourceCulture);
            }
        }

        internal static string StartDropUser
        {
            get
            {
                return ResourceManager.GetString("StartDropUser", resourceCulture);
            }
        }

        internal static string StartDropView
        {
            get
            {
                return ResourceManager.GetString("StartDropView", resourceCulture);
            }
        }

        internal static string TableAltered
        {
            get
            {
                return ResourceManager.GetString("TableAltered", resourceCulture);
            }
        }

        internal static string TableCreated
        {
            get
            {
                return ResourceManager.GetString("TableCreated", resourceCulture);
            }
        }

        internal static string TargetControl_ConnectionText
        {
            get
            {
                return ResourceManager.GetString("TargetControl_ConnectionText", resourceCulture);
            }
        }

        internal static string TargetControl_DatabaseText
        {
            get
            {
                return ResourceManager.GetString("TargetControl_DatabaseText", resourceCulture);
            }
        }

        internal static string TargetControl_EditText
        {
            get
            {
                return ResourceManager.GetString("TargetControl_EditText", resourceCulture);
            }
        }

        internal static string TargetControl_NewText
        {
            get
            {
                return ResourceManager.GetString("TargetControl_NewText", resourceCulture);
            }
        }

        internal static string TargetControl_ProjectText
        {
            get
            {
                return ResourceManager.GetString("TargetControl_ProjectText", resourceCulture);
            }
        }

        internal static string TargetControl_SchemaText
        {
            get
            {
                return ResourceManager.GetString("TargetControl_SchemaText", resourceCulture);
            }
        }

        internal static string TargetDatabase
        {
            get
            {
                return ResourceManager.GetString("TargetDatabase", resourceCulture);
            }
        }

        internal static string TargetSchema
        {
            get
            {
                return ResourceManager.GetString("TargetSchema", resourceCulture);
            }
        }

        internal static string TemplateListDescription
        {
            get
            {
                return ResourceManager.GetString("TemplateListDescription", resourceCulture);
            }
        }

        internal static string TemplateShortcutInDescFormat
        {
            get
            {
                return ResourceManager.GetString("TemplateShortcutInDescFormat", resourceCulture);
            }
        }

        internal static string TriggerAltered
        {
            get
            {
                return ResourceManager.GetString("TriggerAltered", resourceCulture);
            }
        }

        internal static string TriggerCreated
        {
            get
            {
                return ResourceManager.GetString("TriggerCreated", resourceCulture);
            }
        }

        internal static string TriggerDisableActionDialogCaption
        {
            get
            {
                return ResourceManager.GetString("TriggerDisableActionDialogCaption", resourceCulture);
            }
        }

        internal static string TriggerEnableActionDialogCaption
        {
            get
            {
                return ResourceManager.GetString("TriggerEnableActionDialogCaption", resourceCulture);
            }
        }

        internal static string TypeFormat
        {
            get
            {
                return ResourceManager.GetString("TypeFormat", resourceCulture);
            }
        }

        internal static string UniqueKeyAbbr
        {
            get
            {
                return ResourceManager.GetString("UniqueKeyAbbr", resourceCulture);
            }
        }

        internal static string UnnamedQuery
        {
            get
            {
                return ResourceManager.GetString("UnnamedQuery", resourceCulture);
            }
        }

        internal static string UserAltered
        {
            get
            {
                return ResourceManager.GetString("UserAltered", resourceCulture);
            }
        }

        internal static string UserCreated
        {
            get
            {
                return ResourceManager.GetString("UserCreated", resourceCulture);
            }
        }

        internal static string UserDetails
        {
            get
            {
                return ResourceManager.GetString("UserDetails", resourceCulture);
            }
        }

        internal static string VariablesActual
        {
            get
            {
                return ResourceManager.GetString("VariablesActual", resourceCulture);
            }
        }

        internal static string VariablesActualGlobal
        {
            get
            {
                return ResourceManager.GetString("VariablesActualGlobal", resourceCulture);
            }
        }

        internal static string VariablesGlobal
        {
            get
            {
                return ResourceManager.GetString("VariablesGlobal", resourceCulture);
            }
        }

        internal static string ViewAltered
        {
            get
            {
                return ResourceManager.GetString("ViewAltered", resourceCulture);
            }
        }

        internal static string ViewCreated
        {
            get
            {
                return ResourceManager.GetString("ViewCreated", resourceCulture);
            }
        }

        internal static string ViewSummaryCmdText
        {
            get
            {
                return ResourceManager.GetString("ViewSummaryCmdText", resourceCulture);
            }
        }

        internal static string WaitConnectionOpen
        {
            get
            {
                return ResourceManager.GetString("WaitConnectionOpen", resourceCulture);
            }
        }

        internal static string Wizard_TryAgain
        {
            get
            {
                return ResourceManager.GetString("Wizard_TryAgain", resourceCulture);
            }
        }

        internal static string XmlFileFilter
        {
            get
            {
                return ResourceManager.GetString("XmlFileFilter", resourceCulture);
            }
        }

        internal static string ZipFileFilter
        {
            get
            {
                return ResourceManager.GetString("ZipFileFilter", resourceCulture);
            }
        }
    }
}
