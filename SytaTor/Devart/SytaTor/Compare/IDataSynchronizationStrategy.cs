using System.Collections.Generic;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Where a data synchronization's statements go (a script, or the target itself), and how
	/// it turns target objects off and back on around them.
	/// </summary>
	public interface IDataSynchronizationStrategy
	{
		IDataConnectionSupport SourceConnectionSupport { get; set; }

		IDataConnectionSupport TargetConnectionSupport { get; set; }

		void Initialize(IDataSerializer documentSerializer);

		void DisableObjects(string objectType, IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap);

		void EnableObjects(string objectType, IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap);
	}
}
