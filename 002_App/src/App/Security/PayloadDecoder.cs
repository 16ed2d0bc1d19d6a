using App.Helpers;
using System.Security.Cryptography;
using System.Text;

namespace App.Security
{
	/// <summary>
	/// The keyed digest behind AppHelpers.DecodeWithKey: HMAC-SHA256 of the text under the key,
	/// as uppercase hex. The same text and key always give the same value; it holds no "=".
	/// </summary>
	internal static class PayloadDecoder
	{
		public static string ComputeDigest(string text, string key)
		{
			using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes("K:" + (key ?? ""))))
			{
				return AppHelpers.BytesToHexUpper(hmac.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")));
			}
		}
	}
}
