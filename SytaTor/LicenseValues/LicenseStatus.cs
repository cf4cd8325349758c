/*
 * Holds a license key and a validity flag. The default value has a null key, which IsKeyMissing
 * reports as missing.
 */
namespace LicenseValues
{
    internal struct LicenseStatus
    {
        public string licenseKey;
        public bool isValid;

        public static LicenseStatus Empty()
        {
            return default(LicenseStatus);
        }

        public bool IsKeyMissing()
        {
            return string.IsNullOrEmpty(licenseKey);
        }
    }
}
