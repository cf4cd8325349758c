using System;

namespace App.Licensing
{
	/// <summary>
	/// The licence record stored on this machine: its revision (the highest wins), the machine's
	/// ids and the check value. Its stored form is encrypted by a hidden scheme that is not decoded.
	/// </summary>
	internal class LicenseRecord2
	{
		public int Revision { get; set; }

		public string MachineInfo { get; set; }

		public string CheckValue { get; set; }

		public void Load(string text, byte[] key, byte[] iv)
		{
			throw new NotSupportedException("The licence record's format is hidden.");
		}
	}
}
