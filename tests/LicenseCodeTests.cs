using App.Diagnostics;
using App.Helpers;
using App.Payments;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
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
			Assert.Equal("?", AppHelpers.DecryptText("other", "key", encrypted));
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

		[Fact]
		public void RegistryKeysAreDeletedWhereTheyAreNamed()
		{
			string error = "";
			string application = "Tests-" + Guid.NewGuid().ToString("N");
			string keyPath = "Software\\Welnoren Systems\\" + application;
			Assert.True(AppHelpers.WriteRegistryValue(false, "Welnoren Systems", application, "Section", "Name", "1", ref error), error);
			Assert.Equal("1", AppHelpers.ReadRegistryValue(false, "Welnoren Systems", application, "Section", "Name", "gone", ref error));
			Assert.True(AppHelpers.DeleteRegistryKey(false, "Welnoren Systems", application, "Section", ref error), error);
			Assert.Equal("gone", AppHelpers.ReadRegistryValue(false, "Welnoren Systems", application, "Section", "Name", "gone", ref error));
			Assert.True(AppHelpers.WriteRegistryValueAt(false, keyPath, "Sub", "Name", "1", ref error), error);
			Assert.True(AppHelpers.DeleteRegistryKeyAt(false, keyPath, "Sub", ref error), error);
			Assert.Equal("gone", AppHelpers.ReadRegistryValueAt(false, keyPath, "Sub", "Name", "gone", ref error));
			Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
		}

		[Fact]
		public void NetworkAddressAndRoundingUpGiveTheRightValues()
		{
			Assert.Equal("192.168.1.0", AppHelpers.ComputeNetworkAddress("192.168.1.77", "255.255.255.0"));
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal(2.35m, AppHelpers.RoundUp(2.341m, 2));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ChunkedSwipeStartsAfreshAfterARejectedTrack()
		{
			CreditCardSwipe swipe = new CreditCardSwipe();
			Assert.False(swipe.AppendTrackData("%X4111^DOE/JOHN^2512101?;4111=2512?"));
			Assert.Equal("Invalid Swipe, Track1 Data Not Complete", swipe.LastError);
			Assert.True(swipe.AppendTrackData("%B4111^DOE/JOHN^2512101?;4111=2512?"), swipe.LastError);
			Assert.Equal("DOE/JOHN", swipe.CardholderName);
		}

		private sealed class CountingLabel : Label, IFontAware
		{
			public int Refreshed;

			public FontType ADFontType { get; set; }

			public void ApplyResource(ResourceTooltip resource)
			{
			}

			public void RefreshResource()
			{
				Refreshed++;
			}

			public void ResetResource()
			{
			}
		}

		[Fact]
		public void CultureChangeRefreshesEachLiveControlOnce()
		{
			FontApplier applier = new FontApplier();
			CountingLabel label = new CountingLabel();
			CountingLabel closed = new CountingLabel();
			applier.ApplyFont(label);
			applier.ApplyFont(label);
			applier.ApplyFont(closed);
			closed.Dispose();
			applier.ApplyCultureChange();
			Assert.Equal(1, label.Refreshed);
			Assert.Equal(0, closed.Refreshed);
		}
	}
}
