namespace Devart.Common
{
	/// <summary>
	/// The parsed settings of a connection string, as a provider reads them.
	/// </summary>
	public abstract class DbConnectionOptions
	{
		public abstract string InitializationCommand();
	}
}
