namespace Devart.SytaTor
{
	/// <summary>
	/// What a DML statement is written for: the object's full name (as SQL text names it), how
	/// many columns it has (-1: write no column list), whether the text is formatted, and the
	/// server it is for.
	/// </summary>
	public class DmlParameters
	{
		public string ObjectFullName { get; set; }

		public int ObjectColumnsCount { get; set; }

		public bool UseFormatter { get; set; }

		public IServerInformation ServerInformation { get; set; }
	}
}
