using Devart.Shell;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The settings of a comparison of SQL texts: IgnoreCase, IgnoreComments, IgnoreWhiteSpace.
	/// </summary>
	public interface ICompareSettings
	{
		IOptionGroup Options { get; }
	}
}
