using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Devart.Shell;
using Devart.Shell.Utils;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The document of a data comparison (*.dcomp): its one view lists the compared tables with
	/// their counts (the provider's DataComparisonControl) over the rows of the table selected (its
	/// DataObjectsViewControl). The file keeps the provider, both sides (connection string
	/// without the password, database), the comparison options and the schema mapping; opened, it
	/// connects both sides through the saved connections and compares again. Its commands: Refresh
	/// (compare again), Stop, Synchronize, Change Comparison.
	/// </summary>
	public class ComparisonDocument<TObject, TComparisonOptions, TSynchronizationOptions> : Document, ICommandTarget
		where TObject : DataComparisonObject
		where TComparisonOptions : DataComparisonOptionGroup
		where TSynchronizationOptions : DataSynchronizationOptionGroup
	{
		public const string ComparisonView = "Comparison";
		const string FileFilter = "Data Comparison Documents (*.dcomp)|*.dcomp";
		static int newDocuments;
		readonly Guid provider;
		readonly CommandTargetHelper commands = new CommandTargetHelper();
		DatabaseComparison<TObject> comparison;
		SplitContainer control;
		ComparisonControl<DataComparisonObject> tablesView;
		DataObjectsViewControl rowsView;
		Thread worker;

		public ComparisonDocument(string moniker, bool isVirtual, Guid provider)
			: base(null, null, ComparisonView)
		{
			this.provider = provider;
			Virtual = isVirtual;
			fileName = moniker;
			name = Path.GetFileName(moniker);
			views.Add(new DocumentView(ComparisonView, Shell.GlossaryRes.Comparison, ComparisonView, null, -1));
			// The commands of the document's popup (group "Document", ComparisonDocumentUI) and of the
			// Compare toolbar and menu (group "DocumentCompare", SytaTorStudioUI.AddComparingBars).
			foreach (string group in new[] { "Document", CompareUI.DocumentCommandGroup })
			{
				commands.RegisterCommandHandlers("Refresh", group, delegate { Refresh(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = comparison != null && worker == null);
				commands.RegisterCommandHandlers("Synchronize", group, delegate { Synchronize(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = worker == null && comparison is DataComparison && Container.IsRegistered<DatabaseSynchronizationWizard<DataComparisonObject>>());
				commands.RegisterCommandHandlers("ChangeComparison", group, delegate { ChangeComparison(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = worker == null && comparison is DataComparison && Container.IsRegistered<IDataComparisonWizard>());
				commands.RegisterCommandHandlers("StopComparison", group, delegate { comparison.Cancel(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = worker != null);
				commands.RegisterCommandHandlers("GenerateComparisonReport", group, delegate { GenerateReport(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = worker == null && comparison is DataComparison && comparison.Result.ComparisonObjects.Count > 0 && Container.IsRegistered<ComparisonReportWizard>());
				commands.RegisterCommandHandlers("ComparisonFilter", group, null, (ICommand c, ref CommandStatus s, object i) => c.Enabled = true);
				foreach (var pair in Filters)
				{
					Func<DataComparisonObject, bool> shown = pair.Value;
					commands.RegisterCommandHandlers(pair.Key, group, delegate { SetFilter(shown); }, (ICommand c, ref CommandStatus s, object i) =>
					{
						c.Enabled = true;
						c.Checked = filter == shown;
					});
				}
			}
			commands.RegisterCommandHandlers("ExcludeSelected", "Document", delegate { SetExcluded(true); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = tablesView != null && tablesView.SelectedObject != null && !tablesView.SelectedObject.IsExcluded);
			commands.RegisterCommandHandlers("IncludeSelected", "Document", delegate { SetExcluded(false); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = tablesView != null && tablesView.SelectedObject != null && tablesView.SelectedObject.IsExcluded);
			// A data comparison has no conflicts and one kind of object: those items are left out.
			foreach (string name in new[] { "ComparisonFilterConflict", "ComparisonGroupBy", "ComparisonGroupByType", "ComparisonGroupByOperation" })
				commands.RegisterCommandHandlers(name, "Document", null, (ICommand c, ref CommandStatus s, object i) => c.Visible = false);
		}

		/// <summary>
		/// The tables each filter command shows: all, those with rows only in the source, only in
		/// the target or different, those whose rows are all equal, those compared (valid) and
		/// those that could not be compared (invalid: no key), those selected for synchronization
		/// and those excluded from it.
		/// </summary>
		static readonly KeyValuePair<string, Func<DataComparisonObject, bool>>[] Filters =
		{
			new KeyValuePair<string, Func<DataComparisonObject, bool>>("ComparisonFilterAll", o => true),
			new KeyValuePair<string, Func<DataComparisonObject, bool>>("ComparisonFilterDifferent", o => o.IsCompared && o.OnlyInSource + o.OnlyInTarget + o.Different > 0),
			new KeyValuePair<string, Func<DataComparisonObject, bool>>("ComparisonFilterEqual", o => o.IsCompared && o.OnlyInSource + o.OnlyInTarget + o.Different == 0),
			new KeyValuePair<string, Func<DataComparisonObject, bool>>("ComparisonFilterValid", o => o.IsCompared),
			new KeyValuePair<string, Func<DataComparisonObject, bool>>("ComparisonFilterInValid", o => !o.IsCompared),
			new KeyValuePair<string, Func<DataComparisonObject, bool>>("ComparisonFilterSelected", o => !o.IsExcluded),
			new KeyValuePair<string, Func<DataComparisonObject, bool>>("ComparisonFilterUnSelected", o => o.IsExcluded),
		};

		Func<DataComparisonObject, bool> filter = Filters[0].Value;

		/// <summary>
		/// Shows the tables the filter lets through.
		/// </summary>
		public void SetFilter(Func<DataComparisonObject, bool> shown)
		{
			filter = shown;
			if (control != null)
				UpdateViews();
		}

		/// <summary>
		/// Leaves the selected table out of the synchronization, or takes it in again.
		/// </summary>
		void SetExcluded(bool excluded)
		{
			tablesView.SelectedObject.IsExcluded = excluded;
			UpdateViews();
		}

		/// <summary>
		/// The tables shown in the document.
		/// </summary>
		public IList<DataComparisonObject> ShownObjects
		{
			get { return tablesView == null ? new List<DataComparisonObject>() : tablesView.Objects; }
		}

		/// <summary>
		/// The report wizard on this comparison: the file and format asked for, the provider's
		/// renderer of that format (registered under its name) writes it.
		/// </summary>
		void GenerateReport()
		{
			ComparisonReportWizard wizard = Container.Resolve<ComparisonReportWizard>();
			if (wizard.Run(control == null ? null : control.FindForm(), CreateReportRenderer))
				ServiceManager.Messages.ShowMessage(ServiceManager.MainWindow, string.Format(CultureInfo.CurrentCulture, CompareSR.ComparisonReportGenerateSuccess, wizard.FileName));
		}

		internal IReportRenderer CreateReportRenderer(string format)
		{
			ComparisonReportOptionGroup options = new ComparisonReportOptionGroup();
			return (IReportRenderer)Container.Resolve(typeof(IReportRenderer), format, new object[] { options, comparison });
		}

		/// <summary>
		/// A new document (not saved yet) showing a comparison made by the wizard.
		/// </summary>
		public ComparisonDocument(DatabaseComparison<TObject> comparison, Guid provider)
			: this(string.Format(CultureInfo.InvariantCulture, "DataComparison{0}.dcomp", ++newDocuments), false, provider)
		{
			this.comparison = comparison;
			SetModified(true);
		}

		/// <summary>
		/// The container of the provider's compare parts.
		/// </summary>
		protected IIocContainer Container
		{
			get { return ((ComparisonService)ServiceManager.GetContainer(provider).Resolve<IComparisonService>()).Container; }
		}

		public override Guid UIContext
		{
			get { return ComparisonUIContext.IsComparisonContext; }
		}

		public Guid Provider
		{
			get { return provider; }
		}

		public DatabaseComparison<TObject> Comparison
		{
			get { return comparison; }
		}

		public override void GetFormatList(IList formatList, ref int currentFormatIndex)
		{
			formatList.Clear();
			formatList.Add(FileFilter);
			currentFormatIndex = 0;
		}

		/// <summary>
		/// Writes the comparison's settings in the layout the start page's recent comparisons read.
		/// </summary>
		public override void Save(string targetFilePath, int formatIndex, bool saveCopy)
		{
			using (XmlTextWriter writer = new XmlTextWriter(targetFilePath, System.Text.Encoding.UTF8) { Formatting = Formatting.Indented })
			{
				writer.WriteStartDocument();
				writer.WriteStartElement("CompareDocument");
				writer.WriteStartElement("Properties");
				writer.WriteElementString("DatabaseProvider", provider.ToString("B"));
				writer.WriteEndElement();
				WriteSide(writer, "Source", (DatabaseMetadataProvider)comparison.SourceProvider);
				WriteSide(writer, "Target", (DatabaseMetadataProvider)comparison.TargetProvider);
				writer.WriteStartElement("Options");
				foreach (OptionGroup.OptionInfo option in OptionGroup.OptionGroupInfo.FromType(comparison.Options.GetType()).Options)
				{
					writer.WriteStartElement("Option");
					writer.WriteAttributeString("Name", option.MemberInfo.Name);
					writer.WriteAttributeString("Value", Convert.ToString(comparison.Options.GetValue(option.MemberInfo.Name), CultureInfo.InvariantCulture));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				comparison.SaveMapping(writer);
				writer.WriteEndElement();
			}
			if (saveCopy)
				return;
			fileName = targetFilePath;
			name = Path.GetFileName(targetFilePath);
			isNew = false;
			SetModified(false);
		}

		static void WriteSide(XmlTextWriter writer, string side, DatabaseMetadataProvider metadata)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = metadata.ConnectionSupport.ConnectionString };
			builder.Remove("Password");
			builder.Remove("Pwd");
			writer.WriteStartElement(side);
			writer.WriteAttributeString("Type", "Database");
			writer.WriteElementString("ConnectionString", builder.ConnectionString);
			writer.WriteElementString("Schema", metadata.SchemaName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the comparison's settings; both sides are connected through the saved connection
		/// of the same login (a new one when there is none). It is compared when first shown.
		/// </summary>
		public override void Load(string moniker)
		{
			base.Load(moniker);
			DatabaseComparison<TObject> loaded = (DatabaseComparison<TObject>)Container.Resolve<IDataComparison>();
			IOptionGroup options = Container.Resolve<TComparisonOptions>();
			XmlDocument document = new XmlDocument();
			document.Load(moniker);
			XmlElement root = document.DocumentElement;
			if (root == null || root.Name != "CompareDocument" || root["Source"] == null || root["Target"] == null)
				throw new MessageException(CompareSR.ComparisonDocumentCannotBeReaden);
			loaded.SourceProvider = ReadSide(root["Source"]);
			loaded.TargetProvider = ReadSide(root["Target"]);
			foreach (XmlElement option in root.SelectNodes("Options/Option"))
				if (options.IsOptionSupported(option.GetAttribute("Name")))
				{
					Type type = options.GetValue(option.GetAttribute("Name")).GetType();
					options.SetValue(option.GetAttribute("Name"), System.ComponentModel.TypeDescriptor.GetConverter(type).ConvertFromInvariantString(option.GetAttribute("Value")));
				}
			loaded.Options = options;
			// The mapping (the schema mapping, then the tables left out) follows the options.
			using (XmlReader reader = new XmlNodeReader(root))
			{
				reader.ReadStartElement();
				while (reader.MoveToContent() == XmlNodeType.Element && new[] { "Properties", "Source", "Target", "Options" }.Contains(reader.Name))
					reader.Skip();
				loaded.LoadMapping(reader);
			}
			comparison = loaded;
			isNew = false;
		}

		DatabaseMetadataProvider ReadSide(XmlElement side)
		{
			IDataConnection connection = ServiceManager.GetService<IDataConnectionService>().CreateConnection(provider, side["ConnectionString"].InnerText, null, true);
			return Container.Resolve<DatabaseMetadataProvider>(side["Schema"].InnerText, connection.ConnectionSupport);
		}

		/// <summary>
		/// Compares again (on this thread) and shows the result.
		/// </summary>
		public void Compare()
		{
			comparison.Compare();
			UpdateViews();
		}

		/// <summary>
		/// Compares again on a worker thread; Stop cancels it.
		/// </summary>
		public void Refresh()
		{
			if (worker != null)
				return;
			EnsureControl();
			// The tables left out of the synchronization stay out after the new comparison.
			List<string> excluded = comparison.Result.ComparisonObjects.Cast<DataComparisonObject>().Where(o => o.IsExcluded).Select(TableKey).ToList();
			worker = new Thread(() =>
			{
				Exception error = null;
				try
				{
					comparison.Compare();
					foreach (DataComparisonObject compared in comparison.Result.ComparisonObjects.Cast<DataComparisonObject>())
						compared.IsExcluded = excluded.Contains(TableKey(compared));
				}
				catch (Exception ex)
				{
					error = ex;
				}
				control.BeginInvoke(new Action(() =>
				{
					worker = null;
					if (error != null)
						ServiceManager.HandleException(this, error);
					UpdateViews();
				}));
			}) { IsBackground = true };
			worker.Start();
		}

		static string TableKey(DataComparisonObject compared)
		{
			return compared.Source.Owner + "." + compared.Source.Name;
		}

		void Synchronize()
		{
			DatabaseSynchronizationWizard<DataComparisonObject> wizard = Container.Resolve<DatabaseSynchronizationWizard<DataComparisonObject>>();
			wizard.Comparison = (DataComparison)(object)comparison;
			wizard.Execute();
		}

		/// <summary>
		/// The comparison wizard on this comparison: finished, it is compared again.
		/// </summary>
		void ChangeComparison()
		{
			DataComparisonWizard wizard = (DataComparisonWizard)Container.Resolve<IDataComparisonWizard>();
			wizard.Controller.Comparison = (DataComparison)(object)comparison;
			wizard.Document = (ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>)(object)this;
			wizard.Execute();
		}

		internal void SetComparison(DatabaseComparison<TObject> changed)
		{
			comparison = changed;
			SetModified(true);
			Refresh();
		}

		void EnsureControl()
		{
			if (control != null)
				return;
			tablesView = Container.Resolve<DataComparisonControl>();
			rowsView = Container.Resolve<DataObjectsViewControl>();
			tablesView.Dock = rowsView.Dock = DockStyle.Fill;
			control = new SplitContainer { Orientation = Orientation.Horizontal, Dock = DockStyle.Fill };
			control.Panel1.Controls.Add(tablesView);
			control.Panel2.Controls.Add(rowsView);
			tablesView.SelectedObjectChanged += delegate { rowsView.ComparisonObject = tablesView.SelectedObject; };
			ContextMenuStrip popup = ((CommandBarService)ServiceManager.CommandBars).CreatePopupMenu("PopupDocumentComparison");
			tablesView.PopupRequested += delegate(object sender, MouseEventArgs e) { popup.Show(tablesView, e.Location); };
			((DocumentView)views[ComparisonView]).Control = control;
		}

		void UpdateViews()
		{
			EnsureControl();
			tablesView.Objects = comparison.Result.ComparisonObjects.Cast<DataComparisonObject>().Where(filter).ToList();
			rowsView.ComparisonObject = tablesView.SelectedObject;
		}

		/// <summary>
		/// The view shows the comparison; one not compared yet (opened from its file, or only
		/// mapped by the wizard) is compared first.
		/// </summary>
		public override void OpenView(IDocumentView view)
		{
			EnsureControl();
			base.OpenView(view);
			if (!comparison.Result.ComparisonObjects.Any(o => o.IsCompared))
				Refresh();
			else
				UpdateViews();
		}

		void ICommandTarget.RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
		{
			commands.RegisterCommandHandlers(commandName, commandGroup, invoke, update);
		}

		CommandStatus ICommandTarget.UpdateCommand(ICommand command, object instance)
		{
			return commands.UpdateCommand(command, instance);
		}

		CommandStatus ICommandTarget.InvokeCommand(ICommand command, object instance)
		{
			return commands.InvokeCommand(command, instance);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && worker != null)
				comparison.Cancel();
			base.Dispose(disposing);
		}
	}
}
