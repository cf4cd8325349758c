namespace Devart.Shell
{
	/// <summary>
	/// A piece of work that runs apart from the user interface and can be stopped, such as
	/// opening a connection or describing a database.
	/// </summary>
	public interface IAsyncOperation
	{
		/// <summary>
		/// Cancel was asked; the work stops at its next check.
		/// </summary>
		bool CancelRequested { get; }

		void Cancel();
	}
}
