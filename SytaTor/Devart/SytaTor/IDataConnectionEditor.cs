using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// A provider's connection editor control, hosted by the connection editor form.
	/// </summary>
	public interface IDataConnectionEditor
	{
		/// <summary>
		/// The provider's connection string builder with what the user entered.
		/// </summary>
		object ConnectionString { get; }

		bool IsConnectionStringUsable { get; }

		string HelpKeyword { get; }

		void LoadProperties(IDataConnection connection);

		/// <summary>
		/// Writes the entries to the connection; OperationCanceledException keeps the form open.
		/// </summary>
		void SaveProperties(IDataConnection connection);

		void OnConnectionStringChanged();

		event EventHandler Change;
	}
}
