using App.Diagnostics;
using App.Helpers;
using App.Payments;
using CultureLookup;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace CYBETIA.Tests
{
	/// <summary>
	/// The gateway is set to 127.0.0.1:15021 in this assembly's .config. One test starts the
	/// stand-in there; the other runs with nothing listening.
	/// </summary>
	public class GatewayTests
	{
		/// <summary>
		/// Mono's self-host now and then fails to open (a race inside its listener) and the
		/// stand-in exits, so one that does not answer hello is started again.
		/// </summary>
		public static Process StartStandIn()
		{
			string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/DrmGateway/bin/Debug/net48/DrmGateway.exe"));
			ApiClient client = new ApiClient(false, "127.0.0.1", 15021);
			for (int attempt = 0; attempt < 3; attempt++)
			{
				Process process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 15021") { UseShellExecute = false });
				for (int i = 0; i < 50 && !process.HasExited; i++)
				{
					Thread.Sleep(200);
					if (client.GetResource<ServerSession>("drmgateway", "hello", 0) != null && !process.HasExited)
					{
						return process;
					}
				}
				StopStandIn(process);
			}
			throw new InvalidOperationException("Gateway stand-in did not start");
		}

		public static void StopStandIn(Process process)
		{
			if (!process.HasExited)
			{
				process.Kill();
			}
			process.WaitForExit();
		}

		[Fact]
		public void StandInRefusesTheInquiry()
		{
			TestSupport.UseNewDataFolder();
			string inquiry = LicenseManager.LoadLicense().CreateSerialInquiry("SN-0001");
			using (Process standIn = StartStandIn())
			{
				try
				{
					LicenseResponse response = LicenseGateway.ActivateLicense(inquiry);
					Assert.False(response.Success);
					Assert.Equal("Activation Gateway Stand-In: Request Refused (No Licence Server On This Machine)", response.LastError);
					Assert.True(LicenseGateway.DeActivateLicense("SN-0001"));
				}
				finally
				{
					StopStandIn(standIn);
				}
			}
		}

		[Fact]
		public void DeleteResourceSendsADelete()
		{
			int port = TestSupport.FreePort();
			using (HttpListener listener = new HttpListener())
			{
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				string request = null;
				Task answer = listener.GetContextAsync().ContinueWith(t =>
				{
					request = t.Result.Request.HttpMethod + " " + t.Result.Request.Url.AbsolutePath;
					t.Result.Response.StatusCode = 404;
					t.Result.Response.Close();
				});
				Assert.Null(new ApiClient(false, "127.0.0.1", port).DeleteResource<ServerSession>("drmgateway", "item", 7));
				Assert.True(answer.Wait(10000));
				Assert.Equal("DELETE /api/drmgateway/item/7", request);
			}
		}

		[Fact]
		public void NoGatewayGivesTheConnectionError()
		{
			LicenseResponse response = LicenseGateway.ActivateLicense("payload");
			Assert.False(response.Success);
			Assert.StartsWith("Invoke Http Get Failed:", response.LastError);
		}
	}
}
