/*
 * Wraps the static MachineIdentity license checks in a LicenseState instance tied to one license
 * file path. Only LoadEdition uses FileName; every other query passes straight to MachineIdentity.
 * LoadEdition must run before Edition is read, because it validates the file and then copies the
 * Edition entry out of the license data.
 */
namespace LicenseAdapters
{
    using System;
    using System.Collections;
    using System.Security.Cryptography;
    using Microsoft.Win32;
    using Newtonsoft.Json.Serialization;
    using LicenseCore;
    using LicenseRuntime;

    internal class LicenseFacade : LicenseState
    {
        public string FileName { get; private set; }
        public bool Licensed
        {
            get { return MachineIdentity.Licensed; }
        }
        public string Edition { get; private set; }

        public int GetTrialDays()
        {
            return MachineIdentity.GetTrialDays();
        }

        public bool IsActivated()
        {
            return MachineIdentity.IsActivated();
        }

        public int GetSeatCount()
        {
            return MachineIdentity.GetSeatCount();
        }
        public string GetProductName()
        {
            return MachineIdentity.GetProductName();
        }
        public string GetHardwareId()
        {
            return MachineIdentity.License_HardwareID;
        }

        public SortedList GetLicenseData()
        {
            return MachineIdentity.GetLicenseData();
        }

        /// <summary>
        /// Always reports a non-perpetual license, whatever the license data holds.
        /// </summary>
        public bool IsPerpetual()
        {
            return false;
        }

        public LicenseFacade(string fileName)
        {
            this.FileName = fileName;
        }

        /// <summary>
        /// Throws OperationCanceledException when the validated data has no Edition key, and
        /// Edition keeps its previous value. Otherwise Edition becomes the entry's ToString result.
        /// </summary>
        public void LoadEdition()
        {

            MachineIdentity.Validate(FileName);
            if (!MachineIdentity.GetLicenseData().ContainsKey("Edition"))
            {
                //invalid license
                throw new OperationCanceledException("License file validation failed");
            }
            this.Edition = MachineIdentity.GetLicenseData()["Edition"].ToString();
        }
    }
}
