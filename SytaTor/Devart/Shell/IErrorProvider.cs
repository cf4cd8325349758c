namespace Devart.Shell
{
	/// <summary>
	/// A document that adds errors to the Error List, shows them in its text and navigates to
	/// them.
	/// </summary>
	public interface IErrorProvider
	{
		IError AddError(ErrorCategory category, string description, string moniker, TextSpan span);

		void NavigateToError(IError error);

		/// <summary>
		/// The error leaves the Error List.
		/// </summary>
		void OnRemoveError(IError error);
	}
}
