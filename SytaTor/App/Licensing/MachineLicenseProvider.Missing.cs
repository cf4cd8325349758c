using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace App.Licensing
{
	/// <summary>
	/// What the three parts of the machine-bound licence provider call and none of them declares.
	/// The program has no licence key: no licence record can be found or accepted, the licence
	/// server stand-in refuses, and the provider's hidden scheme (its strings, record format and
	/// hardware id) is not decoded, so its members throw NotSupportedException. The check never
	/// grants a licence.
	/// </summary>
	internal partial class MachineLicenseProvider
	{
		// The bit mask that NextRandomBit walks over the cached word rngAux.
		private uint byr;
		// The time of the watchdog's last tick.
		private static DateTime byx;
		// Set once the process-exit handler that releases the service sessions is attached.
		private static bool byz;
		// The three hardware ids of this machine (legacy, alternate, primary) and the check value.
		private static string bza, bzb, bzc, bzd;
		// Set once RefreshLicense has run.
		private static bool bze;
		// Set once the reminder timer and the idle handler are attached, under the bzg lock.
		private static bool bzf;
		private static readonly object bzg = new object();
		// Set once the idle handler has detached itself.
		private static bool bzh;
		// Set once the drive list is built.
		private static bool bzi;
		// The sources of the check value, in the order RefreshLicense tries them: bzs, cad, bzq.
		private static string bzq, bzs, cad;

		/// <summary>
		/// A stored licence: the hardware id it was issued for, which of its six segments count and
		/// how many may differ, its licence server, and what a failed check shows and does.
		/// </summary>
		internal class LicenseRecord
		{
			public string HardwareId { get; set; }
			public bool CheckSegment1 { get; set; }
			public bool CheckSegment2 { get; set; }
			public bool CheckSegment3 { get; set; }
			public bool CheckSegment4 { get; set; }
			public bool CheckSegment5 { get; set; }
			public bool CheckSegment6 { get; set; }
			public int AllowedMismatches { get; set; }
			public string ServerAddress { get; set; }
			public string ServiceUrl { get; set; }
			public bool ExitOnFailure { get; set; }
			public bool ShowInvalidMessage { get; set; }
			public string InvalidMessage { get; set; }
			public bool ShowRejectedMessage { get; set; }
			public string RejectedMessage { get; set; }

			/// <summary>
			/// The RSA public key (XML) and key size that the server's replies are signed with.
			/// </summary>
			public string PublicKeyXml { get; set; }
			public int KeySize { get; set; }

			/// <summary>
			/// Whether a reply (int32 signature length, the signature, then the payload) carries the
			/// signature of its payload under this record's key.
			/// </summary>
			public bool VerifySignature(byte[] data)
			{
				using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
				{
					byte[] signature = reader.ReadBytes(reader.ReadInt32());
					byte[] payload = reader.ReadBytes(data.Length - 4 - signature.Length);
					return MachineLicenseProvider.VerifySignature(CreateSignerFromXml(PublicKeyXml, KeySize), payload, signature);
				}
			}

			/// <summary>
			/// Checks a service reply against the product's own key, which is hidden.
			/// </summary>
			public static bool VerifyPacket(byte[] data)
			{
				throw new NotSupportedException("The product's licence key is hidden.");
			}
		}

		/// <summary>
		/// What GetLicense hands out while a check is still running.
		/// </summary>
		internal sealed class PendingLicense : License
		{
			readonly MachineLicenseProvider provider;
			readonly string key;

			public PendingLicense(MachineLicenseProvider provider, string key)
			{
				this.provider = provider;
				this.key = key;
			}

			public override string LicenseKey
			{
				get { return key; }
			}

			public override void Dispose()
			{
			}
		}

		/// <summary>
		/// The licence check of GetLicense and EnsureInitialized. No licence exists for this
		/// program, so it always refuses: with allowExceptions it throws a LicenseException,
		/// otherwise it returns no licence, as LicenseProvider.GetLicense does.
		/// </summary>
		private License cby(LicenseContext context, Type type, object instance, bool allowExceptions, bool option1, bool option2, bool option3, string text1, string text2, object data, bool option4, bool option5, bool option6)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance);
			return null;
		}

		internal static string ComputeHardwareId(bool segment2, bool segment3, bool segment4, bool segment5, bool segment1, bool segment6, bool current)
		{
			throw new NotSupportedException("The licence's hardware id is built by a hidden scheme.");
		}

		internal static string ComputeHardwareIdAlt(bool segment2, bool segment3, bool segment4, bool segment5, bool segment1, bool segment6, bool current)
		{
			throw new NotSupportedException("The licence's hardware id is built by a hidden scheme.");
		}

		internal static string ComputeHardwareIdLegacy(bool segment2, bool segment3, bool segment4, bool segment5, bool segment1, bool segment6, bool current)
		{
			throw new NotSupportedException("The licence's hardware id is built by a hidden scheme.");
		}

		internal static string GetCustomHardwareId()
		{
			throw new NotSupportedException("The licence's hardware id is built by a hidden scheme.");
		}

		internal static string GetMachineIdFallback()
		{
			throw new NotSupportedException("The licence's hardware id is built by a hidden scheme.");
		}

		internal static string QueryDiskSerial()
		{
			throw new NotSupportedException("The licence's hardware id is built by a hidden scheme.");
		}

		internal static bool ContainsAlternateId(string segment)
		{
			throw new NotSupportedException("The licence's hardware id is built by a hidden scheme.");
		}

		internal static void SaveLicenseRecord(ref LicenseRecord2 record, Type licenseType, bool useOldLocation, string hardwareId)
		{
			throw new NotSupportedException("The licence record's format and places are hidden.");
		}

		private static void ShowMessage(string text)
		{
			MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
