namespace Devart.Shell
{
	/// <summary>
	/// The Error List: the errors of the documents' runs, in the order they came.
	/// </summary>
	[System.Runtime.InteropServices.Guid("5B0E2F49-7C1D-5A38-8E64-2D9F1A7C3E51")]
	public interface IErrorListService
	{
		int Count { get; }

		IError this[int index] { get; }

		IToolWindow Window { get; }

		void Add(IError error);

		void RemoveError(IError error);

		/// <summary>
		/// Removes the errors of the document with the moniker.
		/// </summary>
		void RemoveErrors(string moniker);

		/// <summary>
		/// Removes the errors the provider added.
		/// </summary>
		void RemoveErrors(IErrorProvider errorProvider);

		void SelectError(IError error);
	}
}
