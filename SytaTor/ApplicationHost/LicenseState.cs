using System;

namespace ApplicationHost
{
	/// <summary>
	/// The program's side of the licence checks: told when a check failed, and when the program
	/// first goes idle. X3JlWnYIef and zDub7NKEHv are the hidden names the licence provider uses
	/// around its check; what the second does is hidden and is not decoded, so it throws.
	/// </summary>
	internal static class LicenseState
	{
		public delegate void ApplicationIdleHandler();

		static ApplicationIdleHandler idle;

		public static bool X3JlWnYIef;

		public static bool LicenseFailed { get; private set; }

		public static event ApplicationIdleHandler Idle
		{
			add
			{
				if (idle == null)
					System.Windows.Forms.Application.Idle += OnApplicationIdle;
				idle += value;
			}
			remove
			{
				idle -= value;
				if (idle == null)
					System.Windows.Forms.Application.Idle -= OnApplicationIdle;
			}
		}

		static void OnApplicationIdle(object sender, EventArgs e)
		{
			ApplicationIdleHandler handler = idle;
			if (handler != null)
				handler();
		}

		public static void NotifyLicenseFailure()
		{
			LicenseFailed = true;
		}

		public static void zDub7NKEHv()
		{
			throw new NotSupportedException("The licence provider's hidden members are not available.");
		}
	}
}
