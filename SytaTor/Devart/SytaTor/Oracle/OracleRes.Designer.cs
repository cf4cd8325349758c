using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.Oracle
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode]
    internal class OracleRes
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OracleRes()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Devart.SytaTor.Oracle.OracleRes", typeof(OracleRes).Assembly);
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

        internal static string AcceptForm_btCancel_Text
        {
            get
            {
                return ResourceManager.GetString("AcceptForm_btCancel_Text", resourceCulture);
            }
        }

        internal static string AcceptForm_btOk_Text
        {
            get
            {
                return ResourceManager.GetString("AcceptForm_btOk_Text", resourceCulture);
            }
        }

        internal static string AcceptForm_lbValue_Text
        {
            get
            {
                return ResourceManager.GetString("AcceptForm_lbValue_Text", resourceCulture);
            }
        }

        internal static string AcceptForm_this_Text
        {
            get
            {
                return ResourceManager.GetString("AcceptForm_this_Text", resourceCulture);
            }
        }

        internal static string DatabaseDestinationControl_lbSchema_Text
        {
            get
            {
                return ResourceManager.GetString("DatabaseDestinationControl_lbSchema_Text", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_btClear_Hint
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_btClear_Hint", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_btGetMessage_Hint
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_btGetMessage_Hint", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_btSendMessage_Hint
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_btSendMessage_Hint", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_btStartGetAlerts_Hint
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_btStartGetAlerts_Hint", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_cbEventNames_Hint
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_cbEventNames_Hint", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_cbEventType_Hint
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_cbEventType_Hint", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_cbSendText_Hint
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_cbSendText_Hint", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_lbEventType_Caption
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_lbEventType_Caption", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_lbName_Caption
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_lbName_Caption", resourceCulture);
            }
        }

        internal static string EventsMonitorControl_lbSendText_Caption
        {
            get
            {
                return ResourceManager.GetString("EventsMonitorControl_lbSendText_Caption", resourceCulture);
            }
        }

        internal static string OracleConnectForm_btCancel_Text
        {
            get
            {
                return ResourceManager.GetString("OracleConnectForm_btCancel_Text", resourceCulture);
            }
        }

        internal static string OracleConnectForm_btConnect_Text
        {
            get
            {
                return ResourceManager.GetString("OracleConnectForm_btConnect_Text", resourceCulture);
            }
        }

        internal static string OracleConnectForm_groupBox_Text
        {
            get
            {
                return ResourceManager.GetString("OracleConnectForm_groupBox_Text", resourceCulture);
            }
        }

        internal static string OracleConnectForm_lbPassword_Text
        {
            get
            {
                return ResourceManager.GetString("OracleConnectForm_lbPassword_Text", resourceCulture);
            }
        }

        internal static string OracleConnectForm_lbServer_Text
        {
            get
            {
                return ResourceManager.GetString("OracleConnectForm_lbServer_Text", resourceCulture);
            }
        }

        internal static string OracleConnectForm_lbUsername_Text
        {
            get
            {
                return ResourceManager.GetString("OracleConnectForm_lbUsername_Text", resourceCulture);
            }
        }

        internal static string OracleConnectForm_this_Text
        {
            get
            {
                return ResourceManager.GetString("OracleConnectForm_this_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_chkDirect_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_chkDirect_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_chkEnableDbmsOutput_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_chkEnableDbmsOutput_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_chkGroupObjects_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_chkGroupObjects_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_chkSavePassword_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_chkSavePassword_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_chkShowAllObjects_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_chkShowAllObjects_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_chkShowWarnings_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_chkShowWarnings_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_chkUnicode_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_chkUnicode_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbBufferBytes_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbBufferBytes_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbBufferSize_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbBufferSize_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbCaption_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbCaption_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbConnectionName_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbConnectionName_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbConnectionType_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbConnectionType_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbConnectMode_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbConnectMode_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbConnectSeconds_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbConnectSeconds_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbConnectTimeout_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbConnectTimeout_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbDbmsOptions_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbDbmsOptions_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbExecSeconds_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbExecSeconds_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbExecTimeout_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbExecTimeout_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbHome_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbHome_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbPassword_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbPassword_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbPort_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbPort_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbServer_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbServer_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbTimeouts_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbTimeouts_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_lbUser_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_lbUser_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_rbServiceName_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_rbServiceName_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_rbSid_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_rbSid_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_tpAdvanced_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_tpAdvanced_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_tpAdvanced_Tooltip
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_tpAdvanced_Tooltip", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_tpGeneral_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_tpGeneral_Text", resourceCulture);
            }
        }

        internal static string OracleDataConnectionEditor_tpGeneral_Tooltip
        {
            get
            {
                return ResourceManager.GetString("OracleDataConnectionEditor_tpGeneral_Tooltip", resourceCulture);
            }
        }

        internal static string OracleDbExplorerOptionsControl_gbPackage_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDbExplorerOptionsControl_gbPackage_Text", resourceCulture);
            }
        }

        internal static string OracleDbExplorerOptionsControl_lbDefaultAction_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDbExplorerOptionsControl_lbDefaultAction_Text", resourceCulture);
            }
        }

        internal static string OracleDbExplorerOptionsControl_rbPackageBodyOpen_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDbExplorerOptionsControl_rbPackageBodyOpen_Text", resourceCulture);
            }
        }

        internal static string OracleDbExplorerOptionsControl_rbPackageDeclarationOpen_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDbExplorerOptionsControl_rbPackageDeclarationOpen_Text", resourceCulture);
            }
        }

        internal static string OracleDdlOptions_lbOptionsProfile_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDdlOptions_lbOptionsProfile_Text", resourceCulture);
            }
        }

        internal static string OracleDdlOptions_lbSettings_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDdlOptions_lbSettings_Text", resourceCulture);
            }
        }

        internal static string OracleDdlOptionsControl_lbOptionsProfile_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDdlOptionsControl_lbOptionsProfile_Text", resourceCulture);
            }
        }

        internal static string OracleDirectConnectFrom_btCancel_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDirectConnectFrom_btCancel_Text", resourceCulture);
            }
        }

        internal static string OracleDirectConnectFrom_btConnect_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDirectConnectFrom_btConnect_Text", resourceCulture);
            }
        }

        internal static string OracleDirectConnectFrom_lbHost_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDirectConnectFrom_lbHost_Text", resourceCulture);
            }
        }

        internal static string OracleDirectConnectFrom_lbPassword_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDirectConnectFrom_lbPassword_Text", resourceCulture);
            }
        }

        internal static string OracleDirectConnectFrom_lbPort_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDirectConnectFrom_lbPort_Text", resourceCulture);
            }
        }

        internal static string OracleDirectConnectFrom_lbSid_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDirectConnectFrom_lbSid_Text", resourceCulture);
            }
        }

        internal static string OracleDirectConnectFrom_lbUser_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDirectConnectFrom_lbUser_Text", resourceCulture);
            }
        }

        internal static string OracleDirectConnectFrom_this_Text
        {
            get
            {
                return ResourceManager.GetString("OracleDirectConnectFrom_this_Text", resourceCulture);
            }
        }

        internal static string OracleErrorConnectionForm_btOk_Text
        {
            get
            {
                return ResourceManager.GetString("OracleErrorConnectionForm_btOk_Text", resourceCulture);
            }
        }

        internal static string OracleErrorConnectionForm_lbConnectionDescription_Text
        {
            get
            {
                return ResourceManager.GetString("OracleErrorConnectionForm_lbConnectionDescription_Text", resourceCulture);
            }
        }

        internal static string OracleErrorConnectionForm_lbErrorDescription_Text
        {
            get
            {
                return ResourceManager.GetString("OracleErrorConnectionForm_lbErrorDescription_Text", resourceCulture);
            }
        }

        internal static string OracleErrorConnectionForm_this_Text
        {
            get
            {
                return ResourceManager.GetString("OracleErrorConnectionForm_this_Text", resourceCulture);
            }
        }

        internal static string OracleParametersControl_cbAllTypes_Text
        {
            get
            {
                return ResourceManager.GetString("OracleParametersControl_cbAllTypes_Text", resourceCulture);
            }
        }

        internal static string OracleParametersControl_lbLength_Text
        {
            get
            {
                return ResourceManager.GetString("OracleParametersControl_lbLength_Text", resourceCulture);
            }
        }

        internal static string OracleParametersControl_lbObjectTypeName_Text
        {
            get
            {
                return ResourceManager.GetString("OracleParametersControl_lbObjectTypeName_Text", resourceCulture);
            }
        }

        internal static string OracleParameterValueEditorForm_colNativeValue_ColumnName
        {
            get
            {
                return ResourceManager.GetString("OracleParameterValueEditorForm_colNativeValue_ColumnName", resourceCulture);
            }
        }

        internal static string OracleParameterValueEditorForm_colStringValue_ColumnName
        {
            get
            {
                return ResourceManager.GetString("OracleParameterValueEditorForm_colStringValue_ColumnName", resourceCulture);
            }
        }

        internal static string OracleSessionManager_btDisconnectSession_Caption
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_btDisconnectSession_Caption", resourceCulture);
            }
        }

        internal static string OracleSessionManager_btDisconnectSession_Hint
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_btDisconnectSession_Hint", resourceCulture);
            }
        }

        internal static string OracleSessionManager_btTraceDisable_Caption
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_btTraceDisable_Caption", resourceCulture);
            }
        }

        internal static string OracleSessionManager_btTraceDisable_Hint
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_btTraceDisable_Hint", resourceCulture);
            }
        }

        internal static string OracleSessionManager_btTraceEnable_Caption
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_btTraceEnable_Caption", resourceCulture);
            }
        }

        internal static string OracleSessionManager_btTraceEnable_Hint
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_btTraceEnable_Hint", resourceCulture);
            }
        }

        internal static string OracleSessionManager_miDisconnectSession_Caption
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_miDisconnectSession_Caption", resourceCulture);
            }
        }

        internal static string OracleSessionManager_miDisconnectSession_Hint
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_miDisconnectSession_Hint", resourceCulture);
            }
        }

        internal static string OracleSessionManager_miTraceDisable_Caption
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_miTraceDisable_Caption", resourceCulture);
            }
        }

        internal static string OracleSessionManager_miTraceDisable_Hint
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_miTraceDisable_Hint", resourceCulture);
            }
        }

        internal static string OracleSessionManager_miTraceEnable_Caption
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_miTraceEnable_Caption", resourceCulture);
            }
        }

        internal static string OracleSessionManager_miTraceEnable_Hint
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_miTraceEnable_Hint", resourceCulture);
            }
        }

        internal static string OracleSessionManager_tpCursors_Text
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_tpCursors_Text", resourceCulture);
            }
        }

        internal static string OracleSessionManager_tpStatistics_Text
        {
            get
            {
                return ResourceManager.GetString("OracleSessionManager_tpStatistics_Text", resourceCulture);
            }
        }

        internal static string OracleSourceTargetControl_chkDifference_Text
        {
            get
            {
                return ResourceManager.GetString("OracleSourceTargetControl_chkDifference_Text", resourceCulture);
            }
        }

        internal static string OracleSourceTargetControl_chkIdentical_Text
        {
            get
            {
                return ResourceManager.GetString("OracleSourceTargetControl_chkIdentical_Text", resourceCulture);
            }
        }

        internal static string OracleSourceTargetControl_chkInSource_Text
        {
            get
            {
                return ResourceManager.GetString("OracleSourceTargetControl_chkInSource_Text", resourceCulture);
            }
        }

        internal static string OracleSourceTargetControl_chkInTarget_Text
        {
            get
            {
                return ResourceManager.GetString("OracleSourceTargetControl_chkInTarget_Text", resourceCulture);
            }
        }

        internal static string OracleSourceTargetControl_gbRecordsToCompare_Text
        {
            get
            {
                return ResourceManager.GetString("OracleSourceTargetControl_gbRecordsToCompare_Text", resourceCulture);
            }
        }

        internal static string PlanTableEditorForm_btCancel_Text
        {
            get
            {
                return ResourceManager.GetString("PlanTableEditorForm_btCancel_Text", resourceCulture);
            }
        }

        internal static string PlanTableEditorForm_btHelp_Text
        {
            get
            {
                return ResourceManager.GetString("PlanTableEditorForm_btHelp_Text", resourceCulture);
            }
        }

        internal static string PlanTableEditorForm_btOk_Text
        {
            get
            {
                return ResourceManager.GetString("PlanTableEditorForm_btOk_Text", resourceCulture);
            }
        }

        internal static string PlanTableEditorForm_lbName_Text
        {
            get
            {
                return ResourceManager.GetString("PlanTableEditorForm_lbName_Text", resourceCulture);
            }
        }

        internal static string PlanTableEditorForm_rbAssign_Text
        {
            get
            {
                return ResourceManager.GetString("PlanTableEditorForm_rbAssign_Text", resourceCulture);
            }
        }

        internal static string PlanTableEditorForm_rbCreate_Text
        {
            get
            {
                return ResourceManager.GetString("PlanTableEditorForm_rbCreate_Text", resourceCulture);
            }
        }

        internal static string PlanTableEditorForm_this_Text
        {
            get
            {
                return ResourceManager.GetString("PlanTableEditorForm_this_Text", resourceCulture);
            }
        }

        internal static string SnapshotDestinationControl_lbDatabase_Text
        {
            get
            {
                return ResourceManager.GetString("SnapshotDestinationControl_lbDatabase_Text", resourceCulture);
            }
        }
    }
}
