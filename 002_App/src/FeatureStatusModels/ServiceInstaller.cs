/*
 * Installs, queries, starts, stops and removes Windows services. It uses advapi32 Service Control
 * Manager calls to create and delete services, and System.ServiceProcess.ServiceController for
 * status, start and stop. Each public operation first clears LastError and returns a Boolean, and
 * failures set LastError to a message on every path except those in IsServiceRunning.
 * InstallService checks that the binary exists, opens the manager, creates the service and starts
 * it. UninstallService stops the service, then opens the manager and the service and deletes it,
 * closing the handles it opened before returning its result.
 */
namespace FeatureStatusModels
{
	using App.Helpers;
	using System;
	using System.Runtime.InteropServices;
	using System.ServiceProcess;

	internal sealed class ServiceInstaller
	{
		[DllImport("advapi32.dll", EntryPoint="OpenSCManager")]
		public static extern IntPtr OpenSCManager(string lpMachineName, string lpDatabaseName, int dwDesiredAccess);

		[DllImport("Advapi32.dll", EntryPoint="CreateService")]
		public static extern IntPtr CreateService(IntPtr hSCManager, string lpServiceName, 
			string lpDisplayName, int dwDesiredAccess, int dwServiceType, int dwStartType, 
			int dwErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, int lpdwTagId, 
			string lpDependencies, string lpServiceStartName, string lpPassword);

		[DllImport("advapi32.dll", EntryPoint="CloseServiceHandle")]
		public static extern void CloseServiceHandle(IntPtr hSCObject);

		[DllImport("advapi32.dll", EntryPoint="StartService")]
		public static extern int StartService(IntPtr hService, int dwNumServiceArgs, string lpServiceArgVectors);

		[DllImport("advapi32.dll", EntryPoint="OpenService", SetLastError=true)]
		public static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, int dwDesiredAccess);

		[DllImport("advapi32.dll", EntryPoint="DeleteService")]
		public static extern int DeleteService(IntPtr hService);

		[DllImport("kernel32.dll", EntryPoint="GetLastError")]
		public static extern int GetLastError();

		/// <summary>
		/// Describes only the latest call, since every operation resets it to "" first.
		/// </summary>
		private string lastError = "";
		
		public string LastError
		{
			get{return lastError;}
		}

		//Instalation and Unistallation
		public Boolean InstallService(string lpBinaryPathName, string lpServiceName, string lpDisplayName)
		{
			//advapi32.dll constants
			const int SC_MANAGER_CREATE_SERVICE			= 0x00000002;
			//Service runs in its own process
			const int SERVICE_WIN32_OWN_PROCESS			= 0x00000010;
			//Service starts automatically
			const int SERVICE_AUTO_START               = 0x00000002;
			//Start errors are logged and startup goes on
			const int SERVICE_ERROR_NORMAL				= 0x00000001;
			//Full access to the service object
			const int SERVICE_ALL_ACCESS				= 0x000F0000 | 0x00000001 | 0x00000002 | 0x00000004 | 0x00000008 | 0x00000010 | 0x00000020 | 0x00000040 | 0x00000080 | 0x00000100;

			// The binary is checked before any manager call, so a missing file never reaches
			// CreateService.
			lastError = "";
			//Check for service existence on disk
			if(!AppHelpers.FileExists(lpBinaryPathName))
			{
				lastError = "Install Service Failed: Service Application Does Not Exist in Path";
				return false;
			}

			try
			{
				// Null machine and database names open the local machine's active service
				// database; a zero handle signals failure.
				IntPtr SCHandle			= OpenSCManager(null, null, SC_MANAGER_CREATE_SERVICE);//Open Service Control Manager
				if(SCHandle.ToInt64() != 0)//Service Control Manager Opened OK
				{
					// Registers an own-process, auto-start service with normal error handling. No
					// load-order group, dependencies, account name or password are passed.
					IntPtr SvHandle		= CreateService(SCHandle, lpServiceName, lpDisplayName, SERVICE_ALL_ACCESS, SERVICE_WIN32_OWN_PROCESS, SERVICE_AUTO_START, 
						SERVICE_ERROR_NORMAL, lpBinaryPathName, null, 0, null, null , null); 
					if(SvHandle.ToInt64() != 0)//Service was created
					{
						// A nonzero result means the start request succeeded. When it fails, the
						// service created just above stays registered even though false is
						// returned.
						if(StartService(SvHandle,0,null) != 0)//Try to start the service
						{
							CloseServiceHandle(SvHandle);
							CloseServiceHandle(SCHandle);
							return true;
						}
						else//Service was not started
						{
							lastError = "Install Service Failed: Could Not Start Service";
							CloseServiceHandle(SvHandle);
							CloseServiceHandle(SCHandle);
							return false;
						}

					}
					else //Service Was not Created
					{
						lastError = "Install Service Failed: Service Handle was Zero";
						CloseServiceHandle(SCHandle);
						return false;
					}
				}
				else//Service Control Manager Could not be Opened
				{
					lastError = "Install Service Failed: Service Controller was not opened successfully";
					return false;
				}
			}
			catch(Exception e)
			{
				// Exceptions thrown by the platform calls, for example a missing entry point, are
				// reported here with their message.
				lastError = "Install Service Failed: " + e.Message;
				return false;
			}
		}
		//Service Status
		public Boolean IsServiceRunning(string RTServiceName, ref Boolean m_ServiceStatus)
		{
			lastError = "";
			// Creating the controller does not contact the service, but reading Status does. An
			// unknown service name therefore throws there and lands in the catch below.
			ServiceController m_SController = new ServiceController(RTServiceName);

			if(m_SController==null)
			{
				m_ServiceStatus = false;
				return false;
			}

			try
			{
				// Running, StartPending and ContinuePending count as running; Stopped,
				// StopPending, both paused states and anything else count as not running. The
				// return value only says whether the status could be read.
				switch (m_SController.Status)
				{
					case ServiceControllerStatus.Stopped:
						m_ServiceStatus = false;
						break;
					case ServiceControllerStatus.StartPending:
						m_ServiceStatus = true;
						break;
					case ServiceControllerStatus.StopPending:
						m_ServiceStatus = false;
						break;
					case ServiceControllerStatus.Running:
						m_ServiceStatus = true;
						break;
					case ServiceControllerStatus.ContinuePending:
						m_ServiceStatus = true;
						break;
					case ServiceControllerStatus.PausePending:
						m_ServiceStatus = false;
						break;
					case ServiceControllerStatus.Paused:
						m_ServiceStatus = false;
						break;
					default:
						m_ServiceStatus = false;
						break;
				}
				return true;
			}
			catch
			{
				m_ServiceStatus = false;
				return false;
			}
		}
		//Start the Service
		public Boolean StartNamedService(string RTServiceName)
		{
			lastError = "";
			ServiceController m_SController = new ServiceController(RTServiceName);
			try
			{
				// Only a Stopped service is started; any other state returns true without action.
				// Start does not wait for the service to reach Running.
				if (m_SController.Status == ServiceControllerStatus.Stopped)
				{
					m_SController.Start();
				}
				return true;
			}
			catch(Exception e)
			{
				lastError = "Start Service Failed: " + e.Message;
				return false;
			}
		}
		//Stop the Service
		public Boolean StopService(string RTServiceName)
		{
			lastError = "";
			ServiceController m_SController = new ServiceController(RTServiceName);
			try
			{
				// Stop is sent only when the service accepts it and is not already stopped; a
				// service that cannot stop still yields true.
				if ((m_SController.CanStop) && (m_SController.Status != ServiceControllerStatus.Stopped))
				{
					m_SController.Stop();
				}
				return true;
			}
			catch(Exception e)
			{
				lastError = "Stop Service Failed: " + e.Message;
				return false;
			}
		}
		//Uninstall the Service
		public Boolean UninstallService(string RTServiceName)
		{
			lastError = "";
			ServiceController m_SController = new ServiceController(RTServiceName);
			try
			{
				// Stop is not awaited, so DeleteService may run while the service is still
				// stopping. An exception from CanStop or Stop, such as for an unknown service
				// name, ends the uninstall before the manager is opened.
				if (m_SController.CanStop)
				{
					m_SController.Stop();
				}
			}
			catch(Exception exp)
			{
				lastError = "Uninstall Service Failed: " + exp.Message;
				return false;
			}

			IntPtr SCHandle;
			IntPtr SvHandle;

			//Generic Delete Service Right
			const int DELETE = 0x00010000;
			//Generic Write Access to the Service Object
			const int GENERIC_WRITE = 0x40000000;

			// The manager is opened for generic write and the service for the delete right only,
			// which is what DeleteService needs.
			SCHandle = OpenSCManager(null, null, GENERIC_WRITE); 
			if(SCHandle != IntPtr.Zero)
			{
				if(SCHandle.ToInt64() != 0)
				{
					//To Open the service
					SvHandle = OpenService(SCHandle, m_SController.ServiceName, DELETE);
					if(SvHandle != IntPtr.Zero)
					{
						if(SvHandle.ToInt64() != 0)
						{
							//Deleting the Service
							int deleted = DeleteService(SvHandle);
							// The service handle is closed before the result is checked, so both
							// outcomes release it exactly once.
							CloseServiceHandle(SvHandle);
							if(deleted != 0)
							{
								CloseServiceHandle(SCHandle);
								return true;
							}
							else
							{
								CloseServiceHandle(SCHandle);
								lastError = "Uninstall Service Failed: Delete Service Return Value was Zero";
								return false;
							}
						}//END OF if(SvHandle != 0)
						else
						{
							lastError = "Uninstall Service Failed: Service Handle is Zero";
							CloseServiceHandle(SCHandle);
							return false;
						}
					}//END OF if(SvHandle != IntPtr.Zero)
					else
					{
						lastError = "Uninstall Service Failed: OpenService Resulted in IntPtr.Zero";
						CloseServiceHandle(SCHandle);
						return false;
					}
				}//END OF if(SCHandle != 0)
				else
				{
					lastError = "Uninstall Service Failed: Service Handle is Zero";
					return false;
				}
			}//END OF if(SCManager != IntPtr.Zero)
			else
			{
				lastError = "Uninstall Service Failed: OpenSCManager Resulted in IntPtr.Zero";
				return false;
			}
		}

	}// EOF
}
