using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A synchronization strategy that neither runs nor writes the statements but keeps them
	/// as the plan of what the synchronization would do.
	/// </summary>
	public abstract class DataPlanSynchronizationStrategy : DataSynchronizationStrategy
	{
		private readonly List<string> plan = new List<string>();

		protected DataPlanSynchronizationStrategy(IIocContainer container)
			: base(container)
		{
		}

		public IList<string> Plan
		{
			get { return plan; }
		}
	}
}
