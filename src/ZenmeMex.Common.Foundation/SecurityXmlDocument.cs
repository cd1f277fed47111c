using System.Xml;

namespace ZenmeMex.Common.Foundation
{
	/// <summary>
	/// An XmlDocument that resolves no external entities.
	/// </summary>
	public class SecurityXmlDocument : XmlDocument
	{
		public SecurityXmlDocument()
		{
			this.XmlResolver = null;
		}
	}
}
