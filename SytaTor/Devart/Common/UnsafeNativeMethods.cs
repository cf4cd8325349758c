using System;

namespace Devart.Common
{
	/// <summary>
	/// The Win32 calls the program makes, done with managed calls where they must also work under
	/// Mono on Linux.
	/// </summary>
	internal static class UnsafeNativeMethods
	{
		static readonly IntPtr CurrentProcess = new IntPtr(-1);

		/// <summary>
		/// The pseudo handle of the current process, as kernel32 gives it.
		/// </summary>
		public static IntPtr GetCurrentProcess()
		{
			return CurrentProcess;
		}

		/// <summary>
		/// Ends the current process at once with the exit code; other processes are not ended.
		/// </summary>
		public static bool TerminateProcess(IntPtr process, uint exitCode)
		{
			if (process != CurrentProcess)
				return false;
			Environment.Exit((int)exitCode);
			return true;
		}
	}
}
