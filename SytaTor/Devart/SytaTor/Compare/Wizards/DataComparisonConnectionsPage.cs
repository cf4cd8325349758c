using System;
using Devart.Shell;
using Devart.Shell.Wizard;
using Devart.SytaTor.Controls;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The first page of the comparison wizard: the source and the target, each a saved connection
	/// and a database. The user may go on once both are chosen; leaving, the page gives the
	/// comparison the sides (CreateMetadataProvider) when they changed.
	/// </summary>
	public abstract class DataComparisonConnectionsPage : WizardPage
	{
		protected SourceTargetControl sourceTargetControl;

		protected DataComparisonConnectionsPage(IWizard wizard)
			: base(wizard)
		{
		}

		protected virtual StorageTypes SupportedTypes
		{
			get { return StorageTypes.Database; }
		}

		DataComparisonWizard ComparisonWizard
		{
			get { return (DataComparisonWizard)Wizard; }
		}

		protected virtual SourceTargetControl CreateSourceTargetControl()
		{
			return new SourceTargetControl(SupportedTypes, ComparisonWizard.Provider, ComparisonWizard.Controller.AllowEditConnections, true);
		}

		/// <summary>
		/// The comparison's side for a destination; none by default.
		/// </summary>
		protected virtual IMetadataProvider CreateMetadataProvider(IDestination destination)
		{
			return null;
		}

		/// <summary>
		/// Shows the comparison's sides, or the connection the wizard was started with.
		/// </summary>
		protected override void LoadStateInternal(bool reload)
		{
			if (sourceTargetControl == null)
			{
				sourceTargetControl = CreateSourceTargetControl();
				sourceTargetControl.Dock = System.Windows.Forms.DockStyle.Fill;
				sourceTargetControl.Changed += delegate { UpdateCanContinue(); };
				Controls.Add(sourceTargetControl);
			}
			if (!reload)
			{
				DataComparison comparison = ComparisonWizard.Controller.Comparison;
				Show(sourceTargetControl.SourceDestination, comparison.SourceProvider as DatabaseMetadataProvider, ComparisonWizard.ConnectionSupport);
				Show(sourceTargetControl.TargetDestination, comparison.TargetProvider as DatabaseMetadataProvider, null);
			}
			UpdateCanContinue();
		}

		void Show(IDestination destination, DatabaseMetadataProvider side, IDataConnectionSupport seed)
		{
			IDataConnectionSupport support = side != null ? side.ConnectionSupport : seed;
			if (support == null)
				return;
			IDataConnection connection = null;
			foreach (IDataConnection saved in ServiceManager.GetService<IDataConnectionService>())
				if (saved.ConnectionSupport == support)
					connection = saved;
			destination.SetProperty(DestinationProperty.Connection, connection ?? ServiceManager.GetService<IDataConnectionService>().FindConnection(ComparisonWizard.Provider, support.ConnectionString, null));
			destination.SetProperty(DestinationProperty.DefaultCatalog, side != null ? side.SchemaName : support.Database);
		}

		void UpdateCanContinue()
		{
			CanContinue = IsChosen(sourceTargetControl.SourceDestination) && IsChosen(sourceTargetControl.TargetDestination);
		}

		static bool IsChosen(IDestination destination)
		{
			return destination.GetProperty(DestinationProperty.Connection) != null && !string.IsNullOrEmpty((string)destination.GetProperty(DestinationProperty.DefaultCatalog));
		}

		public override void SaveState()
		{
			DataComparison comparison = ComparisonWizard.Controller.Comparison;
			if (!CanContinue || !sourceTargetControl.MappingChanged && comparison.SourceProvider != null)
				return;
			comparison.SourceProvider = CreateMetadataProvider(sourceTargetControl.SourceDestination);
			comparison.TargetProvider = CreateMetadataProvider(sourceTargetControl.TargetDestination);
			ComparisonWizard.Controller.CompareOperations |= CompareOperationType.ReloadDataDefinitions;
		}
	}
}
