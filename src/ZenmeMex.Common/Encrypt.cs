using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenmeMex.Common
{
	public static class Encrypt
	{
		/// <summary>
		/// Protects (aEncrypt true) or unprotects a text with the data protection API and the given
		/// entropy; the protected bytes travel as Base64 text. An empty input gives an empty output.
		/// </summary>
		public static string Encryption(string aInput, string aEntropy, bool aEncrypt, DataProtectionScope aScope)
		{
			if (string.IsNullOrEmpty(aInput))
			{
				return string.Empty;
			}
			byte[] entropy = Encoding.Unicode.GetBytes(aEntropy ?? string.Empty);
			if (aEncrypt)
			{
				return Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(aInput), entropy, aScope));
			}
			return Encoding.Unicode.GetString(ProtectedData.Unprotect(Convert.FromBase64String(aInput), entropy, aScope));
		}
	}
}
