namespace Devart.SytaTor {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ProviderSR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProviderSR() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Devart.SytaTor.ProviderSR", typeof(ProviderSR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AsInScript {
            get {
                return ResourceManager.GetString("AsInScript", resourceCulture);
            }
        }
        
        internal static string AskRemoveProfilingResult {
            get {
                return ResourceManager.GetString("AskRemoveProfilingResult", resourceCulture);
            }
        }
        
        internal static string AskRemoveProfilingResults {
            get {
                return ResourceManager.GetString("AskRemoveProfilingResults", resourceCulture);
            }
        }
        
        internal static string CategoryDevelopment {
            get {
                return ResourceManager.GetString("CategoryDevelopment", resourceCulture);
            }
        }
        
        internal static string CategoryProduction {
            get {
                return ResourceManager.GetString("CategoryProduction", resourceCulture);
            }
        }
        
        internal static string CategorySandbox {
            get {
                return ResourceManager.GetString("CategorySandbox", resourceCulture);
            }
        }
        
        internal static string CategoryTest {
            get {
                return ResourceManager.GetString("CategoryTest", resourceCulture);
            }
        }
        
        internal static string CommandLineExecuteArgument {
            get {
                return ResourceManager.GetString("CommandLineExecuteArgument", resourceCulture);
            }
        }
        
        internal static string CommandLineOptionDatabaseKey {
            get {
                return ResourceManager.GetString("CommandLineOptionDatabaseKey", resourceCulture);
            }
        }
        
        internal static string CommandLineOptionInputFileExecute {
            get {
                return ResourceManager.GetString("CommandLineOptionInputFileExecute", resourceCulture);
            }
        }
        
        internal static string ConnectionClosedOnError {
            get {
                return ResourceManager.GetString("ConnectionClosedOnError", resourceCulture);
            }
        }
        
        internal static string ConnectionsGridControl_ColumnDatabase {
            get {
                return ResourceManager.GetString("ConnectionsGridControl_ColumnDatabase", resourceCulture);
            }
        }
        
        internal static string ConnectionsGridControl_ColumnName {
            get {
                return ResourceManager.GetString("ConnectionsGridControl_ColumnName", resourceCulture);
            }
        }
        
        internal static string ConnectionsGridControl_ColumnServer {
            get {
                return ResourceManager.GetString("ConnectionsGridControl_ColumnServer", resourceCulture);
            }
        }
        
        internal static string ConnectionsGridControl_ColumnUser {
            get {
                return ResourceManager.GetString("ConnectionsGridControl_ColumnUser", resourceCulture);
            }
        }
        
        internal static string ConnectionString {
            get {
                return ResourceManager.GetString("ConnectionString", resourceCulture);
            }
        }
        
        internal static string CopyDatabaseCmdText {
            get {
                return ResourceManager.GetString("CopyDatabaseCmdText", resourceCulture);
            }
        }
        
        internal static string CopyDatabaseCmdToolTip {
            get {
                return ResourceManager.GetString("CopyDatabaseCmdToolTip", resourceCulture);
            }
        }
        
        internal static string DataExportFilePage_Caption {
            get {
                return ResourceManager.GetString("DataExportFilePage_Caption", resourceCulture);
            }
        }
        
        internal static string DataExportFilePage_Description {
            get {
                return ResourceManager.GetString("DataExportFilePage_Description", resourceCulture);
            }
        }
        
        internal static string DdlFinishedOutput {
            get {
                return ResourceManager.GetString("DdlFinishedOutput", resourceCulture);
            }
        }
        
        internal static string DdlObjectPage_Caption {
            get {
                return ResourceManager.GetString("DdlObjectPage_Caption", resourceCulture);
            }
        }
        
        internal static string DdlObjectPage_Description {
            get {
                return ResourceManager.GetString("DdlObjectPage_Description", resourceCulture);
            }
        }
        
        internal static string DdlOptionsPage_Caption {
            get {
                return ResourceManager.GetString("DdlOptionsPage_Caption", resourceCulture);
            }
        }
        
        internal static string DdlOptionsPage_Description {
            get {
                return ResourceManager.GetString("DdlOptionsPage_Description", resourceCulture);
            }
        }
        
        internal static string DdlProgress_Status {
            get {
                return ResourceManager.GetString("DdlProgress_Status", resourceCulture);
            }
        }
        
        internal static string DdlReportOutput {
            get {
                return ResourceManager.GetString("DdlReportOutput", resourceCulture);
            }
        }
        
        internal static string DdlStartedOutput {
            get {
                return ResourceManager.GetString("DdlStartedOutput", resourceCulture);
            }
        }
        
        internal static string DdlWizard_Caption {
            get {
                return ResourceManager.GetString("DdlWizard_Caption", resourceCulture);
            }
        }
        
        internal static string DdlWizard_ProgressPageCaption {
            get {
                return ResourceManager.GetString("DdlWizard_ProgressPageCaption", resourceCulture);
            }
        }
        
        internal static string DdlWizard_ProgressPageDescription {
            get {
                return ResourceManager.GetString("DdlWizard_ProgressPageDescription", resourceCulture);
            }
        }
        
        internal static string DdlWizard_StartText {
            get {
                return ResourceManager.GetString("DdlWizard_StartText", resourceCulture);
            }
        }
        
        internal static string DeployConnectionWarning {
            get {
                return ResourceManager.GetString("DeployConnectionWarning", resourceCulture);
            }
        }
        
        internal static string DocumentViewQueryBuilder {
            get {
                return ResourceManager.GetString("DocumentViewQueryBuilder", resourceCulture);
            }
        }
        
        internal static string ErrorWizardNoConnection {
            get {
                return ResourceManager.GetString("ErrorWizardNoConnection", resourceCulture);
            }
        }
        
        internal static string ExecutionFinished {
            get {
                return ResourceManager.GetString("ExecutionFinished", resourceCulture);
            }
        }
        
        internal static string ExecutionTime {
            get {
                return ResourceManager.GetString("ExecutionTime", resourceCulture);
            }
        }
        
        internal static string ExecutionTimeInSeconds {
            get {
                return ResourceManager.GetString("ExecutionTimeInSeconds", resourceCulture);
            }
        }
        
        internal static string ExportWizard_NameText {
            get {
                return ResourceManager.GetString("ExportWizard_NameText", resourceCulture);
            }
        }
        
        internal static string ExportWizard_StartText {
            get {
                return ResourceManager.GetString("ExportWizard_StartText", resourceCulture);
            }
        }
        
        internal static string FetchTime {
            get {
                return ResourceManager.GetString("FetchTime", resourceCulture);
            }
        }
        
        internal static string FileOpenOrExecute {
            get {
                return ResourceManager.GetString("FileOpenOrExecute", resourceCulture);
            }
        }
        
        internal static string GenerateScriptFinishedOutputMessage {
            get {
                return ResourceManager.GetString("GenerateScriptFinishedOutputMessage", resourceCulture);
            }
        }
        
        internal static string GenerateScriptProjectDialogFilter {
            get {
                return ResourceManager.GetString("GenerateScriptProjectDialogFilter", resourceCulture);
            }
        }
        
        internal static string GenerateScriptSelectDatabase {
            get {
                return ResourceManager.GetString("GenerateScriptSelectDatabase", resourceCulture);
            }
        }
        
        internal static string GenerateScriptStartedOutputMessage {
            get {
                return ResourceManager.GetString("GenerateScriptStartedOutputMessage", resourceCulture);
            }
        }
        
        internal static string GenerateScriptWizardDdlExportingDatabase {
            get {
                return ResourceManager.GetString("GenerateScriptWizardDdlExportingDatabase", resourceCulture);
            }
        }
        
        internal static string GeneratingOutputMessage {
            get {
                return ResourceManager.GetString("GeneratingOutputMessage", resourceCulture);
            }
        }
        
        internal static string HierarchyAsyncError {
            get {
                return ResourceManager.GetString("HierarchyAsyncError", resourceCulture);
            }
        }
        
        internal static string InvalidBackupProject {
            get {
                return ResourceManager.GetString("InvalidBackupProject", resourceCulture);
            }
        }
        
        internal static string InvalidProjectName {
            get {
                return ResourceManager.GetString("InvalidProjectName", resourceCulture);
            }
        }
        
        internal static string LowercaseError {
            get {
                return ResourceManager.GetString("LowercaseError", resourceCulture);
            }
        }
        
        internal static string LowercaseInfomessage {
            get {
                return ResourceManager.GetString("LowercaseInfomessage", resourceCulture);
            }
        }
        
        internal static string LowercaseWarning {
            get {
                return ResourceManager.GetString("LowercaseWarning", resourceCulture);
            }
        }
        
        internal static string MultiResultScript {
            get {
                return ResourceManager.GetString("MultiResultScript", resourceCulture);
            }
        }
        
        internal static string NavigateToDuplicate {
            get {
                return ResourceManager.GetString("NavigateToDuplicate", resourceCulture);
            }
        }
        
        internal static string NoCommentsToUpdate {
            get {
                return ResourceManager.GetString("NoCommentsToUpdate", resourceCulture);
            }
        }
        
        internal static string NoStringsToUpdate {
            get {
                return ResourceManager.GetString("NoStringsToUpdate", resourceCulture);
            }
        }
        
        internal static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        internal static string NotProfilable {
            get {
                return ResourceManager.GetString("NotProfilable", resourceCulture);
            }
        }
        
        internal static string ObjectEditorOpenedYet {
            get {
                return ResourceManager.GetString("ObjectEditorOpenedYet", resourceCulture);
            }
        }
        
        internal static string ObjectSelectControl_AddAllButtonToolTip {
            get {
                return ResourceManager.GetString("ObjectSelectControl_AddAllButtonToolTip", resourceCulture);
            }
        }
        
        internal static string ObjectSelectControl_AddButtonToolTip {
            get {
                return ResourceManager.GetString("ObjectSelectControl_AddButtonToolTip", resourceCulture);
            }
        }
        
        internal static string ObjectSelectControl_RemoveAllButtonToolTip {
            get {
                return ResourceManager.GetString("ObjectSelectControl_RemoveAllButtonToolTip", resourceCulture);
            }
        }
        
        internal static string ObjectSelectControl_RemoveButtonToolTip {
            get {
                return ResourceManager.GetString("ObjectSelectControl_RemoveButtonToolTip", resourceCulture);
            }
        }
        
        internal static string OptionsForm_Profiler {
            get {
                return ResourceManager.GetString("OptionsForm_Profiler", resourceCulture);
            }
        }
        
        internal static string PaginalModeIsOn {
            get {
                return ResourceManager.GetString("PaginalModeIsOn", resourceCulture);
            }
        }
        
        internal static string ParametersControls_ColumnDirection {
            get {
                return ResourceManager.GetString("ParametersControls_ColumnDirection", resourceCulture);
            }
        }
        
        internal static string ParametersControls_ColumnName {
            get {
                return ResourceManager.GetString("ParametersControls_ColumnName", resourceCulture);
            }
        }
        
        internal static string ParametersControls_ColumnNullable {
            get {
                return ResourceManager.GetString("ParametersControls_ColumnNullable", resourceCulture);
            }
        }
        
        internal static string ParametersControls_ColumnSize {
            get {
                return ResourceManager.GetString("ParametersControls_ColumnSize", resourceCulture);
            }
        }
        
        internal static string ParametersControls_ColumnType {
            get {
                return ResourceManager.GetString("ParametersControls_ColumnType", resourceCulture);
            }
        }
        
        internal static string ParametersControls_ColumnValue {
            get {
                return ResourceManager.GetString("ParametersControls_ColumnValue", resourceCulture);
            }
        }
        
        internal static string ParseUnknownIdentifier {
            get {
                return ResourceManager.GetString("ParseUnknownIdentifier", resourceCulture);
            }
        }
        
        internal static string ProfilerFreePlanCacheLog {
            get {
                return ResourceManager.GetString("ProfilerFreePlanCacheLog", resourceCulture);
            }
        }
        
        internal static string ProfilerNodeHint {
            get {
                return ResourceManager.GetString("ProfilerNodeHint", resourceCulture);
            }
        }
        
        internal static string ProfilerNodeNamePlan {
            get {
                return ResourceManager.GetString("ProfilerNodeNamePlan", resourceCulture);
            }
        }
        
        internal static string ProfilerNodeNameStatus {
            get {
                return ResourceManager.GetString("ProfilerNodeNameStatus", resourceCulture);
            }
        }
        
        internal static string ProfilerResultLimited {
            get {
                return ResourceManager.GetString("ProfilerResultLimited", resourceCulture);
            }
        }
        
        internal static string ProfilerRootNodeName {
            get {
                return ResourceManager.GetString("ProfilerRootNodeName", resourceCulture);
            }
        }
        
        internal static string ProfilerStatusControl_Description_Caption {
            get {
                return ResourceManager.GetString("ProfilerStatusControl_Description_Caption", resourceCulture);
            }
        }
        
        internal static string ProfilerStatusControl_Name_Caption {
            get {
                return ResourceManager.GetString("ProfilerStatusControl_Name_Caption", resourceCulture);
            }
        }
        
        internal static string ProfilerStatusControl_Value_Caption {
            get {
                return ResourceManager.GetString("ProfilerStatusControl_Value_Caption", resourceCulture);
            }
        }
        
        internal static string ProfilingHeaderText {
            get {
                return ResourceManager.GetString("ProfilingHeaderText", resourceCulture);
            }
        }
        
        internal static string ProfilingPropertyDuration {
            get {
                return ResourceManager.GetString("ProfilingPropertyDuration", resourceCulture);
            }
        }
        
        internal static string ProfilingPropertyProfilingResultDateTime {
            get {
                return ResourceManager.GetString("ProfilingPropertyProfilingResultDateTime", resourceCulture);
            }
        }
        
        internal static string ProjectAssignConnectionQuestion {
            get {
                return ResourceManager.GetString("ProjectAssignConnectionQuestion", resourceCulture);
            }
        }
        
        internal static string ProjectBuildOrderPropertyPage_colDiskFolderText {
            get {
                return ResourceManager.GetString("ProjectBuildOrderPropertyPage_colDiskFolderText", resourceCulture);
            }
        }
        
        internal static string ProjectBuildOrderPropertyPage_colFileNameText {
            get {
                return ResourceManager.GetString("ProjectBuildOrderPropertyPage_colFileNameText", resourceCulture);
            }
        }
        
        internal static string ProjectBuildOrderPropertyPage_colProjectFolderText {
            get {
                return ResourceManager.GetString("ProjectBuildOrderPropertyPage_colProjectFolderText", resourceCulture);
            }
        }
        
        internal static string ProjectCloseEditorOrNew {
            get {
                return ResourceManager.GetString("ProjectCloseEditorOrNew", resourceCulture);
            }
        }
        
        internal static string ProjectCreatedAt {
            get {
                return ResourceManager.GetString("ProjectCreatedAt", resourceCulture);
            }
        }
        
        internal static string ProjectDatabaseDoesNotExist {
            get {
                return ResourceManager.GetString("ProjectDatabaseDoesNotExist", resourceCulture);
            }
        }
        
        internal static string ProjectDatabaseIsNotSpecified {
            get {
                return ResourceManager.GetString("ProjectDatabaseIsNotSpecified", resourceCulture);
            }
        }
        
        internal static string ProjectDatabaseIsNotSpecifiedForDeploy {
            get {
                return ResourceManager.GetString("ProjectDatabaseIsNotSpecifiedForDeploy", resourceCulture);
            }
        }
        
        internal static string ProjectDeployInsteadSyncQuestion {
            get {
                return ResourceManager.GetString("ProjectDeployInsteadSyncQuestion", resourceCulture);
            }
        }
        
        internal static string ProjectNameIsEmpty {
            get {
                return ResourceManager.GetString("ProjectNameIsEmpty", resourceCulture);
            }
        }
        
        internal static string ProjectNewConnectionQuestion {
            get {
                return ResourceManager.GetString("ProjectNewConnectionQuestion", resourceCulture);
            }
        }
        
        internal static string QrySaveWarning {
            get {
                return ResourceManager.GetString("QrySaveWarning", resourceCulture);
            }
        }
        
        internal static string QueryExecutionNodeName {
            get {
                return ResourceManager.GetString("QueryExecutionNodeName", resourceCulture);
            }
        }
        
        internal static string RenameDuplicate {
            get {
                return ResourceManager.GetString("RenameDuplicate", resourceCulture);
            }
        }
        
        internal static string RequiredCmdLineOptionBackupOrConnection {
            get {
                return ResourceManager.GetString("RequiredCmdLineOptionBackupOrConnection", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonNewCmdText {
            get {
                return ResourceManager.GetString("SchemaComparisonNewCmdText", resourceCulture);
            }
        }
        
        internal static string SchemaExportConnectionPage_gbTemplate_Text {
            get {
                return ResourceManager.GetString("SchemaExportConnectionPage_gbTemplate_Text", resourceCulture);
            }
        }
        
        internal static string SchemaExportConnectionPage_lbSchema_Text {
            get {
                return ResourceManager.GetString("SchemaExportConnectionPage_lbSchema_Text", resourceCulture);
            }
        }
        
        internal static string SchemaExportErrorNoTablesForData {
            get {
                return ResourceManager.GetString("SchemaExportErrorNoTablesForData", resourceCulture);
            }
        }
        
        internal static string SchemaExportFinishPage_chkOpenTemplate_Text {
            get {
                return ResourceManager.GetString("SchemaExportFinishPage_chkOpenTemplate_Text", resourceCulture);
            }
        }
        
        internal static string SchemaExportFinishPage_lbTemplateText_Text {
            get {
                return ResourceManager.GetString("SchemaExportFinishPage_lbTemplateText_Text", resourceCulture);
            }
        }
        
        internal static string SchemaExportFolderBrowseDescription {
            get {
                return ResourceManager.GetString("SchemaExportFolderBrowseDescription", resourceCulture);
            }
        }
        
        internal static string SchemaExportObjectsPage_lbChoose_Text {
            get {
                return ResourceManager.GetString("SchemaExportObjectsPage_lbChoose_Text", resourceCulture);
            }
        }
        
        internal static string SchemaImportAbortPart {
            get {
                return ResourceManager.GetString("SchemaImportAbortPart", resourceCulture);
            }
        }
        
        internal static string SchemaImportFinished {
            get {
                return ResourceManager.GetString("SchemaImportFinished", resourceCulture);
            }
        }
        
        internal static string SecurityManagerDetailsFor {
            get {
                return ResourceManager.GetString("SecurityManagerDetailsFor", resourceCulture);
            }
        }
        
        internal static string SecurityWatermarkIncompartibleTypes {
            get {
                return ResourceManager.GetString("SecurityWatermarkIncompartibleTypes", resourceCulture);
            }
        }
        
        internal static string SecurityWatermarkNoRights {
            get {
                return ResourceManager.GetString("SecurityWatermarkNoRights", resourceCulture);
            }
        }
        
        internal static string SecurityWatermarkRefresh {
            get {
                return ResourceManager.GetString("SecurityWatermarkRefresh", resourceCulture);
            }
        }
        
        internal static string SelectProjectLocation {
            get {
                return ResourceManager.GetString("SelectProjectLocation", resourceCulture);
            }
        }
        
        internal static string SelectSchemaToExport {
            get {
                return ResourceManager.GetString("SelectSchemaToExport", resourceCulture);
            }
        }
        
        internal static string ServerDeclarationRenamingError {
            get {
                return ResourceManager.GetString("ServerDeclarationRenamingError", resourceCulture);
            }
        }
        
        internal static string ServerVersion {
            get {
                return ResourceManager.GetString("ServerVersion", resourceCulture);
            }
        }
        
        internal static string ShowQryDesignQuestion {
            get {
                return ResourceManager.GetString("ShowQryDesignQuestion", resourceCulture);
            }
        }
        
        internal static string SqlDocument_DoYouWantToExecuteStatement {
            get {
                return ResourceManager.GetString("SqlDocument_DoYouWantToExecuteStatement", resourceCulture);
            }
        }
        
        internal static string SqlHistoryForm_colExecutionTimes_Caption {
            get {
                return ResourceManager.GetString("SqlHistoryForm_colExecutionTimes_Caption", resourceCulture);
            }
        }
        
        internal static string SqlHistoryForm_colExecutionTimes_ToolTip {
            get {
                return ResourceManager.GetString("SqlHistoryForm_colExecutionTimes_ToolTip", resourceCulture);
            }
        }
        
        internal static string SqlHistoryForm_colStatus_Caption {
            get {
                return ResourceManager.GetString("SqlHistoryForm_colStatus_Caption", resourceCulture);
            }
        }
        
        internal static string SqlHistoryForm_colStatus_ToolTip {
            get {
                return ResourceManager.GetString("SqlHistoryForm_colStatus_ToolTip", resourceCulture);
            }
        }
        
        internal static string SqlHistoryForm_colText_Caption {
            get {
                return ResourceManager.GetString("SqlHistoryForm_colText_Caption", resourceCulture);
            }
        }
        
        internal static string SqlHistoryForm_colText_ToolTip {
            get {
                return ResourceManager.GetString("SqlHistoryForm_colText_ToolTip", resourceCulture);
            }
        }
        
        internal static string SqlHistoryForm_colTimestamp_Caption {
            get {
                return ResourceManager.GetString("SqlHistoryForm_colTimestamp_Caption", resourceCulture);
            }
        }
        
        internal static string SqlHistoryForm_colTimestamp_ToolTip {
            get {
                return ResourceManager.GetString("SqlHistoryForm_colTimestamp_ToolTip", resourceCulture);
            }
        }
        
        internal static string SqlProfilerChangesHeader {
            get {
                return ResourceManager.GetString("SqlProfilerChangesHeader", resourceCulture);
            }
        }
        
        internal static string SqlProfilerComparePropertiesHeader {
            get {
                return ResourceManager.GetString("SqlProfilerComparePropertiesHeader", resourceCulture);
            }
        }
        
        internal static string SqlProfilerCompareStatusHeader {
            get {
                return ResourceManager.GetString("SqlProfilerCompareStatusHeader", resourceCulture);
            }
        }
        
        internal static string SqlProfilerResultDescription {
            get {
                return ResourceManager.GetString("SqlProfilerResultDescription", resourceCulture);
            }
        }
        
        internal static string TotalExecutionTime {
            get {
                return ResourceManager.GetString("TotalExecutionTime", resourceCulture);
            }
        }
        
        internal static string TotalObjectsCount {
            get {
                return ResourceManager.GetString("TotalObjectsCount", resourceCulture);
            }
        }
        
        internal static string ValidatingObjectsMessage {
            get {
                return ResourceManager.GetString("ValidatingObjectsMessage", resourceCulture);
            }
        }
        
        internal static string ValidatingReferencesMessage {
            get {
                return ResourceManager.GetString("ValidatingReferencesMessage", resourceCulture);
            }
        }
        
        internal static string ValidatingSyntaxMessage {
            get {
                return ResourceManager.GetString("ValidatingSyntaxMessage", resourceCulture);
            }
        }
        
        internal static string VirtualDeclarationDatabaseText {
            get {
                return ResourceManager.GetString("VirtualDeclarationDatabaseText", resourceCulture);
            }
        }
        
        internal static string VirtualDeclarationUserText {
            get {
                return ResourceManager.GetString("VirtualDeclarationUserText", resourceCulture);
            }
        }
        
        internal static string WarningExecuteToDatabase {
            get {
                return ResourceManager.GetString("WarningExecuteToDatabase", resourceCulture);
            }
        }
        
        internal static string WarningSchemaPrefixes {
            get {
                return ResourceManager.GetString("WarningSchemaPrefixes", resourceCulture);
            }
        }
        
        internal static string WarningZip64Used {
            get {
                return ResourceManager.GetString("WarningZip64Used", resourceCulture);
            }
        }
        
        internal static string WizardForm_SaveProject {
            get {
                return ResourceManager.GetString("WizardForm_SaveProject", resourceCulture);
            }
        }
        
        internal static string WriteDdlToFile {
            get {
                return ResourceManager.GetString("WriteDdlToFile", resourceCulture);
            }
        }
    }
}
