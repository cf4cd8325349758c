namespace Devart.Shell
{
	/// <summary>
	/// Shows the wait cursor between Start and the matching Stop; calls nest.
	/// </summary>
	[System.Runtime.InteropServices.Guid("90D00D2C-2A53-55C8-A090-32AF8093B5FE")]
	public interface IWaitService
	{
		void Start();

		void Stop();
	}
}
