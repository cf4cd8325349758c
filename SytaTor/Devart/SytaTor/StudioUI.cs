/*
 * Registers the studio's commands, toolbars, menus, popup bars and UI contexts with the shell
 * services reached through ServiceManager, one static method per feature area. It also holds a
 * pair of handlers that forward two "Standard" tool commands to other commands. The methods share
 * no fields and connect only through string names. A bar declared in one method is filled or tied
 * to a UI context in others: "Layout", "CRLayoutMenu" and "Diagram" come from AddDiagramingBars,
 * "Query" and "CRQueryMenu" from AddQueryBuilderBars, and "TextComparePopup" from
 * AddTextComparerBars. Each control call names a command, the provider that owns it, the target
 * bar and a number, and related entries tend to share a hundreds band of that number. SetupUI adds
 * the two tool commands, and RegisterCommandHandlers binds them to ToolCommand_Invoke and
 * ToolCommand_Update, which look up a target command by name and redirect to it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Devart.SytaTor;

using Devart.Shell;
using Devart.Shell.Studio;
using Devart.Shell.Interfaces;
using Devart.SytaTor.UI;

namespace Devart.SytaTor
{
#region StudioUI

/// <summary>
/// Holder of static setup routines with no fields; nothing is cached, so each call reads the
/// services from ServiceManager afresh. Calling a method twice repeats its registrations.
/// </summary>
internal class SytaTorStudioUI
{
    #region SetupUI

    /// <summary>
    /// Adds the tool commands "NewSqlTool" and "DataComparisonTool" to the command service under
    /// the "Standard" group, with text and tooltips from StudioSR. RegisterCommandHandlers binds
    /// the same name and group pair, and ToolCommand_Invoke switches on the same names, so renaming
    /// one means renaming all three places.
    /// </summary>
    public static void SetupUI()
    {
        ICommandService CommandSrv = ServiceManager.Commands;
        ICommandBarService CommandBarSrv = ServiceManager.CommandBars;

        CommandSrv.AddCommand("NewSqlTool", "Standard", null, StudioSR.NewSqlEditorToolCmdText, StudioSR.NewSqlEditorToolCmdTooltip, 1000);
        CommandSrv.AddCommand("DataComparisonTool", "Standard", null, StudioSR.DataComparisonToolCmdText, StudioSR.DataComparisonToolCmdTooltip, 1509);
    }

    #endregion

    #region AddDiagramingBars

    /// <summary>
    /// Builds the diagram UI that several designers share: buttons on the "Layout" toolbar, five
    /// popup submenus under "CRLayoutMenu", the "Diagram" toolbar, and a "DiagramOverview" entry in
    /// the other-windows menu. AddMasterDetailBars, AddQueryBuilderBars and AddDataReportBars tie
    /// "Layout", "CRLayoutMenu" and "Diagram" to the "MasterDetail", "Query" and "DataReport"
    /// contexts. AddDataReportBars also adds more controls to "Layout" and "CRSameSizeMenu".
    /// </summary>
    public static void AddDiagramingBars()
    {
        ICommandBarService bar = ServiceManager.CommandBars;

        // Every button in this method comes from the "Diagram" provider. On this toolbar the
        // numbers group by kind: alignment in the 700s and 800s (AlignLefts 710, AlignTops 810),
        // sizing in the 900s, spacing at 1010–1040 and 1101–1104, and ordering at 1301–1302.
        bar.AddBarControl(CommandBarControlType.Button, "BestFit", "Diagram", "Layout", 510);
        bar.AddBarControl(CommandBarControlType.Button, "ToGrid", "Diagram", "Layout", 610);
        bar.AddBarControl(CommandBarControlType.Button, "AlignLefts", "Diagram", "Layout", 710);
        bar.AddBarControl(CommandBarControlType.Button, "AlignCenters", "Diagram", "Layout", 720);
        bar.AddBarControl(CommandBarControlType.Button, "AlignRights", "Diagram", "Layout", 730);
        bar.AddBarControl(CommandBarControlType.Button, "AlignTops", "Diagram", "Layout", 810);
        bar.AddBarControl(CommandBarControlType.Button, "AlignMiddles", "Diagram", "Layout", 820);
        bar.AddBarControl(CommandBarControlType.Button, "AlignBottoms", "Diagram", "Layout", 830);
        bar.AddBarControl(CommandBarControlType.Button, "SameWidth", "Diagram", "Layout", 910);
        bar.AddBarControl(CommandBarControlType.Button, "SameHeight", "Diagram", "Layout", 920);
        bar.AddBarControl(CommandBarControlType.Button, "SizeToGrid", "Diagram", "Layout", 930);
        bar.AddBarControl(CommandBarControlType.Button, "HorizontalSpaceEqually", "Diagram", "Layout", 1010);
        bar.AddBarControl(CommandBarControlType.Button, "IncreaseHorizontalSpacing", "Diagram", "Layout", 1020);
        bar.AddBarControl(CommandBarControlType.Button, "DecreaseHorizontalSpacing", "Diagram", "Layout", 1030);
        bar.AddBarControl(CommandBarControlType.Button, "RemoveHorizontalSpacing", "Diagram", "Layout", 1040);
        bar.AddBarControl(CommandBarControlType.Button, "VerticalSpaceEqually", "Diagram", "Layout", 1101);
        bar.AddBarControl(CommandBarControlType.Button, "IncreaseVerticalSpacing", "Diagram", "Layout", 1102);
        bar.AddBarControl(CommandBarControlType.Button, "DecreaseVerticalSpacing", "Diagram", "Layout", 1103);
        bar.AddBarControl(CommandBarControlType.Button, "RemoveVerticalSpacing", "Diagram", "Layout", 1104);
        bar.AddBarControl(CommandBarControlType.Button, "BringToFront", "Diagram", "Layout", 1301);
        bar.AddBarControl(CommandBarControlType.Button, "SendToBack", "Diagram", "Layout", 1302);

        // Each popup takes its display text from DiagrammingSR, hangs under "CRLayoutMenu" at 10,
        // 11, 20, 21 or 30, and passes a command name and the "Diagram" provider as its last two
        // arguments. The controls that fill these popups follow, and the parent "CRLayoutMenu" is
        // declared only at the end of the method.
        bar.AddCommandBar(CommandBarType.Popup, "CRAlignMenu", DiagrammingSR.AlignMenu, "CRLayoutMenu", 10, false, "Align", "Diagram");
        bar.AddCommandBar(CommandBarType.Popup, "CRSameSizeMenu", DiagrammingSR.SameSizeMenu, "CRLayoutMenu", 11, false, "SameSize", "Diagram");
        bar.AddCommandBar(CommandBarType.Popup, "CRHorizontalSpacingMenu", DiagrammingSR.HorizontalSpacingMenu, "CRLayoutMenu", 20, false, "HorizontalSpacing", "Diagram");
        bar.AddCommandBar(CommandBarType.Popup, "CRVerticalSpacingMenu", DiagrammingSR.VerticalSpacingMenu, "CRLayoutMenu", 21, false, "VerticalSpacing", "Diagram");
        bar.AddCommandBar(CommandBarType.Popup, "CROrderMenu", DiagrammingSR.OrderMenu, "CRLayoutMenu", 30, false, "Order", "Diagram");

        // The command names already on the "Layout" toolbar are placed again inside the popups,
        // numbered from 510 within each popup instead of reusing the toolbar values. ToGrid comes
        // last in "CRAlignMenu" at 710, although it is second on the toolbar.
        bar.AddBarControl(CommandBarControlType.Button, "AlignLefts", "Diagram", "CRAlignMenu", 510);
        bar.AddBarControl(CommandBarControlType.Button, "AlignCenters", "Diagram", "CRAlignMenu", 520);
        bar.AddBarControl(CommandBarControlType.Button, "AlignRights", "Diagram", "CRAlignMenu", 530);
        bar.AddBarControl(CommandBarControlType.Button, "AlignTops", "Diagram", "CRAlignMenu", 610);
        bar.AddBarControl(CommandBarControlType.Button, "AlignMiddles", "Diagram", "CRAlignMenu", 620);
        bar.AddBarControl(CommandBarControlType.Button, "AlignBottoms", "Diagram", "CRAlignMenu", 630);
        bar.AddBarControl(CommandBarControlType.Button, "ToGrid", "Diagram", "CRAlignMenu", 710);
        bar.AddBarControl(CommandBarControlType.Button, "SameWidth", "Diagram", "CRSameSizeMenu", 510);
        bar.AddBarControl(CommandBarControlType.Button, "SameHeight", "Diagram", "CRSameSizeMenu", 520);
        bar.AddBarControl(CommandBarControlType.Button, "SizeToGrid", "Diagram", "CRSameSizeMenu", 530);
        bar.AddBarControl(CommandBarControlType.Button, "HorizontalSpaceEqually", "Diagram", "CRHorizontalSpacingMenu", 510);
        bar.AddBarControl(CommandBarControlType.Button, "IncreaseHorizontalSpacing", "Diagram", "CRHorizontalSpacingMenu", 520);
        bar.AddBarControl(CommandBarControlType.Button, "DecreaseHorizontalSpacing", "Diagram", "CRHorizontalSpacingMenu", 530);
        bar.AddBarControl(CommandBarControlType.Button, "RemoveHorizontalSpacing", "Diagram", "CRHorizontalSpacingMenu", 540);
        bar.AddBarControl(CommandBarControlType.Button, "VerticalSpaceEqually", "Diagram", "CRVerticalSpacingMenu", 510);
        bar.AddBarControl(CommandBarControlType.Button, "IncreaseVerticalSpacing", "Diagram", "CRVerticalSpacingMenu", 520);
        bar.AddBarControl(CommandBarControlType.Button, "DecreaseVerticalSpacing", "Diagram", "CRVerticalSpacingMenu", 530);
        bar.AddBarControl(CommandBarControlType.Button, "RemoveVerticalSpacing", "Diagram", "CRVerticalSpacingMenu", 540);
        bar.AddBarControl(CommandBarControlType.Button, "BringToFront", "Diagram", "CROrderMenu", 510);
        bar.AddBarControl(CommandBarControlType.Button, "SendToBack", "Diagram", "CROrderMenu", 520);

        // Zoom is the only non-button control here, a drop-down combo. The "Diagram" toolbar uses
        // 510–560 for zoom and layout, then 650 and 750 for the overview and printing.
        // AddDataReportBars adds a separate "Zoom" combo from the "DataReport" provider to its own
        // toolbar.
        bar.AddBarControl(CommandBarControlType.Button, "ZoomToFit", "Diagram", "Diagram", 510);
        bar.AddBarControl(CommandBarControlType.Button, "ActualZoom", "Diagram", "Diagram", 520);
        bar.AddBarControl(CommandBarControlType.DropDownCombo, "Zoom", "Diagram", "Diagram", 530);
        bar.AddBarControl(CommandBarControlType.Button, "ZoomIn", "Diagram", "Diagram", 540);
        bar.AddBarControl(CommandBarControlType.Button, "ZoomOut", "Diagram", "Diagram", 550);
        bar.AddBarControl(CommandBarControlType.Button, "LayoutDiagram", "Diagram", "Diagram", 560);
        bar.AddBarControl(CommandBarControlType.Button, "DiagramOverview", "Diagram", "Diagram", 650);
        bar.AddBarControl(CommandBarControlType.Button, "PrintMarkup", "Diagram", "Diagram", 750);

        // The controls above already name "Layout", "CRLayoutMenu" and "Diagram", so in this
        // method those bars are declared after their contents. "PopupLayout" is a dock-type bar
        // with no text or parent and -1 as its number.
        bar.AddCommandBar(CommandBarType.Dock, "PopupLayout", null, null, -1);
        bar.AddCommandBar(CommandBarType.Toolbar, "Layout", GlossaryRes.Layout, null, 30);
        // "CRLayoutMenu" hangs under "CRMainMenu" with 560, the same number AddDocumentBars gives
        // "CRSqlMenu" and AddQueryBuilderBars gives "CRQueryMenu".
        bar.AddCommandBar(CommandBarType.Popup, "CRLayoutMenu", DiagrammingSR.LayoutMenu, "CRMainMenu", 560);
        bar.AddCommandBar(CommandBarType.Toolbar, "Diagram", DiagrammingSR.ToolbarDiagram, null, 150);
        // AddDataReportBars puts its report windows into the same "CRViewOtherWindowsMenu" at 555,
        // 565 and 575, next to this 545 entry.
        bar.AddBarControl(CommandBarControlType.Button, "DiagramOverview", "Diagram", "CRViewOtherWindowsMenu", 545);
    }

    #endregion

    #region AddMasterDetailBars

    /// <summary>
    /// Registers the "MasterDetail" UI context and adds "NewMasterDetail" to the file-new list and
    /// the database menu. It then ties the diagram bars from AddDiagramingBars to that context.
    /// </summary>
    public static void AddMasterDetailBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        IUIContextsService contexts = ServiceManager.GetService<IUIContextsService>();
        // The SetCommandBarAutoVisibility calls below repeat this context name string, so all of
        // them must stay equal to it.
        contexts.RegisterUIContext("MasterDetail", UIContexts.MasterDetailID);
        bars.AddBarControl(CommandBarControlType.Button, "NewMasterDetail", "MasterDetail", "CRFileNew", 1550);
        bars.AddBarControl(CommandBarControlType.Button, "NewMasterDetail", "MasterDetail", "CRDatabaseMenu", 220);

        // "Layout", "CRLayoutMenu" and "Diagram" are declared in AddDiagramingBars; this method
        // only links them to "MasterDetail" by name.
        contexts.SetCommandBarAutoVisibility("Layout", "MasterDetail");
        contexts.SetCommandBarAutoVisibility("CRLayoutMenu", "MasterDetail");
        contexts.SetCommandBarAutoVisibility("Diagram", "MasterDetail");
    }

    #endregion

    #region AddCodeAnalysisBars

    /// <summary>
    /// Places the one "AnalyzeCode" command of the "CodeAnalysis" provider in three bars: the
    /// "Text" toolbar, the "PopupCodeEditor" context menu and the "CRSqlMenu" that AddDocumentBars
    /// declares.
    /// </summary>
    public static void AddCodeAnalysisBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        bars.AddBarControl(CommandBarControlType.Button, "AnalyzeCode", "CodeAnalysis", "Text", 2120);
        bars.AddBarControl(CommandBarControlType.Button, "AnalyzeCode", "CodeAnalysis", "PopupCodeEditor", 710);
        bars.AddBarControl(CommandBarControlType.Button, "AnalyzeCode", "CodeAnalysis", "CRSqlMenu", 2010);
    }

    #endregion

    #region AddSqlCompleteBars

    /// <summary>
    /// Creates the "EditCodeCompletionMenu" popup under "CREditMenu" and fills both it and the
    /// "Text" toolbar with the same "SqlComplete" commands. "CodeCompletionInDocument" goes to the
    /// toolbar and the code editor context menu but not to the popup.
    /// </summary>
    public static void AddSqlCompleteBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        // The popup text comes from SqlCompleteSR, its parent is "CREditMenu" and its number is
        // 3040.
        bars.AddCommandBar(CommandBarType.Popup, "EditCodeCompletionMenu", SqlCompleteSR.EditCodeCompletionBar_DisplayName, "CREditMenu", 3040, true);
        bars.AddBarControl(CommandBarControlType.Button, "ListMembers", "SqlComplete", "Text", 510);
        bars.AddBarControl(CommandBarControlType.Button, "ParameterInfo", "SqlComplete", "Text", 520);
        bars.AddBarControl(CommandBarControlType.Button, "QuickInfo", "SqlComplete", "Text", 530);
        bars.AddBarControl(CommandBarControlType.Button, "CompleteWord", "SqlComplete", "Text", 540);
        bars.AddBarControl(CommandBarControlType.Button, "Refresh", "SqlComplete", "Text", 550);
        bars.AddBarControl(CommandBarControlType.Button, "ClearSuggestions", "SqlComplete", "Text", 560);
        bars.AddBarControl(CommandBarControlType.Button, "CodeCompletionInDocument", "SqlComplete", "Text", 570);
        // In the popup the first four commands keep 510–540. "Refresh" and "ClearSuggestions" move
        // to 1020 and 1030 there, in a separate band from the 550 and 560 they use on the toolbar.
        bars.AddBarControl(CommandBarControlType.Button, "ListMembers", "SqlComplete", "EditCodeCompletionMenu", 510);
        bars.AddBarControl(CommandBarControlType.Button, "ParameterInfo", "SqlComplete", "EditCodeCompletionMenu", 520);
        bars.AddBarControl(CommandBarControlType.Button, "QuickInfo", "SqlComplete", "EditCodeCompletionMenu", 530);
        bars.AddBarControl(CommandBarControlType.Button, "CompleteWord", "SqlComplete", "EditCodeCompletionMenu", 540);
        bars.AddBarControl(CommandBarControlType.Button, "Refresh", "SqlComplete", "EditCodeCompletionMenu", 1020);
        bars.AddBarControl(CommandBarControlType.Button, "ClearSuggestions", "SqlComplete", "EditCodeCompletionMenu", 1030);

        bars.AddBarControl(CommandBarControlType.Button, "CodeCompletionInDocument", "SqlComplete", "PopupCodeEditor", 410);
    }

    #endregion

    #region AddCommonServicesBars

    public static void AddCommonServicesBars()
    {
        ICommandBarService commandBars = ServiceManager.CommandBars;
    }

    #endregion

    #region AddDocumentBars

    /// <summary>
    /// Registers the "Sql" and "TextEditor" UI contexts, declares the "SQL" toolbar and
    /// "CRSqlMenu", and fills them with execution, parameter, result-mode and history commands from
    /// the "Document" provider. It also adds "Execute" and "StopExecution" to the "Query" toolbar
    /// and "CRQueryMenu", which AddQueryBuilderBars declares. A shell option and a registered
    /// feature decide whether two optional groups of controls are added.
    /// </summary>
    public static void AddDocumentBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        IUIContextsService contexts = ServiceManager.GetService<IUIContextsService>();
        contexts.RegisterUIContext("Sql", UIContexts.SqlID);
        contexts.RegisterUIContext("TextEditor", UIContexts.TextEditorID);

        // AddDataConnectionBars declares "Connection"; this line links that bar to the "Sql"
        // context.
        contexts.SetCommandBarAutoVisibility("Connection", "Sql");
        contexts.SetCommandBarAutoVisibility("SQL", "Sql");
        contexts.SetCommandBarAutoVisibility("CRSqlMenu", "Sql");

        // Only when the shell is not Visual Studio is the "Text" toolbar tied to the four contexts
        // "Sql", "Code", "CodeObject" and "TextEditor"; otherwise these four links are skipped.
        if (ServiceManager.Shell.IdeType != IdeType.VisualStudio)
        {
            contexts.SetCommandBarAutoVisibility("Text", "Sql");
            contexts.SetCommandBarAutoVisibility("Text", "Code");
            contexts.SetCommandBarAutoVisibility("Text", "CodeObject");
            contexts.SetCommandBarAutoVisibility("Text", "TextEditor");
        }

        // Passed as the position argument of the "SQL" toolbar. For comparison,
        // AddDataConnectionBars passes 14 for "Connection" and AddComparingBars passes 22 for
        // "Compare".
        int sqlBarPosition = 18;

        // add menus and toolbars
        bars.AddCommandBar(CommandBarType.Toolbar, "SQL", GlossaryRes.Sql, null, sqlBarPosition);
        bars.AddCommandBar(CommandBarType.Popup, "CRSqlMenu", CommonServicesSR.SqlMenu, "CRMainMenu", 560);

        // toolbar buttons
        bars.AddBarControl(CommandBarControlType.Button, "Execute", "Document", "SQL", 510, CommandBarItemFlags.Default);
        // The SQL toolbar groups execution at 510–540, result options at 720–740 and navigation at
        // 1010–1030. The same commands in "CRSqlMenu" below use 610–630 for the middle group.
        bars.AddBarControl(CommandBarControlType.Button, "StopExecution", "Document", "SQL", 540);
        bars.AddBarControl(CommandBarControlType.Button, "Parameters", "Document", "SQL", 720);
        bars.AddBarControl(CommandBarControlType.Button, "ResultsAsText", "Document", "SQL", 730);
        bars.AddBarControl(CommandBarControlType.Button, "ResultsAsGrid", "Document", "SQL", 740);
        bars.AddBarControl(CommandBarControlType.Button, "Previous", "Document", "SQL", 1010);
        bars.AddBarControl(CommandBarControlType.Button, "Next", "Document", "SQL", 1020);
        bars.AddBarControl(CommandBarControlType.Button, "History", "Document", "SQL", 1030);

        // Fetches the "Shell" option group by name; the database selector below depends on one of
        // its values.
        IOptionGroup shellOptions = ServiceManager.Options.GetOptionGroup("Shell");

        // IsOptionSupported is checked first and && short-circuits, so GetValue is reached only
        // for a supported option. The value is then unboxed with a cast to bool, which throws if
        // it is null or not a boolean.
        if (shellOptions.IsOptionSupported("DbSelectorEnabled") && (bool)shellOptions.GetValue("DbSelectorEnabled"))
        {
            // The editable combo goes on the "SQL" toolbar with number 0, lower than any other
            // control there. It passes 150 as its next argument, the same value
            // AddDataConnectionBars gives the connection list combo.
            bars.AddBarComboBox(CommandBarControlType.EditableCombo, "DatabaseSelector", "Document", "SQL", 0, 150, true);
        }

        // "Execution Options" menu item
        bars.AddBarControl(CommandBarControlType.Button, "ExecutionOptions", "Document", "PopupCodeEditor", 3600);
        // "Options" goes on the code editor context menu at 3650, next to "ExecutionOptions" at
        // 3600, far after the execution entries added there at 1010 and 1012.
        bars.AddBarControl(CommandBarControlType.Button, "Options", "Document", "PopupCodeEditor", 3650);


        // main menu
        bars.AddBarControl(CommandBarControlType.Button, "Execute", "Document", "CRSqlMenu", 510);
        // The menu mirrors the toolbar but adds "ExecuteSelection" and "ExecuteCurrent" between
        // "Execute" and "StopExecution".
        bars.AddBarControl(CommandBarControlType.Button, "ExecuteSelection", "Document", "CRSqlMenu", 520);
        bars.AddBarControl(CommandBarControlType.Button, "ExecuteCurrent", "Document", "CRSqlMenu", 530);
        bars.AddBarControl(CommandBarControlType.Button, "StopExecution", "Document", "CRSqlMenu", 540);
        bars.AddBarControl(CommandBarControlType.Button, "Parameters", "Document", "CRSqlMenu", 610);
        bars.AddBarControl(CommandBarControlType.Button, "ResultsAsText", "Document", "CRSqlMenu", 620);
        bars.AddBarControl(CommandBarControlType.Button, "ResultsAsGrid", "Document", "CRSqlMenu", 630);
        bars.AddBarControl(CommandBarControlType.Button, "Previous", "Document", "CRSqlMenu", 1010);
        bars.AddBarControl(CommandBarControlType.Button, "Next", "Document", "CRSqlMenu", 1020);
        bars.AddBarControl(CommandBarControlType.Button, "History", "Document", "CRSqlMenu", 1030);

        // toolbar buttons
        bars.AddBarControl(CommandBarControlType.Button, "Execute", "Document", "Query", 210, CommandBarItemFlags.Default);

        // main menu
        bars.AddBarControl(CommandBarControlType.Button, "Execute", "Document", "CRQueryMenu", 210);
        // "Execute" and "StopExecution" go to both the "Query" toolbar and "CRQueryMenu" at 210
        // and 215. The query designer thus gets the same execution commands from the "Document"
        // provider, although AddQueryBuilderBars declares those two bars.
        bars.AddBarControl(CommandBarControlType.Button, "StopExecution", "Document", "Query", 215);
        bars.AddBarControl(CommandBarControlType.Button, "StopExecution", "Document", "CRQueryMenu", 215);

        // In this method "ExecuteToCursor" appears only in the code editor context menu, right
        // after "ExecuteSelection".
        bars.AddBarControl(CommandBarControlType.Button, "ExecuteSelection", "Document", "PopupCodeEditor", 1010);
        bars.AddBarControl(CommandBarControlType.Button, "ExecuteToCursor", "Document", "PopupCodeEditor", 1012);


        // The parameters dock bar and its editing commands are added only when an IFeature named
        // "ObjectEditors" is registered in the container. AddDataConnectionBars gates
        // "PinDocument" on the same check.
        if (ServiceManager.Container.IsRegistered<IFeature>("ObjectEditors"))
        {
            // Declared with no text or parent and number 0. Because it is created inside the
            // condition, the bar does not exist when the feature is not registered.
            bars.AddCommandBar(CommandBarType.Dock, "Parameters", null, null, 0);
            bars.AddBarControl(CommandBarControlType.Button, "AddParameter", "Document", "Parameters", 510);
            bars.AddBarControl(CommandBarControlType.Button, "DeleteParameter", "Document", "Parameters", 520);
            bars.AddBarControl(CommandBarControlType.Button, "MoveUpParameter", "Document", "Parameters", 1010);
            bars.AddBarControl(CommandBarControlType.Button, "MoveDownParameter", "Document", "Parameters", 1020);
        }
    }

    #endregion

    #region AddLanguageServiceBars

    /// <summary>
    /// Adds commenting and formatting commands to the "Text" toolbar, "EditAdvancedMenu" and the
    /// code editor context menu.
    /// </summary>
    public static void AddLanguageServiceBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        bars.AddBarControl(CommandBarControlType.Button, "CommentCode", "Language", "Text", 1510);
        bars.AddBarControl(CommandBarControlType.Button, "UncommentCode", "Language", "Text", 1520);

        bars.AddBarControl(CommandBarControlType.Button, "CommentCode", "Language", "EditAdvancedMenu", 554);
        bars.AddBarControl(CommandBarControlType.Button, "UncommentCode", "Language", "EditAdvancedMenu", 555);

        // "FormatDocument" is the one command in this method taken from the "TextEditor" provider
        // instead of "Language", and it is placed only on the toolbar.
        bars.AddBarControl(CommandBarControlType.Button, "FormatDocument", "TextEditor", "Text", 2110);
        bars.AddBarControl(CommandBarControlType.Button, "FormatCurrentStatement", "Language", "Text", 2111);

        // "FormatSelection" appears only in the two menus, not on the toolbar.
        bars.AddBarControl(CommandBarControlType.Button, "FormatSelection", "Language", "EditAdvancedMenu", 502);
        bars.AddBarControl(CommandBarControlType.Button, "FormatSelection", "Language", "PopupCodeEditor", 511);

        bars.AddBarControl(CommandBarControlType.Button, "FormatCurrentStatement", "Language", "EditAdvancedMenu", 503);
        bars.AddBarControl(CommandBarControlType.Button, "FormatCurrentStatement", "Language", "PopupCodeEditor", 512);
    }

    #endregion

    #region AddDataConnectionBars

    /// <summary>
    /// Declares the "Connection" toolbar with the connection list combo and open and close buttons,
    /// then adds transaction buttons and document pinning when their prerequisites are present.
    /// AddDocumentBars ties this toolbar to the "Sql" context.
    /// </summary>
    public static void AddDataConnectionBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        bars.AddCommandBar(CommandBarType.Toolbar, "Connection", CommonServicesSR.Connection, null, 14, false);
        // The list is an EditableComboText control, unlike the EditableCombo database selector in
        // AddDocumentBars; both pass 150 and then true.
        bars.AddBarComboBox(CommandBarControlType.EditableComboText, "ConnectionList", "SytaTor", "Connection", 510, 150, true);
        bars.AddBarControl(CommandBarControlType.Button, "OpenConnectionCombo", "SytaTor", "Connection", 520);
        bars.AddBarControl(CommandBarControlType.Button, "CloseConnectionCombo", "SytaTor", "Connection", 530);

        // Transaction buttons are added only when the module with CommonModules.ObjectExplorerGuid
        // is registered, and they take the 1510–1530 band on the toolbar.
        if (ServiceManager.Modules.IsModuleRegistered(CommonModules.ObjectExplorerGuid))
        {
            bars.AddBarControl(CommandBarControlType.Button, "BeginTransaction", "SytaTor", "Connection", 1510);
            bars.AddBarControl(CommandBarControlType.Button, "Commit", "SytaTor", "Connection", 1520);
            bars.AddBarControl(CommandBarControlType.Button, "Rollback", "SytaTor", "Connection", 1530);
        }

        // Uses the same feature test as the parameters bar in AddDocumentBars. "PinDocument" from
        // the "Document" provider goes to the toolbar, "CRViewMenu" and "PopupDocumentWindow".
        if (ServiceManager.Container.IsRegistered<IFeature>("ObjectEditors"))
        {
            bars.AddBarControl(CommandBarControlType.Button, "PinDocument", "Document", "Connection", 1010);
            bars.AddBarControl(CommandBarControlType.Button, "PinDocument", "Document", "CRViewMenu", 510);
            bars.AddBarControl(CommandBarControlType.Button, "PinDocument", "Document", "PopupDocumentWindow", 610);
        }
    }

    #endregion

    #region AddCompareBars

    /// <summary>
    /// Adds the data comparison entry to "MenuCompare" only in the standalone IDE; any other
    /// IdeType returns before the command bar service is read. AddComparingBars declares
    /// "MenuCompare", and ToolCommand_Invoke forwards "DataComparisonTool" to this same
    /// "DataComparisonMenu" command of the "DatabaseCompare" provider.
    /// </summary>
    public static void AddCompareBars()
    {
        if (ServiceManager.Shell.IdeType != IdeType.Standalone)
            return;

        ICommandBarService bars = ServiceManager.CommandBars;
        bars.AddBarControl(CommandBarControlType.Button, "DataComparisonMenu", "DatabaseCompare", "MenuCompare", 420);
    }
    #endregion

    #region AddComparingBars

    /// <summary>
    /// Registers the "Compare" context and builds the comparison toolbar, a filter drop-down, the
    /// "MenuCompare" main menu popup with its filter submenu, and a sort entry in the text
    /// comparison popup. The toolbar and the menu are tied to the "Compare" context by name.
    /// </summary>
    public static void AddComparingBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        IUIContextsService contexts = ServiceManager.GetService<IUIContextsService>();
        contexts.RegisterUIContext("Compare", UIContexts.CompareID);
        // Both names here are "Compare": the first argument is the bar, the second the context.
        contexts.SetCommandBarAutoVisibility("Compare", "Compare");

        bool compareMenuPopup = true;
        {
            IUIContextsService uiContexts = ServiceManager.GetService<IUIContextsService>();
            uiContexts.SetCommandBarAutoVisibility("MenuCompare", "Compare");
            compareMenuPopup = false;
        }
        // register context-sensitive main menu item
        string mainMenuBar = "CRMainMenu";

        // compare bar
        int compareBarPosition = 22;

        // add menus and command bars
        bars.AddCommandBar(CommandBarType.Toolbar, "Compare", GlossaryRes.Comparison, null, compareBarPosition);
        // "PopupToolbarFilter" is a dock-type bar with -1 as its number. It is the list opened by
        // the "ComparisonFilter" drop-down below, which names it as its last argument;
        // AddQueryBuilderBars links "DesignType" to "PopupToolbarDesignType" the same way.
        bars.AddCommandBar(CommandBarType.Dock, "PopupToolbarFilter", CompareSR.FilterCmdText, null, -1, true);
        // "MenuCompare" hangs under "CRMainMenu" at 550, just below the 560 that the SQL, query
        // and layout menus use. AddCompareBars places "DataComparisonMenu" in it at 420.
        bars.AddCommandBar(CommandBarType.Popup, "MenuCompare", CompareSR.ComparisonDocumentMenu, mainMenuBar, 550, compareMenuPopup);
        // The filter submenu sits inside "MenuCompare" at 520. Its last two arguments are
        // "ComparisonFilter" and the "DocumentCompare" provider, the same command the toolbar
        // drop-down uses.
        bars.AddCommandBar(CommandBarType.Popup, "MenuCompareFilter", CompareSR.FilterCmdText, "MenuCompare", 520, true, "ComparisonFilter", "DocumentCompare");


        // fill toolbars
        bars.AddBarControl(CommandBarControlType.Button, "ChangeComparison", "DocumentCompare", "Compare", 410, CommandBarItemFlags.Default);
        bars.AddBarControl(CommandBarControlType.Button, "Refresh", "DocumentCompare", "Compare", 420);
        bars.AddBarControl(CommandBarControlType.Button, "StopComparison", "DocumentCompare", "Compare", 430);
        bars.AddBarControl(CommandBarControlType.Button, "GenerateComparisonReport", "DocumentCompare", "Compare", 540);
        // The drop-down is added after the report button but numbered 520, between "Refresh" at
        // 420 and "GenerateComparisonReport" at 540.
        bars.AddBarControl(CommandBarControlType.DropDown, "ComparisonFilter", "DocumentCompare", "Compare", 520, "PopupToolbarFilter");

        // Filter entries are grouped by number: 520 for all items, 1010–1070 for difference
        // states, 2010–2020 for selection (added further down) and 3010–3020 for validity.
        // "MenuCompareFilter" repeats every value.
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterAll", "DocumentCompare", "PopupToolbarFilter", 520);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterDifferent", "DocumentCompare", "PopupToolbarFilter", 1010);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterEqual", "DocumentCompare", "PopupToolbarFilter", 1020);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterConflict", "DocumentCompare", "PopupToolbarFilter", 1070);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterValid", "DocumentCompare", "PopupToolbarFilter", 3010);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterInValid", "DocumentCompare", "PopupToolbarFilter", 3020);

        // "Synchronize" and "ChangeComparison" are the two toolbar entries in this method marked
        // CommandBarItemFlags.Default, the same flag AddDocumentBars gives "Execute".
        bars.AddBarControl(CommandBarControlType.Button, "Synchronize", "DocumentCompare", "Compare", 1030, CommandBarItemFlags.Default);


        // context-sensitive commands
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterSelected", "DocumentCompare", "PopupToolbarFilter", 2010);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterUnSelected", "DocumentCompare", "PopupToolbarFilter", 2020);

        // The menu holds the toolbar commands plus "ChangeSyncDirection" at 610, which has no
        // toolbar counterpart.
        bars.AddBarControl(CommandBarControlType.Button, "ChangeComparison", "DocumentCompare", "MenuCompare", 510);
        bars.AddBarControl(CommandBarControlType.Button, "Refresh", "DocumentCompare", "MenuCompare", 530);
        bars.AddBarControl(CommandBarControlType.Button, "StopComparison", "DocumentCompare", "MenuCompare", 540);
        bars.AddBarControl(CommandBarControlType.Button, "GenerateComparisonReport", "DocumentCompare", "MenuCompare", 1008);
        bars.AddBarControl(CommandBarControlType.Button, "Synchronize", "DocumentCompare", "MenuCompare", 1010);
        bars.AddBarControl(CommandBarControlType.Button, "ChangeSyncDirection", "DocumentCompare", "MenuCompare", 610);

        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterAll", "DocumentCompare", "MenuCompareFilter", 520);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterDifferent", "DocumentCompare", "MenuCompareFilter", 1010);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterEqual", "DocumentCompare", "MenuCompareFilter", 1020);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterConflict", "DocumentCompare", "MenuCompareFilter", 1070);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterValid", "DocumentCompare", "MenuCompareFilter", 3010);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterInValid", "DocumentCompare", "MenuCompareFilter", 3020);

        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterSelected", "DocumentCompare", "MenuCompareFilter", 2010);
        bars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterUnSelected", "DocumentCompare", "MenuCompareFilter", 2020);

        // AddTextComparerBars declares "TextComparePopup"; this adds one "TextCompare" command to
        // it at 340, after the 310–330 view entries there. Like the other entries of that popup,
        // it passes string.Empty as the extra argument.
        bars.AddBarControl(CommandBarControlType.Button, "SortColumnsAlphabetical", "TextCompare", "TextComparePopup", 340, string.Empty);
    }
    #endregion

    #region AddDataImportBars

    /// <summary>
    /// Adds the data import entry to the database menu. It also creates a dock-type popup for the
    /// import column grid, filled with column editing commands from "Document" and mapping commands
    /// from "DataImport".
    /// </summary>
    public static void AddDataImportBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;

        // Used only for the menu entry; the mapping commands further down spell "DataImport"
        // directly, so changing this variable alone would split the two.
        string providerName = "DataImport";

        bars.AddBarControl(CommandBarControlType.Button, "DataImportMenu", providerName, "CRDatabaseMenu", 2525);

        // Declared with no text or parent and number 0, before its controls are added.
        bars.AddCommandBar(CommandBarType.Dock, "DataImportTableColumnsPopup", null, null, 0);

        bars.AddBarControl(CommandBarControlType.Button, "EditColumn", "Document", "DataImportTableColumnsPopup", 510);
        bars.AddBarControl(CommandBarControlType.Button, "NewColumn", "Document", "DataImportTableColumnsPopup", 520);
        bars.AddBarControl(CommandBarControlType.Button, "DeleteColumn", "Document", "DataImportTableColumnsPopup", 530);
        bars.AddBarControl(CommandBarControlType.Button, "MoveUpColumn", "Document", "DataImportTableColumnsPopup", 1010);
        bars.AddBarControl(CommandBarControlType.Button, "MoveDownColumn", "Document", "DataImportTableColumnsPopup", 1020);
        // Column editing uses 510–530 and 1010–1020, and the mapping commands use 1510–1520.
        bars.AddBarControl(CommandBarControlType.Button, "ClearMapping", "DataImport", "DataImportTableColumnsPopup", 1510);
        bars.AddBarControl(CommandBarControlType.Button, "FillMapping", "DataImport", "DataImportTableColumnsPopup", 1520);
    }
    #endregion

    #region AddDataReportBars

    /// <summary>
    /// Registers the "DataReport" context and adds report creation commands and window toggles to
    /// the file-new, database and other-windows menus. It fills the "DataReport" toolbar and
    /// extends the shared layout bars. It then ties bars and four tool windows to the context.
    /// </summary>
    public static void AddDataReportBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        IUIContextsService contexts = ServiceManager.GetService<IUIContextsService>();
        contexts.RegisterUIContext("DataReport", UIContexts.DataReportID);
        // In "CRFileNew" the wizard at 1510 is numbered before the plain report at 1520, though it
        // is added second. AddMasterDetailBars uses 1550 and AddPivotGridBars 1530 in the same
        // list.
        bars.AddBarControl(CommandBarControlType.Button, "NewReport", "DataReport", "CRFileNew", 1520);
        bars.AddBarControl(CommandBarControlType.Button, "NewReportWizard", "DataReport", "CRFileNew", 1510);
        bars.AddBarControl(CommandBarControlType.Button, "NewReportWizardTool", "DataReport", "CRDatabaseMenu", 230);

        bars.AddBarControl(CommandBarControlType.Button, "Toolbox", "DataReport", "CRViewOtherWindowsMenu", 555);
        bars.AddBarControl(CommandBarControlType.Button, "GroupAndSort", "DataReport", "CRViewOtherWindowsMenu", 565);
        bars.AddBarControl(CommandBarControlType.Button, "ScriptErrors", "DataReport", "CRViewOtherWindowsMenu", 575);

        bars.AddBarControl(CommandBarControlType.Button, "DesignInReportWizard", "DataReport", "DataReport", 50);
        // The font name and size combos are the only AddBarComboBox calls in this method. They
        // pass 150 and 50, and false where the connection and database selector combos pass true.
        bars.AddBarComboBox(CommandBarControlType.DropDownCombo, "FontName", "DataReport", "DataReport", 110, 150, false);
        bars.AddBarComboBox(CommandBarControlType.DropDownCombo, "FontSize", "DataReport", "DataReport", 120, 50, false);
        bars.AddBarControl(CommandBarControlType.Button, "BoldFont", "DataReport", "DataReport", 130);
        bars.AddBarControl(CommandBarControlType.Button, "ItalicFont", "DataReport", "DataReport", 140);
        bars.AddBarControl(CommandBarControlType.Button, "UnderlineFont", "DataReport", "DataReport", 150);
        bars.AddBarControl(CommandBarControlType.Button, "ForegroundColor", "DataReport", "DataReport", 210);
        bars.AddBarControl(CommandBarControlType.Button, "BackgroundColor", "DataReport", "DataReport", 220);
        bars.AddBarControl(CommandBarControlType.Button, "JustifyLeft", "DataReport", "DataReport", 310);
        bars.AddBarControl(CommandBarControlType.Button, "JustifyCenter", "DataReport", "DataReport", 320);
        bars.AddBarControl(CommandBarControlType.Button, "JustifyRight", "DataReport", "DataReport", 330);
        bars.AddBarControl(CommandBarControlType.Button, "JustifyJustify", "DataReport", "DataReport", 340);
        // "ZoomOut" at 430 is added before the Zoom combo at 410 and "ZoomIn" at 420, but its
        // number places it after both.
        bars.AddBarControl(CommandBarControlType.Button, "ZoomOut", "DataReport", "DataReport", 430);
        bars.AddBarControl(CommandBarControlType.DropDownCombo, "Zoom", "DataReport", "DataReport", 410);
        bars.AddBarControl(CommandBarControlType.Button, "ZoomIn", "DataReport", "DataReport", 420);
        bars.AddBarControl(CommandBarControlType.Button, "Toolbox", "DataReport", "DataReport", 510);
        // ShowDataSource comes from the "SytaTor" provider rather than "DataReport", even though
        // it sits on the report toolbar.
        bars.AddBarControl(CommandBarControlType.Button, "ShowDataSource", "SytaTor", "DataReport", 520);
        bars.AddBarControl(CommandBarControlType.Button, "GroupAndSort", "DataReport", "DataReport", 530);
        bars.AddBarControl(CommandBarControlType.Button, "ScriptErrors", "DataReport", "DataReport", 540);

        // These three commands extend the "Layout" toolbar and "CRSameSizeMenu" created in
        // AddDiagramingBars, with numbers 940, 1201, 1202 and 540 that come after the entries
        // already there.
        bars.AddBarControl(CommandBarControlType.Button, "SizeToControl", "DataReport", "Layout", 940);
        bars.AddBarControl(CommandBarControlType.Button, "CenterHorizontally", "DataReport", "Layout", 1201);
        bars.AddBarControl(CommandBarControlType.Button, "CenterVertically", "DataReport", "Layout", 1202);

        bars.AddBarControl(CommandBarControlType.Button, "SizeToControl", "DataReport", "CRSameSizeMenu", 540);
        // "CenterInForm" is filled before it is declared as a popup under "CRLayoutMenu" with 29,
        // between the 21 of the vertical spacing submenu and the 30 of the order submenu.
        bars.AddBarControl(CommandBarControlType.Button, "CenterHorizontally", "DataReport", "CenterInForm", 10);
        bars.AddBarControl(CommandBarControlType.Button, "CenterVertically", "DataReport", "CenterInForm", 20);
        bars.AddCommandBar(CommandBarType.Popup, "CenterInForm", DataReportSR.CenterInFormMenu, "CRLayoutMenu", 29, false, "CenterInForm", "DataReport");
        // The controls above already reference "DataReport", so this toolbar is declared after its
        // contents, as in AddDiagramingBars.
        bars.AddCommandBar(CommandBarType.Toolbar, "DataReport", DataReportSR.ToolbarDataReport, null, 160);

        // The report toolbar and the shared layout bars are tied to "DataReport", together with
        // the tool windows for script errors, group-and-sort, the toolbox and the data source.
        contexts.SetCommandBarAutoVisibility("DataReport", "DataReport");
        contexts.SetCommandBarAutoVisibility("Layout", "DataReport");
        contexts.SetCommandBarAutoVisibility("CRLayoutMenu", "DataReport");
        contexts.SetToolWindowAutoVisibility(DataReportToolWindows.ScripErrorsToolWindowId, "DataReport");
        contexts.SetToolWindowAutoVisibility(DataReportToolWindows.GroupAndSortWindowId, "DataReport");
        contexts.SetToolWindowAutoVisibility(DataReportToolWindows.ToolboxWindowId, "DataReport");
        contexts.SetToolWindowAutoVisibility(ToolWindows.DataSource, "DataReport");
    }
    #endregion

    #region AddDebuggerBars
    public static void AddDebuggerBars()
    {
    }
    #endregion

    #region AddPivotGridBars
    /// <summary>
    /// Registers the pivot grid UI context, with name and id from PivotGridUIConsts, and adds
    /// "NewPivotGrid" to the file-new list and the database menu.
    /// </summary>
    public static void AddPivotGridBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        IUIContextsService contexts = ServiceManager.GetService<IUIContextsService>();
        contexts.RegisterUIContext(SytaTor.PivotGrid.PivotGridUIConsts.UIContextPivotGrid, SytaTor.PivotGrid.PivotGridUIConsts.UIContextIdPivotGrid);
        bars.AddBarControl(CommandBarControlType.Button, "NewPivotGrid", "PivotGrid", "CRFileNew", 1530);
        bars.AddBarControl(CommandBarControlType.Button, "NewPivotGrid", "PivotGrid", "CRDatabaseMenu", 240);
    }
    #endregion

    #region AddProjectsBars
    public static void AddProjectsBars()
    {
    }
    #endregion

    #region AddQueryBuilderBars

    /// <summary>
    /// Registers the "Query" context and builds the query designer's toolbar, "CRQueryMenu" and the
    /// design-type drop-down and submenu. It then ties the shared diagram bars to the same context.
    /// AddDocumentBars supplies "Execute" and "StopExecution" for these bars.
    /// </summary>
    public static void AddQueryBuilderBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        IUIContextsService contexts = ServiceManager.GetService<IUIContextsService>();
        contexts.RegisterUIContext("Query", UIContexts.QueryID);
        contexts.SetCommandBarAutoVisibility("Query", "Query");
        contexts.SetCommandBarAutoVisibility("CRQueryMenu", "Query");

        bars.AddCommandBar(CommandBarType.Toolbar, "Query", GlossaryRes.Query, null, 140);
        bars.AddCommandBar(CommandBarType.Popup, "CRQueryMenu", QueryBuilderSR.QueryMenu, "CRMainMenu", 560);
        // Two bars hold the same five design-type entries: the dock-type "PopupToolbarDesignType"
        // opened by the toolbar drop-down, and the "MenuDesignType" popup inside "CRQueryMenu" at
        // 305, the same number as the drop-down.
        bars.AddCommandBar(CommandBarType.Dock, "PopupToolbarDesignType", "Change Type", null, -1, false, "DesignType", "QueryBuilder");
        bars.AddCommandBar(CommandBarType.Popup, "MenuDesignType", "Change Type", "CRQueryMenu", 305, true, "DesignType", "QueryBuilder");

        bars.AddBarControl(CommandBarControlType.Button, "Refresh", "QueryBuilder", "Query", 240);
        bars.AddBarControl(CommandBarControlType.Button, "StopRefresh", "QueryBuilder", "Query", 250);
        // The last argument names the popup bar whose entries this drop-down shows.
        bars.AddBarControl(CommandBarControlType.DropDown, "DesignType", "QueryBuilder", "Query", 305, "PopupToolbarDesignType");

        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeSelect", "QueryBuilder", "PopupToolbarDesignType", 10);
        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeInsertResults", "QueryBuilder", "PopupToolbarDesignType", 20);
        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeInsertValues", "QueryBuilder", "PopupToolbarDesignType", 30);
        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeUpdate", "QueryBuilder", "PopupToolbarDesignType", 40);
        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeDelete", "QueryBuilder", "PopupToolbarDesignType", 50);

        // Subquery commands use 310–330 on the toolbar. The menu swaps "ParentQuery" and
        // "CreateSubquery" and adds "WrapToInsert" at 340.
        bars.AddBarControl(CommandBarControlType.Button, "CreateSubquery", "QueryBuilder", "Query", 310);
        bars.AddBarControl(CommandBarControlType.Button, "ParentQuery", "QueryBuilder", "Query", 320);
        bars.AddBarControl(CommandBarControlType.Button, "WrapToSubQuery", "QueryBuilder", "Query", 330);
        bars.AddBarControl(CommandBarControlType.Button, "GroupBy", "QueryBuilder", "Query", 710);
        bars.AddBarControl(CommandBarControlType.Button, "SortAsc", "QueryBuilder", "Query", 720);
        bars.AddBarControl(CommandBarControlType.Button, "SortDesc", "QueryBuilder", "Query", 730);
        bars.AddBarControl(CommandBarControlType.Button, "SelectAllColumns", "QueryBuilder", "Query", 740);
        bars.AddBarControl(CommandBarControlType.Button, "UnselectAllColumns", "QueryBuilder", "Query", 750);
        bars.AddBarControl(CommandBarControlType.Button, "LeftJoin", "QueryBuilder", "Query", 810);
        bars.AddBarControl(CommandBarControlType.Button, "RightJoin", "QueryBuilder", "Query", 820);
        bars.AddBarControl(CommandBarControlType.Button, "ShowTabbedEditor", "QueryBuilder", "Query", 910);

        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeSelect", "QueryBuilder", "MenuDesignType", 10);
        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeInsertResults", "QueryBuilder", "MenuDesignType", 20);
        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeInsertValues", "QueryBuilder", "MenuDesignType", 30);
        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeUpdate", "QueryBuilder", "MenuDesignType", 40);
        bars.AddBarControl(CommandBarControlType.Button, "DesignTypeDelete", "QueryBuilder", "MenuDesignType", 50);
        bars.AddBarControl(CommandBarControlType.Button, "ParentQuery", "QueryBuilder", "CRQueryMenu", 310);
        bars.AddBarControl(CommandBarControlType.Button, "CreateSubquery", "QueryBuilder", "CRQueryMenu", 320);
        bars.AddBarControl(CommandBarControlType.Button, "WrapToSubQuery", "QueryBuilder", "CRQueryMenu", 330);
        bars.AddBarControl(CommandBarControlType.Button, "WrapToInsert", "QueryBuilder", "CRQueryMenu", 340);
        bars.AddBarControl(CommandBarControlType.Button, "Refresh", "QueryBuilder", "CRQueryMenu", 240);
        bars.AddBarControl(CommandBarControlType.Button, "StopRefresh", "QueryBuilder", "CRQueryMenu", 250);
        // In this method the zoom commands go only into the menu; the toolbar zoom controls come
        // from the shared "Diagram" bar, tied to this context below.
        bars.AddBarControl(CommandBarControlType.Button, "ZoomIn", "QueryBuilder", "CRQueryMenu", 610);
        bars.AddBarControl(CommandBarControlType.Button, "ZoomOut", "QueryBuilder", "CRQueryMenu", 620);
        bars.AddBarControl(CommandBarControlType.Button, "ActualZoom", "QueryBuilder", "CRQueryMenu", 630);
        bars.AddBarControl(CommandBarControlType.Button, "GroupBy", "QueryBuilder", "CRQueryMenu", 700);
        bars.AddBarControl(CommandBarControlType.Button, "SortAsc", "QueryBuilder", "CRQueryMenu", 705);
        bars.AddBarControl(CommandBarControlType.Button, "SortDesc", "QueryBuilder", "CRQueryMenu", 707);
        bars.AddBarControl(CommandBarControlType.Button, "SelectAllColumns", "QueryBuilder", "CRQueryMenu", 710);
        bars.AddBarControl(CommandBarControlType.Button, "UnselectAllColumns", "QueryBuilder", "CRQueryMenu", 720);
        bars.AddBarControl(CommandBarControlType.Button, "LeftJoin", "QueryBuilder", "CRQueryMenu", 810);
        bars.AddBarControl(CommandBarControlType.Button, "RightJoin", "QueryBuilder", "CRQueryMenu", 820);
        bars.AddBarControl(CommandBarControlType.Button, "ShowTabbedEditor", "QueryBuilder", "CRQueryMenu", 910);

        // Same "PrintMarkup" command name as in AddDiagramingBars, but from the "QueryBuilder"
        // provider.
        bars.AddBarControl(CommandBarControlType.Button, "PrintMarkup", "QueryBuilder", "CRQueryMenu", 1020);

        contexts.SetCommandBarAutoVisibility("Layout", "Query");
        contexts.SetCommandBarAutoVisibility("CRLayoutMenu", "Query");
        contexts.SetCommandBarAutoVisibility("Diagram", "Query");
    }
    #endregion

    #region AddSchemaExportBars
    public static void AddSchemaExportBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
    }
    #endregion

    #region AddTextComparerBars

    /// <summary>
    /// Declares the dock-type "TextComparePopup" with empty text, parent and trailing strings. It
    /// fills the popup with copy and select entries from "Standard" and local comparison view
    /// options from "TextCompare", each passing string.Empty as its extra argument.
    /// AddComparingBars adds "SortColumnsAlphabetical" to this popup at 340.
    /// </summary>
    public static void AddTextComparerBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;

        bars.AddCommandBar(CommandBarType.Dock, "TextComparePopup", string.Empty, string.Empty, 0, false, string.Empty, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "Copy", "Standard", "TextComparePopup", 10, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "SelectAll", "Standard", "TextComparePopup", 20, string.Empty);

        // Entries group by number: 10–20 for editing, 110–140 for the ignore options, 210–230 for
        // font size and 310–330 for view options.
        bars.AddBarControl(CommandBarControlType.Button, "IgnoreSpacesLocal", "TextCompare", "TextComparePopup", 110, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "IgnoreCommentsLocal", "TextCompare", "TextComparePopup", 120, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "IgnoreLineBreaksLocal", "TextCompare", "TextComparePopup", 130, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "IgnoreCaseLocal", "TextCompare", "TextComparePopup", 140, string.Empty);

        bars.AddBarControl(CommandBarControlType.Button, "SmallFontLocal", "TextCompare", "TextComparePopup", 210, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "MediumFontLocal", "TextCompare", "TextComparePopup", 220, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "LargeFontLocal", "TextCompare", "TextComparePopup", 230, string.Empty);

        bars.AddBarControl(CommandBarControlType.Button, "WordWrapLocal", "TextCompare", "TextComparePopup", 310, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "ShowLineNumbersLocal", "TextCompare", "TextComparePopup", 320, string.Empty);
        bars.AddBarControl(CommandBarControlType.Button, "ViewWhiteSpaceLocal", "TextCompare", "TextComparePopup", 330, string.Empty);
    }

    #endregion

    #region AddSecurityBars
    /// <summary>
    /// Adds the "Security" command of the "SecurityManager" provider to "CRDatabaseMenu" at 1510;
    /// AddSessionManagerBars uses 1520 in the same menu.
    /// </summary>
    public static void AddSecurityBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        bars.AddBarControl(CommandBarControlType.Button, "Security", "SecurityManager", "CRDatabaseMenu", 1510);
    }
    #endregion

    #region AddSessionManagerBars
    /// <summary>
    /// Adds "Sessions" from the "SessionManager" provider to the database menu at 1520, right after
    /// "Security".
    /// </summary>
    public static void AddSessionManagerBars()
    {
        ICommandBarService bars = ServiceManager.CommandBars;
        bars.AddBarControl(CommandBarControlType.Button, "Sessions", "SessionManager", "CRDatabaseMenu", 1520);
    }
    #endregion

    #region RegisterCommandHandlers

    /// <summary>
    /// Binds the two commands added in SetupUI to the shared invoke and update handlers on the
    /// given command target. Both use the "Standard" group, so the command name alone selects the
    /// branch in ToolCommand_Invoke.
    /// </summary>
    public static void RegisterCommandHandlers(ICommandTarget commandTarget)
    {
        commandTarget.RegisterCommandHandlers("NewSqlTool", "Standard", ToolCommand_Invoke, ToolCommand_Update);
        commandTarget.RegisterCommandHandlers("DataComparisonTool", "Standard", ToolCommand_Invoke, ToolCommand_Update);
    }

    /// <summary>
    /// Enables and shows the tool command on every call, whatever the instance or the incoming
    /// status value.
    /// </summary>
    protected static void ToolCommand_Update(ICommand command, ref CommandStatus status, object instance)
    {
        command.Enabled = command.Visible = true;
    }

    /// <summary>
    /// Redirects a tool command to another command and reports that command's status. "NewSqlTool"
    /// looks up "NewSql" in "Standard", and "DataComparisonTool" looks up "DataComparisonMenu" in
    /// "DatabaseCompare". A name the switch does not list, or a lookup that returns null, leaves
    /// status as CommandStatus.Fail.
    /// </summary>
    protected static void ToolCommand_Invoke(ICommand command, ref CommandStatus status, object instance)
    {
        string commandToInvoke = null;
        string bar = null;

        switch (command.Name)
        {
            case "NewSqlTool":
                commandToInvoke = "NewSql";
                bar = "Standard";
                break;
            case "DataComparisonTool":
                commandToInvoke = "DataComparisonMenu";
                bar = "DatabaseCompare";
                break;
        }

        if (commandToInvoke != null)
        {
            // FindCommand takes the target name and group. When the command is found,
            // InvokeCommand runs it with the same instance, its result becomes this handler's
            // status, and the method returns before the fail assignment.
            ICommand toInvoke = ServiceManager.Commands.FindCommand(commandToInvoke, bar);
            if (toInvoke != null)
            {
                status = ServiceManager.Commands.InvokeCommand(toInvoke, instance);
                return;
            }
        }

        // Reached when no switch branch matched or the lookup found no command, for example when
        // "DataComparisonMenu" is not known to the command service.
        status = CommandStatus.Fail;
    }

    #endregion
}

#endregion
}
