namespace Devart.Shell
{
	/// <summary>
	/// Where a source finds the database objects its text names: the document's connection.
	/// </summary>
	public interface IDbDeclarationRepository
	{
		Devart.SytaTor.IDataConnection Connection { get; set; }
	}
}
