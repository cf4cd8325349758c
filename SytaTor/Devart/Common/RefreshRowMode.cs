namespace Devart.Common
{
	/// <summary>
	/// How a data table re-reads a row after saving it.
	/// </summary>
	public enum RefreshRowMode
	{
		None,
		AfterInsert,
		AfterUpdate,
		Both
	}
}
