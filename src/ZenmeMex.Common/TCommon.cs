/*
 * Small helpers: a lenient integer parse, the four parts of this assembly's version, and adding a
 * trailing directory separator to a path.
 */
using System;
using System.IO;

namespace ZenmeMex.Common
{
	public static class TCommon
	{
		/// <summary>
		/// The number in the text, or 0 when it is not a number.
		/// </summary>
		public static int TryParseIntWithConversion(string aValue)
		{
			int result;
			return int.TryParse(aValue, out result) ? result : 0;
		}

		/// <summary>
		/// Read from the assembly that holds TCommon, so all four getters report that assembly's
		/// version numbers.
		/// </summary>
		private static Version ProductVersion
		{
			get { return typeof(TCommon).Assembly.GetName().Version; }
		}

		public static int GetProductMajorVersion()
		{
			return ProductVersion.Major;
		}

		public static int GetProductMinorVersion()
		{
			return ProductVersion.Minor;
		}

		/// <summary>
		/// Minor2 is the version's third part (Build), and the build number below is its fourth
		/// part (Revision).
		/// </summary>
		public static int GetProductMinor2Version()
		{
			return ProductVersion.Build;
		}

		public static int GetProductBuildVersion()
		{
			return ProductVersion.Revision;
		}

		public static string AppendDirectorySeparator(string aPath)
		{
			// A null or empty path is returned unchanged, so no bare separator is produced.
			if (string.IsNullOrEmpty(aPath) || aPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				return aPath;
			}
			return aPath + Path.DirectorySeparatorChar;
		}
	}
}
