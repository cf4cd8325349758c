namespace Devart.Shell
{
	/// <summary>
	/// Shows the wait cursor between Start and the matching Stop; calls nest.
	/// </summary>
	public interface IWaitService
	{
		void Start();

		void Stop();
	}
}
