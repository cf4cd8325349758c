using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Timers;
using System.Runtime.InteropServices;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Security.Cryptography;
using LicenseState = ApplicationHost.LicenseState;

namespace App.Licensing {
	[System.ComponentModel.DesignTimeVisible(false)]
	internal partial class MachineLicenseProvider : System.ComponentModel.LicenseProvider {
		/// <summary>
		/// GetLicense compares GetCheckValue() against this value; while they match, licensing runs
		/// synchronously on the caller's thread.
		/// </summary>
		private const int ExpectedCheckValue = 1718264361;
		/// <summary>
		/// Equal to 1/2^31, so a 31-bit value from 0 to int.MaxValue scales into [0, 1).
		/// </summary>
		private const double UnitScale = 4.656612873077393e-10;
		/// <summary>
		/// Equal to 1/2^32, so a full 32-bit unsigned value scales into [0, 1).
		/// </summary>
		private const double RangeScale = 2.3283064365386963e-10;
		private const uint RngSeedY = 842502087u;
		private const uint RngSeedZ = 3579807591u;
		private const uint RngSeedW = 273326509u;
		private const uint HalfRangeBit = 0x40000000;
		private const uint SignBit = 0x80000000;
		private const uint ValueOne = 0x00000001;
		private const uint ValueTwo = 0x00000002;
		private const uint CodeOne = 0x00000001;
		private const uint CodeTwo = 0x00000002;
		private const uint CodeThree = 0x00000003;
		private const uint CodeFour = 0x00000004;
		/// <summary>
		/// OnDoWork, OnWorkCompleted and EnsureInitialized each hold this lock around cby and
		/// around LicenseState.zDub7NKEHv, so those calls never run at the same time.
		/// </summary>
		internal static object LockObject;
		internal static object InitLock;
		private static System.Collections.SortedList ProviderCache;
		private static System.Collections.SortedList LicenseCache;
		private static bool Licensing;
		private static bool Initialized;
		internal static byte[] KeyBytes;
		/// <summary>
		/// State words of a xorshift128 generator; SeedRandom sets all four, and each Next method
		/// advances them once per call.
		/// </summary>
		private uint rngX;
		private uint rngY;
		private uint rngZ;
		private uint rngW;
		private uint rngAux;
		internal static byte[] KeyMaterial;
		internal static byte[] IvBytes;
		internal static string KeyPrefix;
		internal static string ProductVersion;
		private static System.Timers.Timer refreshTimer;
		private static System.DateTime lastCheck;
		private static byte[] cachedData;
		private static bool hasCachedData;
		private static string machineKey;
		private static string userKey;
		private static string serialKey;
		private static string cachedUuid;
		private static bool checkedOnline;
		private static bool useFallback;
		private static object gate;
		private static bool isRegistered;
		private static bool isDirty;
		private static System.Collections.Generic.List<DriveInfo> drives;
		internal static bool DriveScanDone;
		internal static int CurrentDriveIndex;
		internal static MachineLicenseProvider.LicenseRecord CurrentRecord;
		private static string driveRoot;
		internal static string LastCode;
		internal static string ErrorMessage;
		/// <summary>
		/// Each cached value is paired with a Loaded flag, so an empty string can be told apart
		/// from a value not yet read.
		/// </summary>
		private static string cachedBoardSerial;
		private static bool boardSerialLoaded;
		private static string cachedBiosId;
		private static bool biosIdLoaded;
		private static string cachedDiskSerial;
		private static bool diskSerialLoaded;
		private static string cachedMacAddress;
		private static bool macAddressLoaded;
		private static System.Collections.Hashtable knownMacs;
		private static string registryPath;
		private static bool registryOpened;
		private static string registryValue;
		private static bool trialFlag;
		private static string trialPath;
		private static bool trialStarted;
		private static System.Collections.Hashtable settingsMap;
		private static string settingsPath;
		private static bool settingsLoaded;
		private static string settingsValue;
		private static bool settingsValid;
		/// <summary>
		/// Returns the constant unchanged, so the check in GetLicense compares ExpectedCheckValue
		/// with itself.
		/// </summary>
		private static int GetCheckValue()
		{
			return ExpectedCheckValue;
		}

		private void OnDoWork(object c, DoWorkEventArgs e)
		{
			// The argument array is built by GetLicense as { context, type, instance,
			// allowExceptions }; the casts rely on that order.
			object[] f = (object[])e.Argument;
			LicenseContext o = f[0] as LicenseContext;
			Type s = f[1] as Type;
			object t = f[2];
			bool @as = (bool)f[3];
			bool by = false;
			object @do = null;
			try {
				// The ref-bool overload of Monitor.Enter records whether the lock was really
				// taken, so the finally block exits only a lock this thread holds.
				System.Threading.Monitor.Enter(@do = LockObject, ref by);
				e.Result = cby(o, s, t, @as, false, false, false, "", "", null, false, false, false);
			}
			finally {
				if (by) {
					System.Threading.Monitor.Exit(@do);
				}
			}
		}

		private void OnWorkCompleted(object c, RunWorkerCompletedEventArgs e)
		{
			bool f = false;
			object o = null;
			try {
				System.Threading.Monitor.Enter(o = LockObject, ref f);
				// Runs under the same lock as OnDoWork, after the worker finishes, mirroring the
				// call GetLicense makes at the end of its synchronous path.
				LicenseState.zDub7NKEHv();
			}
			finally {
				if (f) {
					System.Threading.Monitor.Exit(o);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static MachineLicenseProvider() {
			// Every static field is reset here; the NoInlining attribute keeps this constructor
			// from being inlined.
			LockObject = new object();
			InitLock = new object();
			ProviderCache = new System.Collections.SortedList();
			LicenseCache = new System.Collections.SortedList();
			Licensing = false;
			Initialized = false;
			KeyBytes = new byte[0];
			// KeyMaterial is sized 32 bytes and IvBytes 16 bytes, both zero-filled until written.
			KeyMaterial = new byte[32];
			IvBytes = new byte[16];
			KeyPrefix = "";
			ProductVersion = "";
			cachedData = new byte[0];
			hasCachedData = false;
			machineKey = string.Empty;
			userKey = string.Empty;
			serialKey = string.Empty;
			cachedUuid = string.Empty;
			checkedOnline = false;
			useFallback = false;
			gate = new object();
			isRegistered = false;
			isDirty = false;
			drives = new System.Collections.Generic.List<DriveInfo>();
			DriveScanDone = false;
			// -1 lies before any valid index into the drives list.
			CurrentDriveIndex = -1;
			CurrentRecord = null;
			driveRoot = null;
			LastCode = "";
			ErrorMessage = "";
			cachedBoardSerial = "";
			boardSerialLoaded = false;
			cachedBiosId = "";
			biosIdLoaded = false;
			cachedDiskSerial = "";
			diskSerialLoaded = false;
			cachedMacAddress = "";
			macAddressLoaded = false;
			knownMacs = new System.Collections.Hashtable();
			registryPath = "";
			registryOpened = false;
			registryValue = "";
			trialFlag = false;
			trialPath = "";
			trialStarted = false;
			settingsMap = new System.Collections.Hashtable();
			settingsPath = "";
			settingsLoaded = false;
			settingsValue = "";
			settingsValid = false;
		}

		public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext c, System.Type e, object f, bool o) {
			// The LicenseState flag is set on every call, including calls that return early below.
			LicenseState.X3JlWnYIef = true;
			// Re-entry guard: while one license check is running, any nested or concurrent call
			// gets a PendingLicense with an empty key instead of starting a second check.
			if (Licensing) {
				return new MachineLicenseProvider.PendingLicense(this, "");
			}

			Licensing = true;
			bool s = true;
			// In a design-time context s becomes false, which keeps the work on the calling thread
			// even if the check value differs.
			System.ComponentModel.LicenseUsageMode licenseUsageMode = System.ComponentModel.LicenseUsageMode.Designtime;
			if ((c != null) && (c.UsageMode == licenseUsageMode)) {
				s = false;
			}

			if (GetCheckValue() != ExpectedCheckValue) {
				if (s) {
					// At runtime with a differing check value, the work moves to a
					// BackgroundWorker and a PendingLicense is returned at once; OnDoWork and
					// OnWorkCompleted then take over under LockObject.
					System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();
					backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnDoWork);
					backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnWorkCompleted);
					backgroundWorker.RunWorkerAsync(new object[] { c, e, f, o });
					return new MachineLicenseProvider.PendingLicense(this, "");
				}
			}

			// Synchronous path: cby gets the caller's four arguments plus fixed defaults for the
			// rest, and Licensing is cleared only after it returns.
			System.ComponentModel.License license1 = this.cby(c, e, f, o, false, false, false, "", "", null, false, false, false);
			Licensing = false;
			LicenseState.zDub7NKEHv();
			return license1;
		}

		internal static void EnsureInitialized() {
			// Initialized is set before the lock is taken, so once the first call starts, any
			// later call returns at once, even while the first is still inside the lock.
			if (Initialized) {
				return;
			}

			Initialized = true;
			lock (LockObject) {
				// Runs cby on a fresh provider with no context, a type resolved by
				// RuntimeHandleHelper, and true as both the instance and the fourth argument.
				new MachineLicenseProvider().cby(null, Type.GetTypeFromHandle(RuntimeHandleHelper.e53w34m968awCm9P85taUZe(33554641)), true, true, false, false, false, "", "", null, false, false, false);
				LicenseState.zDub7NKEHv();
			}
		}

		internal static string GetUserLicensePath(string c) {
			string str1 = GetLicenseDirectory(System.ComponentModel.LicenseManager.CurrentContext);
			// Format string 0 receives the license directory and the assembly name joined to c by
			// table string 26.
			return string.Format(Support.StringTable.bwn(0), str1, Type.GetTypeFromHandle(RuntimeHandleHelper.e53w34m968awCm9P85taUZe(33554634)).Assembly.GetName().Name + Support.StringTable.bwn(26) + c);
		}

		internal static string GetSharedLicensePath(string c) {
			string str1 = GetLicenseDirectory(System.ComponentModel.LicenseManager.CurrentContext);
			// Same as GetUserLicensePath but with format string 32, so the two paths differ only
			// in that template.
			return string.Format(Support.StringTable.bwn(32), str1, Type.GetTypeFromHandle(RuntimeHandleHelper.e53w34m968awCm9P85taUZe(33554634)).Assembly.GetName().Name + Support.StringTable.bwn(26) + c);
		}

		internal static string GetTempLicensePath(string c) {
			// Uses the same template as GetUserLicensePath but places the file under the user's
			// temp folder instead of the license directory.
			return string.Format(Support.StringTable.bwn(0), System.IO.Path.GetTempPath(), Type.GetTypeFromHandle(RuntimeHandleHelper.e53w34m968awCm9P85taUZe(33554634)).Assembly.GetName().Name + Support.StringTable.bwn(26) + c);
		}

		internal static string ComputeHashHex(string c) {
			// Null and empty input both give an empty string without hashing.
			if ((c == null) || (c.Length == 0)) {
				return string.Empty;
			}

			// Encoding.Default is the system's ANSI code page, so the same text can give different
			// bytes, and a different result, on machines set to other code pages.
			byte[] buffer1 = System.Text.Encoding.Default.GetBytes(c);
			byte[] buffer2 = Support.StringTable.bwl(buffer1);
			// BitConverter.ToString gives uppercase hex pairs joined by hyphens; table string 60
			// is then removed from that text.
			return BitConverter.ToString(buffer2).Replace(Support.StringTable.bwn(60), "");
		}

		internal static string GetLicenseDirectory(System.ComponentModel.LicenseContext c) {
			string text1 = null;
			// With a context that offers a type resolution service, the directory of the assembly
			// path it reports is used; the service object is cast directly, so a service of
			// another type throws InvalidCastException.
			if (c != null) {
				ITypeResolutionService iTResServ = (ITypeResolutionService)c.GetService(Type.GetTypeFromHandle(RuntimeHandleHelper.e53w34m968awCm9P85taUZe(16777825)));
				if (iTResServ != null) {
					text1 = Path.GetDirectoryName(iTResServ.GetPathOfAssembly(Type.GetTypeFromHandle(RuntimeHandleHelper.e53w34m968awCm9P85taUZe(33554634)).Assembly.GetName()));
				}
			}

			if (text1 != null) {
				return text1;
			}

			// Fallback when there is no context, no service, or no path: the assembly's CodeBase.
			text1 = Type.GetTypeFromHandle(RuntimeHandleHelper.e53w34m968awCm9P85taUZe(33554634)).Assembly.CodeBase;
			// CodeBase starting with table prefix 66 has that prefix stripped; any other form is
			// replaced by the module's fully qualified file name.
			if (text1.StartsWith(Support.StringTable.bwn(66))) {
				text1 = text1.Replace(Support.StringTable.bwn(66), "");
			} else {
				text1 = Type.GetTypeFromHandle(RuntimeHandleHelper.e53w34m968awCm9P85taUZe(33554634)).Module.FullyQualifiedName;
			}

			return Path.GetDirectoryName(text1);
		}

		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "EnableWindow")]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)]
		internal static extern bool EnableWindow(System.IntPtr p0, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] bool p1);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", SetLastError = true)]
		public static extern uint GetModuleFileName([System.Runtime.InteropServices.In] System.IntPtr p0, [System.Runtime.InteropServices.Out] System.Text.StringBuilder p1, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int p2);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "TerminateProcess", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)]
		internal static extern bool TerminateProcess(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int p1);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
		internal static extern System.IntPtr GetCurrentProcess();
		/// <summary>
		/// These file calls take and return handles as uint, while CreateFileHandle declares
		/// CreateFile a second time returning IntPtr.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetFileSize", SetLastError = true)]
		private static extern uint GetFileSize(uint p0, System.IntPtr p1);
		[System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "ReadFile", SetLastError = true)]
		private static extern uint ReadFile(uint p0, byte[] p1, uint p2, ref uint p3, System.IntPtr p4);
		[System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "CreateFile", SetLastError = true)]
		private static extern uint CreateFile(string p0, uint p1, uint p2, System.IntPtr p3, uint p4, uint p5, System.IntPtr p6);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CreateFile")]
		private static extern System.IntPtr CreateFileHandle(string p0, uint p1, int p2, System.IntPtr p3, int p4, int p5, System.IntPtr p6);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
		private static extern bool WriteFile(uint p0, byte[] p1, uint p2, ref uint p3, System.IntPtr p4);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
		private static extern bool CloseHandle(uint p0);
		/// <summary>
		/// GetAdaptersInfo fills the buffer at p0 and reads and updates the buffer size through p1.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
		internal static extern int GetAdaptersInfo(System.IntPtr p0, ref Int64 p1);

		/// <summary>
		/// Only rngX comes from the seed; the other three words are fixed, with the same values as
		/// RngSeedY, RngSeedZ and RngSeedW, so one seed always gives one sequence.
		/// </summary>
		internal void SeedRandom(int c) {
			rngX = (UInt32)c;
			rngY = 842502087u;
			rngZ = 3579807591u;
			rngW = 273326509u;
		}

		internal int NextRaw() {
			// One xorshift128 step: the oldest word is mixed, the words shift down, and the new
			// rngW combines both.
			uint c = rngX ^ (rngX << 11);
			rngX = rngY;
			rngY = rngZ;
			rngZ = rngW;
			rngW = (rngW ^ (rngW >> 19)) ^ (c ^ (c >> 8));
			// The result is masked to 31 bits, and int.MaxValue is rejected by drawing again, so
			// results run from 0 to int.MaxValue - 1.
			uint e = rngW & 2147483647;
			if (e == 2147483647) {
				return NextRaw();
			}

			return (int)e;
		}

		/// <summary>
		/// A negative bound throws; a bound of 0 always gives 0.
		/// </summary>
		internal int NextBelow(int c) {
			if (c < 0) {
				throw new Exception(Support.StringTable.bwn(86) + c.ToString() + Support.StringTable.bwn(112));
			}

			uint e = rngX ^ (rngX << 11);
			rngX = rngY;
			rngY = rngZ;
			rngZ = rngW;
			// The masked 31-bit value times 1/2^31 is in [0, 1), so the truncated product is in
			// [0, c) for c > 0; for example, with c = 10 and a masked value of 2^30, 0.5 * 10 = 5.
			return (int)(4.656612873077393e-10 * (int.MaxValue & (int)(rngW = rngW ^ (rngW >> 19) ^ (e ^ (e >> 8)))) * (double)c);
		}

		/// <summary>
		/// Any result outside [c, e] is replaced by e, so callers always get a value within the
		/// inclusive bounds.
		/// </summary>
		internal int NextRange(int c, int e) {
			int f = NextInRange(c, e);
			if ((f < c) || (f > e)) {
				return e;
			}

			return f;
		}

		private int NextInRange(int c, int e) {
			if (c > e) {
				throw new Exception(Support.StringTable.bwn(164));
			}

			uint f = rngX ^ (rngX << 11);
			rngX = rngY;
			rngY = rngZ;
			rngZ = rngW;
			// When e - c does not fit in an int, o wraps negative; for example, c = int.MinValue
			// and e = int.MaxValue give o = -1, which selects the branch below.
			int o = (int)((long)e - (long)c);
			if (o < 0)
			{
				// Wide ranges use all 32 bits scaled by 1/2^32 times the exact long difference.
				return c + (int)(2.3283064365386963e-10 * (rngW = rngW ^ (rngW >> 19) ^ (f ^ (f >> 8))) * ((long)e - (long)c));
			}

			// Normal ranges: c + floor(fraction * o); with c = 5, e = 15 and a masked value of
			// 2^30, 5 + 0.5 * 10 = 10, so e itself is reached only through the clamp in NextRange.
			return c + (int)(4.656612873077393e-10 * (int.MaxValue & (int)(rngW = rngW ^ (rngW >> 19) ^ (f ^ (f >> 8)))) * o);
		}

		/// <summary>
		/// Same step as NextRaw, but the 31-bit value is scaled by 1/2^31 with no redraw, giving a
		/// double in [0, 1).
		/// </summary>
		internal double NextDouble() {
			uint c = rngX ^ (rngX << 11);
			rngX = rngY;
			rngY = rngZ;
			rngZ = rngW;
			return 4.656612873077393e-10 * (int.MaxValue & (int)(rngW = rngW ^ (rngW >> 19) ^ (c ^ (c >> 8))));
		}
	}
}
