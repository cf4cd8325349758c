/*
 * Validates this machine's license and supplies the pseudo-random numbers the licensing code draws
 * from. The generator is an xorshift128 step over the four shared words rngX, rngY, rngZ and rngW.
 * To validate, ValidateLicenseResponse and ValidateViaService send a fresh 8-byte nonce and the
 * hardware identifier to a server, check the signed reply echoes that nonce, then open a session
 * with a renew timer. Any failure goes through ShowInvalidLicense or ShowRejectedLicense, which
 * can show a message and end the process. RefreshLicense collects stored license records from the
 * registry, folders and files, keeping the highest Revision, and regenerates machine identifiers
 * when none were loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading.Tasks;

namespace App.Licensing
{
	internal partial class MachineLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Writes each generator output into c low byte first, working on local copies of the state
		/// and storing them back at the end. The state advances one step per four bytes, rounded
		/// up. For a 10-byte array that is two full steps plus one more for the last 2 bytes, and
		/// the top two bytes of that last word are dropped.
		/// </summary>
		internal void FillRandomBytes(byte[] c)
		{
			uint num = this.rngX;
			uint num2 = this.rngY;
			uint num3 = this.rngZ;
			uint num4 = this.rngW;
			int num5 = 0;
			// Runs only while four bytes still fit. For arrays of 0 to 3 bytes, Length - 3 is zero
			// or less, so the loop is skipped and only the tail code runs.
			while (num5 < c.Length - 3)
			{
				uint num6 = (num ^ num << 11);
				num = num2;
				num2 = num3;
				num3 = num4;
				num4 = (num4 ^ num4 >> 19 ^ (num6 ^ num6 >> 8));
				c[num5++] = (byte)num4;
				c[num5++] = (byte)(num4 >> 8);
				c[num5++] = (byte)(num4 >> 16);
				c[num5++] = (byte)(num4 >> 24);
			}
			// Handles the 1 to 3 bytes left over after the full words, using one more generator
			// step and writing only as many bytes as remain.
			if (num5 < c.Length)
			{
				uint num7 = (num ^ num << 11);
				num = num2;
				num2 = num3;
				num3 = num4;
				num4 = (num4 ^ num4 >> 19 ^ (num7 ^ num7 >> 8));
				c[num5++] = (byte)num4;
				if (num5 < c.Length)
				{
					c[num5++] = (byte)(num4 >> 8);
					if (num5 < c.Length)
					{
						c[num5++] = (byte)(num4 >> 16);
						if (num5 < c.Length)
						{
							c[num5] = (byte)(num4 >> 24);
						}
					}
				}
			}
			// Storing the advanced state is what makes later calls to this method or the other
			// generator methods continue the same sequence instead of repeating it.
			this.rngX = num;
			this.rngY = num2;
			this.rngZ = num3;
			this.rngW = num4;
		}

		/// <summary>
		/// Performs one generator step and returns the new rngW. Every random method here shares
		/// this state, so interleaved calls consume one common stream.
		/// </summary>
		internal uint NextRandomUInt()
		{
			uint num = (this.rngX ^ this.rngX << 11);
			this.rngX = this.rngY;
			this.rngY = this.rngZ;
			this.rngZ = this.rngW;
			return this.rngW = (this.rngW ^ this.rngW >> 19 ^ (num ^ num >> 8));
		}

		/// <summary>
		/// Same step as NextRandomUInt, but the top bit is cleared so the result lies in 0 to
		/// int.MaxValue. For example, an output of 0x80000005 is returned as 5.
		/// </summary>
		internal int NextRandomInt()
		{
			uint num = (this.rngX ^ this.rngX << 11);
			this.rngX = this.rngY;
			this.rngY = this.rngZ;
			this.rngZ = this.rngW;
			return (int)(2147483647u & (this.rngW = (this.rngW ^ this.rngW >> 19 ^ (num ^ num >> 8))));
		}

		/// <summary>
		/// byr is a one-bit mask walking from bit 31 down to bit 0 of the cached word rngAux. A mask
		/// of 1 means bit 0 was used, so a fresh word is drawn and reading restarts at bit 31.
		/// Returns true when the selected bit is 0.
		/// </summary>
		internal bool NextRandomBit()
		{
			if (this.byr == 1u)
			{
				uint num = (this.rngX ^ this.rngX << 11);
				this.rngX = this.rngY;
				this.rngY = this.rngZ;
				this.rngZ = this.rngW;
				// The new word becomes both generator state and the cached word rngAux. The mask
				// restarts at bit 31 (0x80000000) and that bit is tested right away.
				this.rngAux = (this.rngW = (this.rngW ^ this.rngW >> 19 ^ (num ^ num >> 8)));
				this.byr = 2147483648u;
				return ((this.rngAux & this.byr) == 0u);
			}
			// Shifts the mask before testing, so after a fresh draw has used bit 31, later calls
			// read bits 30 down to 0. When the mask reaches 1, the next call draws again.
			return ((this.rngAux & (this.byr = this.byr >> 1)) == 0u);
		}

		/// <summary>
		/// Compares the current time with byx, the time recorded at the previous tick. If they are
		/// less than one second apart (10,000,000 file-time units of 100 ns), the process ends with
		/// exit code 1. byx is then set to now. Math.Abs makes the check work in both directions.
		/// </summary>
		private static void OnWatchdogElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (Math.Abs(DateTime.Now.ToFileTimeUtc() - MachineLicenseProvider.byx.ToFileTimeUtc()) < 10000000L)
			{
				MachineLicenseProvider.TerminateProcess(MachineLicenseProvider.GetCurrentProcess(), 1);
			}
			MachineLicenseProvider.byx = DateTime.Now.AddSeconds(0.0);
		}

		/// <summary>
		/// Compares length bytes of outerArray starting at outerStartPos with smallerArray starting
		/// at smallerStartPos. It returns false instead of throwing when either range runs past its
		/// array's end. A length of 0 returns true. The validators use it to check bytes 1 to 8 of
		/// a reply against the 8-byte nonce.
		/// </summary>
		private static bool BytesEqual(byte[] outerArray, byte[] smallerArray, int outerStartPos, int smallerStartPos, int length)
		{
			bool result;
			if (outerStartPos + length > outerArray.Length)
			{
				result = false;
			}
			else if (smallerStartPos + length > smallerArray.Length)
			{
				result = false;
			}
			else
			{
				for (int i = 0; i < length; i++)
				{
					if (outerArray[outerStartPos + i] != smallerArray[smallerStartPos + i])
					{
						result = false;
						return result;
					}
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Order matters: when a message will be shown with ExitOnFailure, the watchdog timer (only
		/// once the drive scan is done) and the main-window disable happen before the blocking
		/// message. Failure is always reported to ApplicationHost, and termination comes last.
		/// </summary>
		private static void ShowInvalidLicense(LicenseRecord finalAddKeyObject)
		{
			if (finalAddKeyObject.ShowInvalidMessage)
			{
				string key = finalAddKeyObject.InvalidMessage;
				if (finalAddKeyObject.ExitOnFailure)
				{
					if (MachineLicenseProvider.DriveScanDone)
					{
						// The first tick is delayed by CurrentDriveIndex milliseconds, then the
						// timer repeats every 30 seconds.
						ProcessWatchdog.WatchTimer = new System.Threading.Timer(new System.Threading.TimerCallback(new ProcessWatchdog().OnWatch), null, MachineLicenseProvider.CurrentDriveIndex, 30000);
					}
					try
					{
						// Errors are swallowed, for example when the process has no main window
						// handle to disable.
						MachineLicenseProvider.EnableWindow(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, false);
					}
					catch
					{
					}
				}
				ShowMessage(key);
			}
			// Runs whether or not a message was shown, so the host learns of every failure.
			ApplicationHost.LicenseState.NotifyLicenseFailure();
			if (finalAddKeyObject.ExitOnFailure)
			{
				try
				{
					MachineLicenseProvider.TerminateProcess(MachineLicenseProvider.GetCurrentProcess(), 1);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Follows the same steps as ShowInvalidLicense but uses the rejected-message flag and
		/// text.
		/// </summary>
		private static void ShowRejectedLicense(LicenseRecord finalAddKeyObject)
		{
			if (finalAddKeyObject.ShowRejectedMessage)
			{
				string key = finalAddKeyObject.RejectedMessage;
				if (finalAddKeyObject.ExitOnFailure)
				{
					if (MachineLicenseProvider.DriveScanDone)
					{
						ProcessWatchdog.WatchTimer = new System.Threading.Timer(new System.Threading.TimerCallback(new ProcessWatchdog().OnWatch), null, MachineLicenseProvider.CurrentDriveIndex, 30000);
					}
					try
					{
						MachineLicenseProvider.EnableWindow(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, false);
					}
					catch
					{
					}
				}
				ShowMessage(key);
			}
			ApplicationHost.LicenseState.NotifyLicenseFailure();
			if (finalAddKeyObject.ExitOnFailure)
			{
				try
				{
					MachineLicenseProvider.TerminateProcess(MachineLicenseProvider.GetCurrentProcess(), 1);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Builds a request packet, sends it to one or more servers, then sorts the reply into
		/// Rejected, Invalid or success. On success it installs LocalLicenseSession.Current. Any
		/// exception is caught and reported as Invalid. hideError suppresses the failure handlers
		/// but not the status value.
		/// </summary>
		internal static bool ValidateLicenseResponse(
			byte[] key, byte[] iv, byte[] startMessage, LicenseRecord finalAddKeyObject, LicenseRecord finalProcessPacketObject, ref LicenseTypes.LicenseStatus status, bool hideError
		)
		{
			try
			{
				// A new 8-byte nonce from the cryptographic generator. The server must echo it,
				// which ties the reply to this request. The same bytes, read as a ulong, go to the
				// session.
				RandomNumberGenerator random = RandomNumberGenerator.Create();
				byte[] array = new byte[8];
				random.GetBytes(array);
				ulong key2 = BitConverter.ToUInt64(array, 0);
				byte[] array2 = Encoding.Unicode.GetBytes(ComputeHardwareId(true, true, true, true, true, true, true));
				string text = GetCustomHardwareId();
				// A custom hardware id replaces the computed one only when it is non-empty and
				// differs from StringTable entry 230.
				if (text != null && text.Length > 0 && text != Support.StringTable.Get(230))
				{
					array2 = Encoding.Unicode.GetBytes(text);
				}
				byte[] array3 = BitConverter.GetBytes(startMessage.Length);
				// Layout: byte 0 = 0, bytes 1-8 nonce, byte 9 hardware-id byte count, bytes 10-13
				// Int32 length of startMessage, then the id, then startMessage. A 29-character
				// UTF-16 id (58 bytes) with a 20-byte message gives 14 + 58 + 20 = 92 bytes. An id
				// longer than 255 bytes makes Convert.ToByte throw, which ends as Invalid.
				byte[] array4 = new byte[14 + array2.Length + startMessage.Length];
				array4[0] = 0;
				Array.Copy(array, 0, array4, 1, 8);
				array4[9] = Convert.ToByte(array2.Length);
				Array.Copy(array3, 0, array4, 10, 4);
				Array.Copy(array2, 0, array4, 14, array2.Length);
				Array.Copy(startMessage, 0, array4, 14 + array2.Length, startMessage.Length);
				byte[] array5 = null;
				// Records which address actually answered, so the session renews against that
				// server.
				string text2 = finalAddKeyObject.ServerAddress;
				// The address is split on ';' only when StringTable entry 284 appears after
				// position 0. A match at index 0 leaves the whole string as one address.
				if (finalAddKeyObject.ServerAddress.IndexOf(Support.StringTable.Get(284)) > 0)
				{
					string[] array6 = finalAddKeyObject.ServerAddress.Split(new char[] { ';' });
					Exception ex = null;
					for (int i = 0; i < array6.Length; i++)
					{
						try
						{
							string text3 = array6[i].Trim();
							LicenseVerifier verifier = new LicenseVerifier(text3);
							array5 = verifier.Send(array4);
							if (array5 != null && array5.Length > 0)
							{
								text2 = text3;
								break;
							}
						}
						catch (Exception ex2)
						{
							ex = ex2;
						}
					}
					// The last exception is rethrown only if no server gave a non-empty reply. If
					// every server returned empty without throwing, the code falls through to the
					// Invalid branch.
					if ((array5 == null || array5.Length == 0) && ex != null)
					{
						throw ex;
					}
				}
				else
				{
					LicenseVerifier verifier2 = new LicenseVerifier(finalAddKeyObject.ServerAddress);
					array5 = verifier2.Send(array4);
				}
				// A first byte of 1 in the raw, still encrypted reply means rejection, and it is
				// checked before any decryption.
				if (array5 != null && array5.Length > 0 && array5[0] == 1)
				{
					status = LicenseTypes.LicenseStatus.Rejected;
					if (!hideError)
					{
						ShowRejectedLicense(finalProcessPacketObject);
					}
					return false;
				}
				if (array5 == null || array5.Length == 0)
				{
					status = LicenseTypes.LicenseStatus.Invalid;
					if (!hideError)
					{
						ShowInvalidLicense(finalProcessPacketObject);
					}
					return false;
				}
				byte[] array7 = new byte[0];
				// Decrypts in CBC mode with the caller's key and IV. Padding follows whatever
				// CreateCipher configured. If the final block does not decrypt cleanly, an
				// exception is thrown and the result is Invalid.
				SymmetricAlgorithm symmetricAlgorithm = Support.StringTable.CreateCipher();
				symmetricAlgorithm.Mode = CipherMode.CBC;
				ICryptoTransform transform = symmetricAlgorithm.CreateDecryptor(key, iv);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
				cryptoStream.Write(array5, 0, array5.Length);
				cryptoStream.FlushFinalBlock();
				array7 = memoryStream.ToArray();
				memoryStream.Close();
				cryptoStream.Close();
				// Decrypted layout: an Int32 signature length, the signature, then the payload.
				// The payload length is total - 4 - signature length.
				if (finalProcessPacketObject.VerifySignature(array7))
				{
					MemoryStream input = new MemoryStream(array7);
					BinaryReader binaryReader = new BinaryReader(input);
					input.Position = 0L;
					byte[] signature = binaryReader.ReadBytes(binaryReader.ReadInt32());
					byte[] array8 = binaryReader.ReadBytes((int)(input.Length - 4L - signature.Length));
					binaryReader.Close();
					// Payload: byte 0 status (0 means accepted), bytes 1-8 the echoed nonce, 9-24
					// the server GUID, 25-28 an Int32 passed to the session, and 29-32 the renew
					// interval in seconds. A nonzero status means Rejected, and a nonce mismatch
					// means Invalid.
					if (array8.Length > 0 && array8[0] == 0)
					{
						if (MachineLicenseProvider.BytesEqual(array, array8, 0, 1, 8))
						{
							byte[] array9 = new byte[16];
							Array.Copy(array8, 9, array9, 0, 16);
							Guid uniqueServerId = new Guid(array9);
							int num = BitConverter.ToInt32(array8, 25);
							int num2 = BitConverter.ToInt32(array8, 29);
							// Only one local session is kept, so the previous one is closed before
							// it is replaced.
							if (LocalLicenseSession.Current != null)
							{
								LocalLicenseSession.Current.Close();
							}
							LocalLicenseSession.Current = new LocalLicenseSession(key2, array2, uniqueServerId, num, text2, num2, finalProcessPacketObject);
							// The renew timer first fires after the interval and then repeats at
							// it. For example, 300 seconds gives 300000 ms for both.
							LocalLicenseSession.Current.RenewTimer = new System.Threading.Timer(new System.Threading.TimerCallback(LocalLicenseSession.Current.OnRenew), null, num2 * 1000, num2 * 1000);
							return true;
						}
						status = LicenseTypes.LicenseStatus.Invalid;
						if (!hideError)
						{
							ShowInvalidLicense(finalProcessPacketObject);
						}
						return false;
					}
					else
					{
						status = LicenseTypes.LicenseStatus.Rejected;
						if (!hideError)
						{
							ShowRejectedLicense(finalProcessPacketObject);
						}
						return false;
					}
				}
				else
				{
					status = LicenseTypes.LicenseStatus.Invalid;
					if (!hideError)
					{
						ShowInvalidLicense(finalProcessPacketObject);
					}
					return false;
				}
			}
			catch (Exception)
			{
				// Network, decryption and parsing failures all end here as Invalid.
				status = LicenseTypes.LicenseStatus.Invalid;
				if (!hideError)
				{
					ShowInvalidLicense(finalProcessPacketObject);
				}
				return false;
			}
		}

		/// <summary>
		/// Releases every registered service session when the process exits. Errors are ignored
		/// because the process is ending anyway.
		/// </summary>
		private static void OnProcessExit(object sender, EventArgs e)
		{
			try
			{
				ServiceLicenseSession.ReleaseAll(true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds a request like ValidateLicenseResponse but sends it through a NetTcp WCF channel,
		/// calling Activate. The reply is checked with LicenseRecord.VerifyPacket without
		/// decryption. On success a ServiceLicenseSession is registered and its SessionKey is
		/// returned through serverUrl.
		/// </summary>
		internal static bool ValidateViaService(
			byte[] key, byte[] iv, LicenseRecord finalAddKeyObject, LicenseRecord finalProcessPacketObject, ref LicenseTypes.LicenseStatus status, bool hideError, bool isHelperServer, out string serverUrl, SecurityMode securityMode, NetworkCredential networkCredential
		)
		{
			serverUrl = "";
			try
			{
				// byz makes sure the ProcessExit handler is attached only once, however many times
				// this method runs.
				if (!MachineLicenseProvider.byz)
				{
					MachineLicenseProvider.byz = true;
					AppDomain.CurrentDomain.ProcessExit += new EventHandler(MachineLicenseProvider.OnProcessExit);
				}
				RandomNumberGenerator random = RandomNumberGenerator.Create();
				byte[] array = new byte[8];
				random.GetBytes(array);
				ulong key2 = BitConverter.ToUInt64(array, 0);
				byte[] array2 = Encoding.Unicode.GetBytes(ComputeHardwareId(true, true, true, true, true, true, true));
				string text = GetCustomHardwareId();
				if (text != null && text.Length > 0 && text != Support.StringTable.Get(230))
				{
					array2 = Encoding.Unicode.GetBytes(text);
				}
				byte[] bytes = Encoding.Unicode.GetBytes(Environment.MachineName);
				// Layout: byte 0 = 0, bytes 1-8 nonce, byte 9 id byte count, the id, one byte for
				// the machine-name byte count, then the UTF-16 machine name. A 58-byte id and a
				// four-character name (8 bytes) give 11 + 58 + 8 = 77 bytes.
				byte[] array3 = new byte[11 + array2.Length + bytes.Length];
				array3[0] = 0;
				Array.Copy(array, 0, array3, 1, 8);
				array3[9] = Convert.ToByte(array2.Length);
				Array.Copy(array2, 0, array3, 10, array2.Length);
				array3[10 + array2.Length] = Convert.ToByte(bytes.Length);
				Array.Copy(bytes, 0, array3, 11 + array2.Length, bytes.Length);
				EndpointAddress to = new EndpointAddress(new Uri(finalAddKeyObject.ServiceUrl), new AddressHeader[0]);
				NetTcpBinding netTcpBinding = new NetTcpBinding(securityMode);
				netTcpBinding.MaxConnections = 4500;
				ChannelFactory<ILicenseService> channelFactory = new ChannelFactory<ILicenseService>(netTcpBinding, to);
				if (networkCredential != null)
				{
					channelFactory.Credentials.Windows.ClientCredential = networkCredential;
				}
				// The channel and its factory are passed to the session object once it is created.
				ILicenseService service = channelFactory.CreateChannel();
				byte[] array4 = service.Activate(array3);
				// Same reply rule as the direct path: an empty reply is Invalid and a leading 1 is
				// Rejected.
				if (array4 != null && array4.Length > 0 && array4[0] == 1)
				{
					status = LicenseTypes.LicenseStatus.Rejected;
					if (!hideError)
					{
						ShowRejectedLicense(finalProcessPacketObject);
					}
					return false;
				}
				if (array4 == null || array4.Length == 0)
				{
					status = LicenseTypes.LicenseStatus.Invalid;
					if (!hideError)
					{
						ShowInvalidLicense(finalProcessPacketObject);
					}
					return false;
				}

				byte[] array8 = array4;
				if (LicenseRecord.VerifyPacket(array8))
				{
					MemoryStream input = new MemoryStream(array8);
					BinaryReader binaryReader = new BinaryReader(input);
					input.Position = 0L;
					byte[] array9 = binaryReader.ReadBytes(binaryReader.ReadInt32());
					byte[] array10 = binaryReader.ReadBytes((int)(input.Length - 4L - array9.Length));
					binaryReader.Close();
					if (array10.Length > 0 && array10[0] == 0)
					{
						// Payload offsets match ValidateLicenseResponse: status, nonce at 1-8,
						// GUID at 9-24, then two Int32 values at 25 and 29.
						if (MachineLicenseProvider.BytesEqual(array, array10, 0, 1, 8))
						{
							byte[] array11 = new byte[16];
							Array.Copy(array10, 9, array11, 0, 16);
							Guid uniqueServerId = new Guid(array11);
							int num = BitConverter.ToInt32(array10, 25);
							int num2 = BitConverter.ToInt32(array10, 29);
							if (isHelperServer)
							{
								// For a helper server, every existing service session is closed
								// before the new one is registered.
								ServiceLicenseSession.CloseAll();
							}
							ServiceLicenseSession session = new ServiceLicenseSession(key2, array2, uniqueServerId, num, finalAddKeyObject.ServiceUrl, num2, finalProcessPacketObject, service, channelFactory);
							// The session also gets its own binding with the same security mode
							// and connection limit, along with the URL and credential.
							NetTcpBinding netTcpBinding2 = new NetTcpBinding(securityMode);
							netTcpBinding2.MaxConnections = 4500;
							session.Binding = netTcpBinding2;
							session.ServiceUrl = finalAddKeyObject.ServiceUrl;
							session.Credential = networkCredential;
							ServiceLicenseSession.Register(session.SessionKey, session);
							session.RenewTimer = new System.Threading.Timer(new System.Threading.TimerCallback(session.OnRenew), null, num2 * 1000, num2 * 1000);
							// Callers receive the session key, not the URL, even though the
							// parameter is named serverUrl.
							serverUrl = session.SessionKey;
							return true;
						}
						status = LicenseTypes.LicenseStatus.Invalid;
						if (!hideError)
						{
							ShowInvalidLicense(finalProcessPacketObject);
						}
						return false;
					}
					else
					{
						status = LicenseTypes.LicenseStatus.Rejected;
						if (!hideError)
						{
							ShowRejectedLicense(finalProcessPacketObject);
						}
						return false;
					}
				}
				else
				{
					status = LicenseTypes.LicenseStatus.Invalid;
					if (!hideError)
					{
						ShowInvalidLicense(finalProcessPacketObject);
					}
					return false;
				}
			}
			catch (Exception)
			{
				status = LicenseTypes.LicenseStatus.Invalid;
				if (!hideError)
				{
					ShowInvalidLicense(finalProcessPacketObject);
				}
				return false;
			}
		}

		/// <summary>
		/// Background-worker entry point that always forces a refresh.
		/// </summary>
		private static void OnRefreshWork(object sender, DoWorkEventArgs e)
		{
			RefreshLicense(true);
		}

		/// <summary>
		/// bze limits unforced runs to the first call. force bypasses that guard and also skips
		/// reusing stored machine info. Each loader replaces the record only with a strictly higher
		/// Revision, so the newest record across registry, assembly folder, drive folders and the
		/// CommonApplicationData file wins.
		/// </summary>
		internal static void RefreshLicense(bool force)
		{
			if (!MachineLicenseProvider.bze || force)
			{
				MachineLicenseProvider.bze = true;
				string HardwareID = "";
				bool IsMachineCodeGenerated = false;
				LicenseRecord2 licenseRecord = null;
				try
				{
					HardwareID = BuildLicenseKey(false);
					ReadRegistryLicense(ref licenseRecord, null, HardwareID);
					ReadAssemblyLicense(ref licenseRecord, typeof(MachineLicenseProvider), HardwareID);
					LoadLicenseFile(ref licenseRecord, null, HardwareID);
					if (!force && licenseRecord != null && licenseRecord.MachineInfo != null && licenseRecord.MachineInfo.Length > 0)
					{
						// Stored MachineInfo must split into at least three parts. With fewer, or
						// with a bad Base64 CheckValue, an exception is caught, the flag stays
						// false, and the identifiers are recomputed below.
						string[] array = licenseRecord.MachineInfo.Split(new char[]
						{
								'\\'
						}, StringSplitOptions.RemoveEmptyEntries);
						MachineLicenseProvider.bza = array[0].Trim();
						MachineLicenseProvider.bzb = array[1].Trim();
						MachineLicenseProvider.bzc = array[2].Trim();
						MachineLicenseProvider.bzd = Encoding.Unicode.GetString(Convert.FromBase64String(licenseRecord.CheckValue));
						IsMachineCodeGenerated = true;
					}
				}
				catch
				{
				}
				int xForCustomerId = GetCheckValue();
				// A GetCheckValue result equal to this constant always forces recomputation, even
				// if stored info was loaded.
				if (xForCustomerId == 1718264361)
				{
					IsMachineCodeGenerated = false;
				}
				if (!IsMachineCodeGenerated)
				{
					// bzd takes the first non-empty value among bzs, cad and bzq. If all are
					// empty, bzd keeps its previous value. The results are then written back
					// through SaveLicenseRecord.
					MachineLicenseProvider.bza = ComputeHardwareIdLegacy(true, true, true, true, true, true, false);
					MachineLicenseProvider.bzb = ComputeHardwareIdAlt(true, true, true, true, true, true, false);
					MachineLicenseProvider.bzc = ComputeHardwareId(true, true, true, true, true, true, false);
					if (MachineLicenseProvider.bzs != null && MachineLicenseProvider.bzs.Length > 0)
					{
						MachineLicenseProvider.bzd = MachineLicenseProvider.bzs;
					}
					else if (MachineLicenseProvider.cad != null && MachineLicenseProvider.cad.Length > 0)
					{
						MachineLicenseProvider.bzd = MachineLicenseProvider.cad;
					}
					else if (MachineLicenseProvider.bzq != null && MachineLicenseProvider.bzq.Length > 0)
					{
						MachineLicenseProvider.bzd = MachineLicenseProvider.bzq;
					}
					if (licenseRecord == null)
					{
						licenseRecord = new LicenseRecord2();
					}
					licenseRecord.MachineInfo = string.Concat(new string[]
					{
							MachineLicenseProvider.bza,
							Support.StringTable.Get(290),
							MachineLicenseProvider.bzb,
							Support.StringTable.Get(290),
							MachineLicenseProvider.bzc
					});
					licenseRecord.CheckValue = Convert.ToBase64String(Encoding.Unicode.GetBytes(MachineLicenseProvider.bzd));
					SaveLicenseRecord(ref licenseRecord, typeof(MachineLicenseProvider), false, HardwareID);
				}
				bool hasLock = false;
				try
				{
					// The lock guards the one-time setup. The reminder timer (500 ms due time and
					// period) and the Idle handler start only on an unforced run that reused
					// stored machine info, and bzf keeps them to a single start.
					System.Threading.Monitor.Enter(MachineLicenseProvider.bzg, ref hasLock);
					if (!force)
					{
						if (IsMachineCodeGenerated)
						{
							if (!MachineLicenseProvider.bzf)
							{
								MachineLicenseProvider.bzf = true;
								ReminderScheduler.ReminderTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ReminderScheduler.OnReminder), null, 500, 500);
								ApplicationHost.LicenseState.Idle += new ApplicationHost.LicenseState.ApplicationIdleHandler(MachineLicenseProvider.OnApplicationIdle);
							}
						}
					}
				}
				finally
				{
					if (hasLock)
					{
						System.Threading.Monitor.Exit(MachineLicenseProvider.bzg);
					}
				}
			}
		}

		/// <summary>
		/// On its first call it unsubscribes itself from Idle. bzh keeps the removal from
		/// repeating. Removing with a new delegate works because delegates to the same static
		/// method compare equal.
		/// </summary>
		private static void OnApplicationIdle()
		{
			if (!MachineLicenseProvider.bzh)
			{
				MachineLicenseProvider.bzh = true;
				try
				{
					ApplicationHost.LicenseState.Idle -= new ApplicationHost.LicenseState.ApplicationIdleHandler(OnApplicationIdle);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The stored HardwareId and each computed id have 29 characters: six 4-character segments
		/// at offsets 0, 5, 10, 15, 20 and 25. Mismatches are counted only for segments whose
		/// CheckSegment flag is set. The ref flags record matches from the first computed id only,
		/// whatever the check flags say. A computed id that is not 29 characters long returns
		/// false.
		/// </summary>
		internal static bool EvaluateLicenseMatch(
			int maxErrorCount, LicenseRecord finalAddKeyObject, ref bool cpuIdMatched, ref bool ch4Matched, ref bool ch5Matched, ref bool dhy8Matched, ref bool mac8Matched, ref bool windowsPublicKeyMatched
		)
		{
			cpuIdMatched = false;
			ch4Matched = false;
			ch5Matched = false;
			dhy8Matched = false;
			mac8Matched = false;
			windowsPublicKeyMatched = false;
			string text = ComputeHardwareId(finalAddKeyObject.CheckSegment2, finalAddKeyObject.CheckSegment3, finalAddKeyObject.CheckSegment4, finalAddKeyObject.CheckSegment5, finalAddKeyObject.CheckSegment1, finalAddKeyObject.CheckSegment6, true);
			if (text.Length == 29)
			{
				int num = 0;
				if (finalAddKeyObject.CheckSegment1 && finalAddKeyObject.HardwareId.Substring(0, 4) != text.Substring(0, 4))
				{
					num++;
				}
				if (finalAddKeyObject.HardwareId.Substring(0, 4) == text.Substring(0, 4))
				{
					windowsPublicKeyMatched = true;
				}
				if (finalAddKeyObject.CheckSegment2 && finalAddKeyObject.HardwareId.Substring(5, 4) != text.Substring(5, 4))
				{
					num++;
				}
				if (finalAddKeyObject.HardwareId.Substring(5, 4) == text.Substring(5, 4))
				{
					cpuIdMatched = true;
				}
				if (finalAddKeyObject.CheckSegment3 && finalAddKeyObject.HardwareId.Substring(10, 4) != text.Substring(10, 4) && !ContainsMac(finalAddKeyObject.HardwareId.Substring(10, 4)))
				{
					num++;
				}
				if (finalAddKeyObject.HardwareId.Substring(10, 4) == text.Substring(10, 4))
				{
					ch4Matched = true;
				}
				else if (ContainsMac(finalAddKeyObject.HardwareId.Substring(10, 4)))
				{
					ch4Matched = true;
				}
				if (finalAddKeyObject.CheckSegment4 && finalAddKeyObject.HardwareId.Substring(15, 4) != text.Substring(15, 4))
				{
					num++;
				}
				if (finalAddKeyObject.HardwareId.Substring(15, 4) == text.Substring(15, 4))
				{
					ch5Matched = true;
				}
				if (finalAddKeyObject.CheckSegment5 && finalAddKeyObject.HardwareId.Substring(20, 4) != text.Substring(20, 4) && !ContainsAlternateId(finalAddKeyObject.HardwareId.Substring(20, 4)))
				{
					num++;
				}
				if (finalAddKeyObject.HardwareId.Substring(20, 4) == text.Substring(20, 4))
				{
					dhy8Matched = true;
				}
				else if (ContainsAlternateId(finalAddKeyObject.HardwareId.Substring(20, 4)))
				{
					dhy8Matched = true;
				}
				if (finalAddKeyObject.CheckSegment6 && finalAddKeyObject.HardwareId.Substring(25, 4) != text.Substring(25, 4))
				{
					num++;
				}
				if (finalAddKeyObject.HardwareId.Substring(25, 4) == text.Substring(25, 4))
				{
					mac8Matched = true;
				}
				// If the mismatches exceed AllowedMismatches, the alternate scheme is tried, then
				// the legacy one, without the MAC or alternate-id allowances. For example, with
				// AllowedMismatches 1 and two checked segments differing (count 2), the alternate
				// id is tried. If that id is not 29 characters, the previous count carries over.
				if (finalAddKeyObject.AllowedMismatches - num < 0)
				{
					text = ComputeHardwareIdAlt(finalAddKeyObject.CheckSegment2, finalAddKeyObject.CheckSegment3, finalAddKeyObject.CheckSegment4, finalAddKeyObject.CheckSegment5, finalAddKeyObject.CheckSegment1, finalAddKeyObject.CheckSegment6, true);
					if (text.Length == 29)
					{
						num = 0;
						if (finalAddKeyObject.CheckSegment1 && finalAddKeyObject.HardwareId.Substring(0, 4) != text.Substring(0, 4))
						{
							num++;
						}
						if (finalAddKeyObject.CheckSegment2 && finalAddKeyObject.HardwareId.Substring(5, 4) != text.Substring(5, 4))
						{
							num++;
						}
						if (finalAddKeyObject.CheckSegment3 && finalAddKeyObject.HardwareId.Substring(10, 4) != text.Substring(10, 4))
						{
							num++;
						}
						if (finalAddKeyObject.CheckSegment4 && finalAddKeyObject.HardwareId.Substring(15, 4) != text.Substring(15, 4))
						{
							num++;
						}
						if (finalAddKeyObject.CheckSegment5 && finalAddKeyObject.HardwareId.Substring(20, 4) != text.Substring(20, 4))
						{
							num++;
						}
						if (finalAddKeyObject.CheckSegment6 && finalAddKeyObject.HardwareId.Substring(25, 4) != text.Substring(25, 4))
						{
							num++;
						}
					}
					if (finalAddKeyObject.AllowedMismatches - num < 0)
					{
						text = ComputeHardwareIdLegacy(finalAddKeyObject.CheckSegment2, finalAddKeyObject.CheckSegment3, finalAddKeyObject.CheckSegment4, finalAddKeyObject.CheckSegment5, finalAddKeyObject.CheckSegment1, finalAddKeyObject.CheckSegment6, true);
						if (text.Length == 29)
						{
							num = 0;
							if (finalAddKeyObject.CheckSegment1 && finalAddKeyObject.HardwareId.Substring(0, 4) != text.Substring(0, 4))
							{
								num++;
							}
							if (finalAddKeyObject.CheckSegment2 && finalAddKeyObject.HardwareId.Substring(5, 4) != text.Substring(5, 4))
							{
								num++;
							}
							if (finalAddKeyObject.CheckSegment3 && finalAddKeyObject.HardwareId.Substring(10, 4) != text.Substring(10, 4))
							{
								num++;
							}
							if (finalAddKeyObject.CheckSegment4 && finalAddKeyObject.HardwareId.Substring(15, 4) != text.Substring(15, 4))
							{
								num++;
							}
							if (finalAddKeyObject.CheckSegment5 && finalAddKeyObject.HardwareId.Substring(20, 4) != text.Substring(20, 4))
							{
								num++;
							}
							if (finalAddKeyObject.CheckSegment6 && finalAddKeyObject.HardwareId.Substring(25, 4) != text.Substring(25, 4))
							{
								num++;
							}
						}
						if (finalAddKeyObject.AllowedMismatches - num < 0)
						{
							// As a last resort, a stored id exactly equal to the custom id (and
							// not StringTable entry 230) resets the count to zero.
							text = GetCustomHardwareId();
							if (finalAddKeyObject.HardwareId == text && text != Support.StringTable.Get(230))
							{
								num = 0;
							}
						}
					}
				}
				// The final decision compares the count with maxErrorCount, not AllowedMismatches.
				// For example, a count of 1 with maxErrorCount 1 passes.
				if (maxErrorCount - num < 0)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads registry entries under ErrorMessage first, when requested, then LastCode. Which
		/// record wins depends on Revision, not on this order.
		/// </summary>
		internal static void LoadRegistryLicenses(ref LicenseRecord2 licenseKeyObject, string registryKeyPrefix, bool useOldLocation)
		{
			if (useOldLocation)
			{
				ReadRegistryLicense(ref licenseKeyObject, registryKeyPrefix, MachineLicenseProvider.ErrorMessage);
			}
			ReadRegistryLicense(ref licenseKeyObject, registryKeyPrefix, MachineLicenseProvider.LastCode);
		}

		/// <summary>
		/// Probes CurrentUser, ClassesRoot, Users and LocalMachine in that order. The subkey is
		/// base + parameter + StringTable entry 290. With no prefix, base cea is tried before cec.
		/// An error in one hive is swallowed so the remaining hives are still read.
		/// </summary>
		internal static void ReadRegistryLicense(ref LicenseRecord2 licenseKeyObject, string registryKeyPrefix, string registryKeyParameter)
		{
			int num = 0;
			while (num < 4)
			{
				try
				{
					string text = LicenseRegistryKeys.cea;
					string text2 = LicenseRegistryKeys.cec;
					string str = registryKeyParameter + Support.StringTable.Get(290);
					Microsoft.Win32.RegistryKey registryKey = null;
					switch (num)
					{
					case 0:
						registryKey = Microsoft.Win32.Registry.CurrentUser;
						break;
					case 1:
						registryKey = Microsoft.Win32.Registry.ClassesRoot;
						break;
					case 2:
						registryKey = Microsoft.Win32.Registry.Users;
						break;
					case 3:
						registryKey = Microsoft.Win32.Registry.LocalMachine;
						break;
					default:
						registryKey = Microsoft.Win32.Registry.CurrentUser;
						break;
					}
					Microsoft.Win32.RegistryKey registryKey2 = null;
					if (registryKeyPrefix == null)
					{
						registryKey2 = registryKey.OpenSubKey(text + str, false);
						if (registryKey2 == null)
						{
							registryKey2 = registryKey.OpenSubKey(text2 + str, false);
						}
					}
					else
					{
						registryKey2 = registryKey.OpenSubKey(registryKeyPrefix + str, false);
					}
					if (registryKey2 != null)
					{
						LicenseRecord2 record = new LicenseRecord2();
						record.Load((string)registryKey2.GetValue(Support.StringTable.Get(296)), MachineLicenseProvider.KeyMaterial, MachineLicenseProvider.IvBytes);
						// The first record found becomes current and is replaced only by a
						// strictly higher Revision, so on equal revisions the earliest hive wins.
						if (licenseKeyObject == null)
						{
							licenseKeyObject = record;
						}
						if (record.Revision > licenseKeyObject.Revision)
						{
							licenseKeyObject = record;
						}
					}
				}
				catch
				{
				}
				num++;
			}
		}

		/// <summary>
		/// Uses hardwareId when it is non-empty, otherwise LastCode. It first reads a record from
		/// the assembly's folder, then searches lettered folders in the Personal folder and on each
		/// valid drive.
		/// </summary>
		internal static void ReadAssemblyLicense(ref LicenseRecord2 licenseKeyObject, Type licenseType, string hardwareId)
		{
			string param = MachineLicenseProvider.LastCode;
			if (hardwareId != null && hardwareId.Length > 0)
			{
				param = hardwareId;
			}
			try
			{
				if (Support.StringTable.GetAssemblyPath(licenseType.Assembly).ToString().Length > 0 && File.Exists(Support.StringTable.GetAssemblyPath(licenseType.Assembly).ToString()))
				{
					LicenseRecord2 record = new LicenseRecord2();
					string empty = string.Empty;
					empty = TryReadAsciiFromFile(Path.GetDirectoryName(Support.StringTable.GetAssemblyPath(licenseType.Assembly).ToString()), param);
					if (empty != null && empty.Length > 0)
					{
						record.Load(empty, MachineLicenseProvider.KeyMaterial, MachineLicenseProvider.IvBytes);
						if (licenseKeyObject == null)
						{
							licenseKeyObject = record;
						}
						if (record.Revision > licenseKeyObject.Revision)
						{
							licenseKeyObject = record;
						}
					}
				}
			}
			catch
			{
			}
			try
			{
				// The start letter comes from the first UTF-8 byte of param. Values above 26 keep
				// their low 4 bits, then 64 is added. For example, '7' (55) becomes 7 + 64 = 71,
				// and the search's first letter is 'H' because SearchLicenseFolders increments
				// before use. An empty param makes the indexing throw, which skips the whole
				// search.
				byte b = Encoding.UTF8.GetBytes(param)[0];
				b &= 255;
				if (b > 26)
				{
					b &= 15;
				}
				b += 64;
				SearchLicenseFolders(Environment.GetFolderPath(Environment.SpecialFolder.Personal), param, (int)b, ref licenseKeyObject);
				List<DriveInfo> list = GetValidDrives();
				IEnumerator<DriveInfo> enumerator = list.GetEnumerator();
				while (enumerator.MoveNext())
				{
					try
					{
						SearchLicenseFolders(enumerator.Current.Name, param, (int)b, ref licenseKeyObject);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The list is built once, guarded by bzi, and reused afterwards. Drives that were not
		/// ready, or timed out, during that first pass stay excluded.
		/// </summary>
		internal static List<DriveInfo> GetValidDrives()
		{
			if (MachineLicenseProvider.bzi)
			{
				return MachineLicenseProvider.drives;
			}
			MachineLicenseProvider.bzi = true;
			DriveInfo[] drives = DriveInfo.GetDrives();
			for (int i = 0; i < drives.Length; i++)
			{
				DriveInfo driveInfo = drives[i];
				try
				{
					if (IsDriveReadyWithTimeout(driveInfo))
					{
						MachineLicenseProvider.drives.Add(driveInfo);
					}
				}
				catch
				{
				}
			}
			return MachineLicenseProvider.drives;
		}

		/// <summary>
		/// The state is passed as object to fit Task.Factory.StartNew. A drive must be ready, have
		/// the format in StringTable entry 302, and have an upper-cased DriveType name equal to
		/// entry 314.
		/// </summary>
		internal static bool IsDriveReady(object state)
		{
			DriveInfo driveInfo = (DriveInfo)state;
			return driveInfo.IsReady && driveInfo.DriveFormat == Support.StringTable.Get(302) && driveInfo.DriveType.ToString().ToUpper() == Support.StringTable.Get(314);
		}

		/// <summary>
		/// Waits at most 100 ms, so a slow drive counts as not ready while its task keeps running.
		/// If the task faulted, Result throws, and GetValidDrives catches that.
		/// </summary>
		internal static bool IsDriveReadyWithTimeout(DriveInfo driveInfo)
		{
			Task<bool> task = Task<bool>.Factory.StartNew(new Func<object, bool>(IsDriveReady), driveInfo);
			task.Wait(100);
			return task.IsCompleted && task.Result;
		}

		/// <summary>
		/// Tries up to 26 directory patterns, a letter plus StringTable entry 328, stepping the
		/// letter and wrapping from Z to A. Any start in 64-90 covers each letter once. For
		/// example, a start of 90 tries 'A' first. Only the first matching directory is read, and
		/// the search stops there even if reading fails.
		/// </summary>
		private static void SearchLicenseFolders(string drivePath, string hardwareId, int startIndex, ref LicenseRecord2 licenseObject)
		{
			try
			{
				byte b = (byte)startIndex;
				int num = 0;
				while (num < 26)
				{
					b += 1;
					if (b > 90)
					{
						b = 65;
					}
					string[] directories = Directory.GetDirectories(drivePath, Encoding.ASCII.GetString(new byte[] { b }) + Support.StringTable.Get(328));
					if (directories != null && directories.Length > 0)
					{
						try
						{
							LicenseRecord2 record = new LicenseRecord2();
							string empty = string.Empty;
							empty = TryReadAsciiFromFile(directories[0], hardwareId);
							if (empty != null && empty.Length > 0)
							{
								record.Load(empty, MachineLicenseProvider.KeyMaterial, MachineLicenseProvider.IvBytes);
								if (licenseObject == null)
								{
									licenseObject = record;
								}
								if (record.Revision > licenseObject.Revision)
								{
									licenseObject = record;
								}
							}
							break;
						}
						catch
						{
							break;
						}
					}
					num++;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads the file named by LastCode and then, when asked, the one named by ErrorMessage.
		/// The record with the higher Revision wins, and ties keep the first.
		/// </summary>
		internal static void LoadLicenseFiles(ref LicenseRecord2 licenseKeyObject, string registryKeyPrefix, bool useOldLocation)
		{
			LoadLicenseFile(ref licenseKeyObject, registryKeyPrefix, MachineLicenseProvider.LastCode);
			if (useOldLocation)
			{
				LoadLicenseFile(ref licenseKeyObject, registryKeyPrefix, MachineLicenseProvider.ErrorMessage);
			}
		}

		/// <summary>
		/// The path is a plain concatenation of CommonApplicationData, the node (ced unless a
		/// prefix is given) and the parameter, so the node must supply its own separators. The file
		/// bytes are decoded as UTF-16 before decryption.
		/// </summary>
		internal static void LoadLicenseFile(ref LicenseRecord2 licenseKeyObject, string registryKeyPrefix, string registryKeyParameter)
		{
			try
			{
				string presetNode = LicenseRegistryKeys.ced;
				if (registryKeyPrefix != null)
				{
					presetNode = registryKeyPrefix;
				}
				if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + presetNode + registryKeyParameter))
				{
					LicenseRecord2 record = new LicenseRecord2();
					record.Load(Encoding.Unicode.GetString(ReadFileBytes(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + presetNode + registryKeyParameter)), MachineLicenseProvider.KeyMaterial, MachineLicenseProvider.IvBytes);
					if (licenseKeyObject == null)
					{
						licenseKeyObject = record;
					}
					if (record.Revision > licenseKeyObject.Revision)
					{
						licenseKeyObject = record;
					}
				}
			}
			catch
			{
			}
		}
	}
}
