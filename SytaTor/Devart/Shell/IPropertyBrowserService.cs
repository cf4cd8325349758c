namespace Devart.Shell
{
	/// <summary>
	/// The property browser tool window's service.
	/// </summary>
	[System.Runtime.InteropServices.Guid("BAD77579-A13E-588B-B7B9-73A3141A3843")]
	public interface IPropertyBrowserService
	{
		bool AllowShowDescription { get; set; }
	}
}
