namespace Devart.Shell
{
	/// <summary>
	/// A named set of options with default values.
	/// </summary>
	public interface IOptionGroup
	{
		bool IsOptionSupported(string name);

		object GetValue(string name);

		void SetValue(string name, object value);

		object GetDefaultValue(string name);

		void SetDefaults();
	}
}
