/*
 * Declares kernel32's LoadLibrary and GetProcAddress, with ANSI strings and the last error kept,
 * for loading a native library and finding its functions.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenmeMex.Common.Business
{
	public static class TWin32API
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern IntPtr LoadLibrary(string aFileName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern IntPtr GetProcAddress(IntPtr aModule, string aProcName);
	}
}
