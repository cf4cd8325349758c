using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The synchronization wizard of a comparison of objects of type T.
	/// </summary>
	public abstract class DatabaseSynchronizationWizard<T> : DatabaseSynchronizationWizard where T : class
	{
		protected DatabaseSynchronizationWizard(IIocContainer container)
			: base(container)
		{
		}
	}
}
