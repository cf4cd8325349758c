/*
 * Holds the process-wide license state and answers questions about it: trial status, days left,
 * edition, owner, and whether the license applies to this machine or trial key. SetLicenseInfo
 * must run first, because most members read licenseState without a null check. It initializes the
 * machine identity from the host name, loads the state and drops any cached owner.
 */
using System;

namespace Licensing
{
	internal static class LicenseManager
	{
		private static Devart.Shell.ILicenseOwner licenseOwner;
		private static LicenseCore.LicenseState licenseState;
		private static string licenseKey;
		public static bool IsTrialMode()
		{
			bool result = false;
			// Once IsEvaluationDaysExceeded is true, trial mode is reported as off even for a
			// trial state.
			if (!IsEvaluationDaysExceeded())
			{
				result = licenseState.IsTrial();
			}
			return result;
		}
		public static string GetMachineId()
		{
			InitializeMachineIdentity();
			return LicenseRuntime.MachineIdentity.GetId();
		}
		public static string LicenseNumber
		{
			get
			{
				if (!licenseState.GetProperties().ContainsKey("LicenseNumber"))
				{
					return string.Empty;
				}
				return licenseState.GetProperties()["LicenseNumber"].ToString();
			}
		}
		public static string GetEdition()
		{
			if (licenseState == null)
			{
				return string.Empty;
			}
			return licenseState.Edition;
		}
		public static string GetLicenseKey()
		{
			return licenseKey;
		}
		public static void SetLicenseKey(string e)
		{
			licenseKey = e;
		}
		public static bool Licensed
		{
			get
			{
				// A trial state is accepted only when its TrialNumber equals the stored license
				// key. Any other state must carry this machine's id.
				if (!licenseState.Licensed)
				{
					return false;
				}
				if (IsTrialMode())
				{
					return IsTrialKeyMatched();
				}
				return IsMachineMatched();
			}
		}
		public static int GetDaysLeft()
		{
			return licenseState.GetEvaluationDays();
		}
		public static bool IsTrialExpired()
		{
			return licenseState.IsTrial() && !licenseState.Licensed;
		}
		public static int GetLicenseLevel()
		{
			return licenseState.GetLevel();
		}
		public static bool IsEvaluationDaysExceeded()
		{
			return licenseState.IsTrial() && GetDaysLeft() > 500;
		}
		public static Devart.Shell.ILicenseOwner GetLicenseOwner()
		{
			if (!Licensed || !CanProvideOwner())
			{
				return null;
			}
			// Built once per loaded state; SetLicenseInfo clears it, so a new state gets a new
			// owner.
			if ((object)licenseOwner == null)
			{
				licenseOwner = OwnerFactories.LicenseOwnerFactory.Create(licenseState);
			}
			return licenseOwner;
		}
		public static bool CanProvideOwner()
		{
			return licenseState.HasOwner();
		}
		internal static LicenseCore.LicenseState GetLicenseInfo()
		{
			return licenseState;
		}
		internal static void SetLicenseInfo(LicenseCore.LicenseState e)
		{
			InitializeMachineIdentity();
			licenseState = e;
			licenseState.Load();
			licenseOwner = null;
		}
		private static bool IsMachineMatched()
		{
			return GetMachineId() == licenseState.GetMachineId();
		}
		private static bool IsTrialKeyMatched()
		{
			bool result = false;
			if (licenseState.GetProperties().ContainsKey("TrialNumber"))
			{
				// A missing TrialNumber gives false. The comparison uses the invariant culture and
				// ignores case, so "ab12" matches "AB12".
				result = string.Compare(licenseState.GetProperties()["TrialNumber"].ToString(), GetLicenseKey(), StringComparison.InvariantCultureIgnoreCase) == 0;
			}
			return result;
		}
		private static void InitializeMachineIdentity()
		{
			LicenseRuntime.MachineIdentity.Initialize(HostServices.HostLocator.GetInstance().GetHostName());
		}
	}
}
