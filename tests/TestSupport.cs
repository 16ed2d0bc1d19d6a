using App.Helpers;
using App.Payments;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CYBETIA.Tests
{
	/// <summary>
	/// A fresh data folder (License, Configuration, Log, Backup) for each test, and reflection
	/// helpers to reach the forms' private members.
	/// </summary>
	internal static class TestSupport
	{
		public static string UseNewDataFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "cybetia-tests-" + Guid.NewGuid().ToString("N"));
			foreach (string name in new[] { "License", "Configuration", "Log", "Backup" })
			{
				Directory.CreateDirectory(Path.Combine(folder, name));
			}
			AppHelpers.CommonAppDataFolder = folder;
			LicenseManager.LicenseList.Clear();
			return folder;
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args)
		{
			try
			{
				return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		/// <summary>
		/// Closes each message box the code under test opens, and gives back each one's caption and message as "caption|message".
		/// </summary>
		public static Timer CloseMessageBoxes(System.Collections.Generic.List<string> captions)
		{
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
				{
					FieldInfo message = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					captions.Add(box.Text + "|" + (message != null ? message.GetValue(box) : ""));
					box.Close();
				}
			};
			timer.Start();
			return timer;
		}
	}
}
