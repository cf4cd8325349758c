namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The database objects that a script declares, as a language service reads them.
	/// </summary>
	public class DbObjectsInfo
	{
	}
}
