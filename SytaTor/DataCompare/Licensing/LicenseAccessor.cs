/*
 * Exposes license state through a property and a method; each access calls
 * LicenseManager.GetLicenseInfo anew.
 */
using LicenseCore;
using Licensing;

namespace DataCompare.Licensing
{
	internal static class LicenseAccessor
	{
		public static LicenseState License => LicenseManager.GetLicenseInfo();

		public static LicenseState GetLicenseState()
		{
			return LicenseManager.GetLicenseInfo();
		}
	}
}
