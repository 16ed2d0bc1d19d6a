using App.Helpers;
using App.Payments;
using System;
using System.Reflection;
using Xunit;

namespace CYBETIA.Tests
{
	public class LicenseCodeTests
	{
		[Fact]
		public void PayloadCipherRoundTripsAndRefusesOtherKeys()
		{
			string text = "<Payload>A=1;\u001C\u001D ü</Payload>";
			string encrypted = CryptoHelper.EncryptText(text);
			Assert.DoesNotContain("=", encrypted);
			Assert.Equal(text, CryptoHelper.DecryptText(encrypted));
			Assert.Equal("?", AppHelpers.LookupValueWithFallback("other", "key", encrypted));
			Assert.Equal("?", CryptoHelper.DecryptText(encrypted.Substring(0, encrypted.Length - 4) + "AAAA"));
		}

		[Fact]
		public void KeyedDigestIsStableAndDependsOnTheKey()
		{
			string digest = AppHelpers.DecodeWithKey("P1E1V1B1", "key-1");
			Assert.Equal(digest, AppHelpers.DecodeWithKey("P1E1V1B1", "key-1"));
			Assert.NotEqual(digest, AppHelpers.DecodeWithKey("P1E1V1B1", "key-2"));
			Assert.DoesNotContain("=", digest);
		}

		[Fact]
		public void SerialInquiryWrittenByLicenseReadsBack()
		{
			TestSupport.UseNewDataFolder();
			CYBETIA.License.License license = LicenseManager.LoadLicense();
			string inquiry = license.CreateSerialInquiry("SN-0001");
			Assert.True(inquiry.Length > 0, license.LastError);
			string[] parts = inquiry.Split('=');
			string utcDate = DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd");
			Assert.Equal(AppHelpers.DecodeWithKey(parts[0], utcDate), parts[1]);
			MethodInfo decrypt = typeof(CYBETIA.License.License).GetMethod("DecryptWithKeys", BindingFlags.Instance | BindingFlags.NonPublic);
			string seed = AppHelpers.DecodeWithKey("REQUEST_SEED_PLACEHOLDER", utcDate);
			string outer = (string)decrypt.Invoke(license, new object[] { parts[0], seed, utcDate });
			string xml = (string)decrypt.Invoke(license, new object[] { outer, AppHelpers.DecodeWithKey(seed + utcDate, utcDate), seed });
			LicenseDocument doc = new LicenseDocument();
			Assert.True(doc.LoadXml(xml));
			Assert.Equal("SerialInquiry", doc.ReadElement("Action"));
			Assert.Equal("SN-0001", (string)decrypt.Invoke(license, new object[] { doc.ReadElement("E1"), seed, AppHelpers.DecodeWithDefaultKey(utcDate) }));
			Assert.Equal("", doc.ReadElement("Missing"));
			Assert.False(new LicenseDocument().LoadXml("not xml"));
		}
	}
}
