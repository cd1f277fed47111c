/*
 * Traces method entry and exit by prefixing "Enter: " or "Exit: " to the message, with the
 * category's name as the trace category.
 */
using System.Diagnostics;
using ZenmeMex.Common.Foundation;

namespace ZenmeMex.Common.DebugLog
{
	public static class TLogMessage
	{
		public static void EnterMethod(LogCategory aCategory, string aMessage)
		{
			Trace.WriteLine("Enter: " + aMessage, aCategory.ToString());
		}

		public static void ExitMethod(LogCategory aCategory, string aMessage)
		{
			Trace.WriteLine("Exit: " + aMessage, aCategory.ToString());
		}
	}
}
