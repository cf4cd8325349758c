namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// Works on the SQL source of database objects.
	/// </summary>
	public interface ISourceHelper
	{
		/// <summary>
		/// Whether two SQL texts are the same under the settings.
		/// </summary>
		bool Compare(string source, string target, ICompareSettings settings);
	}
}
