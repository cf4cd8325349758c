namespace Devart.Shell
{
	/// <summary>
	/// Named properties an object offers the shell (e.g. "AllowRename").
	/// </summary>
	public interface IPropertyProvider
	{
		bool IsPropertySupported(string propertyName);

		object GetProperty(string propertyName);

		void SetProperty(string propertyName, object value);
	}
}
