namespace Devart.Shell.Utils
{
	/// <summary>
	/// What FileUtils.ValidatePath checks a path for.
	/// </summary>
	public enum ValidatePathOptions
	{
		/// <summary>
		/// The path names a file or a folder that exists.
		/// </summary>
		None,

		/// <summary>
		/// The path names a file that exists.
		/// </summary>
		ValidateFilesOnly
	}
}
