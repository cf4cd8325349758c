/*
 * Defines the application's commands, places them as controls on toolbars and menus, and binds
 * handlers to three of them. RegisterCommandsAndBars first adds command definitions through the
 * command service and then adds bars and controls through the command bar service. Many entries
 * depend on a feature check that is queried again at each use. BindCommandHandlers links NewSql,
 * UnsupportedFeature and, when QueryBuilder is available, NewQuery to the private handlers. Those
 * handlers open a new SQL text document, a new design document, or the product's update address.
 */
using System;
using Devart.SytaTor;
using Devart.Shell;
using Devart.Shell.Common;

namespace CommandRegistration
{
    /// <summary>
    /// Holds only static members, and the private constructor keeps it from being instantiated.
    /// </summary>
    internal class CommandRegistrar
    {
        private CommandRegistrar()
        {
        }

        /// <summary>
        /// Integer arguments such as 800 or 1010 are the positions given to each entry; the
        /// variables newSqlPosition and newQueryPosition below pass values in the same slot.
        /// </summary>
        public static void RegisterCommandsAndBars()
        {
            ICommandService commands = ServiceManager.Commands;
            ICommandBarService commandBars = ServiceManager.CommandBars;

            // NewSql is defined unconditionally under the "Standard" category, so its toolbar
            // control and handler binding below need no feature check.
            commands.AddCommand("NewSql", "Standard", "File", StudioSR.NewSqlEditorCmdText2, StudioSR.NewSqlEditorCmdToolTip, 800, CommandBehaviour.None);
            // The same QueryBuilder check also guards the NewQuery toolbar control and its handler
            // binding, so NewQuery is only ever placed or bound when it has been defined here.
            if (ServiceManager.Features.IsAvailable("QueryBuilder"))
            {
                commands.AddCommand("NewQuery", "Standard", "File", SR.NewQueryBuilderNewCmdText, StudioSR.NewQueryBuilderToolCmdTooltip, 1900, CommandBehaviour.None);
            }
            // Has no bar, text or tooltip and a position of -1; it is defined only so that
            // BindCommandHandlers can attach a handler to it.
            commands.AddCommand("UnsupportedFeature", "Standard", null, null, null, -1, CommandBehaviour.None);

            // Creates the "ToolbarStandard" bar that the New SQL, New Query, Open, Save, clipboard
            // and Undo/Redo controls below are placed on.
            commandBars.AddCommandBar(CommandBarType.Toolbar, "ToolbarStandard", StudioSR.Standard, null, 10, true, null, null, Guid.Empty);
            // These four help entries are added to "CRHelpMenu" at positions 1010, 3020, 3025 and
            // 3030, with no feature check.
            commandBars.AddBarControl(CommandBarControlType.Command, "ShowContents", "Standard", "CRHelpMenu", 1010, null, CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.Command, "Feedback", "Standard", "CRHelpMenu", 3020, null, CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.Command, "SuggestFeature", "Standard", "CRHelpMenu", 3025, null, CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.Command, "CheckUpdates", "Standard", "CRHelpMenu", 3030, null, CommandBarItemFlags.None);

            if (ServiceManager.Features.IsAvailable("DatabaseExplorer"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "ShowExplorer", "ObjectExplorer", "CRViewMenu", 1010, null, CommandBarItemFlags.None);
            }
            if (ServiceManager.Features.IsAvailable("SummaryWindow"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "ShowSummary", "SytaTor", "CRViewMenu", 1040, null, CommandBarItemFlags.None);
            }
            if (ServiceManager.Features.IsAvailable("DocumentOutline"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "ShowDocOutline", "SytaTor", "CRViewMenu", 1530, null, CommandBarItemFlags.None);
            }

            // NewConnectionNew always goes on "DocumentConnection" at 505. On the database menu it
            // goes at 510 when SchemaComparerToolBehavior is available and at 110 otherwise.
            commandBars.AddBarControl(CommandBarControlType.Command, "NewConnectionNew", "SytaTor", "DocumentConnection", 505, null, CommandBarItemFlags.None);
            if (ServiceManager.Features.IsAvailable("SchemaComparerToolBehavior"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "NewConnectionNew", "SytaTor", "CRDatabaseMenu", 510, null, CommandBarItemFlags.None);
            }
            else
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "NewConnectionNew", "SytaTor", "CRDatabaseMenu", 110, null, CommandBarItemFlags.None);
            }
            if (ServiceManager.Features.IsAvailable("ConnectionManager"))
            {
                // ConnectionManager appears in two places, both at position 520, when that feature
                // is available.
                commandBars.AddBarControl(CommandBarControlType.Command, "ConnectionManager", "SytaTor", "CRDatabaseMenu", 520, null, CommandBarItemFlags.None);
                commandBars.AddBarControl(CommandBarControlType.Command, "ConnectionManager", "SytaTor", "DocumentConnection", 520, null, CommandBarItemFlags.None);
            }
            // Declared as a child of "CRMainMenu" at 540; the controls above already name it as
            // their parent.
            commandBars.AddCommandBar(CommandBarType.Menu, "CRDatabaseMenu", StudioSR.DatabaseBar_DisplayName, "CRMainMenu", 540, true, null, null, Guid.Empty);

            int newSqlPosition = 510;
            int newQueryPosition = 520;
            // These two calls use the overload with no popup argument and pass ShowText, unlike
            // the other toolbar controls.
            commandBars.AddBarControl(CommandBarControlType.Command, "NewSql", "Standard", "ToolbarStandard", newSqlPosition, CommandBarItemFlags.ShowText);
            if (ServiceManager.Features.IsAvailable("QueryBuilder"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "NewQuery", "Standard", "ToolbarStandard", newQueryPosition, CommandBarItemFlags.ShowText);
                // NewFile is placed only when QueryBuilder is available and at least one comparer
                // feature is too.
                if (ServiceManager.Features.IsAvailable("DataComparer") || ServiceManager.Features.IsAvailable("SchemaComparer"))
                {
                    commandBars.AddBarControl(CommandBarControlType.Command, "NewFile", "Standard", "ToolbarStandard", 540, null, CommandBarItemFlags.None);
                }
            }
            // Open is a split button backed by the recent-files popup. Undo and Redo are drop-down
            // lists backed by their own popups.
            commandBars.AddBarControl(CommandBarControlType.SplitButton, "Open", "Standard", "ToolbarStandard", 1010, "PopupRecentFiles", CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.Command, "Save", "Standard", "ToolbarStandard", 1020, null, CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.Command, "SaveAll", "Standard", "ToolbarStandard", 1030, null, CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.Command, "Cut", "Standard", "ToolbarStandard", 1510, null, CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.Command, "Copy", "Standard", "ToolbarStandard", 1520, null, CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.Command, "Paste", "Standard", "ToolbarStandard", 1530, null, CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.DropDownList, "Undo", "Standard", "ToolbarStandard", 2010, "PopupUndoList", CommandBarItemFlags.None);
            commandBars.AddBarControl(CommandBarControlType.DropDownList, "Redo", "Standard", "ToolbarStandard", 2020, "PopupRedoList", CommandBarItemFlags.None);

            // NewSqlTool is left out of "CRFileNew" when either comparer tool behavior is
            // available.
            if (!ServiceManager.Features.IsAvailable("DataComparerToolBehavior") && !ServiceManager.Features.IsAvailable("SchemaComparerToolBehavior"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "NewSqlTool", "Standard", "CRFileNew", 1010, null, CommandBarItemFlags.None);
            }
            if (ServiceManager.Features.IsAvailable("QueryBuilder"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "NewQueryTool", "Standard", "CRFileNew", 1020, null, CommandBarItemFlags.None);
            }
            if (ServiceManager.Features.IsAvailable("StartPage"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "ShowStartPage", "Standard", "CRViewMenu", 900, null, CommandBarItemFlags.None);
            }
            if (ServiceManager.Features.IsAvailable("Search"))
            {
                commandBars.AddBarControl(CommandBarControlType.Command, "FindObjectMenu", "SytaTor", "CRDatabaseMenu", 2515, null, CommandBarItemFlags.None);
            }
        }

        /// <summary>
        /// Binds handlers on the given target. Only the first argument is a handler; the other slot
        /// is passed null.
        /// </summary>
        public static void BindCommandHandlers(ICommandTarget target)
        {
            target.RegisterCommandHandlers("NewSql", "Standard", HandleNewSqlCommand, null);
            if (ServiceManager.Features.IsAvailable("QueryBuilder"))
            {
                target.RegisterCommandHandlers("NewQuery", "Standard", HandleNewQueryCommand, null);
            }
            target.RegisterCommandHandlers("UnsupportedFeature", "Standard", HandleUnsupportedFeatureCommand, null);
        }

        /// <summary>
        /// Takes the connection from the active document only when that document's window is the
        /// active window, so focus on any other window yields a new document without a connection.
        /// The "as" cast leaves document null for non-SQL documents, which also skips the copy.
        /// </summary>
        private static void HandleNewSqlCommand(ICommand command, ref CommandStatus status, object instance)
        {
            ISqlDocument document = null;
            if (ServiceManager.Documents.ActiveDocument != null &&
                ServiceManager.Windows.ActiveWindow == ServiceManager.Documents.ActiveDocument.Window)
            {
                document = ServiceManager.Documents.ActiveDocument as ISqlDocument;
            }

            // The moniker is generated from an empty name with "Code", and the document type is
            // "Text".
            IDocument newDocument = ServiceManager.Documents.CreateDocument(
                DocumentUtils.GenerateSqlMoniker(string.Empty, "Code"), 
                "Text", 
                Guid.Empty, 
                true, 
                null, 
                null
            );

            // The casts assume the SQL document is an ISqlDocument implementing IConnectable;
            // otherwise they throw.
            if (document != null)
            {
                ((ISqlDocument)newDocument).ConnectionSupport = document.ConnectionSupport;
                ((ISqlDocument)newDocument).DatabaseName = document.DatabaseName;
            }
            // The window is opened whether or not the connection settings were copied.
            ServiceManager.Windows.CreateDocumentWindow(newDocument);
        }

        /// <summary>
        /// Opens a new design document the same way, from a "Design" moniker and type, without
        /// copying any connection.
        /// </summary>
        private static void HandleNewQueryCommand(ICommand command, ref CommandStatus status, object instance)
        {
            IDocument document = ServiceManager.Documents.CreateDocument(
                DocumentUtils.GenerateSqlMoniker(string.Empty, "Design"), 
                "Design", 
                Guid.Empty, 
                true, 
                null, 
                null
            );
            ServiceManager.Windows.CreateDocumentWindow(document);
        }

        private static void HandleUnsupportedFeatureCommand(ICommand command, ref CommandStatus status, object instance)
        {
            // Reads the update address from the product info and runs an open-URL command with the
            // "start_page" argument and a null parameter.
            new OpenUrlCommand(
                ServiceManager.Shell.ProductInfo.GetString(ProductInfoString.UpdateURL), 
                "start_page"
            ).Execute(null);
        }
    }
}
