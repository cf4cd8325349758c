namespace Devart.SytaTor
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CompareSR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CompareSR() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Devart.SytaTor.CompareSR", typeof(CompareSR).Assembly);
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
        
        internal static string AllObjectsHidden {
            get {
                return ResourceManager.GetString("AllObjectsHidden", resourceCulture);
            }
        }
        
        internal static string ApplyDefaultCompareEngine {
            get {
                return ResourceManager.GetString("ApplyDefaultCompareEngine", resourceCulture);
            }
        }
        
        internal static string AskDeleteFile {
            get {
                return ResourceManager.GetString("AskDeleteFile", resourceCulture);
            }
        }
        
        internal static string BackupAction {
            get {
                return ResourceManager.GetString("BackupAction", resourceCulture);
            }
        }
        
        internal static string BackupTo {
            get {
                return ResourceManager.GetString("BackupTo", resourceCulture);
            }
        }
        
        internal static string ChangeDestinations {
            get {
                return ResourceManager.GetString("ChangeDestinations", resourceCulture);
            }
        }
        
        internal static string ColumnsInComparisonFormat {
            get {
                return ResourceManager.GetString("ColumnsInComparisonFormat", resourceCulture);
            }
        }
        
        internal static string CompareSummary {
            get {
                return ResourceManager.GetString("CompareSummary", resourceCulture);
            }
        }
        
        internal static string CompareUpdateColumn {
            get {
                return ResourceManager.GetString("CompareUpdateColumn", resourceCulture);
            }
        }
        
        internal static string Comparison_EmptyDatabseName {
            get {
                return ResourceManager.GetString("Comparison_EmptyDatabseName", resourceCulture);
            }
        }
        
        internal static string Comparison_InvalidDbStatus {
            get {
                return ResourceManager.GetString("Comparison_InvalidDbStatus", resourceCulture);
            }
        }
        
        internal static string Comparison_NoColumnsSimple {
            get {
                return ResourceManager.GetString("Comparison_NoColumnsSimple", resourceCulture);
            }
        }
        
        internal static string Comparison_NoKey {
            get {
                return ResourceManager.GetString("Comparison_NoKey", resourceCulture);
            }
        }
        
        internal static string Comparison_ProjectModified {
            get {
                return ResourceManager.GetString("Comparison_ProjectModified", resourceCulture);
            }
        }
        
        internal static string Comparison_StartText {
            get {
                return ResourceManager.GetString("Comparison_StartText", resourceCulture);
            }
        }
        
        internal static string ComparisonAskBeforeSyncDataBase {
            get {
                return ResourceManager.GetString("ComparisonAskBeforeSyncDataBase", resourceCulture);
            }
        }
        
        internal static string ComparisonAskBeforeSyncProject {
            get {
                return ResourceManager.GetString("ComparisonAskBeforeSyncProject", resourceCulture);
            }
        }
        
        internal static string ComparisonCancelMessage {
            get {
                return ResourceManager.GetString("ComparisonCancelMessage", resourceCulture);
            }
        }
        
        internal static string ComparisonCannotNavigate {
            get {
                return ResourceManager.GetString("ComparisonCannotNavigate", resourceCulture);
            }
        }
        
        internal static string ComparisonColumnCompatible {
            get {
                return ResourceManager.GetString("ComparisonColumnCompatible", resourceCulture);
            }
        }
        
        internal static string ComparisonColumnUnmapped {
            get {
                return ResourceManager.GetString("ComparisonColumnUnmapped", resourceCulture);
            }
        }
        
        internal static string ComparisonComparisonFailed {
            get {
                return ResourceManager.GetString("ComparisonComparisonFailed", resourceCulture);
            }
        }
        
        internal static string ComparisonDeleteColumn {
            get {
                return ResourceManager.GetString("ComparisonDeleteColumn", resourceCulture);
            }
        }
        
        internal static string ComparisonDescribeErrorQuestion {
            get {
                return ResourceManager.GetString("ComparisonDescribeErrorQuestion", resourceCulture);
            }
        }
        
        internal static string ComparisonDocument_AskStopOperation {
            get {
                return ResourceManager.GetString("ComparisonDocument_AskStopOperation", resourceCulture);
            }
        }
        
        internal static string ComparisonDocumentNotLoaded {
            get {
                return ResourceManager.GetString("ComparisonDocumentNotLoaded", resourceCulture);
            }
        }
        
        internal static string ComparisonErrorQuestion {
            get {
                return ResourceManager.GetString("ComparisonErrorQuestion", resourceCulture);
            }
        }
        
        internal static string ComparisonErrorQuestionRetry {
            get {
                return ResourceManager.GetString("ComparisonErrorQuestionRetry", resourceCulture);
            }
        }
        
        internal static string ComparisonInsertColumn {
            get {
                return ResourceManager.GetString("ComparisonInsertColumn", resourceCulture);
            }
        }
        
        internal static string ComparisonSource {
            get {
                return ResourceManager.GetString("ComparisonSource", resourceCulture);
            }
        }
        
        internal static string ComparisonSummary {
            get {
                return ResourceManager.GetString("ComparisonSummary", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncChangeFile {
            get {
                return ResourceManager.GetString("ComparisonSyncChangeFile", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncComplete {
            get {
                return ResourceManager.GetString("ComparisonSyncComplete", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncCompleteQuestion {
            get {
                return ResourceManager.GetString("ComparisonSyncCompleteQuestion", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncCompleteQuestionOpenFile {
            get {
                return ResourceManager.GetString("ComparisonSyncCompleteQuestionOpenFile", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncCreateFile {
            get {
                return ResourceManager.GetString("ComparisonSyncCreateFile", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncDeleteFile {
            get {
                return ResourceManager.GetString("ComparisonSyncDeleteFile", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncDone {
            get {
                return ResourceManager.GetString("ComparisonSyncDone", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncFailed {
            get {
                return ResourceManager.GetString("ComparisonSyncFailed", resourceCulture);
            }
        }
        
        internal static string ComparisonSyncFailedQuestion {
            get {
                return ResourceManager.GetString("ComparisonSyncFailedQuestion", resourceCulture);
            }
        }
        
        internal static string ComparisonSynchCancelMessage {
            get {
                return ResourceManager.GetString("ComparisonSynchCancelMessage", resourceCulture);
            }
        }
        
        internal static string ComparisonSynchronizeStarted {
            get {
                return ResourceManager.GetString("ComparisonSynchronizeStarted", resourceCulture);
            }
        }
        
        internal static string ComparisonTarget {
            get {
                return ResourceManager.GetString("ComparisonTarget", resourceCulture);
            }
        }
        
        internal static string ComparisonTotalCompared {
            get {
                return ResourceManager.GetString("ComparisonTotalCompared", resourceCulture);
            }
        }
        
        internal static string ComparisonUpdateColumn {
            get {
                return ResourceManager.GetString("ComparisonUpdateColumn", resourceCulture);
            }
        }
        
        internal static string ConflictRecords {
            get {
                return ResourceManager.GetString("ConflictRecords", resourceCulture);
            }
        }
        
        internal static string ConnectionNotFound {
            get {
                return ResourceManager.GetString("ConnectionNotFound", resourceCulture);
            }
        }
        
        internal static string CustomColumnMappingForm_SourceColumnName {
            get {
                return ResourceManager.GetString("CustomColumnMappingForm_SourceColumnName", resourceCulture);
            }
        }
        
        internal static string CustomColumnMappingForm_TargetColumnName {
            get {
                return ResourceManager.GetString("CustomColumnMappingForm_TargetColumnName", resourceCulture);
            }
        }
        
        internal static string DatabaseComparison_StatusDescribe {
            get {
                return ResourceManager.GetString("DatabaseComparison_StatusDescribe", resourceCulture);
            }
        }
        
        internal static string DatabaseComparison_StatusSynchronization {
            get {
                return ResourceManager.GetString("DatabaseComparison_StatusSynchronization", resourceCulture);
            }
        }
        
        internal static string DatabaseSynchronizationGeneralPage_Description {
            get {
                return ResourceManager.GetString("DatabaseSynchronizationGeneralPage_Description", resourceCulture);
            }
        }
        
        internal static string DatabaseSynchronizationOutputPage_Description {
            get {
                return ResourceManager.GetString("DatabaseSynchronizationOutputPage_Description", resourceCulture);
            }
        }
        
        internal static string DatabaseSynchronizationSummaryPage_Caption {
            get {
                return ResourceManager.GetString("DatabaseSynchronizationSummaryPage_Caption", resourceCulture);
            }
        }
        
        internal static string DatabaseSynchronizationSummaryPage_Description {
            get {
                return ResourceManager.GetString("DatabaseSynchronizationSummaryPage_Description", resourceCulture);
            }
        }
        
        internal static string DatabaseSynchronizationWizardActionText {
            get {
                return ResourceManager.GetString("DatabaseSynchronizationWizardActionText", resourceCulture);
            }
        }
        
        internal static string DataComparison_ConnectionsUnicodeWarning {
            get {
                return ResourceManager.GetString("DataComparison_ConnectionsUnicodeWarning", resourceCulture);
            }
        }
        
        internal static string DataComparison_Done {
            get {
                return ResourceManager.GetString("DataComparison_Done", resourceCulture);
            }
        }
        
        internal static string DataComparison_Started {
            get {
                return ResourceManager.GetString("DataComparison_Started", resourceCulture);
            }
        }
        
        internal static string DataComparison_StatusBeginning {
            get {
                return ResourceManager.GetString("DataComparison_StatusBeginning", resourceCulture);
            }
        }
        
        internal static string DataComparison_StatusCompare {
            get {
                return ResourceManager.GetString("DataComparison_StatusCompare", resourceCulture);
            }
        }
        
        internal static string DataComparison_StatusMapping {
            get {
                return ResourceManager.GetString("DataComparison_StatusMapping", resourceCulture);
            }
        }
        
        internal static string DataComparison_WarningDuplicates {
            get {
                return ResourceManager.GetString("DataComparison_WarningDuplicates", resourceCulture);
            }
        }
        
        internal static string DataComparisonCantSynchronize {
            get {
                return ResourceManager.GetString("DataComparisonCantSynchronize", resourceCulture);
            }
        }
        
        internal static string DataComparisonConnectionsPage_Caption {
            get {
                return ResourceManager.GetString("DataComparisonConnectionsPage_Caption", resourceCulture);
            }
        }
        
        internal static string DataComparisonConnectionsPage_Description {
            get {
                return ResourceManager.GetString("DataComparisonConnectionsPage_Description", resourceCulture);
            }
        }
        
        internal static string DataComparisonDefaultFileName {
            get {
                return ResourceManager.GetString("DataComparisonDefaultFileName", resourceCulture);
            }
        }
        
        internal static string DataComparisonMappingPage_Caption {
            get {
                return ResourceManager.GetString("DataComparisonMappingPage_Caption", resourceCulture);
            }
        }
        
        internal static string DataComparisonMappingPage_Description {
            get {
                return ResourceManager.GetString("DataComparisonMappingPage_Description", resourceCulture);
            }
        }
        
        internal static string DataComparisonMappingPage_NoUnmapped {
            get {
                return ResourceManager.GetString("DataComparisonMappingPage_NoUnmapped", resourceCulture);
            }
        }
        
        internal static string DataComparisonMappingPage_RestoreDefaultMapping {
            get {
                return ResourceManager.GetString("DataComparisonMappingPage_RestoreDefaultMapping", resourceCulture);
            }
        }
        
        internal static string DataComparisonNewCmdText {
            get {
                return ResourceManager.GetString("DataComparisonNewCmdText", resourceCulture);
            }
        }
        
        internal static string DataComparisonNewCmdTooltip {
            get {
                return ResourceManager.GetString("DataComparisonNewCmdTooltip", resourceCulture);
            }
        }
        
        internal static string DataComparisonNoColumns {
            get {
                return ResourceManager.GetString("DataComparisonNoColumns", resourceCulture);
            }
        }
        
        internal static string DataComparisonNoKeys {
            get {
                return ResourceManager.GetString("DataComparisonNoKeys", resourceCulture);
            }
        }
        
        internal static string DataComparisonNoObjects {
            get {
                return ResourceManager.GetString("DataComparisonNoObjects", resourceCulture);
            }
        }
        
        internal static string DataComparisonOptionsPage_Caption {
            get {
                return ResourceManager.GetString("DataComparisonOptionsPage_Caption", resourceCulture);
            }
        }
        
        internal static string DataComparisonOptionsPage_Description {
            get {
                return ResourceManager.GetString("DataComparisonOptionsPage_Description", resourceCulture);
            }
        }
        
        internal static string DataComparisonWizard_Proceed {
            get {
                return ResourceManager.GetString("DataComparisonWizard_Proceed", resourceCulture);
            }
        }
        
        internal static string DataSourceType_Database {
            get {
                return ResourceManager.GetString("DataSourceType_Database", resourceCulture);
            }
        }
        
        internal static string DataSourceType_Project {
            get {
                return ResourceManager.GetString("DataSourceType_Project", resourceCulture);
            }
        }
        
        internal static string DataSourceType_Script {
            get {
                return ResourceManager.GetString("DataSourceType_Script", resourceCulture);
            }
        }
        
        internal static string DataSynchronization {
            get {
                return ResourceManager.GetString("DataSynchronization", resourceCulture);
            }
        }
        
        internal static string DataSynchronizationFileName {
            get {
                return ResourceManager.GetString("DataSynchronizationFileName", resourceCulture);
            }
        }
        
        internal static string DataSynchronizationGeneralPage_Description {
            get {
                return ResourceManager.GetString("DataSynchronizationGeneralPage_Description", resourceCulture);
            }
        }
        
        internal static string DataSynchronizationOutputPage_Description {
            get {
                return ResourceManager.GetString("DataSynchronizationOutputPage_Description", resourceCulture);
            }
        }
        
        internal static string DataSynchronizationSummaryPage_Caption {
            get {
                return ResourceManager.GetString("DataSynchronizationSummaryPage_Caption", resourceCulture);
            }
        }
        
        internal static string DataSynchronizationSummaryPage_Description {
            get {
                return ResourceManager.GetString("DataSynchronizationSummaryPage_Description", resourceCulture);
            }
        }
        
        internal static string DataSynchronizationWizardCaption {
            get {
                return ResourceManager.GetString("DataSynchronizationWizardCaption", resourceCulture);
            }
        }
        
        internal static string Different {
            get {
                return ResourceManager.GetString("Different", resourceCulture);
            }
        }
        
        internal static string DifferentRecords {
            get {
                return ResourceManager.GetString("DifferentRecords", resourceCulture);
            }
        }
        
        internal static string DisableFk {
            get {
                return ResourceManager.GetString("DisableFk", resourceCulture);
            }
        }
        
        internal static string DisableFkAction {
            get {
                return ResourceManager.GetString("DisableFkAction", resourceCulture);
            }
        }
        
        internal static string EditorFileModification {
            get {
                return ResourceManager.GetString("EditorFileModification", resourceCulture);
            }
        }
        
        internal static string EnableFk {
            get {
                return ResourceManager.GetString("EnableFk", resourceCulture);
            }
        }
        
        internal static string EnableFkAction {
            get {
                return ResourceManager.GetString("EnableFkAction", resourceCulture);
            }
        }
        
        internal static string ErrorComparison {
            get {
                return ResourceManager.GetString("ErrorComparison", resourceCulture);
            }
        }
        
        internal static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        internal static string FilteredObjects {
            get {
                return ResourceManager.GetString("FilteredObjects", resourceCulture);
            }
        }
        
        internal static string FilterWithDifferentCmdText {
            get {
                return ResourceManager.GetString("FilterWithDifferentCmdText", resourceCulture);
            }
        }
        
        internal static string FilterWithEqualCmdText {
            get {
                return ResourceManager.GetString("FilterWithEqualCmdText", resourceCulture);
            }
        }
        
        internal static string FormatErrorMessage {
            get {
                return ResourceManager.GetString("FormatErrorMessage", resourceCulture);
            }
        }
        
        internal static string FormatObjectErrorMessage {
            get {
                return ResourceManager.GetString("FormatObjectErrorMessage", resourceCulture);
            }
        }
        
        internal static string FormatObjectWarningMessage {
            get {
                return ResourceManager.GetString("FormatObjectWarningMessage", resourceCulture);
            }
        }
        
        internal static string FormatWarningMessage {
            get {
                return ResourceManager.GetString("FormatWarningMessage", resourceCulture);
            }
        }
        
        internal static string FullDateTimeLongTime {
            get {
                return ResourceManager.GetString("FullDateTimeLongTime", resourceCulture);
            }
        }
        
        internal static string FullDatetimeShortTime {
            get {
                return ResourceManager.GetString("FullDatetimeShortTime", resourceCulture);
            }
        }
        
        internal static string GeneralDateTimeLongTime {
            get {
                return ResourceManager.GetString("GeneralDateTimeLongTime", resourceCulture);
            }
        }
        
        internal static string GeneralDateTimeShortTime {
            get {
                return ResourceManager.GetString("GeneralDateTimeShortTime", resourceCulture);
            }
        }
        
        internal static string GotoFirstPage {
            get {
                return ResourceManager.GetString("GotoFirstPage", resourceCulture);
            }
        }
        
        internal static string GotoLastPage {
            get {
                return ResourceManager.GetString("GotoLastPage", resourceCulture);
            }
        }
        
        internal static string GotoNextPage {
            get {
                return ResourceManager.GetString("GotoNextPage", resourceCulture);
            }
        }
        
        internal static string GotoPrevPage {
            get {
                return ResourceManager.GetString("GotoPrevPage", resourceCulture);
            }
        }
        
        internal static string Identical {
            get {
                return ResourceManager.GetString("Identical", resourceCulture);
            }
        }
        
        internal static string IdenticalRecords {
            get {
                return ResourceManager.GetString("IdenticalRecords", resourceCulture);
            }
        }
        
        internal static string Inconsistent {
            get {
                return ResourceManager.GetString("Inconsistent", resourceCulture);
            }
        }
        
        internal static string InvalidCompareDocumentFile {
            get {
                return ResourceManager.GetString("InvalidCompareDocumentFile", resourceCulture);
            }
        }
        
        internal static string InvalidCompareEngine {
            get {
                return ResourceManager.GetString("InvalidCompareEngine", resourceCulture);
            }
        }
        
        internal static string ManageConnectionsItem {
            get {
                return ResourceManager.GetString("ManageConnectionsItem", resourceCulture);
            }
        }
        
        internal static string Menu_EditColumnMapping {
            get {
                return ResourceManager.GetString("Menu_EditColumnMapping", resourceCulture);
            }
        }
        
        internal static string Menu_ExcludeAllButThis {
            get {
                return ResourceManager.GetString("Menu_ExcludeAllButThis", resourceCulture);
            }
        }
        
        internal static string Menu_UnMapAllButThis {
            get {
                return ResourceManager.GetString("Menu_UnMapAllButThis", resourceCulture);
            }
        }
        
        internal static string Menu_UnMapAllInvalid {
            get {
                return ResourceManager.GetString("Menu_UnMapAllInvalid", resourceCulture);
            }
        }
        
        internal static string NewDataComparison {
            get {
                return ResourceManager.GetString("NewDataComparison", resourceCulture);
            }
        }
        
        internal static string NoDependencies {
            get {
                return ResourceManager.GetString("NoDependencies", resourceCulture);
            }
        }
        
        internal static string OnlySource {
            get {
                return ResourceManager.GetString("OnlySource", resourceCulture);
            }
        }
        
        internal static string OnlyTarget {
            get {
                return ResourceManager.GetString("OnlyTarget", resourceCulture);
            }
        }
        
        internal static string PrimaryKeyAbbr {
            get {
                return ResourceManager.GetString("PrimaryKeyAbbr", resourceCulture);
            }
        }
        
        internal static string ProcessDeletes {
            get {
                return ResourceManager.GetString("ProcessDeletes", resourceCulture);
            }
        }
        
        internal static string ProcessInserts {
            get {
                return ResourceManager.GetString("ProcessInserts", resourceCulture);
            }
        }
        
        internal static string ProcessUpdates {
            get {
                return ResourceManager.GetString("ProcessUpdates", resourceCulture);
            }
        }
        
        internal static string ProjectBuildFailed {
            get {
                return ResourceManager.GetString("ProjectBuildFailed", resourceCulture);
            }
        }
        
        internal static string ProjectBuildingImpossible {
            get {
                return ResourceManager.GetString("ProjectBuildingImpossible", resourceCulture);
            }
        }
        
        internal static string ReloadQuestion {
            get {
                return ResourceManager.GetString("ReloadQuestion", resourceCulture);
            }
        }
        
        internal static string SchemaComparison_Done {
            get {
                return ResourceManager.GetString("SchemaComparison_Done", resourceCulture);
            }
        }
        
        internal static string SchemaComparison_OutputInconsistent {
            get {
                return ResourceManager.GetString("SchemaComparison_OutputInconsistent", resourceCulture);
            }
        }
        
        internal static string SchemaComparison_OutputUnknown {
            get {
                return ResourceManager.GetString("SchemaComparison_OutputUnknown", resourceCulture);
            }
        }
        
        internal static string SchemaComparison_OutputWarning {
            get {
                return ResourceManager.GetString("SchemaComparison_OutputWarning", resourceCulture);
            }
        }
        
        internal static string SchemaComparison_Started {
            get {
                return ResourceManager.GetString("SchemaComparison_Started", resourceCulture);
            }
        }
        
        internal static string SchemaComparison_StatusBeginning {
            get {
                return ResourceManager.GetString("SchemaComparison_StatusBeginning", resourceCulture);
            }
        }
        
        internal static string SchemaComparison_StatusCompare {
            get {
                return ResourceManager.GetString("SchemaComparison_StatusCompare", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonDefaultFileName {
            get {
                return ResourceManager.GetString("SchemaComparisonDefaultFileName", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonEqualSchemas {
            get {
                return ResourceManager.GetString("SchemaComparisonEqualSchemas", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonExternalComparerPathEmpty {
            get {
                return ResourceManager.GetString("SchemaComparisonExternalComparerPathEmpty", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonFilterPageCaption {
            get {
                return ResourceManager.GetString("SchemaComparisonFilterPageCaption", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonFilterPageDescription {
            get {
                return ResourceManager.GetString("SchemaComparisonFilterPageDescription", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonMappingPageCaption {
            get {
                return ResourceManager.GetString("SchemaComparisonMappingPageCaption", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonMappingPageDescription {
            get {
                return ResourceManager.GetString("SchemaComparisonMappingPageDescription", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonOptionsPageCaption {
            get {
                return ResourceManager.GetString("SchemaComparisonOptionsPageCaption", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonOptionsPageDescription {
            get {
                return ResourceManager.GetString("SchemaComparisonOptionsPageDescription", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonPreviewWindow {
            get {
                return ResourceManager.GetString("SchemaComparisonPreviewWindow", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonSourceNotValid {
            get {
                return ResourceManager.GetString("SchemaComparisonSourceNotValid", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonSourceTargetNotSpecified {
            get {
                return ResourceManager.GetString("SchemaComparisonSourceTargetNotSpecified", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonSourceTargetPageCaption {
            get {
                return ResourceManager.GetString("SchemaComparisonSourceTargetPageCaption", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonSourceTargetPageDescription {
            get {
                return ResourceManager.GetString("SchemaComparisonSourceTargetPageDescription", resourceCulture);
            }
        }
        
        internal static string SchemaComparisonTargetNotValid {
            get {
                return ResourceManager.GetString("SchemaComparisonTargetNotValid", resourceCulture);
            }
        }
        
        internal static string SchemaSynchronization {
            get {
                return ResourceManager.GetString("SchemaSynchronization", resourceCulture);
            }
        }
        
        internal static string SchemaSynchronizationDependenciesPage_Caption {
            get {
                return ResourceManager.GetString("SchemaSynchronizationDependenciesPage_Caption", resourceCulture);
            }
        }
        
        internal static string SchemaSynchronizationDependenciesPage_Description {
            get {
                return ResourceManager.GetString("SchemaSynchronizationDependenciesPage_Description", resourceCulture);
            }
        }
        
        internal static string SchemaSynchronizationFileName {
            get {
                return ResourceManager.GetString("SchemaSynchronizationFileName", resourceCulture);
            }
        }
        
        internal static string SchemaSynchronizationWizardCaption {
            get {
                return ResourceManager.GetString("SchemaSynchronizationWizardCaption", resourceCulture);
            }
        }
        
        internal static string ScriptBackupComment {
            get {
                return ResourceManager.GetString("ScriptBackupComment", resourceCulture);
            }
        }
        
        internal static string ScriptCheckConstraintComment {
            get {
                return ResourceManager.GetString("ScriptCheckConstraintComment", resourceCulture);
            }
        }
        
        internal static string ScriptClrTypeComment {
            get {
                return ResourceManager.GetString("ScriptClrTypeComment", resourceCulture);
            }
        }
        
        internal static string ScriptColumnComment {
            get {
                return ResourceManager.GetString("ScriptColumnComment", resourceCulture);
            }
        }
        
        internal static string ScriptCreatingConstraints {
            get {
                return ResourceManager.GetString("ScriptCreatingConstraints", resourceCulture);
            }
        }
        
        internal static string ScriptDeletingTableData {
            get {
                return ResourceManager.GetString("ScriptDeletingTableData", resourceCulture);
            }
        }
        
        internal static string ScriptDeletingViewData {
            get {
                return ResourceManager.GetString("ScriptDeletingViewData", resourceCulture);
            }
        }
        
        internal static string ScriptDroppingConstraints {
            get {
                return ResourceManager.GetString("ScriptDroppingConstraints", resourceCulture);
            }
        }
        
        internal static string ScriptEventComment {
            get {
                return ResourceManager.GetString("ScriptEventComment", resourceCulture);
            }
        }
        
        internal static string ScriptForeignKeyComment {
            get {
                return ResourceManager.GetString("ScriptForeignKeyComment", resourceCulture);
            }
        }
        
        internal static string ScriptFunctionComment {
            get {
                return ResourceManager.GetString("ScriptFunctionComment", resourceCulture);
            }
        }
        
        internal static string ScriptHeadBackup {
            get {
                return ResourceManager.GetString("ScriptHeadBackup", resourceCulture);
            }
        }
        
        internal static string ScriptHeadInfo {
            get {
                return ResourceManager.GetString("ScriptHeadInfo", resourceCulture);
            }
        }
        
        internal static string ScriptHeadRunThisScript {
            get {
                return ResourceManager.GetString("ScriptHeadRunThisScript", resourceCulture);
            }
        }
        
        internal static string ScriptHeadSourceConnString {
            get {
                return ResourceManager.GetString("ScriptHeadSourceConnString", resourceCulture);
            }
        }
        
        internal static string ScriptHeadSourceProjectPath {
            get {
                return ResourceManager.GetString("ScriptHeadSourceProjectPath", resourceCulture);
            }
        }
        
        internal static string ScriptHeadSourceServerVersion {
            get {
                return ResourceManager.GetString("ScriptHeadSourceServerVersion", resourceCulture);
            }
        }
        
        internal static string ScriptHeadTargetConnString {
            get {
                return ResourceManager.GetString("ScriptHeadTargetConnString", resourceCulture);
            }
        }
        
        internal static string ScriptHeadTargetProjectPath {
            get {
                return ResourceManager.GetString("ScriptHeadTargetProjectPath", resourceCulture);
            }
        }
        
        internal static string ScriptHeadTargetServerVersion {
            get {
                return ResourceManager.GetString("ScriptHeadTargetServerVersion", resourceCulture);
            }
        }
        
        internal static string ScriptIndexComment {
            get {
                return ResourceManager.GetString("ScriptIndexComment", resourceCulture);
            }
        }
        
        internal static string ScriptInsertingTableData {
            get {
                return ResourceManager.GetString("ScriptInsertingTableData", resourceCulture);
            }
        }
        
        internal static string ScriptInsertingViewData {
            get {
                return ResourceManager.GetString("ScriptInsertingViewData", resourceCulture);
            }
        }
        
        internal static string ScriptPrimaryKeyComment {
            get {
                return ResourceManager.GetString("ScriptPrimaryKeyComment", resourceCulture);
            }
        }
        
        internal static string ScriptProcedureComment {
            get {
                return ResourceManager.GetString("ScriptProcedureComment", resourceCulture);
            }
        }
        
        internal static string ScriptTableComment {
            get {
                return ResourceManager.GetString("ScriptTableComment", resourceCulture);
            }
        }
        
        internal static string ScriptTriggerComment {
            get {
                return ResourceManager.GetString("ScriptTriggerComment", resourceCulture);
            }
        }
        
        internal static string ScriptUniqueKeyComment {
            get {
                return ResourceManager.GetString("ScriptUniqueKeyComment", resourceCulture);
            }
        }
        
        internal static string ScriptUpdatingTableData {
            get {
                return ResourceManager.GetString("ScriptUpdatingTableData", resourceCulture);
            }
        }
        
        internal static string ScriptUpdatingViewData {
            get {
                return ResourceManager.GetString("ScriptUpdatingViewData", resourceCulture);
            }
        }
        
        internal static string ScriptUserDataTypeComment {
            get {
                return ResourceManager.GetString("ScriptUserDataTypeComment", resourceCulture);
            }
        }
        
        internal static string ScriptUserTableTypeComment {
            get {
                return ResourceManager.GetString("ScriptUserTableTypeComment", resourceCulture);
            }
        }
        
        internal static string ScriptViewComment {
            get {
                return ResourceManager.GetString("ScriptViewComment", resourceCulture);
            }
        }
        
        internal static string ScriptXmlSchemaCollectionComment {
            get {
                return ResourceManager.GetString("ScriptXmlSchemaCollectionComment", resourceCulture);
            }
        }
        
        internal static string SetupSession {
            get {
                return ResourceManager.GetString("SetupSession", resourceCulture);
            }
        }
        
        internal static string SourceTargetControl_ChangeDestinationsHint {
            get {
                return ResourceManager.GetString("SourceTargetControl_ChangeDestinationsHint", resourceCulture);
            }
        }
        
        internal static string SourceTargetControl_CopySourceToTargetHint {
            get {
                return ResourceManager.GetString("SourceTargetControl_CopySourceToTargetHint", resourceCulture);
            }
        }
        
        internal static string SourceTargetControl_CopyTargetToSourceHint {
            get {
                return ResourceManager.GetString("SourceTargetControl_CopyTargetToSourceHint", resourceCulture);
            }
        }
        
        internal static string Succeeded {
            get {
                return ResourceManager.GetString("Succeeded", resourceCulture);
            }
        }
        
        internal static string SynchronizeObjectAction {
            get {
                return ResourceManager.GetString("SynchronizeObjectAction", resourceCulture);
            }
        }
        
        internal static string ToolTipText {
            get {
                return ResourceManager.GetString("ToolTipText", resourceCulture);
            }
        }
        
        internal static string UniqueKeyAbbr {
            get {
                return ResourceManager.GetString("UniqueKeyAbbr", resourceCulture);
            }
        }
        
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        internal static string ViewDataInLobViewer {
            get {
                return ResourceManager.GetString("ViewDataInLobViewer", resourceCulture);
            }
        }
        
        internal static string WaitWhileCancellingMapping {
            get {
                return ResourceManager.GetString("WaitWhileCancellingMapping", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string Warning_s {
            get {
                return ResourceManager.GetString("Warning_s", resourceCulture);
            }
        }
        
        internal static string Warnings {
            get {
                return ResourceManager.GetString("Warnings", resourceCulture);
            }
        }
        
        internal static string YouCanMapManually {
            get {
                return ResourceManager.GetString("YouCanMapManually", resourceCulture);
            }
        }
    }
}
