using App.Diagnostics;
using App.Helpers;
using App.Payments;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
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
		/// Mono's self-host now and then fails to open (a race inside its listener), so a stand-in
		/// that exits at once is started again.
		/// </summary>
		public static Process StartStandIn()
		{
			string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/DrmGateway/bin/Debug/net48/DrmGateway.exe"));
			for (int attempt = 0; attempt < 3; attempt++)
			{
				Process process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 15021") { UseShellExecute = false });
				for (int i = 0; i < 100 && !process.HasExited; i++)
				{
					try
					{
						using (new TcpClient("127.0.0.1", 15021))
						{
							return process;
						}
					}
					catch (SocketException)
					{
						Thread.Sleep(100);
					}
				}
				if (!process.HasExited)
				{
					process.Kill();
				}
			}
			throw new InvalidOperationException("Gateway stand-in did not start");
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
					standIn.Kill();
				}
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
