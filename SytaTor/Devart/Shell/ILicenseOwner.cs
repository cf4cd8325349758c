namespace Devart.Shell
{
	/// <summary>
	/// The owner a licence is registered to (LicenseManager.GetLicenseOwner, for a licensed
	/// product only).
	/// </summary>
	public interface ILicenseOwner
	{
	}
}
