/*
 * Decrypts a license key with RSA through AppHelpers, using a public key held as an XML string. A
 * failure returns an empty string and keeps the helper's error text in LastError.
 */
using System;
using App.Helpers;

namespace ActivationServices
{
	internal static class RsaLicenseDecoder
	{
		private static readonly string PublicKeyXml = "<RSAKeyValue><Modulus>YOUR_PUBLIC_KEY_MODULUS</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

		private static string LastError { get; set; }

		public static string DecryptLicenseKey(string licenseKey)
		{
			RsaLicenseDecoder.LastError = "";
			if (!AppHelpers.InitializeRsaProvider(RsaLicenseDecoder.PublicKeyXml))
			{
				RsaLicenseDecoder.LastError = AppHelpers.RSALastError;
				return "";
			}
			string result = AppHelpers.DecryptWithRsa(licenseKey, false);
			// Failure is detected from RSALastError being non-blank, not from the returned text.
			if (AppHelpers.RSALastError.Trim().Length > 0)
			{
				RsaLicenseDecoder.LastError = AppHelpers.RSALastError;
				return "";
			}
			AppHelpers.ReleaseRsaProvider();
			return result;
		}
	}
}
