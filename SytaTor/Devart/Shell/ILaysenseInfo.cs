namespace Devart.Shell
{
	/// <summary>
	/// The product's licence as the shell checks it at start and when a file fails to open.
	/// </summary>
	public interface ILaysenseInfo
	{
		/// <summary>
		/// Shows the trial form and ends the program once the evaluation has ended.
		/// </summary>
		void ValidateLaysense(int context);
	}
}
