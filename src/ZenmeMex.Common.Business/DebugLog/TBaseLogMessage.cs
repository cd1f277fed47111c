/*
 * Writes an exception's full text to the trace output under the log category's name.
 */
using System;
using System.Diagnostics;
using ZenmeMex.Common.Foundation;

namespace ZenmeMex.Common.Business.DebugLog
{
	public static class TBaseLogMessage
	{
		public static void SendException(LogCategory aCategory, Exception aException)
		{
			Trace.WriteLine(aException.ToString(), aCategory.ToString());
		}
	}
}
