using Devart.Shell;
using LicenseCore;

namespace OwnerFactories
{
	/// <summary>
	/// Makes the owner of a loaded licence.
	/// </summary>
	internal static class LicenseOwnerFactory
	{
		sealed class LicenseOwner : ILicenseOwner
		{
			internal LicenseOwner(LicenseState state)
			{
				State = state;
			}

			internal LicenseState State { get; private set; }
		}

		public static ILicenseOwner Create(LicenseState state)
		{
			return new LicenseOwner(state);
		}
	}
}
