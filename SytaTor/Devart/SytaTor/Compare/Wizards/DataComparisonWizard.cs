using Devart.Shell;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The New Data Comparison wizard: the sides, the options and the mapping of a comparison;
	/// Finish opens the comparison in its document (which compares it), or, started from a
	/// document (Change Comparison), gives that document the changed comparison.
	/// </summary>
	public abstract class DataComparisonWizard : SytaTorWizard, IDataComparisonWizard
	{
		readonly IIocContainer container;
		DataComparisonWizardController controller;

		protected DataComparisonWizard(IIocContainer container)
		{
			this.container = container;
			Caption = CompareSR.NewDataComparison;
		}

		public IIocContainer Container
		{
			get { return container; }
		}

		public DataComparisonWizardController Controller
		{
			get { return controller ?? (controller = container.Resolve<DataComparisonWizardController>()); }
		}

		/// <summary>
		/// The document the wizard changes the comparison of; null for a new comparison.
		/// </summary>
		public ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup> Document { get; set; }

		/// <summary>
		/// "SourceDataConnectionSupport" seeds the source side with the connection the wizard is
		/// started from (the Database menu's New Data Comparison, with the Explorer's connection).
		/// </summary>
		public override void SetProperty(string propertyName, object value)
		{
			if (propertyName == "SourceDataConnectionSupport")
				ConnectionSupport = (IDataConnectionSupport)value;
		}

		/// <summary>
		/// While the sides or the mapping options changed since the mapping page mapped them, a
		/// page left before does not hold Finish back: Finish maps them anew.
		/// </summary>
		protected override bool IsPageValid(string pageId)
		{
			return base.IsPageValid(pageId) || pageId != CurrentPageId && (Controller.CompareOperations & CompareOperationType.ReloadDataDefinitions) != 0;
		}

		/// <summary>
		/// Finish from any page: the sides are mapped anew when they or the mapping options
		/// changed since the mapping page, and the document compares them.
		/// </summary>
		protected override void DoExecuteInternal()
		{
			DataComparison comparison = Controller.Comparison;
			if (comparison.Options == null)
				comparison.Options = container.Resolve<DataComparisonOptionGroup>();
			if ((Controller.CompareOperations & CompareOperationType.ReloadDataDefinitions) != 0)
				comparison.Map();
			if (Document != null)
				Document.SetComparison(comparison);
			else
				ServiceManager.UIShell.OpenDocument(new ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>(comparison, Provider), ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>.ComparisonView);
		}
	}
}
