namespace Devart.Shell
{
	/// <summary>
	/// The property browser tool window's service.
	/// </summary>
	public interface IPropertyBrowserService
	{
		bool AllowShowDescription { get; set; }
	}
}
