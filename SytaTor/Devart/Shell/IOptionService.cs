namespace Devart.Shell
{
	/// <summary>
	/// The option groups that the shell and the modules supply, kept across runs.
	/// </summary>
	[System.Runtime.InteropServices.Guid("71650D89-00EF-5609-A906-612B02C4212B")]
	public interface IOptionService
	{
		IOptionGroup GetOptionGroup(string group);

		object GetValue(string group, string name);

		object GetDefaultValue(string group, string name);

		void SetValue(string group, string name, object value);

		/// <summary>
		/// A copy of the group to edit; FinishEditGroup keeps or drops the edits.
		/// </summary>
		IOptionGroup StartEditGroup(string group);

		void FinishEditGroup(string group, bool apply);

		/// <summary>
		/// Raised after the values of a group changed and were saved.
		/// </summary>
		event System.EventHandler<OptionsChangedEventArgs> OptionsChanged;
	}
}
