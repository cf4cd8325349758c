using BjlGoSKIJy6m5Xx2o6;
using mTafxxZ86LJP4qIle8;
using TUCvSZMvNLYRp4rPMC;

namespace DataCompare.Licensing
{
	internal static class LicenseAccessor
	{
		public static Ukx0tiOJmGsktTZKVh License => pY2NSAJfatcwYRruLy.gjXXl1Fxif();

		public static GNyWVDFllqfrPNoYse GetLicenseState()
		{
			// Reads the license on every call; this class caches neither it nor its state.
			return pY2NSAJfatcwYRruLy.gjXXl1Fxif().KI4AvsKpQn();
		}
	}
}
