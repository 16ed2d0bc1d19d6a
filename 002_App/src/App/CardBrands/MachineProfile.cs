/*
 * Builds a snapshot of the local Windows machine's hardware and system settings from WMI, keeps it
 * in one object, and turns it into a separated text record, a derived key string, or back again.
 * LoadProfile runs eight WMI queries in a fixed order, and each query fills one group of string
 * properties. ExportProfile and ComputeProfileHash read those properties only after a load has set
 * the loaded flag. ImportProfile rebuilds the properties from a string that ExportProfile
 * produced. Every public step clears and then may set a shared last-error string instead of
 * throwing, so callers check the bool or empty-string result and then read LastError.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Management;
using System.Security.Cryptography;

using App.Helpers;

namespace App.CardBrands
{
	/// <summary>
	/// Holds one machine profile. Every value is a string, including counts and sizes, so the
	/// export and the key derivation can join the values with no formatting. An instance stays
	/// unusable for export or key derivation until LoadProfile or ImportProfile succeeds.
	/// </summary>
	public sealed class MachineProfile
	{
		/// <summary>
		/// Becomes true only when LoadProfile finishes all eight queries or ImportProfile parses
		/// its whole input. Both of those methods reset it to false first, so a failed attempt
		/// leaves the profile marked as not loaded even if it was loaded before.
		/// </summary>
		private bool isProfileLoaded = false;
		/// <summary>
		/// Holds the message from the most recent failure. Almost every method resets it to empty
		/// on entry, including the private helpers that ExportProfile calls, so it only describes
		/// the last call made.
		/// </summary>
		private string lastError = "";

		/// <summary>
		/// These backing fields are hidden from debugger variable windows. They can only be reached
		/// through the matching properties below, which store and return each value unchanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string biosName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string biosManufacturer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string biosReleaseDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string biosSerialNumber;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string biosVersion;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string baseboardManufacturer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string baseboardProduct;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorDescription;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorManufacturer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorArchitecture;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorDeviceID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorProcessorID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorProcessorType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorUniqueID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorNumberOfCores;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorNumberOfLogicalProcessors;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string processorMaxClockSpeed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveManufacturer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveModel;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveInterfaceType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveMediaType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveDeviceID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveSerialNumber;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveBytesPerSector;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveSectorsPerTrack;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveSignature;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveSize;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveTotalCylinders;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveTotalHeads;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveTotalSectors;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveTotalTracks;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string diskDriveTracksPerCylinder;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string logicalDiskName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string logicalDiskDescription;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string logicalDiskDeviceID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string logicalDiskDriveType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string logicalDiskFileSystem;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string logicalDiskMediaType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string logicalDiskVolumeSerialNumber;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nicManufacturer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nicAdapterType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nicAdapterTypeID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nicDeviceID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nicMACAddress;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nicPhysicalAdapter;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nicProductName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nicServiceName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osManufacturer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osCountryCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osLocale;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osOSArchitecture;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osOSLanguage;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osOSProductSuite;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osOSType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osRegisteredUser;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osSerialNumber;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osSystemDrive;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string osInstallDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csCurrentTimeZone;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csDescription;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csDNSHostName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csDomain;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csManufacturer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csModel;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csNumberOfProcessors;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csNumberOfLogicalProcessors;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csPrimaryOwnerContact;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csPrimaryOwnerName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csSystemType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csTotalPhysicalMemory;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csUserName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string csWorkgroup;

		/// <summary>
		/// Each profile property is a plain get/set wrapper around its backing field, with no
		/// validation or trimming. The query methods, SetElement and outside callers all write
		/// through these setters, so any value can be replaced after a load without clearing
		/// IsProfileLoaded.
		/// </summary>
		public string Bios_Name
		{
			get
			{
				return biosName;
			}
			set
			{
				biosName = value;
			}
		}

		public string Bios_Manufacturer
		{
			get
			{
				return biosManufacturer;
			}
			set
			{
				biosManufacturer = value;
			}
		}

		public string Bios_ReleaseDate
		{
			get
			{
				return biosReleaseDate;
			}
			set
			{
				biosReleaseDate = value;
			}
		}

		public string Bios_SerialNumber
		{
			get
			{
				return biosSerialNumber;
			}
			set
			{
				biosSerialNumber = value;
			}
		}

		public string Bios_Version
		{
			get
			{
				return biosVersion;
			}
			set
			{
				biosVersion = value;
			}
		}

		public string Baseboard_Manufacturer
		{
			get
			{
				return baseboardManufacturer;
			}
			set
			{
				baseboardManufacturer = value;
			}
		}

		public string Baseboard_Product
		{
			get
			{
				return baseboardProduct;
			}
			set
			{
				baseboardProduct = value;
			}
		}

		public string Processor_Name
		{
			get
			{
				return processorName;
			}
			set
			{
				processorName = value;
			}
		}

		public string Processor_Description
		{
			get
			{
				return processorDescription;
			}
			set
			{
				processorDescription = value;
			}
		}

		public string Processor_Manufacturer
		{
			get
			{
				return processorManufacturer;
			}
			set
			{
				processorManufacturer = value;
			}
		}

		public string Processor_Architecture
		{
			get
			{
				return processorArchitecture;
			}
			set
			{
				processorArchitecture = value;
			}
		}

		public string Processor_DeviceID
		{
			get
			{
				return processorDeviceID;
			}
			set
			{
				processorDeviceID = value;
			}
		}

		public string Processor_ProcessorID
		{
			get
			{
				return processorProcessorID;
			}
			set
			{
				processorProcessorID = value;
			}
		}

		public string Processor_ProcessorType
		{
			get
			{
				return processorProcessorType;
			}
			set
			{
				processorProcessorType = value;
			}
		}

		public string Processor_UniqueID
		{
			get
			{
				return processorUniqueID;
			}
			set
			{
				processorUniqueID = value;
			}
		}

		public string Processor_NumberOfCores
		{
			get
			{
				return processorNumberOfCores;
			}
			set
			{
				processorNumberOfCores = value;
			}
		}

		public string Processor_NumberOfLogicalProcessors
		{
			get
			{
				return processorNumberOfLogicalProcessors;
			}
			set
			{
				processorNumberOfLogicalProcessors = value;
			}
		}

		public string Processor_MaxClockSpeed
		{
			get
			{
				return processorMaxClockSpeed;
			}
			set
			{
				processorMaxClockSpeed = value;
			}
		}

		public string DiskDrive_Manufacturer
		{
			get
			{
				return diskDriveManufacturer;
			}
			set
			{
				diskDriveManufacturer = value;
			}
		}

		public string DiskDrive_Model
		{
			get
			{
				return diskDriveModel;
			}
			set
			{
				diskDriveModel = value;
			}
		}

		public string DiskDrive_InterfaceType
		{
			get
			{
				return diskDriveInterfaceType;
			}
			set
			{
				diskDriveInterfaceType = value;
			}
		}

		public string DiskDrive_MediaType
		{
			get
			{
				return diskDriveMediaType;
			}
			set
			{
				diskDriveMediaType = value;
			}
		}

		public string DiskDrive_DeviceID
		{
			get
			{
				return diskDriveDeviceID;
			}
			set
			{
				diskDriveDeviceID = value;
			}
		}

		public string DiskDrive_SerialNumber
		{
			get
			{
				return diskDriveSerialNumber;
			}
			set
			{
				diskDriveSerialNumber = value;
			}
		}

		public string DiskDrive_BytesPerSector
		{
			get
			{
				return diskDriveBytesPerSector;
			}
			set
			{
				diskDriveBytesPerSector = value;
			}
		}

		public string DiskDrive_SectorsPerTrack
		{
			get
			{
				return diskDriveSectorsPerTrack;
			}
			set
			{
				diskDriveSectorsPerTrack = value;
			}
		}

		public string DiskDrive_Signature
		{
			get
			{
				return diskDriveSignature;
			}
			set
			{
				diskDriveSignature = value;
			}
		}

		public string DiskDrive_Size
		{
			get
			{
				return diskDriveSize;
			}
			set
			{
				diskDriveSize = value;
			}
		}

		public string DiskDrive_TotalCylinders
		{
			get
			{
				return diskDriveTotalCylinders;
			}
			set
			{
				diskDriveTotalCylinders = value;
			}
		}

		public string DiskDrive_TotalHeads
		{
			get
			{
				return diskDriveTotalHeads;
			}
			set
			{
				diskDriveTotalHeads = value;
			}
		}

		public string DiskDrive_TotalSectors
		{
			get
			{
				return diskDriveTotalSectors;
			}
			set
			{
				diskDriveTotalSectors = value;
			}
		}

		public string DiskDrive_TotalTracks
		{
			get
			{
				return diskDriveTotalTracks;
			}
			set
			{
				diskDriveTotalTracks = value;
			}
		}

		public string DiskDrive_TracksPerCylinder
		{
			get
			{
				return diskDriveTracksPerCylinder;
			}
			set
			{
				diskDriveTracksPerCylinder = value;
			}
		}

		public string LogicalDisk_Name
		{
			get
			{
				return logicalDiskName;
			}
			set
			{
				logicalDiskName = value;
			}
		}

		public string LogicalDisk_Description
		{
			get
			{
				return logicalDiskDescription;
			}
			set
			{
				logicalDiskDescription = value;
			}
		}

		public string LogicalDisk_DeviceID
		{
			get
			{
				return logicalDiskDeviceID;
			}
			set
			{
				logicalDiskDeviceID = value;
			}
		}

		public string LogicalDisk_DriveType
		{
			get
			{
				return logicalDiskDriveType;
			}
			set
			{
				logicalDiskDriveType = value;
			}
		}

		public string LogicalDisk_FileSystem
		{
			get
			{
				return logicalDiskFileSystem;
			}
			set
			{
				logicalDiskFileSystem = value;
			}
		}

		public string LogicalDisk_MediaType
		{
			get
			{
				return logicalDiskMediaType;
			}
			set
			{
				logicalDiskMediaType = value;
			}
		}

		public string LogicalDisk_VolumeSerialNumber
		{
			get
			{
				return logicalDiskVolumeSerialNumber;
			}
			set
			{
				logicalDiskVolumeSerialNumber = value;
			}
		}

		public string NIC_Manufacturer
		{
			get
			{
				return nicManufacturer;
			}
			set
			{
				nicManufacturer = value;
			}
		}

		public string NIC_AdapterType
		{
			get
			{
				return nicAdapterType;
			}
			set
			{
				nicAdapterType = value;
			}
		}

		public string NIC_AdapterTypeID
		{
			get
			{
				return nicAdapterTypeID;
			}
			set
			{
				nicAdapterTypeID = value;
			}
		}

		public string NIC_DeviceID
		{
			get
			{
				return nicDeviceID;
			}
			set
			{
				nicDeviceID = value;
			}
		}

		public string NIC_MACAddress
		{
			get
			{
				return nicMACAddress;
			}
			set
			{
				nicMACAddress = value;
			}
		}

		public string NIC_PhysicalAdapter
		{
			get
			{
				return nicPhysicalAdapter;
			}
			set
			{
				nicPhysicalAdapter = value;
			}
		}

		public string NIC_ProductName
		{
			get
			{
				return nicProductName;
			}
			set
			{
				nicProductName = value;
			}
		}

		public string NIC_ServiceName
		{
			get
			{
				return nicServiceName;
			}
			set
			{
				nicServiceName = value;
			}
		}

		public string OS_Name
		{
			get
			{
				return osName;
			}
			set
			{
				osName = value;
			}
		}

		public string OS_Manufacturer
		{
			get
			{
				return osManufacturer;
			}
			set
			{
				osManufacturer = value;
			}
		}

		public string OS_CountryCode
		{
			get
			{
				return osCountryCode;
			}
			set
			{
				osCountryCode = value;
			}
		}

		public string OS_Locale
		{
			get
			{
				return osLocale;
			}
			set
			{
				osLocale = value;
			}
		}

		public string OS_OSArchitecture
		{
			get
			{
				return osOSArchitecture;
			}
			set
			{
				osOSArchitecture = value;
			}
		}

		public string OS_OSLanguage
		{
			get
			{
				return osOSLanguage;
			}
			set
			{
				osOSLanguage = value;
			}
		}

		public string OS_OSProductSuite
		{
			get
			{
				return osOSProductSuite;
			}
			set
			{
				osOSProductSuite = value;
			}
		}

		public string OS_OSType
		{
			get
			{
				return osOSType;
			}
			set
			{
				osOSType = value;
			}
		}

		public string OS_RegisteredUser
		{
			get
			{
				return osRegisteredUser;
			}
			set
			{
				osRegisteredUser = value;
			}
		}

		public string OS_SerialNumber
		{
			get
			{
				return osSerialNumber;
			}
			set
			{
				osSerialNumber = value;
			}
		}

		public string OS_SystemDrive
		{
			get
			{
				return osSystemDrive;
			}
			set
			{
				osSystemDrive = value;
			}
		}

		public string OS_InstallDate
		{
			get
			{
				return osInstallDate;
			}
			set
			{
				osInstallDate = value;
			}
		}

		public string CS_CurrentTimeZone
		{
			get
			{
				return csCurrentTimeZone;
			}
			set
			{
				csCurrentTimeZone = value;
			}
		}

		public string CS_Description
		{
			get
			{
				return csDescription;
			}
			set
			{
				csDescription = value;
			}
		}

		public string CS_DNSHostName
		{
			get
			{
				return csDNSHostName;
			}
			set
			{
				csDNSHostName = value;
			}
		}

		public string CS_Domain
		{
			get
			{
				return csDomain;
			}
			set
			{
				csDomain = value;
			}
		}

		public string CS_Manufacturer
		{
			get
			{
				return csManufacturer;
			}
			set
			{
				csManufacturer = value;
			}
		}

		public string CS_Model
		{
			get
			{
				return csModel;
			}
			set
			{
				csModel = value;
			}
		}

		public string CS_Name
		{
			get
			{
				return csName;
			}
			set
			{
				csName = value;
			}
		}

		public string CS_NumberOfProcessors
		{
			get
			{
				return csNumberOfProcessors;
			}
			set
			{
				csNumberOfProcessors = value;
			}
		}

		public string CS_NumberOfLogicalProcessors
		{
			get
			{
				return csNumberOfLogicalProcessors;
			}
			set
			{
				csNumberOfLogicalProcessors = value;
			}
		}

		public string CS_PrimaryOwnerContact
		{
			get
			{
				return csPrimaryOwnerContact;
			}
			set
			{
				csPrimaryOwnerContact = value;
			}
		}

		public string CS_PrimaryOwnerName
		{
			get
			{
				return csPrimaryOwnerName;
			}
			set
			{
				csPrimaryOwnerName = value;
			}
		}

		public string CS_SystemType
		{
			get
			{
				return csSystemType;
			}
			set
			{
				csSystemType = value;
			}
		}

		public string CS_TotalPhysicalMemory
		{
			get
			{
				return csTotalPhysicalMemory;
			}
			set
			{
				csTotalPhysicalMemory = value;
			}
		}

		public string CS_UserName
		{
			get
			{
				return csUserName;
			}
			set
			{
				csUserName = value;
			}
		}

		public string CS_Workgroup
		{
			get
			{
				return csWorkgroup;
			}
			set
			{
				csWorkgroup = value;
			}
		}

		/// <summary>
		/// Read-only view of the last failure message. It is empty after any successful call
		/// because each method clears it first.
		/// </summary>
		public string LastError
		{
			get
			{
				return lastError;
			}
		}

		/// <summary>
		/// Read-only. Only LoadProfile and ImportProfile change the underlying flag, and
		/// ExportProfile and ComputeProfileHash refuse to work while it is false.
		/// </summary>
		public bool IsProfileLoaded
		{
			get
			{
				return isProfileLoaded;
			}
		}

		/// <summary>
		/// Starts every property as an empty string rather than null. This way, values that no
		/// query fills, such as fields of a group whose query never ran, export and concatenate as
		/// empty text.
		/// </summary>
		public MachineProfile()
		{
			Bios_Name							= "";
			Bios_Manufacturer					= "";
			Bios_ReleaseDate					= "";
			Bios_SerialNumber					= "";
			Bios_Version						= "";
			Baseboard_Manufacturer				= "";
			Baseboard_Product					= "";
			Processor_Name						= "";
			Processor_Description				= "";
			Processor_Manufacturer				= "";
			Processor_Architecture				= "";
			Processor_DeviceID					= "";
			Processor_ProcessorID				= "";
			Processor_ProcessorType				= "";
			Processor_UniqueID					= "";
			Processor_NumberOfCores				= "";
			Processor_NumberOfLogicalProcessors	= "";
			Processor_MaxClockSpeed				= "";
			DiskDrive_Manufacturer				= "";
			DiskDrive_Model						= "";
			DiskDrive_InterfaceType				= "";
			DiskDrive_MediaType					= "";
			DiskDrive_DeviceID					= "";
			DiskDrive_SerialNumber				= "";
			DiskDrive_BytesPerSector			= "";
			DiskDrive_SectorsPerTrack			= "";
			DiskDrive_Signature					= "";
			DiskDrive_Size						= "";
			DiskDrive_TotalCylinders			= "";
			DiskDrive_TotalHeads				= "";
			DiskDrive_TotalSectors				= "";
			DiskDrive_TotalTracks				= "";
			DiskDrive_TracksPerCylinder			= "";
			LogicalDisk_Name					= "";
			LogicalDisk_Description				= "";
			LogicalDisk_DeviceID				= "";
			LogicalDisk_DriveType				= "";
			LogicalDisk_FileSystem				= "";
			LogicalDisk_MediaType				= "";
			LogicalDisk_VolumeSerialNumber		= "";
			NIC_Manufacturer					= "";
			NIC_AdapterType						= "";
			NIC_AdapterTypeID					= "";
			NIC_DeviceID						= "";
			NIC_MACAddress						= "";
			NIC_PhysicalAdapter					= "";
			NIC_ProductName						= "";
			NIC_ServiceName						= "";
			OS_Name								= "";
			OS_Manufacturer						= "";
			OS_CountryCode						= "";
			OS_Locale							= "";
			OS_OSArchitecture					= "";
			OS_OSLanguage						= "";
			OS_OSProductSuite					= "";
			OS_OSType							= "";
			OS_RegisteredUser					= "";
			OS_SerialNumber						= "";
			OS_SystemDrive						= "";
			OS_InstallDate						= "";
			CS_CurrentTimeZone					= "";
			CS_Description						= "";
			CS_DNSHostName						= "";
			CS_Domain							= "";
			CS_Manufacturer						= "";
			CS_Model							= "";
			CS_Name								= "";
			CS_NumberOfProcessors				= "";
			CS_NumberOfLogicalProcessors		= "";
			CS_PrimaryOwnerContact				= "";
			CS_PrimaryOwnerName					= "";
			CS_SystemType						= "";
			CS_TotalPhysicalMemory				= "";
			CS_UserName							= "";
			CS_Workgroup						= "";
		}

		/// <summary>
		/// Encodes one element as its enum's integer value, the FS separator, and the raw value,
		/// followed by the GS separator unless it is the last element. For example, an element
		/// whose enum value is 3 with the value ABC gives "3", FS, "ABC", GS. The value itself is
		/// not escaped here; ExportProfile escapes the whole joined string afterwards.
		/// </summary>
		private string FormatElement(ProfileElement element, string value, bool isLast)
		{
			lastError="";
			// The numeric key is what ImportProfile parses back into the enum. Renumbering
			// ProfileElement would therefore make earlier exports load into different properties.
			int i=(int)element;
			string s=i.ToString()+AppHelpers.GetFsCharacter()+value;
			// Leaving out the trailing GS on the final element means splitting the record on GS
			// gives exactly one piece per element, with no empty piece at the end.
			if (!isLast) s+=AppHelpers.GetGsCharacter();
			return s;
		}

		/// <summary>
		/// Routes one parsed element to its property setter. ImportProfile calls it once per
		/// key/value pair. It returns false with an error for any enum value not listed, which
		/// includes None and any value added to ProfileElement without a matching case.
		/// </summary>
		private bool SetElement(ProfileElement element, string value)
		{
			lastError="";
			ProfileElement currentElement=element;
			switch (currentElement)
			{
				case ProfileElement.BiosName:
					Bios_Name=value;
					break;
				case ProfileElement.BiosManufacturer:
					Bios_Manufacturer=value;
					break;
				case ProfileElement.BiosReleaseDate:
					Bios_ReleaseDate=value;
					break;
				case ProfileElement.BiosSerialNumber:
					Bios_SerialNumber=value;
					break;
				case ProfileElement.BiosVersion:
					Bios_Version=value;
					break;
				case ProfileElement.BaseboardManufacturer:
					Baseboard_Manufacturer=value;
					break;
				case ProfileElement.BaseboardProduct:
					Baseboard_Product=value;
					break;
				case ProfileElement.ProcessorName:
					Processor_Name=value;
					break;
				case ProfileElement.ProcessorDescription:
					Processor_Description=value;
					break;
				case ProfileElement.ProcessorManufacturer:
					Processor_Manufacturer=value;
					break;
				case ProfileElement.ProcessorArchitecture:
					Processor_Architecture=value;
					break;
				case ProfileElement.ProcessorDeviceID:
					Processor_DeviceID=value;
					break;
				case ProfileElement.ProcessorProcessorID:
					Processor_ProcessorID=value;
					break;
				case ProfileElement.ProcessorProcessorType:
					Processor_ProcessorType=value;
					break;
				case ProfileElement.ProcessorUniqueID:
					Processor_UniqueID=value;
					break;
				case ProfileElement.ProcessorNumberOfCores:
					Processor_NumberOfCores=value;
					break;
				case ProfileElement.ProcessorNumberOfLogicalProcessors:
					Processor_NumberOfLogicalProcessors=value;
					break;
				case ProfileElement.ProcessorMaxClockSpeed:
					Processor_MaxClockSpeed=value;
					break;
				case ProfileElement.DiskDriveManufacturer:
					DiskDrive_Manufacturer=value;
					break;
				case ProfileElement.DiskDriveModel:
					DiskDrive_Model=value;
					break;
				case ProfileElement.DiskDriveInterfaceType:
					DiskDrive_InterfaceType=value;
					break;
				case ProfileElement.DiskDriveMediaType:
					DiskDrive_MediaType=value;
					break;
				case ProfileElement.DiskDriveDeviceID:
					DiskDrive_DeviceID=value;
					break;
				case ProfileElement.DiskDriveSerialNumber:
					DiskDrive_SerialNumber=value;
					break;
				case ProfileElement.DiskDriveBytesPerSector:
					DiskDrive_BytesPerSector=value;
					break;
				case ProfileElement.DiskDriveSectorsPerTrack:
					DiskDrive_SectorsPerTrack=value;
					break;
				case ProfileElement.DiskDriveSignature:
					DiskDrive_Signature=value;
					break;
				case ProfileElement.DiskDriveSize:
					DiskDrive_Size=value;
					break;
				case ProfileElement.DiskDriveTotalCylinders:
					DiskDrive_TotalCylinders=value;
					break;
				case ProfileElement.DiskDriveTotalHeads:
					DiskDrive_TotalHeads=value;
					break;
				case ProfileElement.DiskDriveTotalSectors:
					DiskDrive_TotalSectors=value;
					break;
				case ProfileElement.DiskDriveTotalTracks:
					DiskDrive_TotalTracks=value;
					break;
				case ProfileElement.DiskDriveTracksPerCylinder:
					DiskDrive_TracksPerCylinder=value;
					break;
				case ProfileElement.LogicalDiskName:
					LogicalDisk_Name=value;
					break;
				case ProfileElement.LogicalDiskDescription:
					LogicalDisk_Description=value;
					break;
				case ProfileElement.LogicalDiskDeviceID:
					LogicalDisk_DeviceID=value;
					break;
				case ProfileElement.LogicalDiskDriveType:
					LogicalDisk_DriveType=value;
					break;
				case ProfileElement.LogicalDiskFileSystem:
					LogicalDisk_FileSystem=value;
					break;
				case ProfileElement.LogicalDiskMediaType:
					LogicalDisk_MediaType=value;
					break;
				case ProfileElement.LogicalDiskVolumeSerialNumber:
					LogicalDisk_VolumeSerialNumber=value;
					break;
				case ProfileElement.NicManufacturer:
					NIC_Manufacturer=value;
					break;
				case ProfileElement.NicAdapterType:
					NIC_AdapterType=value;
					break;
				case ProfileElement.NicAdapterTypeID:
					NIC_AdapterTypeID=value;
					break;
				case ProfileElement.NicDeviceID:
					NIC_DeviceID=value;
					break;
				case ProfileElement.NicMACAddress:
					NIC_MACAddress=value;
					break;
				case ProfileElement.NicPhysicalAdapter:
					NIC_PhysicalAdapter=value;
					break;
				case ProfileElement.NicProductName:
					NIC_ProductName=value;
					break;
				case ProfileElement.NicServiceName:
					NIC_ServiceName=value;
					break;
				case ProfileElement.OsName:
					OS_Name=value;
					break;
				case ProfileElement.OsManufacturer:
					OS_Manufacturer=value;
					break;
				case ProfileElement.OsCountryCode:
					OS_CountryCode=value;
					break;
				case ProfileElement.OsLocale:
					OS_Locale=value;
					break;
				case ProfileElement.OsOSArchitecture:
					OS_OSArchitecture=value;
					break;
				case ProfileElement.OsOSLanguage:
					OS_OSLanguage=value;
					break;
				case ProfileElement.OsOSProductSuite:
					OS_OSProductSuite=value;
					break;
				case ProfileElement.OsOSType:
					OS_OSType=value;
					break;
				case ProfileElement.OsRegisteredUser:
					OS_RegisteredUser=value;
					break;
				case ProfileElement.OsSerialNumber:
					OS_SerialNumber=value;
					break;
				case ProfileElement.OsSystemDrive:
					OS_SystemDrive=value;
					break;
				case ProfileElement.OsInstallDate:
					OS_InstallDate=value;
					break;
				case ProfileElement.CsCurrentTimeZone:
					CS_CurrentTimeZone=value;
					break;
				case ProfileElement.CsDescription:
					CS_Description=value;
					break;
				case ProfileElement.CsDNSHostName:
					CS_DNSHostName=value;
					break;
				case ProfileElement.CsDomain:
					CS_Domain=value;
					break;
				case ProfileElement.CsManufacturer:
					CS_Manufacturer=value;
					break;
				case ProfileElement.CsModel:
					CS_Model=value;
					break;
				case ProfileElement.CsName:
					CS_Name=value;
					break;
				case ProfileElement.CsNumberOfProcessors:
					CS_NumberOfProcessors=value;
					break;
				case ProfileElement.CsNumberOfLogicalProcessors:
					CS_NumberOfLogicalProcessors=value;
					break;
				case ProfileElement.CsPrimaryOwnerContact:
					CS_PrimaryOwnerContact=value;
					break;
				case ProfileElement.CsPrimaryOwnerName:
					CS_PrimaryOwnerName=value;
					break;
				case ProfileElement.CsSystemType:
					CS_SystemType=value;
					break;
				case ProfileElement.CsTotalPhysicalMemory:
					CS_TotalPhysicalMemory=value;
					break;
				case ProfileElement.CsUserName:
					CS_UserName=value;
					break;
				case ProfileElement.CsWorkgroup:
					CS_Workgroup=value;
					break;
				// Reached for None or for any unlisted enum member. ImportProfile rejects None
				// before calling, so in practice this catches members that have no case here.
				default:
					lastError="Machine Profile Element Key Not Handled";
					return false;
			}
			return true;
		}

		/// <summary>
		/// Replaces every FS and GS separator character in the text with the literal placeholders
		/// "&lt;FS&gt;" and "&lt;GS&gt;". ExportProfile applies it to the whole joined record, so
		/// the separators themselves become placeholder text and the exported string contains no
		/// raw separator characters.
		/// </summary>
		private string EscapeSeparators(string text)
		{
			lastError="";
			string s=text.Replace(AppHelpers.GetFsCharacter(), "<FS>").Replace(AppHelpers.GetGsCharacter(), "<GS>");
			return s;
		}

		/// <summary>
		/// Reverses EscapeSeparators by turning the placeholder texts back into the separator
		/// characters. ImportProfile must do this before splitting, because an exported record
		/// holds placeholders in place of real separators.
		/// </summary>
		private string UnescapeSeparators(string text)
		{
			lastError="";
			string s=text.Replace("<FS>", AppHelpers.GetFsCharacter()).Replace("<GS>", AppHelpers.GetGsCharacter());
			return s;
		}

		/// <summary>
		/// Reads one WMI property and converts it to a string through AppHelpers.ObjectToString. A
		/// null object gives an empty string. If reading the property throws, for example because
		/// the class has no property of that name, the default value is returned instead, and a
		/// whitespace-only default is returned as an empty string.
		/// </summary>
		private string GetPropertyValue(ManagementObject managementObject, string propertyName, string defaultValue="")
		{
			// Lets a caller pass a missing object and still get text back, so the query methods
			// can assign results with no null checks.
			if (managementObject==null) return "";
			try
			{
				return AppHelpers.ObjectToString(managementObject[propertyName]);
			}catch
			{
				// Every call in this class passes an empty default, so a failed read always yields
				// an empty string.
				if (defaultValue.Trim().Length==0) return "";
				return defaultValue;
			}
		}

		/// <summary>
		/// Fills the BIOS group from the first Win32_BIOS instance in root\CIMV2. It fails when WMI
		/// throws or when no instance is returned. Either way it stops LoadProfile before any later
		/// group is read.
		/// </summary>
		private bool QueryBios()
		{
			lastError="";
			bool bFoundIt=false;
			try
			{
				string stringBuilder="SELECT * FROM Win32_BIOS";

				using (ManagementObjectSearcher searcher=new ManagementObjectSearcher("root\\CIMV2", stringBuilder))
				{
					// Only the first instance is used; the break at the end of the body leaves the
					// loop after filling the fields. A machine that reports several BIOS entries
					// still gets one deterministic set of values, as long as WMI returns them in a
					// stable order.
					foreach (ManagementObject managementObject in searcher.Get())
					{
						bFoundIt=true;
						string stringName=this.GetPropertyValue(managementObject, "Name", "");
						string stringReleaseDate=this.GetPropertyValue(managementObject, "ReleaseDate", "");
						string stringSerialNumber=this.GetPropertyValue(managementObject, "SerialNumber", "");
						string stringVersion=this.GetPropertyValue(managementObject, "Version", "");

						// The manufacturer is never read from WMI. It is always the fixed text
						// "Not Retrieved", which still feeds into ExportProfile and
						// ComputeProfileHash.
						Bios_Manufacturer=						"Not Retrieved";
						Bios_Name=								stringName;
						Bios_ReleaseDate=						stringReleaseDate;
						Bios_SerialNumber=						stringSerialNumber;
						Bios_Version=							stringVersion;
						break;
					}
				}
			}catch (ManagementException Message)
			{
				// WMI-specific failures and all other exceptions get separate prefixes. Both carry
				// the group number, 1 here, so LastError shows which query in LoadProfile's
				// sequence stopped the load.
				lastError="Query Machine Profile Group 1 Failed On WMI: " + Message.Message;
				return false;
			}catch (Exception Message)
			{
				lastError="Query Machine Profile Group 1 Failed On General: " + Message.Message;
				return false;
			}
			// Reached with no exception. A false flag means the query returned zero instances.
			if (bFoundIt)
				return true;

			lastError="Bios Not Found in WMI";
			return false;
		}

		/// <summary>
		/// Fills the baseboard group from the first Win32_BaseBoard instance. Unlike the other
		/// queries, an empty result is not an error, so LoadProfile can go on for machines that
		/// report no baseboard.
		/// </summary>
		private bool QueryBaseboard()
		{
			lastError="";
			bool bFoundIt=false;
			try
			{
				string stringBuilder="SELECT * FROM Win32_BaseBoard";

				using (ManagementObjectSearcher searcher=new ManagementObjectSearcher("root\\CIMV2", stringBuilder))
				{
					foreach (ManagementObject managementObject in searcher.Get())
					{
						bFoundIt=true;
						string stringProduct=this.GetPropertyValue(managementObject, "Product", "");

						// As with the BIOS, the manufacturer is a fixed placeholder rather than a
						// WMI value. Only the product name comes from the query.
						Baseboard_Manufacturer=					"Not Retrieved";
						Baseboard_Product=						stringProduct;
						break;
					}
				}
			}catch (ManagementException Message)
			{
				lastError="Query Machine Profile Group 2 Failed On WMI: " + Message.Message;
				return false;
			}catch (Exception Message)
			{
				lastError="Query Machine Profile Group 2 Failed On General: " + Message.Message;
				return false;
			}
			if (bFoundIt)
				return true;

			// Fallback for zero instances. Both baseboard fields become "Unknown" and the method
			// reports success, so the export and the derived key still have a stable value for
			// this group.
			lastError="";
			Baseboard_Manufacturer=	"Unknown";
			Baseboard_Product=		"Unknown";
			return true;
		}

		/// <summary>
		/// Fills the processor group from the Win32_Processor instance whose DeviceID is CPU0. On
		/// multi-socket machines only that one processor is described. It fails if no such instance
		/// exists.
		/// </summary>
		private bool QueryProcessor()
		{
			lastError="";
			bool bFoundIt=false;
			try
			{
				// Filtering to CPU0 in the query means the loop sees at most that device. The
				// profile therefore does not depend on the order in which WMI lists processors.
				string stringBuilder="SELECT * FROM Win32_Processor WHERE DeviceID='CPU0'";

				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", stringBuilder))
				{
					foreach (ManagementObject managementObject in searcher.Get() )
					{
						bFoundIt=true;
						string stringArchitecture=				this.GetPropertyValue(managementObject, "Architecture", "");
						string stringDescription=				this.GetPropertyValue(managementObject, "Description", "");
						string stringDeviceID=					this.GetPropertyValue(managementObject, "DeviceID", "");
						string stringManufacturer=				this.GetPropertyValue(managementObject, "Manufacturer", "");
						string stringMaxClockSpeed=				this.GetPropertyValue(managementObject, "MaxClockSpeed", "");
						string stringName=						this.GetPropertyValue(managementObject, "Name", "");
						string stringNumberOfCores=				this.GetPropertyValue(managementObject, "NumberOfCores", "");
						string stringNumberOfLogicalProcessors=	this.GetPropertyValue(managementObject, "NumberOfLogicalProcessors", "");
						string stringProcessorId=				this.GetPropertyValue(managementObject, "ProcessorId", "");
						string stringProcessorType=				this.GetPropertyValue(managementObject, "ProcessorType", "");
						string stringUniqueId=					this.GetPropertyValue(managementObject, "UniqueId", "");

						Processor_Architecture=				stringArchitecture;
						Processor_Description=				stringDescription;
						Processor_DeviceID=					stringDeviceID;
						Processor_Manufacturer=				stringManufacturer;
						// MaxClockSpeed is coarsened before it is stored, so small changes in the
						// reported value do not change the profile. Values shorter than two
						// characters after trimming are stored as read.
						if (stringMaxClockSpeed.Trim().Length>=2)
						{
							// This replaces the last digit with 0, taking TakeLeft as keeping the
							// first n characters. A reported "3492" becomes "3490", and "3401"
							// becomes "3400".
							Processor_MaxClockSpeed=AppHelpers.TakeLeft(stringMaxClockSpeed, stringMaxClockSpeed.Length-1)+"0";
							// 100 minus the last two digits is below 100 unless those digits are
							// 00. The value is then raised to the next multiple of 100. For
							// example, "3490" has a tail of 90, so 3490 + 10 = 3500, and "3450"
							// goes to 3500. "3400" has a tail of 00, the test 100 < 100 fails, and
							// 3400 is kept.
							if (100-AppHelpers.ParseWholeNumber(AppHelpers.TakeRight(Processor_MaxClockSpeed, 2))<100)
								Processor_MaxClockSpeed=(AppHelpers.ParseWholeNumber(Processor_MaxClockSpeed)+(100-AppHelpers.ParseWholeNumber(AppHelpers.TakeRight(Processor_MaxClockSpeed, 2)))).ToString();
						}else
							Processor_MaxClockSpeed=stringMaxClockSpeed;
						Processor_Name=						stringName;
						Processor_NumberOfCores=			stringNumberOfCores;
						Processor_NumberOfLogicalProcessors=stringNumberOfLogicalProcessors;
						Processor_ProcessorID=				stringProcessorId;
						Processor_ProcessorType=			stringProcessorType;
						Processor_UniqueID=					stringUniqueId;
						break;
					}
				}
			}catch (ManagementException Message)
			{
				lastError="Query Machine Profile Group 3 Failed On WMI: " + Message.Message;
				return false;
			}catch (Exception Message)
			{
				lastError="Query Machine Profile Group 3 Failed On General: " + Message.Message;
				return false;
			}
			if (bFoundIt)
				return true;

			lastError="Processor Not Found in WMI";
			return false;
		}

		/// <summary>
		/// Fills the disk-drive group from the fixed-media Win32_DiskDrive instance named physical
		/// drive 0. If that drive is not among the fixed-media results, the method fails with "Disk
		/// Drive 0 Not Found in WMI" and the load stops.
		/// </summary>
		private bool QueryDiskDrive()
		{
			lastError="";
			bool bFoundIt=false;
			try
			{
				// The WQL LIKE pattern keeps only drives whose MediaType text begins with "Fixed".
				// Removable or external drives are excluded before the name check below.
				string stringBuilder="SELECT * FROM Win32_DiskDrive where mediatype like 'Fixed%'";

				using (ManagementObjectSearcher searcher=new ManagementObjectSearcher("root\\CIMV2", stringBuilder))
				{
					foreach (ManagementObject managementObject in searcher.Get())
					{
						string stringName=this.GetPropertyValue(managementObject, "Name", "");
						// The C# literal here is \\.\PHYSICALDRIVE0. Upper-casing the WMI name
						// makes the match case-insensitive. Every other fixed drive is skipped, so
						// adding or removing secondary disks does not change this group.
						if (stringName.ToUpper()!="\\\\.\\PHYSICALDRIVE0")
							continue;

						bFoundIt=true;
						string stringModel=this.GetPropertyValue(managementObject, "Model", "");
						string stringInterfaceType=this.GetPropertyValue(managementObject, "InterfaceType", "");
						string stringMediaType=this.GetPropertyValue(managementObject, "MediaType", "");
						string stringDeviceID=this.GetPropertyValue(managementObject, "DeviceID", "");
						string stringSerialNumber=this.GetPropertyValue(managementObject, "SerialNumber", "");
						string stringBytesPerSector=this.GetPropertyValue(managementObject, "BytesPerSector", "");
						string stringSectorsPerTrack=this.GetPropertyValue(managementObject, "SectorsPerTrack", "");
						string stringSignature=this.GetPropertyValue(managementObject, "Signature", "");
						string stringSize=this.GetPropertyValue(managementObject, "Size", "");
						string stringTotalCylinders=this.GetPropertyValue(managementObject, "TotalCylinders", "");
						string stringTotalHeads=this.GetPropertyValue(managementObject, "TotalHeads", "");
						string stringTotalSectors=this.GetPropertyValue(managementObject, "TotalSectors", "");
						string stringTotalTracks=this.GetPropertyValue(managementObject, "TotalTracks", "");
						string stringTracksPerCylinder=this.GetPropertyValue(managementObject, "TracksPerCylinder", "");

						// The drive manufacturer is a fixed placeholder. The remaining fields,
						// including geometry and size, are copied as the strings WMI returned.
						DiskDrive_Manufacturer=		"Not Retrieved";
						DiskDrive_Model=				stringModel;
						DiskDrive_InterfaceType=		stringInterfaceType;
						DiskDrive_MediaType=			stringMediaType;
						DiskDrive_DeviceID=			stringDeviceID;
						DiskDrive_SerialNumber=		stringSerialNumber;
						DiskDrive_BytesPerSector=		stringBytesPerSector;
						DiskDrive_SectorsPerTrack=	stringSectorsPerTrack;
						DiskDrive_Signature=			stringSignature;
						DiskDrive_Size=				stringSize;
						DiskDrive_TotalCylinders=		stringTotalCylinders;
						DiskDrive_TotalHeads=			stringTotalHeads;
						DiskDrive_TotalSectors=		stringTotalSectors;
						DiskDrive_TotalTracks=		stringTotalTracks;
						DiskDrive_TracksPerCylinder=	stringTracksPerCylinder;
						break;
					}
				}
			}catch (ManagementException Message)
			{
				lastError="Query Machine Profile Group 4 Failed On WMI: " + Message.Message;
				return false;
			}catch (Exception Message)
			{
				lastError="Query Machine Profile Group 4 Failed On General: " + Message.Message;
				return false;
			}
			if (bFoundIt)
				return true;

			lastError="Disk Drive 0 Not Found in WMI";
			return false;
		}

		/// <summary>
		/// Fills the logical-disk group from the volume C: only. The query requires the disk to be
		/// a local drive (DriveType 3) with fixed hard-disk media (MediaType 12). If C: is not such
		/// a volume, nothing is returned and the load fails.
		/// </summary>
		private bool QueryLogicalDisk()
		{
			lastError="";
			bool bFoundIt=false;
			try
			{
				string stringBuilder="SELECT * FROM Win32_LogicalDisk WHERE DriveType=3 AND MediaType=12 AND DeviceID='C:'";

				using (ManagementObjectSearcher searcher=new ManagementObjectSearcher("root\\CIMV2", stringBuilder))
				{
					foreach (ManagementObject managementObject in searcher.Get() )
					{
						bFoundIt=true;
						string stringDeviceID=this.GetPropertyValue(managementObject, "DeviceID", "");
						string stringDriveType=this.GetPropertyValue(managementObject, "DriveType", "");
						string stringFileSystem=this.GetPropertyValue(managementObject, "FileSystem", "");
						string stringMediaType=this.GetPropertyValue(managementObject, "MediaType", "");
						string stringName=this.GetPropertyValue(managementObject, "Name", "");
						string stringVolumeSerialNumber=this.GetPropertyValue(managementObject, "VolumeSerialNumber", "");

						// The description is a fixed text rather than the WMI Description
						// property. It therefore does not vary with the display language of the
						// system.
						LogicalDisk_Description=		"Local Fixed Disk";
						LogicalDisk_DeviceID=			stringDeviceID;
						LogicalDisk_DriveType=		stringDriveType;
						LogicalDisk_FileSystem=		stringFileSystem;
						LogicalDisk_MediaType=		stringMediaType;
						LogicalDisk_Name=				stringName;
						LogicalDisk_VolumeSerialNumber=stringVolumeSerialNumber;
						break;
					}
				}
			}catch (ManagementException Message)
			{
				lastError="Query Machine Profile Group 5 Failed On WMI: " + Message.Message;
				return false;
			}catch (Exception Message)
			{
				lastError="Query Machine Profile Group 5 Failed On General: " + Message.Message;
				return false;
			}
			if (bFoundIt)
				return true;

			lastError="Fixed Disk C Not Found in WMI";
			return false;
		}

		/// <summary>
		/// Picks the first Win32_NetworkAdapter that passes the filters below and fills the NIC
		/// group from it. It fails when none qualifies. Because only one adapter is taken, the
		/// result depends on the order in which WMI enumerates adapters.
		/// </summary>
		private bool QueryNetworkAdapter()
		{
			lastError="";
			bool bFoundIt=false;
			try
			{
				string stringBuilder="SELECT * FROM Win32_NetworkAdapter";

				using (ManagementObjectSearcher searcher=new ManagementObjectSearcher("root\\CIMV2", stringBuilder))
				{
					foreach (ManagementObject managementObject in searcher.Get())
					{
						// This manufacturer value is a local set to empty, not a WMI property. The
						// comparison that uses it below therefore always sees an empty string.
						string stringManufacturer=	"";
						string stringPhysicalAdapter=this.GetPropertyValue(managementObject, "PhysicalAdapter", "");
						string stringPNPDeviceID=	this.GetPropertyValue(managementObject, "PNPDeviceID", "");
						string stringMACAddress=	this.GetPropertyValue(managementObject, "MACAddress", "");
						// Adapters whose PNPDeviceID starts with ROOT\ are skipped. Those IDs
						// belong to devices enumerated under the root node rather than under a
						// hardware bus.
						if (AppHelpers.TakeLeft(stringPNPDeviceID.ToUpper(), 5).ToUpper()=="ROOT\\")
							continue;
						// With the manufacturer local always empty, an adapter is accepted when it
						// has a non-blank MAC address and its PhysicalAdapter value is either
						// "True" (any case) or blank. An adapter with PhysicalAdapter False is
						// never taken, even if it has a MAC.
						if ((stringPhysicalAdapter.ToUpper()=="TRUE" && stringMACAddress.Trim().Length>0) || (stringPhysicalAdapter.Trim().Length==0 && stringMACAddress.Trim().Length>0 && stringManufacturer.ToUpper()!="MICROSOFT"))
						{
							bFoundIt=true;
							string stringAdapterType=	this.GetPropertyValue(managementObject, "AdapterType", "");
							string stringAdapterTypeID=	this.GetPropertyValue(managementObject, "AdapterTypeId", "");
							string stringDeviceID=		this.GetPropertyValue(managementObject, "DeviceID", "");
							string stringServiceName=	this.GetPropertyValue(managementObject, "ServiceName", "");

							NIC_AdapterType=				stringAdapterType;
							NIC_AdapterTypeID=			stringAdapterTypeID;
							NIC_DeviceID=					stringDeviceID;
							NIC_MACAddress=				stringMACAddress;
							// Manufacturer and product name are fixed placeholders rather than WMI
							// values. Both still flow into ComputeProfileHash, so changing these
							// strings changes every derived key.
							NIC_Manufacturer=				"Not Retrieved";
							NIC_PhysicalAdapter=			stringPhysicalAdapter;
							NIC_ProductName=				"Not Retrieved";
							NIC_ServiceName=				stringServiceName;
							break;
						}
					}
				}
			}catch (ManagementException Message)
			{
				lastError="Query Machine Profile Group 6 Failed On WMI: " + Message.Message;
				return false;
			}catch (Exception Message)
			{
				lastError="Query Machine Profile Group 6 Failed On General: " + Message.Message;
				return false;
			}
			if (bFoundIt)
				return true;

			lastError="NIC Not Found in WMI";
			return false;
		}

		/// <summary>
		/// Fills the operating-system group from the Win32_OperatingSystem instance whose system
		/// drive is C:. It fails if the running system reports a different system drive.
		/// </summary>
		private bool QueryOperatingSystem()
		{
			lastError="";
			bool bFoundIt=false;
			try
			{
				string stringBuilder="SELECT * FROM Win32_OperatingSystem WHERE SystemDrive='C:'";

				using (ManagementObjectSearcher searcher=new ManagementObjectSearcher("root\\CIMV2", stringBuilder))
				{
					foreach (ManagementObject managementObject in searcher.Get())
					{
						bFoundIt=true;
						string stringCountryCode=	this.GetPropertyValue(managementObject, "CountryCode", "");
						string stringLocale=		this.GetPropertyValue(managementObject, "Locale", "");
						string stringManufacturer=	this.GetPropertyValue(managementObject, "Manufacturer", "");
						string stringName=			this.GetPropertyValue(managementObject, "Name", "");
						string stringOSArchitecture=this.GetPropertyValue(managementObject, "OSArchitecture", "");
						string stringOSLanguage=	this.GetPropertyValue(managementObject, "OSLanguage", "");
						string stringOSProductSuite=this.GetPropertyValue(managementObject, "OSProductSuite", "");
						string stringOSType=		this.GetPropertyValue(managementObject, "OSType", "");
						string stringRegisteredUser=this.GetPropertyValue(managementObject, "RegisteredUser", "");
						string stringSerialNumber=	this.GetPropertyValue(managementObject, "SerialNumber", "");
						string stringSystemDrive=	this.GetPropertyValue(managementObject, "SystemDrive", "");
						// InstallDate is kept exactly as ObjectToString renders the WMI value,
						// with no date parsing. Any change in that rendering changes the exported
						// text.
						string stringInstallDate=	this.GetPropertyValue(managementObject, "InstallDate", "");

						OS_CountryCode=		stringCountryCode;
						OS_Locale=			stringLocale;
						OS_Manufacturer=		stringManufacturer;
						OS_Name=				stringName;
						OS_OSArchitecture=	stringOSArchitecture;
						OS_OSLanguage=		stringOSLanguage;
						OS_OSProductSuite=	stringOSProductSuite;
						OS_OSType=			stringOSType;
						OS_RegisteredUser=	stringRegisteredUser;
						OS_SerialNumber=		stringSerialNumber;
						OS_SystemDrive=		stringSystemDrive;
						OS_InstallDate=		stringInstallDate;
						break;
					}
				}
			}catch (ManagementException Message)
			{
				lastError="Query Machine Profile Group 7 Failed On WMI: " + Message.Message;
				return false;
			}catch (Exception Message)
			{
				lastError="Query Machine Profile Group 7 Failed On General: " + Message.Message;
				return false;
			}
			if (bFoundIt)
				return true;

			lastError="OS Not Found in WMI";
			return false;
		}

		/// <summary>
		/// Fills the computer-system group from the first Win32_ComputerSystem instance. This is
		/// the last of the eight queries, so LoadProfile succeeds only if it returns at least one
		/// instance.
		/// </summary>
		private bool QueryComputerSystem()
		{
			lastError="";
			bool bFoundIt=false;
			try
			{
				string stringBuilder="SELECT * FROM Win32_ComputerSystem";

				using (ManagementObjectSearcher searcher=new ManagementObjectSearcher("root\\CIMV2", stringBuilder))
				{
					foreach (ManagementObject managementObject in searcher.Get())
					{
						bFoundIt=true;
						string stringCurrentTimeZone=			this.GetPropertyValue(managementObject, "CurrentTimeZone", "");
						string stringDescription=				this.GetPropertyValue(managementObject, "Description", "");
						string stringDNSHostName=				this.GetPropertyValue(managementObject, "DNSHostName", "");
						string stringDomain=					this.GetPropertyValue(managementObject, "Domain", "");
						string stringManufacturer=				this.GetPropertyValue(managementObject, "Manufacturer", "");
						string stringModel=						this.GetPropertyValue(managementObject, "Model", "");
						string stringName=						this.GetPropertyValue(managementObject, "Name", "");
						string stringNumberOfLogicalProcessors=	this.GetPropertyValue(managementObject, "NumberOfLogicalProcessors", "");
						string stringNumberOfProcessors=		this.GetPropertyValue(managementObject, "NumberOfProcessors", "");
						string stringPrimaryOwnerContact=		this.GetPropertyValue(managementObject, "PrimaryOwnerContact", "");
						string stringPrimaryOwnerName=			this.GetPropertyValue(managementObject, "PrimaryOwnerName", "");
						string stringSystemType=				this.GetPropertyValue(managementObject, "SystemType", "");
						string stringTotalPhysicalMemory=		this.GetPropertyValue(managementObject, "TotalPhysicalMemory", "");
						string stringUserName=					this.GetPropertyValue(managementObject, "UserName", "");
						string stringWorkgroup=					this.GetPropertyValue(managementObject, "Workgroup", "");

						CS_CurrentTimeZone=			stringCurrentTimeZone;
						CS_Description=				stringDescription;
						CS_DNSHostName=				stringDNSHostName;
						CS_Domain=						stringDomain;
						CS_Manufacturer=				stringManufacturer;
						CS_Model=						stringModel;
						CS_Name=						stringName;
						CS_NumberOfLogicalProcessors=stringNumberOfLogicalProcessors;
						CS_NumberOfProcessors=		stringNumberOfProcessors;
						CS_PrimaryOwnerContact=		stringPrimaryOwnerContact;
						CS_PrimaryOwnerName=			stringPrimaryOwnerName;
						CS_SystemType=				stringSystemType;
						CS_TotalPhysicalMemory=		stringTotalPhysicalMemory;
						CS_UserName=					stringUserName;
						CS_Workgroup=					stringWorkgroup;
						break;
					}
				}
			}catch (ManagementException Message)
			{
				lastError="Query Machine Profile Group 8 Failed On WMI: " + Message.Message;
				return false;
			}catch (Exception Message)
			{
				lastError="Query Machine Profile Group 8 Failed On General: " + Message.Message;
				return false;
			}
			if (bFoundIt)
				return true;

			lastError="CS Not Found in WMI";
			return false;
		}

		/// <summary>
		/// Serializes the loaded profile into one string of key/value elements in the fixed order
		/// below, then escapes its separators. It returns an empty string with an error when
		/// nothing is loaded. ImportProfile accepts the result.
		/// </summary>
		public string ExportProfile()
		{
			lastError="";
			// An instance that was only constructed, or whose last load or import failed, has no
			// complete data. Exporting is refused instead of emitting the empty defaults.
			if (!isProfileLoaded)
			{
				lastError="Machine Profile Not Yet Loaded";
				return "";
			}

			StringBuilder stringBuilder=			new StringBuilder();
			stringBuilder.Append(this.FormatElement(ProfileElement.BiosName, Bios_Name, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.BiosManufacturer, Bios_Manufacturer, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.BiosReleaseDate, Bios_ReleaseDate, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.BiosSerialNumber, Bios_SerialNumber, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.BiosVersion, Bios_Version, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.BaseboardManufacturer, Baseboard_Manufacturer, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.BaseboardProduct, Baseboard_Product, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorName, Processor_Name, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorDescription, Processor_Description, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorManufacturer, Processor_Manufacturer, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorArchitecture, Processor_Architecture, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorDeviceID, Processor_DeviceID, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorProcessorID, Processor_ProcessorID, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorProcessorType, Processor_ProcessorType, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorUniqueID, Processor_UniqueID, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorNumberOfCores, Processor_NumberOfCores, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorNumberOfLogicalProcessors, Processor_NumberOfLogicalProcessors, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.ProcessorMaxClockSpeed, Processor_MaxClockSpeed, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveManufacturer, DiskDrive_Manufacturer, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveModel, DiskDrive_Model, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveInterfaceType, DiskDrive_InterfaceType, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveMediaType, DiskDrive_MediaType, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveDeviceID, DiskDrive_DeviceID, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveSerialNumber, DiskDrive_SerialNumber, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveBytesPerSector, DiskDrive_BytesPerSector, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveSectorsPerTrack, DiskDrive_SectorsPerTrack, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveSignature, DiskDrive_Signature, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveSize, DiskDrive_Size, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveTotalCylinders, DiskDrive_TotalCylinders, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveTotalHeads, DiskDrive_TotalHeads, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveTotalSectors, DiskDrive_TotalSectors, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveTotalTracks, DiskDrive_TotalTracks, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.DiskDriveTracksPerCylinder, DiskDrive_TracksPerCylinder, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.LogicalDiskName, LogicalDisk_Name, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.LogicalDiskDescription, LogicalDisk_Description, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.LogicalDiskDeviceID, LogicalDisk_DeviceID, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.LogicalDiskDriveType, LogicalDisk_DriveType, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.LogicalDiskFileSystem, LogicalDisk_FileSystem, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.LogicalDiskMediaType, LogicalDisk_MediaType, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.LogicalDiskVolumeSerialNumber, LogicalDisk_VolumeSerialNumber, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.NicManufacturer, NIC_Manufacturer, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.NicAdapterType, NIC_AdapterType, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.NicAdapterTypeID, NIC_AdapterTypeID, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.NicDeviceID, NIC_DeviceID, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.NicMACAddress, NIC_MACAddress, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.NicPhysicalAdapter, NIC_PhysicalAdapter, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.NicProductName, NIC_ProductName, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.NicServiceName, NIC_ServiceName, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsName, OS_Name, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsManufacturer, OS_Manufacturer, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsCountryCode, OS_CountryCode, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsLocale, OS_Locale, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsOSArchitecture, OS_OSArchitecture, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsOSLanguage, OS_OSLanguage, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsOSProductSuite, OS_OSProductSuite, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsOSType, OS_OSType, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsRegisteredUser, OS_RegisteredUser, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsSerialNumber, OS_SerialNumber, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsSystemDrive, OS_SystemDrive, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.OsInstallDate, OS_InstallDate, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsCurrentTimeZone, CS_CurrentTimeZone, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsDescription, CS_Description, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsDNSHostName, CS_DNSHostName, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsDomain, CS_Domain, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsManufacturer, CS_Manufacturer, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsModel, CS_Model, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsName, CS_Name, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsNumberOfProcessors, CS_NumberOfProcessors, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsNumberOfLogicalProcessors, CS_NumberOfLogicalProcessors, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsPrimaryOwnerContact, CS_PrimaryOwnerContact, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsPrimaryOwnerName, CS_PrimaryOwnerName, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsSystemType, CS_SystemType, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsTotalPhysicalMemory, CS_TotalPhysicalMemory, false));
			stringBuilder.Append(this.FormatElement(ProfileElement.CsUserName, CS_UserName, false));
			// Only the final element passes true, so the record has no trailing GS. Appending an
			// element after this one requires moving the true to the new last call.
			stringBuilder.Append(this.FormatElement(ProfileElement.CsWorkgroup, CS_Workgroup, true));
			string s=stringBuilder.ToString();
			// After this step the result holds no raw FS or GS characters, only the placeholder
			// texts, and ImportProfile converts them back before splitting.
			s=this.EscapeSeparators(s);
			return s;
		}

		/// <summary>
		/// Restores properties from an exported string. It unescapes the placeholders, splits the
		/// text into elements on GS and each element into key and value on FS, then sets each
		/// property by key. It marks the profile loaded only if every well-formed pair has a known
		/// key.
		/// </summary>
		public bool ImportProfile(string profileText)
		{
			lastError="";
			// Cleared first, so a failure part-way through leaves the flag false even though some
			// properties may already hold imported values. Properties whose keys are absent from
			// the input keep whatever they held before.
			isProfileLoaded=false;
			string s=this.UnescapeSeparators(profileText);
			// Split takes the separator string's characters as a char array, so the text breaks at
			// any character of it. An empty input gives one empty piece, which the length check
			// below ignores, so the import still succeeds.
			string[] array=s.Split(AppHelpers.GetGsCharacter().ToCharArray());
			string[] array2=array;
			for (int i=0; i<array2.Length; i++)
			{
				string singleItem=array2[i];
				string[] singleItemPair=singleItem.Split(AppHelpers.GetFsCharacter().ToCharArray());
				// Pieces that do not split into exactly two parts are skipped silently, for
				// example an empty piece or one whose value contains an extra FS. Only pieces with
				// a single key/value pair are applied.
				if (singleItemPair.Length==2)
				{
					// The key text is parsed as a whole number and mapped onto ProfileElement.
					// Numbers that the helper cannot map to a member come back as None, going by
					// the fallback passed here.
					ProfileElement element=AppHelpers.ToEnumValue<ProfileElement>(AppHelpers.ParseWholeNumber(singleItemPair[0]), ProfileElement.None);
					string item_value=singleItemPair[1];
					// An undefined key aborts the whole import. Earlier elements stay applied and
					// the profile stays marked as not loaded.
					if (element==ProfileElement.None)
					{
						lastError="Machine Profile Element Key Was Not Defined";
						return false;
					}
					// SetElement sets its own LastError when it rejects an element, so this method
					// returns false without overwriting that message.
					if (this.SetElement(element, item_value))
						continue;
					return false;
				}
			}
			// Reached after every piece was applied or skipped. The imported values are now
			// treated the same as freshly queried ones by ExportProfile and ComputeProfileHash.
			isProfileLoaded=true;
			return true;
		}

		/// <summary>
		/// Reads the live machine into the properties by running the eight group queries in order:
		/// BIOS, baseboard, processor, disk drive, logical disk, network adapter, operating system
		/// and computer system. It stops at the first failure, leaving that query's message in
		/// LastError.
		/// </summary>
		public bool LoadProfile()
		{
			lastError="";
			isProfileLoaded=false;
			// Each query sets only its own group. When a later query fails, the earlier groups
			// keep their new values and the later groups keep their old ones, while the loaded
			// flag stays false.
			if (!QueryBios())
				return false;
			if (!QueryBaseboard())
				return false;
			if (!QueryProcessor())
				return false;
			if (!QueryDiskDrive())
				return false;
			if (!QueryLogicalDisk())
				return false;
			if (!QueryNetworkAdapter())
				return false;
			if (!QueryOperatingSystem())
				return false;
			if (!QueryComputerSystem())
				return false;

			// Set only after all eight queries returned true. Of these, only QueryBaseboard can
			// succeed without finding any WMI instance.
			isProfileLoaded=true;
			return true;
		}

		/// <summary>
		/// Derives a string from part of the loaded profile. It concatenates selected properties
		/// with no separators, reverses the text, and passes it to AppHelpers.DecodeWithKey, keyed
		/// by the volume serial number followed by the MAC address. The concatenated text is also
		/// published to the static LastMachineProfile field of the License class. An empty string
		/// is returned when nothing is loaded.
		/// </summary>
		public string ComputeProfileHash()
		{
			// Cleared before the loaded check, so after a refused call the static field is empty
			// rather than holding an earlier machine's text.
			CYBETIA.License.License.LastMachineProfile="";
			lastError="";
			if (!isProfileLoaded)
			{
				lastError="Machine Profile Not Yet Loaded";
				return "";
			}
			
			// Values are appended with no delimiters between them. Two profiles can therefore
			// produce the same concatenation if characters move across a field boundary, for
			// example "AB"+"C" and "A"+"BC".
			StringBuilder stringBuilder=new StringBuilder();
			stringBuilder.Append(Bios_Name);
			stringBuilder.Append(Bios_Manufacturer);
			stringBuilder.Append(Bios_ReleaseDate);
			stringBuilder.Append(Bios_SerialNumber);
			stringBuilder.Append(Bios_Version);
			stringBuilder.Append(Baseboard_Manufacturer);
			stringBuilder.Append(Baseboard_Product);
			stringBuilder.Append(Processor_Name);
			stringBuilder.Append(Processor_Description);
			stringBuilder.Append(Processor_Manufacturer);
			stringBuilder.Append(Processor_Architecture);
			stringBuilder.Append(Processor_DeviceID);
			stringBuilder.Append(Processor_ProcessorID);
			stringBuilder.Append(Processor_ProcessorType);
			stringBuilder.Append(Processor_UniqueID);
			stringBuilder.Append(Processor_NumberOfCores);
			stringBuilder.Append(Processor_NumberOfLogicalProcessors);
			stringBuilder.Append(Processor_MaxClockSpeed);
			stringBuilder.Append(DiskDrive_Manufacturer);
			stringBuilder.Append(DiskDrive_Model);
			stringBuilder.Append(DiskDrive_InterfaceType);
			stringBuilder.Append(DiskDrive_MediaType);
			stringBuilder.Append(DiskDrive_DeviceID);
			stringBuilder.Append(DiskDrive_SerialNumber);
			stringBuilder.Append(DiskDrive_BytesPerSector);
			stringBuilder.Append(DiskDrive_SectorsPerTrack);
			stringBuilder.Append(DiskDrive_Signature);
			stringBuilder.Append(DiskDrive_Size);
			stringBuilder.Append(DiskDrive_TotalCylinders);
			stringBuilder.Append(DiskDrive_TotalHeads);
			stringBuilder.Append(DiskDrive_TotalSectors);
			stringBuilder.Append(DiskDrive_TotalTracks);
			stringBuilder.Append(DiskDrive_TracksPerCylinder);
			stringBuilder.Append(LogicalDisk_Name);
			stringBuilder.Append(LogicalDisk_Description);
			stringBuilder.Append(LogicalDisk_DeviceID);
			stringBuilder.Append(LogicalDisk_DriveType);
			stringBuilder.Append(LogicalDisk_FileSystem);
			stringBuilder.Append(LogicalDisk_MediaType);
			stringBuilder.Append(LogicalDisk_VolumeSerialNumber);
			// The concatenation ends here. The OS and computer-system groups, and the NIC adapter
			// type, type ID, physical-adapter flag and service name, never affect the result, so
			// they can change without changing the derived string.
			stringBuilder.Append(NIC_Manufacturer);
			stringBuilder.Append(NIC_DeviceID);
			stringBuilder.Append(NIC_MACAddress);
			stringBuilder.Append(NIC_ProductName);
			string sMachineProfile=stringBuilder.ToString();
			// The logical-disk serial and the MAC address are used twice: once inside the input
			// text and again as the key. A change to either one alters both the input and the key.
			string separatedData=AppHelpers.DecodeWithKey(AppHelpers.ReverseString(sMachineProfile), LogicalDisk_VolumeSerialNumber+NIC_MACAddress);
			// The pre-transform text is stored only after the transform returns. If DecodeWithKey
			// throws, the static field stays empty from the earlier reset.
			CYBETIA.License.License.LastMachineProfile=sMachineProfile;
			return separatedData;
		}
	}
}
