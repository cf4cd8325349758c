namespace Devart.Shell.Controls
{
	/// <summary>
	/// An editor's settings that turn an edited value into the value the data provider stores
	/// (a DateTime into a provider timestamp).
	/// </summary>
	public interface IProviderValueConverter
	{
		object ConvertToProviderValue(object value);
	}
}
