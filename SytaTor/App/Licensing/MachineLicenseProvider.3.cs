/*
 * Gathers hardware identifiers through WMI and the network-interface API, caching each in a static
 * field with a loaded flag so each query runs at most once per process, and turns them into
 * grouped key strings. BuildFingerprint picks a cached UUID or the BIOS identifier, adds a fixed
 * suffix and the optional KeyPrefix, encrypts the text with EncryptToBase64 and formats the first
 * 16 bytes of the UTF-16 result. BuildLicenseKey does the same with a fixed table string, and can
 * run BuildFingerprint first and record LastCode. GetMacAddress also fills knownMacs, which
 * ContainsMac checks. The file helpers read and write whole files through FileStream or native
 * handle calls, and the Try wrappers turn exceptions into 0 or an empty string.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace App.Licensing
{
	internal partial class MachineLicenseProvider : LicenseProvider
	{
		#region File access

		/// <summary>
		/// Any exception becomes 0. A failed write that WriteAsciiToFile reports itself comes back
		/// as its own return value, unchanged.
		/// </summary>
		internal static uint TryWriteAsciiToFile(string folder, string fileName, string content)
		{
			try
			{
				uint written = WriteAsciiToFile(content, folder, fileName);
				return written;
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Any exception yields an empty string, including the one ReadAsciiFromFile throws when
		/// the file can't be opened. A missing file therefore looks the same to callers as an empty
		/// one.
		/// </summary>
		internal static string TryReadAsciiFromFile(string folder, string fileName)
		{
			try
			{
				return ReadAsciiFromFile(folder, fileName);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Nothing here catches, so XML that can't be parsed throws to the caller.
		/// </summary>
		internal static RsaSignatureVerifier CreateSignerFromXml(string xml, int keySize)
		{
			RsaSignatureVerifier signer = new RsaSignatureVerifier(keySize);
			signer.FromXmlString(xml);
			return signer;
		}

		internal static bool VerifySignature(RsaSignatureVerifier signer, byte[] data, byte[] signature)
		{
			return signer.Verify(data, signature);
		}

		/// <summary>
		/// The buffer is sized once from the stream length. The loop repeats because Read may
		/// return fewer bytes than requested. The length is cast to int, so a file must be under
		/// int.MaxValue bytes to fit.
		/// </summary>
		internal static byte[] ReadFileBytes(string path)
		{
			byte[] buffer;
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				int offset = 0;
				long length = stream.Length;
				int remaining = (int)length;
				buffer = new byte[remaining];
				while (remaining > 0)
				{
					int read = stream.Read(buffer, offset, remaining);
					offset += read;
					remaining -= read;
				}
			}
			return buffer;
		}

		/// <summary>
		/// FileMode.Create truncates an existing file or makes a new one. Other handles may keep
		/// the file open for reading while it is written.
		/// </summary>
		public static void WriteFileBytes(string path, byte[] data)
		{
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
			{
				stream.Write(data, 0, data.Length);
			}
		}

		private static string ReadAsciiFromFile(string folder, string fileName)
		{
			// The path is the folder, a separator string from the table, and the file name. The
			// flags request generic read access, shared reading, and opening an existing file
			// only.
			uint fileHandle = CreateFile(folder + Support.StringTable.GetString(1796) + fileName, 0x80000000, 1, IntPtr.Zero, 3, 0, IntPtr.Zero);

			// UInt32.MaxValue is the invalid-handle value seen as 32 bits. A failed open throws
			// with the folder as its message, and TryReadAsciiFromFile turns that into an empty
			// string.
			if (fileHandle != System.UInt32.MaxValue)
			{
				uint fileSize = GetFileSize(fileHandle, IntPtr.Zero);
				byte[] fileBuffer = new byte[fileSize];
				UInt32 bytesRead = 0;
				ReadFile(fileHandle, fileBuffer, fileSize, ref bytesRead, IntPtr.Zero);
				CloseHandle(fileHandle);
				// The whole buffer, sized by GetFileSize, is decoded, whatever bytesRead reports.
				string data = System.Text.Encoding.ASCII.GetString(fileBuffer, 0, fileBuffer.Length);
				return data;
			}
			else
			{
				throw (new Exception(folder));
			}
		}

		private static uint WriteAsciiToFile(string content, string folder,
			string fileName)
		{
			uint bytesWritten = new System.UInt32();

			Byte[] buffer = System.Text.ASCIIEncoding.ASCII.GetBytes(content);

			string completeName = folder + Support.StringTable.GetString(1796) + fileName;

			// The flags request write access and shared writing, and always create or overwrite
			// the file.
			uint fileHandle = CreateFile(completeName, 0x40000000, 2, IntPtr.Zero, 2, 0, IntPtr.Zero);

			bool success = WriteFile(fileHandle, buffer, (uint)buffer.Length, ref bytesWritten, IntPtr.Zero);

			CloseHandle(fileHandle);

			// A failed WriteFile is reported as 33 rather than as a byte count.
			if (success == false)
			{
				return 33;
			}
			else
			{
				return bytesWritten;
			}


		}

		#endregion


		/// <summary>
		/// Runs a WMI query taken from the table and keeps the first non-empty value of one
		/// property. Only if the query itself throws does it fall back to enumerating a WMI class's
		/// instances for the same property. An instance whose property is null throws in ToString,
		/// and the inner catch skips it. The loaded flag is set even when both attempts fail, so a
		/// failure is never retried.
		/// </summary>
		private static string GetBoardSerial()
		{
			if (boardSerialLoaded == false)
			{
				string serial;
				try
				{
					serial = string.Empty;
					System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(Support.StringTable.GetString(1802));
					System.Management.ManagementObjectCollection results = searcher.Get();
					foreach (System.Management.ManagementObject item in results.OfType<System.Management.ManagementObject>())
					{
						if (serial == string.Empty)
						{
							try
							{
								serial = item[Support.StringTable.GetString(1884)].ToString();
								if (serial.Length == 0)
								{
									serial = string.Empty;
								}
								else
								{
									break;
								}
							}
							catch
							{
							}
						}
					}
					cachedBoardSerial = serial;
				}
				catch
				{
					try
					{
						string fallbackSerial = string.Empty;

						System.Management.ManagementClass cls = new System.Management.ManagementClass(Support.StringTable.GetString(1910));
						System.Management.ManagementObjectCollection instances = cls.GetInstances();

						foreach (System.Management.ManagementObject instance in instances)
						{
							if (fallbackSerial == string.Empty)
							{
								try
								{
									fallbackSerial = instance.Properties[Support.StringTable.GetString(1884)].Value.ToString();
									if (fallbackSerial.Length == 0)
									{
										fallbackSerial = string.Empty;
									}
									else
									{
										break;
									}
								}
								catch
								{
								}
							}
						}
						cachedBoardSerial = fallbackSerial;
					}
					catch
					{
					}
				}
				boardSerialLoaded = true;
			}

			if (cachedBoardSerial == string.Empty)
				cachedBoardSerial = "";

			return cachedBoardSerial;
		}


		#region Machine - based Code Using - MAC Address


		// BIOS Serial
		private static string GetBiosId()
		{
			// The flag is set before the query, so a throw still marks the value as loaded. Three
			// properties of the class's first instance are concatenated, and any missing one adds
			// an empty string. For example, values "A", "B" and a missing third give "AB".
			if (biosIdLoaded == false)
			{
				biosIdLoaded = true;
				try
				{
					System.Management.ManagementObjectCollection mbsList = GetWmiInstances(Support.StringTable.GetString(1944));
					cachedBiosId = GetFirstPropertyValue(mbsList, Support.StringTable.GetString(1978)) + GetFirstPropertyValue(mbsList, Support.StringTable.GetString(1996)) + GetFirstPropertyValue(mbsList, Support.StringTable.GetString(2024));
				}
				catch
				{
				}

				if (cachedBiosId == string.Empty)
					cachedBiosId = "";
			}

			return cachedBiosId;
		}

		/// <summary>
		/// QueryDiskSerial is tried first. Only when it returns an empty string is a WMI class
		/// walked for the first instance whose boolean property is true and whose second property
		/// is non-empty. That value is uppercased with the separator removed. If anything throws,
		/// the cache keeps its earlier value but is still marked loaded.
		/// </summary>
		private static string GetDiskSerial()
		{
			if (diskSerialLoaded == false)
			{
				try
				{
					string serial = QueryDiskSerial();

					if (serial.Length == 0)
					{
						serial = string.Empty;
						System.Management.ManagementClass oMClass = new System.Management.ManagementClass(Support.StringTable.GetString(2052));
						System.Management.ManagementObjectCollection colMObj = oMClass.GetInstances();
						foreach (System.Management.ManagementObject objMO in colMObj)
						{
							if (serial != string.Empty)
								break;
							try
							{
								if (
									objMO[Support.StringTable.GetString(2122)] != null &&
									(bool)objMO[Support.StringTable.GetString(2122)] && objMO[Support.StringTable.GetString(2144)] != null &&
									objMO[Support.StringTable.GetString(2144)].ToString().Length > 0
									)
								{
									serial = objMO[Support.StringTable.GetString(2144)].ToString().ToUpper();
									serial = serial.Replace(Support.StringTable.GetString(1796), "");
								}
							}
							catch
							{
							}
						}
					}
					cachedDiskSerial = serial;
				}
				catch
				{

				}
				diskSerialLoaded = true;
			}

			if (cachedDiskSerial == string.Empty)
				cachedDiskSerial = "";

			return cachedDiskSerial;
		}

		/// <summary>
		/// knownMacs is filled inside GetMacAddress, so this finds entries only after that method
		/// has run.
		/// </summary>
		internal static bool ContainsMac(string t)
		{
			if (knownMacs.Contains(t))
				return true;
			return false;
		}


		// NIC MAC
		private static string GetMacAddress()
		{
			if (macAddressLoaded == false)
			{

				try
				{

					System.Collections.Generic.List<string> adapterMacs = new System.Collections.Generic.List<string>();

					System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(Support.StringTable.GetString(2168));
					foreach (System.Management.ManagementObject adapter in searcher.Get())
					{
						// Only adapters whose property contains the table string are kept, with
						// separators stripped so they compare with raw PhysicalAddress text. An
						// adapter with a null property throws here, and the outer catch then
						// switches to the disk serial.
						if (adapter[Support.StringTable.GetString(2396)].ToString().Contains(Support.StringTable.GetString(2422)))
						{
							string adapterMac = adapter[Support.StringTable.GetString(2434)].ToString().Replace(Support.StringTable.GetString(1796), "");
							adapterMacs.Add(adapterMac);
						}
					}

					try
					{
						string bestMac = "";
						int bestIndex = Int32.MaxValue;

						string formattedMac = "";
						System.Net.NetworkInformation.NetworkInterface[] interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
						foreach (System.Net.NetworkInformation.NetworkInterface nic in interfaces)
						{
							if (
								nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet ||
								nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetFx ||
								nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetT)
							{
								if (nic.Supports(System.Net.NetworkInformation.NetworkInterfaceComponent.IPv4) == true)
								{
									string physicalAddress = nic.GetPhysicalAddress().ToString();
									try
									{
										if (physicalAddress != null && physicalAddress.Length > 0)
										{
											formattedMac = "";

											if (physicalAddress.Length > 0)
											{
												// PhysicalAddress.ToString gives hex digits with no
												// separators. The string is cut into pairs joined by
												// the table separator, so "001A2B3C4D5E" becomes six
												// pairs.
												for (int i = 0; i < physicalAddress.Length / 2; i++)
												{
													if (i > 0)
														formattedMac += Support.StringTable.GetString(60);

													formattedMac += physicalAddress.Substring(i * 2, 2);
												}

												// The key joins bytes 3 and 11 of the hash, each
												// formatted with a table format string, so the hash
												// must be at least 12 bytes. Any exception here,
												// including one from Add, is swallowed and skips
												// only this adapter's key.
												byte[] hash = Support.StringTable.ComputeHash(System.Text.Encoding.Unicode.GetBytes(formattedMac));

												string macKey = hash[3].ToString(Support.StringTable.GetString(1578));
												macKey += hash[11].ToString(Support.StringTable.GetString(1578));

												knownMacs.Add(macKey, macKey);

											}
										}

									}
									catch
									{
									}

									// The raw, unseparated address is compared here, matching the
									// separator-free WMI entries gathered above.
									if (adapterMacs.Contains(physicalAddress))
									{
										System.Net.NetworkInformation.IPv4InterfaceProperties ipv4Properties =
											nic.GetIPProperties().GetIPv4Properties();
										if (ipv4Properties != null)
										{
											if (ipv4Properties.Index < bestIndex)
											{
												bestIndex = ipv4Properties.Index;
												bestMac = physicalAddress;
											}
										}
									}
								}
							}
						}

						// The chosen address is regrouped into separated pairs, the same way as in
						// the loop.
						formattedMac = "";
						if (bestMac.Length > 0)
						{
							int j;
							for (j = 0; j < bestMac.Length / 2; j++)
							{
								if (j > 0)
									formattedMac += Support.StringTable.GetString(60);

								formattedMac += bestMac.Substring(j * 2, 2);
							}
							cachedMacAddress = formattedMac;
						}
						else
							cachedMacAddress = GetDiskSerial();
					}
					catch
					{
						cachedMacAddress = GetDiskSerial();
					}
				}
				catch
				{
					cachedMacAddress = GetDiskSerial();
				}
				macAddressLoaded = true;

				if (cachedMacAddress == string.Empty)
					cachedMacAddress = "";
			}
			return cachedMacAddress;
		}

		#endregion


		#region Helper methods

		/// <summary>
		/// Returns the given property of the first instance whose property can be read. A null
		/// property throws in ToString and the loop moves on to the next instance. A class that
		/// can't be queried yields an empty string.
		/// </summary>
		internal static string GetWmiProperty(string className, string propertyName)
		{
			string s = "";

			try
			{
				System.Management.ManagementClass cls = new System.Management.ManagementClass(className);
				System.Management.ManagementObjectCollection instances = cls.GetInstances();

				foreach (System.Management.ManagementObject instance in instances)
				{
					if (s == "")
					{
						try
						{
							s = instance[propertyName].ToString();
							break;
						}
						catch
						{
							s = "";
						}
					}
				}
			}
			catch
			{
				s = "";
			}

			return s;
		}

		/// <summary>
		/// Works like GetWmiProperty, but on a collection the caller already holds, so several
		/// properties can be read from one query.
		/// </summary>
		internal static string GetFirstPropertyValue(System.Management.ManagementObjectCollection coll, string propertyName)
		{
			string s = "";

			try
			{
				foreach (System.Management.ManagementObject instance in coll)
				{
					if (s == "")
					{
						try
						{
							s = instance[propertyName].ToString();
							break;
						}
						catch
						{
							s = "";
						}
					}
				}
			}
			catch
			{
				s = "";
			}

			return s;
		}

		/// <summary>
		/// Exceptions propagate to the caller, and GetBiosId catches them.
		/// </summary>
		internal static System.Management.ManagementObjectCollection GetWmiInstances(string className)
		{
			System.Management.ManagementClass cls = new System.Management.ManagementClass(className);
			System.Management.ManagementObjectCollection instances = cls.GetInstances();
			return instances;
		}

		#endregion


		#region Encryption


		/// <summary>
		/// NoInlining keeps the JIT from inlining this method. The text's UTF-16 bytes are
		/// encrypted in CBC mode with the algorithm from CreateCipher, and the result is returned
		/// as Base64.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string EncryptToBase64(string text)
		{
			// placeholder key material
			byte[] key = new byte[32];
			byte[] initVector = new byte[16];

			SymmetricAlgorithm symmetricKey = Support.StringTable.CreateCipher();
			symmetricKey.Mode = CipherMode.CBC;

			ICryptoTransform encryptor = symmetricKey.CreateEncryptor(key, initVector);

			MemoryStream msEncrypt = new MemoryStream();
			CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);

			byte[] encBytes = System.Text.Encoding.Unicode.GetBytes(text);
			csEncrypt.Write(encBytes, 0, encBytes.Length);

			// FlushFinalBlock must run before ToArray so the padded last block is in the memory
			// stream.
			csEncrypt.FlushFinalBlock();
			byte[] encryptedBytes = msEncrypt.ToArray();

			msEncrypt.Close();
			csEncrypt.Close();

			return (Convert.ToBase64String(encryptedBytes));
		}

		#endregion

		#region Public machine coding methods

		/// <summary>
		/// When di is true, BuildFingerprint runs first, KeyPrefix is prepended and the result is
		/// stored in LastCode. When di is false, only the fixed string is encoded and no state
		/// changes.
		/// </summary>
		internal static string BuildLicenseKey(bool di)
		{
			if (di)
				BuildFingerprint();

			string s = Support.StringTable.GetString(1616);

			if ((di) && (KeyPrefix.Length > 0))
				s = KeyPrefix + s;

			s = EncryptToBase64(s);

			// Base64 characters are ASCII, so in UTF-16 little-endian each one is its code byte
			// followed by a zero byte. The 16 bytes taken therefore cover the first 8 Base64
			// characters and require at least that many.
			byte[] encodedBytes = Encoding.Unicode.GetBytes(s);

			s = "";
			for (int i = 0; i < 16; i++)
			{
				s += encodedBytes[i].ToString(Support.StringTable.GetString(1578));
			}

			s = Support.StringTable.GetString(1700) + s + Support.StringTable.GetString(1706);
			// Each position counts the separators already inserted, so the four inserts must stay
			// in this order.
			s = s.Insert(9, Support.StringTable.GetString(60));
			s = s.Insert(14, Support.StringTable.GetString(60));
			s = s.Insert(19, Support.StringTable.GetString(60));
			s = s.Insert(24, Support.StringTable.GetString(60));
			if (di)
				LastCode = s;

			return s;
		}

		/// <summary>
		/// ErrorMessage serves as both the working buffer and the result. A cached UUID of at least
		/// 29 characters is used directly. Otherwise the BIOS identifier is used, falling back to
		/// the machine-id and then the board-serial lookups if a call throws.
		/// </summary>
		internal static string BuildFingerprint()
		{
			ErrorMessage = "";

			if ((cachedUuid != null) && (cachedUuid.Length >= 29))
				ErrorMessage = cachedUuid;
			else
			{
				try
				{
					ErrorMessage = GetBiosId();
				}
				catch
				{
					try
					{
						ErrorMessage = GetMachineIdFallback();
					}
					catch
					{
						try
						{
							ErrorMessage = GetBoardSerial();
						}
						catch
						{
							ErrorMessage = "";
						}
					}
				}
			}

			// The suffix and optional prefix are added before encryption, so changing KeyPrefix
			// changes every fingerprint.
			ErrorMessage += Support.StringTable.GetString(1712);
			if (KeyPrefix.Length > 0)
				ErrorMessage = KeyPrefix + ErrorMessage;

			ErrorMessage = EncryptToBase64(ErrorMessage);

			byte[] encodedBytes = Encoding.Unicode.GetBytes(ErrorMessage);

			ErrorMessage = "";
			// The same 16-byte formatting and separator insertion as BuildLicenseKey, so both
			// outputs share one layout.
			for (int i = 0; i < 16; i++)
			{
				ErrorMessage += encodedBytes[i].ToString(Support.StringTable.GetString(1578));
			}

			ErrorMessage = Support.StringTable.GetString(1700) + ErrorMessage + Support.StringTable.GetString(1706);
			ErrorMessage = ErrorMessage.Insert(9, Support.StringTable.GetString(60));
			ErrorMessage = ErrorMessage.Insert(14, Support.StringTable.GetString(60));
			ErrorMessage = ErrorMessage.Insert(19, Support.StringTable.GetString(60));
			ErrorMessage = ErrorMessage.Insert(24, Support.StringTable.GetString(60));
			return ErrorMessage;
		}

		#endregion
	}
}
