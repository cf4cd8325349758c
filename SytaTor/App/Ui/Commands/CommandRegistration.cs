/*
 * Declares the SQL editor, query builder and refresh-all commands with the shell's command
 * service. It also lays out where those and other command ids appear on toolbars and menus, and
 * binds handlers for the commands it declares. RegisterCommands and BindCommandHandlers are
 * separate static entry points, and both check the shell's feature availability, so optional items
 * such as the query builder are added only when their feature is enabled. The handlers open new
 * SQL or query builder documents through the document and window services. A new SQL editor copies
 * connection state from the focused SQL document.
 */
using System;
using Devart.SytaTor;

namespace App.Ui.Commands
{
	internal class CommandRegistration
	{
		/// <summary>
		/// Private constructor blocks instantiation; every member of the class is static.
		/// </summary>
		private CommandRegistration()
		{
		}

		/// <summary>
		/// Works in two phases against shell services. First, AddCommand defines commands with
		/// their category, image, text and tooltip. Then the command bar service creates bars and
		/// places controls for command ids, including ids that are not declared in this method. A
		/// bar has to be created before controls that name it as their parent are placed.
		/// </summary>
		public static void RegisterCommands()
		{
			Devart.Shell.ICommandService svc = Devart.Shell.ServiceManager.Commands;
			Devart.Shell.ICommandBarService barSvc = Devart.Shell.ServiceManager.CommandBars;

			svc.AddCommand(CommandIds.NewSqlEditor, CommandGroupIds.SqlCommandCategory, CommandImageIds.SqlEditor, Devart.SytaTor.StudioSR.NewSqlEditorCmdText2, Devart.SytaTor.StudioSR.NewSqlEditorCmdToolTip, 800, Devart.Shell.CommandBehaviour.None);
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.QueryBuilder))
			{
				svc.AddCommand(CommandIds.NewQueryBuilder, CommandGroupIds.SqlCommandCategory, CommandImageIds.SqlEditor, Devart.SytaTor.SR.NewQueryBuilderNewCmdText, Devart.SytaTor.StudioSR.NewQueryBuilderToolCmdTooltip, 1900, Devart.Shell.CommandBehaviour.None);
			}

			// The refresh-all command is declared with null image, text and tooltip, and with -1
			// where the other commands pass a number; its handler is bound in BindCommandHandlers.
			svc.AddCommand(CommandIds.RefreshAllConnectionsAndMetadata, CommandGroupIds.SqlCommandCategory, null, null, null, -1, Devart.Shell.CommandBehaviour.None);

			// Creates the standard toolbar that the new SQL editor, query builder, comparison,
			// generator and designer buttons further down are placed on.
			barSvc.AddCommandBar(Devart.Shell.CommandBarType.ToolStrip, CommandBarIds.StandardToolbar, Devart.SytaTor.StudioSR.Standard, null, 10, true, null, null, Guid.Empty);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.QueryDesignerCommandId, CommandGroupIds.SqlCommandCategory, CommandBarIds.OfficeStandardToolbar, 1010, null);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.ViewEditorDesignerCommandId, CommandGroupIds.SqlCommandCategory, CommandBarIds.OfficeStandardToolbar, 3020, null);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.TableEditorCommandId, CommandGroupIds.SqlCommandCategory, CommandBarIds.OfficeStandardToolbar, 3025, null);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.IndexEditorCommandId, CommandGroupIds.SqlCommandCategory, CommandBarIds.OfficeStandardToolbar, 3030, null);
			// Each object editor button is added only when its own feature is available, so any of
			// them can be missing from the object editors toolbar independently.
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.StoredProcedureEditor))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.StoredProcedureEditor, CommandGroupIds.ObjectEditorCategory, CommandBarIds.ObjectEditorsToolbar, 1010, null);
			}

			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.FunctionEditor))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.FunctionEditorCommandId, CommandGroupIds.ApplicationCommandCategory, CommandBarIds.ObjectEditorsToolbar, 1040, null);
			}

			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.TriggerEditor))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.TriggerEditorCommandId, CommandGroupIds.ApplicationCommandCategory, CommandBarIds.ObjectEditorsToolbar, 1530, null);
			}

			// The database menu must exist before the refresh, export and data generator items are
			// placed on it.
			barSvc.AddCommandBar(Devart.Shell.CommandBarType.Menu, CommandBarIds.DatabaseMenu, Devart.SytaTor.StudioSR.DatabaseBar_DisplayName, CommandBarIds.StandardMenu, 540, true, null, null, Guid.Empty);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.RefreshMetadata, CommandGroupIds.ApplicationCommandCategory, CommandBarIds.DatabaseMenu, 510, null);
			// RefreshMetadata is placed twice: once in the database menu created just above, and
			// once on the database explorer toolbar. DataExport below follows the same two-place
			// pattern under its feature check.
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.RefreshMetadata, CommandGroupIds.ApplicationCommandCategory, CommandBarIds.DatabaseExplorerToolbar, 505, null);
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.DataExport))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.DataExport, CommandGroupIds.ApplicationCommandCategory, CommandBarIds.DatabaseMenu, 520, null);
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.DataExport, CommandGroupIds.ApplicationCommandCategory, CommandBarIds.DatabaseExplorerToolbar, 520, null);
			}

			// idx and index hold 510 and 520 for the two buttons flagged BeginGroup, which open
			// their own groups on the standard toolbar.
			int idx = 510;
			int index = 520;
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.NewSqlEditor, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, idx, Devart.Shell.CommandBarItemFlags.BeginGroup);
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.QueryBuilder))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.NewQueryBuilder, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, index, Devart.Shell.CommandBarItemFlags.BeginGroup);
				// The hierarchy button is nested inside the query builder check. It needs that
				// feature plus either the schema designer or the JSON schema export feature; with
				// the query builder off, it is never added.
				if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.SchemaDesigner) || Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.ExportSchemaJson))
				{
					barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.SqlEditorHierarchy, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 540, null);
				}
			}
			// Inserts a mergeable bar group for QueryServiceGroup, passing the string queryGroups
			// as the final argument where most placements pass null or item flags.
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.InsertedMergableBarGroup, CommandIds.QueryServiceGroup, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 1010, "queryGroups");

			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.DdlBuilderCommandId, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 1020, null);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.SchemaComparisonCommandId, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 1030, null);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.DataComparisonCommandId, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 1510, null);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.SynchronizeDBDataIntoTemplateCommandId, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 1520, null);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.VisualSchemaGeneratorId, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 1530, null);
			// Menu-type controls pass a bar id or a string as their final argument instead of
			// null, unlike the plain buttons around them.
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Menu, CommandIds.ReverseEngineerMenu, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 2010, CommandBarIds.ReverseEngineerMenu);
			barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Menu, CommandGroupIds.ModelDesignerGroup, CommandGroupIds.SqlCommandCategory, CommandBarIds.StandardToolbar, 2020, "modelDesignerGroupRelation");
			// With either project feature, New SQL Editor also goes into the New menu. Otherwise a
			// New Connection button goes on the connection toolbar instead, so exactly one of the
			// two placements happens.
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.Projects) || Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.DatabaseProjects))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.NewSqlEditor, CommandGroupIds.SqlCommandCategory, CommandBarIds.NewMenu, 420, null);
			}
			else
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.NewConnection, CommandGroupIds.SqlCommandCategory, CommandBarIds.ConnectionToolbar, 1010, null);
			}
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.QueryBuilder))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.OpenQueryBuilder, CommandGroupIds.SqlCommandCategory, CommandBarIds.ConnectionToolbar, 1020, null);
			}
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.ObjectViewer))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.ObjectViewer, CommandGroupIds.SqlCommandCategory, CommandBarIds.ObjectEditorsToolbar, 900, null);
			}
			// The data generator item lands in the database menu, which already exists because it
			// was created earlier in this method.
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.DataGenerator))
			{
				barSvc.AddBarControl(Devart.Shell.CommandBarControlType.Button, CommandIds.DataGenerator, CommandGroupIds.ApplicationCommandCategory, CommandBarIds.DatabaseMenu, 2515, null);
			}
		}


		/// <summary>
		/// Attaches handler delegates to the given target for the commands declared in
		/// RegisterCommands. The query builder binding uses the same feature check as its
		/// registration, so a handler is bound only when the command was added. Each registration
		/// passes null as its last argument.
		/// </summary>
		public static void BindCommandHandlers(Devart.Shell.ICommandTarget target)
		{
			target.RegisterCommandHandlers(CommandIds.NewSqlEditor, CommandGroupIds.SqlCommandCategory, new Devart.Shell.CommandHandler(NewSqlEditorCmdHandler), null);
			if (Devart.Shell.ServiceManager.Features.IsAvailable(Devart.Shell.FeatureConstants.QueryBuilder))
			{
				target.RegisterCommandHandlers(CommandIds.NewQueryBuilder, CommandGroupIds.SqlCommandCategory, new Devart.Shell.CommandHandler(NewQueryBuilderCmdHandler), null);
			}
			target.RegisterCommandHandlers(CommandIds.RefreshAllConnectionsAndMetadata, CommandGroupIds.SqlCommandCategory, new Devart.Shell.CommandHandler(RefreshAllConnectionsAndMetadataHandler), null);
		}


		/// <summary>
		/// Creates an untitled SQL document through the document service and then opens a window
		/// for it. The sender, status and parameter arguments are not read.
		/// </summary>
		private static void NewSqlEditorCmdHandler(Devart.Shell.ICommand sender, ref Devart.Shell.CommandStatus target, object parameter)
		{
			Devart.SytaTor.ISqlDocument savedDocument = null;
			// A document counts only when its window is the active window. If focus is in another
			// window, or the active document is not a SQL document (the as cast gives null),
			// savedDocument stays null and nothing is copied.
			if (Devart.Shell.ServiceManager.Documents.ActiveDocument != null && Devart.Shell.ServiceManager.Windows.ActiveWindow == Devart.Shell.ServiceManager.Documents.ActiveDocument.Window)
			{
				savedDocument = Devart.Shell.ServiceManager.Documents.ActiveDocument as Devart.SytaTor.ISqlDocument;
			}
			Devart.Shell.IDocument newDocument = Devart.Shell.ServiceManager.Documents.CreateDocument(Devart.SytaTor.DocumentUtils.GenerateSqlMoniker(string.Empty, SqlEditorSR.NotTitled0), SqlEditorSR.NotTitled0, Guid.Empty, true, null, null, null);
			// Example: with focus in a SQL editor on database Sales, the new editor gets the same
			// ConnectionSupport and DatabaseName Sales. Both are set before CreateDocumentWindow,
			// so the window opens with them already in place.
			if (savedDocument != null)
			{
				((Devart.SytaTor.ISqlDocument)newDocument).ConnectionSupport = savedDocument.ConnectionSupport;
				((Devart.SytaTor.ISqlDocument)newDocument).DatabaseName = savedDocument.DatabaseName;
			}
			Devart.Shell.ServiceManager.Windows.CreateDocumentWindow(newDocument);
		}

		private static void NewQueryBuilderCmdHandler(Devart.Shell.ICommand sender, ref Devart.Shell.CommandStatus target, object parameter)
		{
			// Takes the same creation path as the SQL editor, but uses the query builder title for
			// both moniker and caption and copies nothing from the active document.
			Devart.Shell.IDocument newDoc = Devart.Shell.ServiceManager.Documents.CreateDocument(Devart.SytaTor.DocumentUtils.GenerateSqlMoniker(string.Empty, SqlEditorSR.QueryBuilder), SqlEditorSR.QueryBuilder, Guid.Empty, true, null, null, null);
			Devart.Shell.ServiceManager.Windows.CreateDocumentWindow(newDoc);
		}
		#region Actions

		/// <summary>
		/// Shows the feature-not-supported message on every invocation; no connection or metadata
		/// refresh takes place here.
		/// </summary>
		private static void RefreshAllConnectionsAndMetadataHandler(Devart.Shell.ICommand sender, ref Devart.Shell.CommandStatus target, object parameter)
		{
			Devart.SytaTor.SytaTorUtils.ShowNotSupportedMessage(Devart.Shell.ErrorsRes.FeatureNotSupported);

		}
		#endregion
	}
}
