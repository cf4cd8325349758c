namespace Devart.Shell.Studio
{
	/// <summary>
	/// Shell features a product turns on or off.
	/// </summary>
	public class StudioFeatures
	{
		public bool SettingsManagment { get; set; }

		public bool DocumentCategories { get; set; }

		public bool DocumentOutline { get; set; }
	}
}
