using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// An operation that runs SQL, with settings read and written by name (SqlType,
	/// ExternalConnection, IgnoreAllErrors, PutSqlToOutput, ShowErrorMessages, Verbose).
	/// </summary>
	public interface IAsyncSqlOperation : IAsyncOperation
	{
		bool IsPropertySupported(string propertyName);

		object GetProperty(string propertyName);

		void SetProperty(string propertyName, object value);
	}
}
