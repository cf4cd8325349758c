using System;
using System.IO;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The synchronization wizard of a comparison: the output (run on the target, the script to
	/// the SQL editor, or to a file), the options and a summary; its action synchronizes through
	/// the provider's DataSynchronization. The script for the editor is written to a file in the
	/// temporary folder and opened there.
	/// </summary>
	public abstract class DatabaseSynchronizationWizard : SytaTorWizard
	{
		protected readonly DataSynchronization databaseSynchronization;

		protected DatabaseSynchronizationWizard(IIocContainer container)
		{
			databaseSynchronization = container.Resolve<DataSynchronization>();
			Options = container.Resolve<DataSynchronizationOptionGroup>();
			Caption = CompareSR.SynchronizeCmdText;
			actionText = CompareSR.SynchronizeCmdText;
		}

		public DataComparison Comparison
		{
			get { return databaseSynchronization.Comparison; }
			set { databaseSynchronization.Comparison = value; }
		}

		public IOptionGroup Options { get; set; }

		/// <summary>
		/// The wizard runs at once, with no page to check.
		/// </summary>
		public bool ImmediateExecution { get; set; }

		protected abstract Type OutputPage { get; }

		protected abstract Type OptionsPage { get; }

		/// <summary>
		/// The pages follow the options: the wizard reads them each time the user moves on, so
		/// there is nothing to recompute.
		/// </summary>
		public void ChangeSequence()
		{
		}

		/// <summary>
		/// The synchronization the wizard runs (the context of its options' controller).
		/// </summary>
		internal DataSynchronization Synchronization
		{
			get { return databaseSynchronization; }
		}

		public string Summary
		{
			get
			{
				long insert = 0, update = 0, delete = 0;
				foreach (DataComparisonObject compared in Comparison.Result.ComparisonObjects.Where(o => !o.IsExcluded))
				{
					insert += compared.OnlyInSource;
					update += compared.Different;
					delete += compared.OnlyInTarget;
				}
				int type = Options.GetValue<int>("SynchronizeType");
				string output = type == DataSynchronizationOptionGroup.SynchronizeToDatabase ? databaseSynchronization.TargetProvider.Name
					: type == DataSynchronizationOptionGroup.SynchronizeToFile ? Options.GetValue<string>("SynchronizationFileName") : GlossaryRes.SyncToEditor.Replace("&", string.Empty);
				return string.Format(GlossaryRes.SyncSummaryFormat, databaseSynchronization.SourceProvider.Name, databaseSynchronization.TargetProvider.Name, insert, update, delete, output);
			}
		}

		protected override void DoExecuteInternal()
		{
			databaseSynchronization.Options = Options;
			databaseSynchronization.Synchronize();
			if (Options.GetValue<int>("SynchronizeType") != DataSynchronizationOptionGroup.SynchronizeToEditor)
				return;
			string script = Path.Combine(Path.GetTempPath(), "DataSynchronization" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".sql");
			File.WriteAllText(script, databaseSynchronization.ScriptText);
			// The script opens on the target's connection and database, where it is meant to run.
			IDocumentWindow window = ServiceManager.UIShell.OpenEditor(script, null, Guid.Empty, null, null);
			IConnectable editor = window != null ? window.Document as IConnectable : null;
			DatabaseMetadataProvider target = databaseSynchronization.TargetProvider as DatabaseMetadataProvider;
			if (editor != null && target != null)
			{
				editor.ConnectionSupport = target.ConnectionSupport;
				editor.DatabaseName = target.SchemaName;
			}
		}
	}
}
