using App.Helpers;
using App.Payments;
using CYBETIA.Client;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CYBETIA.Tests
{
	/// <summary>
	/// The client's forms under the X display that .ci/run starts.
	/// </summary>
	public class ClientTests
	{
		private static FMain OpenMainWithUnreadableLicence(string folder)
		{
			File.WriteAllText(Path.Combine(folder, "License", "BAD-1.lic"), "not a licence");
			FMain main = new FMain();
			TestSupport.Call(main, "RebuildLicenseTree");
			return main;
		}

		private static readonly string StandIns = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bin"));

		/// <summary>
		/// Answers each wizard that opens, once its first activation has set up the serial step:
		/// takes the step (noting what it throws), then closes it.
		/// </summary>
		private static Timer DriveWizard(List<string> captions, Action<FLicenseActivation> step)
		{
			Timer timer = TestSupport.CloseMessageBoxes(captions);
			HashSet<Form> driven = new HashSet<Form>();
			timer.Tick += (s, e) =>
			{
				foreach (FLicenseActivation wizard in Application.OpenForms.OfType<FLicenseActivation>().Where(f => TestSupport.Field<bool>(f, "_initialized") && driven.Add(f)).ToList())
				{
					// Posted, so that the tick ends and the timer can close the boxes the click opens.
					wizard.BeginInvoke(new Action(() =>
					{
						try
						{
							step(wizard);
						}
						catch (Exception ex)
						{
							captions.Add(ex.Message);
						}
						wizard.Close();
					}));
				}
			};
			return timer;
		}

		private static Timer ClickNext(List<string> captions)
		{
			return DriveWizard(captions, wizard =>
			{
				TestSupport.Field<Button>(wizard, "btnNextToRegistration").PerformClick();
				captions.Add("Serial step visible: " + TestSupport.Field<Control>(wizard, "pnlSerialNumber").Visible);
			});
		}

		[Fact]
		public void LicenceTreeListsAnUnreadableLicenceUnderMessages()
		{
			string folder = TestSupport.UseNewDataFolder();
			using (FMain main = OpenMainWithUnreadableLicence(folder))
			{
				TreeView tree = TestSupport.Field<TreeView>(main, "treeLicenses");
				Assert.Equal("No Licenses Found", tree.Nodes["Licenses"].Nodes["NotFound"].Text);
				TreeNode error = tree.Nodes["Messages"].Nodes[0];
				Assert.Equal("Error1;BAD-1", error.Name);
				Assert.StartsWith("'BAD-1' Load Failed: License File Not Valid", error.Text);
			}
		}

		[Fact]
		public void WizardWarnsOnAnEmptySerialAndStaysOnTheSerialStep()
		{
			TestSupport.UseNewDataFolder();
			List<string> captions = new List<string>();
			using (ClickNext(captions))
			{
				Assert.False(FLicenseActivation.ShowLicenseActivation(LicenseAction.Activate));
			}
			Assert.Equal(new[] { "Serial Number Required|Please Enter Serial Number", "Serial step visible: True" }, captions);
		}

		[Fact]
		public void RenewingAnErrorNodeRestoresTheLicenceFileAfterTheGatewayRefuses()
		{
			string folder = TestSupport.UseNewDataFolder();
			string file = Path.Combine(folder, "License", "BAD-1.lic");
			List<string> captions = new List<string>();
			using (FMain main = OpenMainWithUnreadableLicence(folder))
			using (Process standIn = GatewayTests.StartStandIn())
			using (ClickNext(captions))
			{
				TreeView tree = TestSupport.Field<TreeView>(main, "treeLicenses");
				tree.SelectedNode = tree.Nodes["Messages"].Nodes[0];
				TestSupport.Call(main, "btnRenewLicense_Click", null, EventArgs.Empty);
				GatewayTests.StopStandIn(standIn);
			}
			Assert.Contains(captions, c => c.StartsWith("Perform Serial Number Inquiry Failed|Cannot Inquire Serial Number: (Inquiry Action Not Successful)") && c.Contains("Request Refused"));
			Assert.Equal("not a licence", File.ReadAllText(file));
			Assert.False(File.Exists(file + ".old"));
		}

		[Fact]
		public void ControlCaptureTakesTheControlsOwnArea()
		{
			using (Form form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(100, 100), Size = new System.Drawing.Size(200, 200), BackColor = System.Drawing.Color.Blue, TopMost = true })
			{
				Panel panel = new Panel { Location = new System.Drawing.Point(60, 50), Size = new System.Drawing.Size(40, 40), BackColor = System.Drawing.Color.Red };
				form.Controls.Add(panel);
				form.Show();
				System.Threading.SpinWait.SpinUntil(() => { Application.DoEvents(); return false; }, 1500);
				using (System.Drawing.Bitmap image = AppHelpers.CaptureControlImage(panel))
				{
					Assert.Equal(System.Drawing.Color.Red.ToArgb(), image.GetPixel(20, 20).ToArgb());
				}
			}
		}

		[Fact]
		public void KeyboardButtonStartsTheOnScreenKeyboard()
		{
			TestSupport.UseNewDataFolder();
			string log = Path.Combine(StandIns, "osk.log");
			int before = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
			List<string> captions = new List<string>();
			using (DriveWizard(captions, wizard =>
			{
				TestSupport.Field<Control>(wizard, "txtSerialNumber").Controls.OfType<Button>().Single().PerformClick();
				captions.Add("Wizard open: " + wizard.Visible);
			}))
			{
				FLicenseActivation.ShowLicenseActivation(LicenseAction.Activate);
			}
			Assert.Equal(new[] { "Wizard open: True" }, captions);
			Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllLines(log).Length > before, 10000));
		}

		[Fact]
		public void HttpReservationIsAddedThenRemoved()
		{
			string record = Path.Combine(StandIns, "urlacl.txt");
			int port = TestSupport.FreePort();
			string line = "url=http://+:" + port + "/ user=DOMAIN\\user";
			LicenseManager.AddUrlAcl(port, "DOMAIN", "user");
			Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(record) && File.ReadAllLines(record).Contains(line), 10000));
			LicenseManager.RemoveUrlAcl(port);
			Assert.True(System.Threading.SpinWait.SpinUntil(() => !File.ReadAllLines(record).Contains(line), 10000));
		}

		[Fact]
		public void SettingsKeepHttpsAndPort()
		{
			TestSupport.UseNewDataFolder();
			bool https = false;
			int port = 0;
			string error = "";
			Assert.False(LicenseManager.ReadServiceSettings(ref https, ref port));
			Assert.Equal(15010, port);
			Assert.True(LicenseManager.SaveServiceSettings(true, 15555, ref error), error);
			Assert.True(LicenseManager.ReadServiceSettings(ref https, ref port));
			Assert.True(https);
			Assert.Equal(15555, port);
		}

		[Fact]
		public void MachineProfileFileDecryptsToTheSignature()
		{
			string folder = TestSupport.UseNewDataFolder();
			using (FMain main = new FMain())
			{
				try
				{
					TestSupport.Call(main, "linkMachineProfile_LinkClicked", null, null);
				}
				catch (Exception)
				{
					// Opening the folder afterwards is the Windows shell's part.
				}
			}
			string file = Directory.GetFiles(Path.Combine(folder, "Backup"), "Profile_*.dat").Single();
			string text = AppHelpers.DecryptText("<PROFILE_PASSPHRASE>", "<PROFILE_SALT>", File.ReadAllText(file));
			Assert.StartsWith("Machine_Signature=" + LicenseManager.LoadLicense().MachineProfile.ComputeProfileHash() + "\r\n", text);
		}
	}
}
