// Stands in for the Devart Oracle client (Devart.Data.Oracle): an error raised by the Oracle server, with its ORA code.
using System.Data.Common;

namespace Devart.Data.Oracle
{
	public class OracleException : DbException
	{
		private readonly int FCode;

		/// <summary>
		/// aMessage is the full Oracle text, e.g. "ORA-01017: invalid username/password; logon denied".
		/// </summary>
		public OracleException(int aCode, string aMessage) : base(aMessage, aCode)
		{
			FCode = aCode;
		}

		/// <summary>
		/// The ORA error number, e.g. 1017.
		/// </summary>
		public int Code
		{
			get { return FCode; }
		}
	}
}
