// Stand-in for LicenseRuntime (the maker's licensing runtime, which no part holds and no registry
// serves), written from the program's callers: this machine's identity and the licence file it
// validated. The machine id is derived from the host name given to Initialize. This stand-in
// accepts no licence file and grants no licence, trial days, seats or activation.
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

namespace LicenseRuntime
{
	public static class MachineIdentity
	{
		static string hostName = string.Empty;
		static readonly SortedList licenseData = new SortedList();

		public static void Initialize(string host)
		{
			hostName = host ?? string.Empty;
		}

		/// <summary>
		/// The machine's id: the first 16 bytes of the SHA-256 of its upper-cased host name, in hex.
		/// </summary>
		public static string GetId()
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(hostName.ToUpperInvariant()));
				return BitConverter.ToString(hash, 0, 16).Replace("-", string.Empty);
			}
		}

		public static bool Licensed
		{
			get { return false; }
		}

		public static string License_HardwareID
		{
			get { return null; }
		}

		/// <summary>
		/// Validates a licence file: the stand-in refuses every file, so no licence data is loaded.
		/// </summary>
		public static void Validate(string fileName)
		{
			licenseData.Clear();
		}

		public static SortedList GetLicenseData()
		{
			return licenseData;
		}

		public static int GetTrialDays()
		{
			return 0;
		}

		public static bool IsActivated()
		{
			return false;
		}

		public static int GetSeatCount()
		{
			return 0;
		}

		public static string GetProductName()
		{
			return string.Empty;
		}
	}
}
