using System.Collections.Generic;
using System.Resources;

namespace ZenmeMex.Common.Business
{
	/// <summary>
	/// One argument of an error message: another message code (formatted with ArgPara), or a
	/// literal text.
	/// </summary>
	public class TArgMsg
	{
		public string ArgMsgCode;
		public string ArgPara;
		public string ArgMsgStr;
	}

	public static class TWinErrHandler
	{
		private static readonly ResourceManager FCatalog = new ResourceManager("ZenmeMex.Common.Business.rcErrorCodes", typeof(TWinErrHandler).Assembly);

		/// <summary>
		/// The code's text from the catalog, formatted with the arguments; an unknown code is shown
		/// as it is.
		/// </summary>
		public static string FormatErrorCodeToMessage(string aCode, List<TArgMsg> aArgs)
		{
			List<object> args = new List<object>();
			if (aArgs != null)
			{
				foreach (TArgMsg arg in aArgs)
				{
					if (!string.IsNullOrEmpty(arg.ArgMsgCode))
					{
						args.Add(string.Format(GetCodeText(arg.ArgMsgCode), arg.ArgPara));
					}
					else
					{
						args.Add(arg.ArgMsgStr);
					}
				}
			}
			return string.Format(GetCodeText(aCode), args.ToArray());
		}

		private static string GetCodeText(string aCode)
		{
			return FCatalog.GetString(aCode) ?? aCode;
		}
	}
}
