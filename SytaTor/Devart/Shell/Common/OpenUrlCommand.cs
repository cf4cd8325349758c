using Devart.Shell.Common.Utils;

namespace Devart.Shell.Common
{
	/// <summary>
	/// Opens a link of the product in the browser, clicked at the place that source names.
	/// </summary>
	public class OpenUrlCommand : CommandBase
	{
		readonly string url;
		readonly string source;

		public OpenUrlCommand(string url, string source)
		{
			this.url = url;
			this.source = source;
		}

		public override void Execute(object parameter)
		{
			MiscUtils.OpenLinkNewWindow(ServiceManager.Shell.ProductInfo, url, source);
		}
	}
}
