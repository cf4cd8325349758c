using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The state of a data comparison wizard: the comparison it sets up (a new one from the
	/// provider's container unless given), whether the user may change its connections, and what
	/// must be done again before it compares.
	/// </summary>
	public class DataComparisonWizardController
	{
		readonly IIocContainer container;
		DataComparison comparison;

		public DataComparisonWizardController(IIocContainer container)
		{
			this.container = container;
			AllowEditConnections = true;
		}

		public IIocContainer Container
		{
			get { return container; }
		}

		public DataComparison Comparison
		{
			get { return comparison ?? (comparison = (DataComparison)container.Resolve<IDataComparison>()); }
			set { comparison = value; }
		}

		public CompareOperationType CompareOperations { get; set; }

		public bool AllowEditConnections { get; set; }

		/// <summary>
		/// Gives the comparison new options; options that change what is mapped make the wizard
		/// describe the sides again.
		/// </summary>
		public void ApplyOptions(IOptionGroup options)
		{
			if (Comparison.Options != null && HasMappingOptionsChanges(Comparison, Comparison.Options, options))
				CompareOperations |= CompareOperationType.ReloadDataDefinitions;
			Comparison.Options = options;
		}

		/// <summary>
		/// Whether a change of options changes the mapping; none of the common options does.
		/// </summary>
		protected virtual bool HasMappingOptionsChanges(DataComparison dataComparison, IOptionGroup options1, IOptionGroup options2)
		{
			return false;
		}

		protected static bool OptionIsChanged<T>(string name, IOptionGroup options1, IOptionGroup options2)
		{
			return options1.IsOptionSupported(name) && options2.IsOptionSupported(name) && !Equals(options1.GetValue<T>(name), options2.GetValue<T>(name));
		}
	}
}
