namespace Devart.Shell
{
	/// <summary>
	/// A document kept in a file.
	/// </summary>
	public interface IPersistFileFormat
	{
		string FileName { get; set; }
	}
}
