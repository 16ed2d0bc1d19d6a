using App.CardBrands;
using App.Diagnostics;
using App.Helpers;
using App.Payments;
using CultureLookup;
using CYBETIA.EndPoint.Service;
using CYBETIA.EndPoint.WebAPI.Controllers;
using Hosting;
using System;
using System.Reflection;
using Xunit;

namespace CYBETIA.Tests
{
	public class ServiceTests : IDisposable
	{
		private LocalHttpHost host;

		private readonly ApiClient client;

		public ServiceTests()
		{
			TestSupport.UseNewDataFolder();
			int port = TestSupport.FreePort();
			client = new ApiClient(false, "127.0.0.1", port);
			// Mono's self-host now and then fails to open (a race inside its listener): try again.
			for (int attempt = 0; attempt < 3; attempt++)
			{
				host = new LocalHttpHost(false, port);
				if (host.Start() && client.GetResource<ServerSession>("drm", "hello", 0) != null)
				{
					return;
				}
				((IDisposable)host).Dispose();
			}
			Assert.True(false, host.LastError + client.LastError);
		}

		public void Dispose()
		{
			((IDisposable)host).Dispose();
		}

		private ServerResponse Execute(string stream)
		{
			ServerResponse response = client.PostResource<ServerResponse, ServerResponse>("drm", "execute", new ServerResponse { EncryptedStream = stream });
			Assert.True(response != null, client.LastError);
			return response;
		}

		private static string DrmPayload(DrmAction action, string productKey, int featureId)
		{
			string stamp = AppHelpers.FormatDateTimeIso(DateTime.Now);
			LicenseDocument doc = new LicenseDocument();
			doc.StartDocument();
			doc.StartElement("DRMPayload");
			doc.WriteElement("DRMActionEnum", ((int)action).ToString());
			doc.WriteElement("Timestamp", stamp);
			doc.WriteElement("ProductCode", "P1");
			doc.WriteElement("EditionCode", "E1");
			doc.WriteElement("VersionCode", "V1");
			doc.WriteElement("BuildCode", "B1");
			doc.WriteElement("ProductKey", productKey ?? AppHelpers.DecodeWithKey("P1B1V1E1" + stamp, ((int)action).ToString() + stamp));
			doc.WriteElement("FeatureID", featureId.ToString());
			doc.EndElement();
			doc.EndDocument();
			return CryptoHelper.EncryptText(doc.GetXml());
		}

		[Fact]
		public void HelloAnswersWithTheEndPointToken()
		{
			ServerSession session = client.GetResource<ServerSession>("drm", "hello", 0);
			Assert.True(session != null, client.LastError);
			DateTime time = session.CurrentUniversalDateTime;
			Assert.True(Math.Abs((DateTime.Now.ToUniversalTime() - time).TotalMinutes) < 1);
			string key = AppHelpers.DecodeWithKey(AppHelpers.FormatDateTimeIso(time), time.Ticks.ToString());
			string salt = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(time.Ticks.ToString()), AppHelpers.DecodeWithDefaultKey("Hello"));
			Assert.Equal("DRM", AppHelpers.DecryptText(key, salt, session.EndPointToken));
		}

		[Fact]
		public void FunctionCommandsReloadLicencesAndGiveTheMachineSignature()
		{
			ServerResponse reload = Execute("[F]" + CryptoHelper.EncryptText("RELOADLICENSES"));
			Assert.True(reload.ResponseSuccess);
			Assert.Equal("OK", CryptoHelper.DecryptText(reload.EncryptedStream));
			ServerResponse signature = Execute("[F]" + CryptoHelper.EncryptText("GETMACHINESIGNATURE"));
			Assert.Equal(LicenseManager.LoadLicense().MachineProfile.ComputeProfileHash(), CryptoHelper.DecryptText(signature.EncryptedStream));
		}

		[Fact]
		public void DrmPayloadIsCheckedBeforeALicenceIsSought()
		{
			Assert.Equal("Process DRM Payload Failed: Unable To Decrypt Payload", Execute("not-encrypted").ResponseErrorMessage);
			Assert.StartsWith("Process DRM Payload Failed: Unable To Parse Payload Into XML", Execute(CryptoHelper.EncryptText("plain text")).ResponseErrorMessage);
			Assert.Equal("Process DRM Payload Failed: Action Not Defined", Execute(DrmPayload(DrmAction.CYBETIA_NA, null, 0)).ResponseErrorMessage);
			Assert.StartsWith("Process DRM Payload Failed: Product Identifier Not Valid", Execute(DrmPayload(DrmAction.CYBETIA_Launch, "WRONG", 0)).ResponseErrorMessage);
			Assert.Equal("Process DRM Payload Failed: Feature ID is Required For Validate Feature Action", Execute(DrmPayload(DrmAction.CYBETIA_ValidateFeature, null, 0)).ResponseErrorMessage);
			ServerResponse launch = Execute(DrmPayload(DrmAction.CYBETIA_Launch, null, 0));
			Assert.False(launch.ResponseSuccess);
			Assert.StartsWith("Cannot Find Valid License For Application 'P1.E1.V1.B1': (License Count Loaded = 0;", launch.ResponseErrorMessage);
		}

		[Fact]
		public void ServiceStartsOnTheSavedPortAndStops()
		{
			int port = TestSupport.FreePort();
			string error = "";
			Assert.True(LicenseManager.SaveServiceSettings(false, port, ref error), error);
			EndPointWinService service = new EndPointWinService();
			MethodInfo onStart = typeof(EndPointWinService).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
			MethodInfo onStop = typeof(EndPointWinService).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
			ApiClient serviceClient = new ApiClient(false, "127.0.0.1", port);
			ServerSession session = null;
			for (int attempt = 0; attempt < 3 && session == null; attempt++)
			{
				onStart.Invoke(service, new object[] { new string[0] });
				session = serviceClient.GetResource<ServerSession>("drm", "hello", 0);
			}
			Assert.True(session != null, serviceClient.LastError);
			onStop.Invoke(service, null);
			Assert.Null(serviceClient.GetResource<ServerSession>("drm", "hello", 0));
		}
	}
}
