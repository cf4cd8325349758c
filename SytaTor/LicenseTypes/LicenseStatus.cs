namespace LicenseTypes
{
	/// <summary>
	/// Why a licence server's answer failed a check.
	/// </summary>
	internal enum LicenseStatus
	{
		Invalid,
		Rejected
	}
}
