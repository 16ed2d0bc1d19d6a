/*
 * Installs, starts, stops, queries and removes Windows services. Installing and removing call the
 * Service Control Manager directly through advapi32: they open the manager, then a service handle,
 * and close each handle on the way out. Starting, stopping and status checks go through
 * System.ServiceProcess.ServiceController. Failures come back as false, and every method except
 * IsServiceRunning also leaves a message in LastError.
 */
using App.Helpers;
using System;
using System.Runtime.InteropServices;
using Common;

namespace App.ErrorCodes
{
	internal sealed class ServiceInstaller
	{
		/// <summary>
		/// Each public method resets this to empty on entry, so it only ever describes the most
		/// recent call.
		/// </summary>
		private string lastError = "";

		[DllImport("advapi32.dll")]
		public static extern IntPtr OpenSCManager(string lpMachineName, string lpDatabaseName, int dwDesiredAccess);

		[DllImport("Advapi32.dll")]
		public static extern IntPtr CreateService(IntPtr hSCManager, string lpServiceName, string lpDisplayName,
			int dwDesiredAccess, int dwServiceType, int dwStartType, int dwErrorControl, string lpBinaryPathName,
			string lpLoadOrderGroup, int lpdwTagId, string lpDependencies, string lpServiceStartName, string lpPassword);

		[DllImport("advapi32.dll")]
		public static extern void CloseServiceHandle(IntPtr hSCObject);

		[DllImport("advapi32.dll")]
		public static extern int StartService(IntPtr hService, int dwNumServiceArgs, string lpServiceArgVectors);

		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, int dwDesiredAccess);

		[DllImport("advapi32.dll")]
		public static extern int DeleteService(IntPtr hService);

		[DllImport("kernel32.dll")]
		public static extern int GetLastError();

		public string LastError
		{
			get
			{
				return lastError;
			}
		}

		public bool InstallService(string servicePath, string serviceName, string serviceDesc)
		{
			lastError = "";
			if (!AppHelpers.FileExists(servicePath))
			{
				lastError = "Install Service Failed: Service Application Does Not Exist in Path";
				return false;
			}
			// These are standard Win32 values. Access 2 is SC_MANAGER_CREATE_SERVICE, type 16 is
			// SERVICE_WIN32_OWN_PROCESS, error control 1 is SERVICE_ERROR_NORMAL and start type 2
			// is SERVICE_AUTO_START. The access mask 0xF0000 | 0x1FF = 0xF01FF is
			// SERVICE_ALL_ACCESS.
			int scParameter = 2;
			int dwServiceType = 16;
			int dwErrorControl = 1;
			int dwDesiredAccess = 983040 | 1 | 2 | 4 | 8 | 16 | 32 | 64 | 128 | 256;
			int dwStartType = 2;
			try
			{
				IntPtr SCHandle = OpenSCManager(null, null, scParameter);
				if (SCHandle.ToInt64() != 0L)
				{
					IntPtr SvHandle = CreateService(SCHandle, serviceName, serviceDesc, dwDesiredAccess, dwServiceType, dwStartType, dwErrorControl, servicePath, null, 0, null, null, null);
					// CreateService also returns zero when a service of that name already exists,
					// so installing over an existing service ends here.
					if (SvHandle.ToInt64() == 0L)
					{
						lastError = "Install Service Failed: Service Handle was Zero";
						CloseServiceHandle(SCHandle);
						return false;
					}
					// The service is started right after creation, and its handle is closed before
					// the result is checked. A service that was created but failed to start stays
					// installed while the method returns false.
					int started = StartService(SvHandle, 0, null);
					CloseServiceHandle(SvHandle);
					if (started == 0)
					{
						lastError = "Install Service Failed: Could Not Start Service";
						CloseServiceHandle(SCHandle);
						return false;
					}
					CloseServiceHandle(SCHandle);
					return true;
				}
				lastError = "Install Service Failed: Service Controller was not opened successfully";
				return false;
			}
			catch (Exception ex)
			{
				lastError = "Install Service Failed: " + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// The return value says whether the status could be read, and isRunning carries the
		/// answer. StartPending, Running and ContinuePending count as running; every other state,
		/// such as Paused or StopPending, counts as not running. Reading Status throws for a name
		/// that is not installed, which ends in the catch and returns false with LastError left
		/// empty.
		/// </summary>
		public bool IsServiceRunning(string serviceName, ref bool isRunning)
		{
			lastError = "";
			System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(serviceName);
			if (serviceController == null)
			{
				isRunning = false;
				return false;
			}
			try
			{
				switch (serviceController.Status)
				{
				case System.ServiceProcess.ServiceControllerStatus.StartPending:
					isRunning = true;
					break;
				case System.ServiceProcess.ServiceControllerStatus.StopPending:
					isRunning = false;
					break;
				case System.ServiceProcess.ServiceControllerStatus.Running:
					isRunning = true;
					break;
				case System.ServiceProcess.ServiceControllerStatus.ContinuePending:
					isRunning = true;
					break;
				case System.ServiceProcess.ServiceControllerStatus.PausePending:
					isRunning = false;
					break;
				default:
					isRunning = false;
					break;
				}
				return true;
			}
			catch
			{
				isRunning = false;
				return false;
			}
		}

		/// <summary>
		/// Only a Stopped service is asked to start; any other state, Paused included, returns true
		/// without action. Start returns without waiting for Running.
		/// </summary>
		public bool StartServiceByName(string serviceName)
		{
			lastError = "";
			System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(serviceName);
			try
			{
				if (serviceController.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
				{
					serviceController.Start();
				}
				return true;
			}
			catch (Exception ex)
			{
				lastError = "Start Service Failed: " + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Returns true without doing anything when the service cannot accept a stop or is already
		/// stopped. Stop only sends the request and does not wait for Stopped.
		/// </summary>
		public bool StopServiceByName(string serviceName)
		{
			lastError = "";
			System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(serviceName);
			try
			{
				if (serviceController.CanStop)
				{
					if (serviceController.Status != System.ServiceProcess.ServiceControllerStatus.Stopped)
					{
						serviceController.Stop();
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				lastError = "Stop Service Failed: " + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Requests a stop first when the service can stop, without waiting for it. An exception
		/// here, such as one for a name that is not installed, ends the call before the manager is
		/// opened.
		/// </summary>
		public bool UninstallService(string serviceName)
		{
			lastError = "";
			System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(serviceName);
			try
			{
				if (serviceController.CanStop)
				{
					serviceController.Stop();
				}
			}
			catch (Exception ex)
			{
				lastError = "Uninstall Service Failed: " + ex.Message;
				return false;
			}
			// 1073741824 is GENERIC_WRITE on the manager, and 65536 is the DELETE right on the
			// service, which DeleteService needs.
			IntPtr SCHandle = OpenSCManager(null, null, 1073741824);
			if (SCHandle != IntPtr.Zero)
			{
				if (SCHandle.ToInt64() != 0L)
				{
					IntPtr SvHandle = OpenService(SCHandle, serviceController.ServiceName, 65536);
					if (SvHandle != IntPtr.Zero)
					{
						if (SvHandle.ToInt64() != 0L)
						{
							int deleted = DeleteService(SvHandle);
							CloseServiceHandle(SvHandle);
							if (deleted != 0)
							{
								CloseServiceHandle(SCHandle);
								return true;
							}
							CloseServiceHandle(SCHandle);
							lastError = "Uninstall Service Failed: Delete Service Return Value was Zero";
							return false;
						}
						lastError = "Uninstall Service Failed: Service Handle is Zero";
						CloseServiceHandle(SCHandle);
						return false;
					}
					lastError = "Uninstall Service Failed: OpenService Resulted in IntPtr.Zero";
					CloseServiceHandle(SCHandle);
					return false;
				}
				lastError = "Uninstall Service Failed: Service Handle is Zero";
				return false;
			}
			lastError = "Uninstall Service Failed: OpenSCManager Resulted in IntPtr.Zero";
			return false;
		}
	}
}
