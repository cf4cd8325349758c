using System.ComponentModel;

namespace Devart.Shell
{
	/// <summary>
	/// Where asynchronous operations hand their results to the user interface: the control of the
	/// main thread.
	/// </summary>
	public class AsyncOperationService
	{
		public ISynchronizeInvoke Target
		{
			get { return ServiceManager.MarshalingControl; }
		}
	}
}
