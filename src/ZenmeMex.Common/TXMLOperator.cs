using System.Net;
using System.Xml;

namespace ZenmeMex.Common
{
	/// <summary>
	/// Text coding and writer settings shared by every XML command exchanged with the connection pool.
	/// </summary>
	public static class TXMLOperator
	{
		/// <summary>
		/// Fragment writer without declaration, so the command's root is the first thing in the text.
		/// </summary>
		public static XmlWriterSettings InterWriteSettings
		{
			get
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.OmitXmlDeclaration = true;
				return settings;
			}
		}

		public static string HtmlEncode(string aText)
		{
			return aText == null ? string.Empty : WebUtility.HtmlEncode(aText);
		}

		public static string HtmlDecode(string aText)
		{
			return aText == null ? string.Empty : WebUtility.HtmlDecode(aText);
		}
	}
}
