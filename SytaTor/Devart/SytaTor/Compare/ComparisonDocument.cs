using System;
using System.Collections;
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
			commands.RegisterCommandHandlers("Refresh", "Document", delegate { Refresh(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = comparison != null && worker == null);
			commands.RegisterCommandHandlers("Synchronize", "Document", delegate { Synchronize(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = worker == null && comparison is DataComparison && Container.IsRegistered<DatabaseSynchronizationWizard<DataComparisonObject>>());
			commands.RegisterCommandHandlers("ChangeComparison", "Document", delegate { ChangeComparison(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = worker == null && comparison is DataComparison && Container.IsRegistered<IDataComparisonWizard>());
			commands.RegisterCommandHandlers("StopComparison", "Document", delegate { comparison.Cancel(); }, (ICommand c, ref CommandStatus s, object i) => c.Enabled = worker != null);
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
			worker = new Thread(() =>
			{
				Exception error = null;
				try
				{
					comparison.Compare();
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
			((DocumentView)views[ComparisonView]).Control = control;
		}

		void UpdateViews()
		{
			EnsureControl();
			tablesView.Objects = comparison.Result.ComparisonObjects.Cast<DataComparisonObject>().ToList();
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
