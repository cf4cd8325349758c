using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A provider's comparisons, made from the child container of the provider's container that
	/// the provider's compare registration fills, keyed by the service type's GUID.
	/// </summary>
	public class ComparisonService : IComparisonService
	{
		private readonly IIocContainer container;

		public ComparisonService(IIocContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// The container of the comparison's parts.
		/// </summary>
		public IIocContainer Container
		{
			get { return container[GetType().GUID]; }
		}

		public IDataComparison CreateDataComparison()
		{
			return Container.Resolve<IDataComparison>();
		}
	}
}
