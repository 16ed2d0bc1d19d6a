/*
 * Builds a fingerprint of the local Windows machine from WMI and stores it as 75 string
 * properties. It can also turn the profile into a saved text form and into a derived key string.
 * LoadProfile fills the properties by running eight WMI queries in a fixed order, one per group,
 * and stops at the first failure. ImportProfile instead refills them from text that ExportProfile
 * produced, keyed by each property's enum index. Both load paths clear IsProfileLoaded and then
 * set it, and ExportProfile and ComputeProfileHash check it before producing output. WMI failures
 * are caught and reported through a false or empty return plus the LastError text, which each
 * public method clears on entry.
 */
using App.Helpers;
using System;
using System.Management;
using System.Text;
using Common;
using App.Resources.Objects;

namespace App.Ui.Binding
{
    /// <summary>
    /// A security profile for this machine to be used for node locking
    /// </summary>
    public sealed class MachineIdentity
    {
        /// <summary>
        /// Every public method clears this error first, so LastError reflects only the most recent
        /// call. GetPropertyValue and SetElement's callers rely on it not being cleared in
        /// between.
        /// </summary>
        private bool boolIsProfileLoaded = false;
        /// <summary>
        /// Set by a failing step and left for the caller; paths that succeed leave it empty.
        /// Private helpers such as FormatElement, EscapeSeparators and every Query method also
        /// clear it on entry. A message therefore survives only because each failure path returns
        /// at once, before any of those helpers can run again.
        /// </summary>
        private string strLastError = "";

        #region Properties

        /// <summary>
        /// Empty after a public call that succeeded. On failure it holds either a fixed text or,
        /// for caught exceptions, a prefix with the group number followed by the exception message,
        /// for example "Query Machine Profile Group 3 Failed On WMI: " and then the WMI text.
        /// </summary>
        public string LastError
        {
            get
            {
                return strLastError;
            }
        }

        /// <summary>
        /// True only after LoadProfile or ImportProfile has completed. Both set it false before
        /// doing any work. A reload that fails part-way therefore leaves it false, even though some
        /// properties may already hold new values from the failed attempt.
        /// </summary>
        public bool IsProfileLoaded
        {
            get
            {
                return boolIsProfileLoaded;
            }
        }

        /// <summary>
        /// Filled by QueryBios from the first Win32_BIOS instance, or by ImportProfile.
        /// Bios_Manufacturer is not read from WMI: a live load stores the fixed text "Not
        /// Retrieved" in it, and that text still takes part in export and in ComputeProfileHash.
        /// </summary>
        public string Bios_Name { get; set; }
        public string Bios_Manufacturer { get; set; }
        public string Bios_ReleaseDate {get; set; }
        public string Bios_SerialNumber {get; set; }
        public string Bios_Version { get; set; }

        /// <summary>
        /// Filled by QueryBaseboard. When a board record exists, the manufacturer is the fixed text
        /// "Not Retrieved" and only the product comes from WMI. When WMI returns no record, both
        /// become "Unknown" and the load still continues.
        /// </summary>
        public string Baseboard_Manufacturer { get; set; }
        public string Baseboard_Product { get; set; }

        /// <summary>
        /// Filled by QueryProcessor from the instance whose DeviceID is CPU0 only.
        /// Processor_MaxClockSpeed is stored rounded up to a multiple of 100 rather than as
        /// reported; the rounding rule is traced inside QueryProcessor.
        /// </summary>
        public string Processor_Name { get; set; }
        public string Processor_Description { get; set; }
        public string Processor_Manufacturer { get; set; }
        public string Processor_Architecture { get; set; }
        public string Processor_DeviceID { get; set; }
        public string Processor_ProcessorID { get; set; }
        public string Processor_ProcessorType { get; set; }
        public string Processor_UniqueID { get; set; }
        public string Processor_NumberOfCores { get; set; }
        public string Processor_NumberOfLogicalProcessors { get; set; }
        public string Processor_MaxClockSpeed { get; set; }

        /// <summary>
        /// Filled by QueryDiskDrive from the fixed disk named \\.\PHYSICALDRIVE0.
        /// DiskDrive_Manufacturer is the fixed text "Not Retrieved" on a live load. Size and
        /// geometry are kept as the text ObjectToString returns, not as numbers, so they are
        /// compared and hashed as strings.
        /// </summary>
        public string DiskDrive_Manufacturer { get; set; }
        public string DiskDrive_Model { get; set; }
        public string DiskDrive_InterfaceType { get; set; }
        public string DiskDrive_MediaType { get; set; }
        public string DiskDrive_DeviceID { get; set; }
        public string DiskDrive_SerialNumber { get; set; }
        public string DiskDrive_BytesPerSector { get; set; }
        public string DiskDrive_SectorsPerTrack { get; set; }
        public string DiskDrive_Signature { get; set; }
        public string DiskDrive_Size { get; set; }
        public string DiskDrive_TotalCylinders { get; set; }
        public string DiskDrive_TotalHeads { get; set; }
        public string DiskDrive_TotalSectors { get; set; }
        public string DiskDrive_TotalTracks { get; set; }
        public string DiskDrive_TracksPerCylinder { get; set; }

        /// <summary>
        /// Filled by QueryLogicalDisk from drive C: only. LogicalDisk_Description is a fixed text
        /// set in code. The volume serial number feeds ComputeProfileHash twice: once in the
        /// concatenated text and once in the second argument to DecodeWithKey.
        /// </summary>
        public string LogicalDisk_Name { get; set; }
        public string LogicalDisk_Description { get; set; }
        public string LogicalDisk_DeviceID { get; set; }
        public string LogicalDisk_DriveType { get; set; }
        public string LogicalDisk_FileSystem { get; set; }
        public string LogicalDisk_MediaType { get; set; }
        public string LogicalDisk_VolumeSerialNumber { get; set; }

        /// <summary>
        /// Filled by QueryNetworkAdapter from the first adapter, in WMI enumeration order, that
        /// passes its filter. A different first match changes every NIC value, including the MAC
        /// address used by ComputeProfileHash. NIC_Manufacturer and NIC_ProductName are the fixed
        /// text "Not Retrieved" on a live load.
        /// </summary>
        public string NIC_Manufacturer { get; set; }
        public string NIC_AdapterType { get; set; }
        public string NIC_AdapterTypeID { get; set; }
        public string NIC_DeviceID { get; set; }
        public string NIC_MACAddress { get; set; }
        public string NIC_PhysicalAdapter { get; set; }
        public string NIC_ProductName { get; set; }
        public string NIC_ServiceName { get; set; }

        /// <summary>
        /// Filled by QueryOperatingSystem from the instance whose SystemDrive is C:. These values
        /// are exported and imported but take no part in ComputeProfileHash.
        /// </summary>
        public string OS_Name { get; set; }
        public string OS_Manufacturer { get; set; }
        public string OS_CountryCode { get; set; }
        public string OS_Locale { get; set; }
        public string OS_OSArchitecture { get; set; }
        public string OS_OSLanguage { get; set; }
        public string OS_OSProductSuite { get; set; }
        public string OS_OSType { get; set; }
        public string OS_RegisteredUser { get; set; }
        public string OS_SerialNumber { get; set; }
        public string OS_SystemDrive { get; set; }
        public string OS_InstallDate { get; set; }

        /// <summary>
        /// Filled by QueryComputerSystem from the first Win32_ComputerSystem instance. Like the OS
        /// group, they are exported but left out of ComputeProfileHash. A changed host name,
        /// domain, owner or user therefore does not change the returned key.
        /// </summary>
        public string CS_CurrentTimeZone { get; set; }
        public string CS_Description { get; set; }
        public string CS_DNSHostName { get; set; }
        public string CS_Domain { get; set; }
        public string CS_Manufacturer { get; set; }
        public string CS_Model { get; set; }
        public string CS_Name { get; set; }
        public string CS_NumberOfProcessors { get; set; }
        public string CS_NumberOfLogicalProcessors { get; set; }
        public string CS_PrimaryOwnerContact { get; set; }
        public string CS_PrimaryOwnerName { get; set; }
        public string CS_SystemType { get; set; }
        public string CS_TotalPhysicalMemory { get; set; }
        public string CS_UserName { get; set; }
        public string CS_Workgroup { get; set; }

        #endregion Properties
        #region Constructors

        /// <summary>
        /// Starts every property as an empty string, so nothing in a fresh object is null.
        /// ImportProfile only overwrites keys present in its input. Any property missing there
        /// keeps this empty value, or whatever an earlier load stored.
        /// </summary>
        public MachineIdentity()
        {
            Bios_Name = "";
            Bios_Manufacturer = "";
            Bios_ReleaseDate = "";
            Bios_SerialNumber = "";
            Bios_Version = "";

            Baseboard_Manufacturer = "";
            Baseboard_Product = "";

            Processor_Name = "";
            Processor_Description = "";
            Processor_Manufacturer = "";
            Processor_Architecture = "";
            Processor_DeviceID = "";
            Processor_ProcessorID = "";
            Processor_ProcessorType = "";
            Processor_UniqueID = "";
            Processor_NumberOfCores = "";
            Processor_NumberOfLogicalProcessors = "";
            Processor_MaxClockSpeed = "";

            DiskDrive_Manufacturer = "";
            DiskDrive_Model = "";
            DiskDrive_InterfaceType = "";
            DiskDrive_MediaType = "";
            DiskDrive_DeviceID = "";
            DiskDrive_SerialNumber = "";
            DiskDrive_BytesPerSector = "";
            DiskDrive_SectorsPerTrack = "";
            DiskDrive_Signature = "";
            DiskDrive_Size = "";
            DiskDrive_TotalCylinders = "";
            DiskDrive_TotalHeads = "";
            DiskDrive_TotalSectors = "";
            DiskDrive_TotalTracks = "";
            DiskDrive_TracksPerCylinder = "";

            LogicalDisk_Name = "";
            LogicalDisk_Description = "";
            LogicalDisk_DeviceID = "";
            LogicalDisk_DriveType = "";
            LogicalDisk_FileSystem = "";
            LogicalDisk_MediaType = "";
            LogicalDisk_VolumeSerialNumber = "";

            NIC_Manufacturer = "";
            NIC_AdapterType = "";
            NIC_AdapterTypeID = "";
            NIC_DeviceID = "";
            NIC_MACAddress = "";
            NIC_PhysicalAdapter = "";
            NIC_ProductName = "";
            NIC_ServiceName = "";

            OS_Name = "";
            OS_Manufacturer = "";
            OS_CountryCode = "";
            OS_Locale = "";
            OS_OSArchitecture = "";
            OS_OSLanguage = "";
            OS_OSProductSuite = "";
            OS_OSType = "";
            OS_RegisteredUser = "";
            OS_SerialNumber = "";
            OS_SystemDrive = "";
            OS_InstallDate = "";

            CS_CurrentTimeZone = "";
            CS_Description = "";
            CS_DNSHostName = "";
            CS_Domain = "";
            CS_Manufacturer = "";
            CS_Model = "";
            CS_Name = "";
            CS_NumberOfProcessors = "";
            CS_NumberOfLogicalProcessors = "";
            CS_PrimaryOwnerContact = "";
            CS_PrimaryOwnerName = "";
            CS_SystemType = "";
            CS_TotalPhysicalMemory = "";
            CS_UserName = "";
            CS_Workgroup = "";
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Encodes one property as a keyed entry of the form ExportProfile concatenates and
        /// ImportProfile splits.
        /// </summary>
        private string FormatElement (Enum_MachineProfileGroups enum_MachineProfileGroups, string Value, bool IsLast)
        {
            strLastError = "";

            // The key is the enum's underlying integer, not its name. For a member whose value is
            // 7 and a value of "ABC", the entry is "7", the field separator, "ABC", then the group
            // separator unless IsLast is set. Renumbering or reordering the enum therefore changes
            // what existing saved profiles map to.
            int iKeyIndex = (int)enum_MachineProfileGroups;
            string strResult = iKeyIndex.ToString() + AppHelpers.GetFsCharacter() + Value;
            // Only the final entry omits the trailing group separator. ImportProfile skips any
            // piece that does not hold exactly two fields, so an empty trailing piece would be
            // ignored on import either way.
            if (!IsLast)
            {
                strResult += AppHelpers.GetGsCharacter();
            }

            return strResult;
        }

        /// <summary>
        /// Writes Value into the property selected by the enum member and returns true. For an
        /// unhandled member it returns false and sets LastError. ImportProfile stops at that point,
        /// and entries it has already applied stay in place.
        /// </summary>
        private bool SetElement (Enum_MachineProfileGroups enum_MachineProfileGroups, string Value)
        {
            strLastError = "";

            // Duplicate keys are not detected. Each occurrence assigns again, so for a key that
            // appears twice in the input the last value wins.
            switch (enum_MachineProfileGroups)
            {
                // Any member without a case here fails the load with this message. A new enum
                // member needs a case as well as an entry in ExportProfile.
                default:
                    strLastError = "Machine Profile Element Key Not Handled";
                    return false;

                // Each case assigns the value as given, with no trimming or checking. An imported
                // value with extra spaces keeps them and changes what ComputeProfileHash produces.
                case Enum_MachineProfileGroups.Bios_Name:
                    Bios_Name = Value;
                    break;

                case Enum_MachineProfileGroups.Bios_Manufacturer:
                    Bios_Manufacturer = Value;
                    break;

                case Enum_MachineProfileGroups.Bios_ReleaseDate:
                    Bios_ReleaseDate = Value;
                    break;

                case Enum_MachineProfileGroups.Bios_SerialNumber:
                    Bios_SerialNumber = Value;
                    break;

                case Enum_MachineProfileGroups.Bios_Version:
                    Bios_Version = Value;
                    break;

                case Enum_MachineProfileGroups.Baseboard_Manufacturer:
                    Baseboard_Manufacturer = Value;
                    break;

                case Enum_MachineProfileGroups.Baseboard_Product:
                    Baseboard_Product = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_Name:
                    Processor_Name = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_Description:
                    Processor_Description = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_Manufacturer:
                    Processor_Manufacturer = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_Architecture:
                    Processor_Architecture = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_DeviceID:
                    Processor_DeviceID = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_ProcessorID:
                    Processor_ProcessorID = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_ProcessorType:
                    Processor_ProcessorType = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_UniqueID:
                    Processor_UniqueID = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_NumberOfCores:
                    Processor_NumberOfCores = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_NumberOfLogicalProcessors:
                    Processor_NumberOfLogicalProcessors = Value;
                    break;

                case Enum_MachineProfileGroups.Processor_MaxClockSpeed:
                    Processor_MaxClockSpeed = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_Manufacturer:
                    DiskDrive_Manufacturer = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_Model:
                    DiskDrive_Model = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_InterfaceType:
                    DiskDrive_InterfaceType = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_MediaType:
                    DiskDrive_MediaType = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_DeviceID:
                    DiskDrive_DeviceID = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_SerialNumber:
                    DiskDrive_SerialNumber = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_BytesPerSector:
                    DiskDrive_BytesPerSector = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_SectorsPerTrack:
                    DiskDrive_SectorsPerTrack = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_Signature:
                    DiskDrive_Signature = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_Size:
                    DiskDrive_Size = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_TotalCylinders:
                    DiskDrive_TotalCylinders = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_TotalHeads:
                    DiskDrive_TotalHeads = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_TotalSectors:
                    DiskDrive_TotalSectors = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_TotalTracks:
                    DiskDrive_TotalTracks = Value;
                    break;

                case Enum_MachineProfileGroups.DiskDrive_TracksPerCylinder:
                    DiskDrive_TracksPerCylinder = Value;
                    break;

                case Enum_MachineProfileGroups.LogicalDisk_Name:
                    LogicalDisk_Name = Value;
                    break;

                case Enum_MachineProfileGroups.LogicalDisk_Description:
                    LogicalDisk_Description = Value;
                    break;

                case Enum_MachineProfileGroups.LogicalDisk_DeviceID:
                    LogicalDisk_DeviceID = Value;
                    break;

                case Enum_MachineProfileGroups.LogicalDisk_DriveType:
                    LogicalDisk_DriveType = Value;
                    break;

                case Enum_MachineProfileGroups.LogicalDisk_FileSystem:
                    LogicalDisk_FileSystem = Value;
                    break;

                case Enum_MachineProfileGroups.LogicalDisk_MediaType:
                    LogicalDisk_MediaType = Value;
                    break;

                case Enum_MachineProfileGroups.LogicalDisk_VolumeSerialNumber:
                    LogicalDisk_VolumeSerialNumber = Value;
                    break;

                case Enum_MachineProfileGroups.NIC_Manufacturer:
                    NIC_Manufacturer = Value;
                    break;

                case Enum_MachineProfileGroups.NIC_AdapterType:
                    NIC_AdapterType = Value;
                    break;

                case Enum_MachineProfileGroups.NIC_AdapterTypeID:
                    NIC_AdapterTypeID = Value;
                    break;

                case Enum_MachineProfileGroups.NIC_DeviceID:
                    NIC_DeviceID = Value;
                    break;

                case Enum_MachineProfileGroups.NIC_MACAddress:
                    NIC_MACAddress = Value;
                    break;

                case Enum_MachineProfileGroups.NIC_PhysicalAdapter:
                    NIC_PhysicalAdapter = Value;
                    break;

                case Enum_MachineProfileGroups.NIC_ProductName:
                    NIC_ProductName = Value;
                    break;

                case Enum_MachineProfileGroups.NIC_ServiceName:
                    NIC_ServiceName = Value;
                    break;

                case Enum_MachineProfileGroups.OS_Name:
                    OS_Name = Value;
                    break;

                case Enum_MachineProfileGroups.OS_Manufacturer:
                    OS_Manufacturer = Value;
                    break;

                case Enum_MachineProfileGroups.OS_CountryCode:
                    OS_CountryCode = Value;
                    break;

                case Enum_MachineProfileGroups.OS_Locale:
                    OS_Locale = Value;
                    break;

                case Enum_MachineProfileGroups.OS_OSArchitecture:
                    OS_OSArchitecture = Value;
                    break;

                case Enum_MachineProfileGroups.OS_OSLanguage:
                    OS_OSLanguage = Value;
                    break;

                case Enum_MachineProfileGroups.OS_OSProductSuite:
                    OS_OSProductSuite = Value;
                    break;

                case Enum_MachineProfileGroups.OS_OSType:
                    OS_OSType = Value;
                    break;

                case Enum_MachineProfileGroups.OS_RegisteredUser:
                    OS_RegisteredUser = Value;
                    break;

                case Enum_MachineProfileGroups.OS_SerialNumber:
                    OS_SerialNumber = Value;
                    break;

                case Enum_MachineProfileGroups.OS_SystemDrive:
                    OS_SystemDrive = Value;
                    break;

                case Enum_MachineProfileGroups.OS_InstallDate:
                    OS_InstallDate = Value;
                    break;

                case Enum_MachineProfileGroups.CS_CurrentTimeZone:
                    CS_CurrentTimeZone = Value;
                    break;

                case Enum_MachineProfileGroups.CS_Description:
                    CS_Description = Value;
                    break;

                case Enum_MachineProfileGroups.CS_DNSHostName:
                    CS_DNSHostName = Value;
                    break;

                case Enum_MachineProfileGroups.CS_Domain:
                    CS_Domain = Value;
                    break;

                case Enum_MachineProfileGroups.CS_Manufacturer:
                    CS_Manufacturer = Value;
                    break;

                case Enum_MachineProfileGroups.CS_Model:
                    CS_Model = Value;
                    break;

                case Enum_MachineProfileGroups.CS_Name:
                    CS_Name = Value;
                    break;

                case Enum_MachineProfileGroups.CS_NumberOfProcessors:
                    CS_NumberOfProcessors = Value;
                    break;

                case Enum_MachineProfileGroups.CS_NumberOfLogicalProcessors:
                    CS_NumberOfLogicalProcessors = Value;
                    break;

                case Enum_MachineProfileGroups.CS_PrimaryOwnerContact:
                    CS_PrimaryOwnerContact = Value;
                    break;

                case Enum_MachineProfileGroups.CS_PrimaryOwnerName:
                    CS_PrimaryOwnerName = Value;
                    break;

                case Enum_MachineProfileGroups.CS_SystemType:
                    CS_SystemType = Value;
                    break;

                case Enum_MachineProfileGroups.CS_TotalPhysicalMemory:
                    CS_TotalPhysicalMemory = Value;
                    break;

                case Enum_MachineProfileGroups.CS_UserName:
                    CS_UserName = Value;
                    break;

                case Enum_MachineProfileGroups.CS_Workgroup:
                    CS_Workgroup = Value;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Replaces every occurrence of the two separator strings returned by AppHelpers with the
        /// literal tokens &lt;FS&gt; and &lt;GS&gt;. ExportProfile runs this over its whole output
        /// in one pass.
        /// </summary>
        private string EscapeSeparators(string pStr)
        {
            strLastError = "";

            // Field separators are replaced before group separators, and UnescapeSeparators reverses both.
            // A value that contains the literal text <FS> or <GS> comes back as a separator after
            // a round trip.
            string S = pStr.Replace(AppHelpers.GetFsCharacter(), "<FS>").Replace(AppHelpers.GetGsCharacter(), "<GS>");
            return S;
        }

        /// <summary>
        /// Reverses EscapeSeparators: each &lt;FS&gt; and &lt;GS&gt; token becomes its separator
        /// string. It does so whether the token came from the structure or from inside a value, so
        /// ImportProfile cannot tell the two apart.
        /// </summary>
        private string UnescapeSeparators(string pStr)
        {
            strLastError = "";

            string S = pStr.Replace("<FS>", AppHelpers.GetFsCharacter()).Replace("<GS>", AppHelpers.GetGsCharacter());
            return S;
        }

        /// <summary>
        /// Reads one WMI property through AppHelpers.ObjectToString. A null object gives "". If the read
        /// throws, as it does for a property the class lacks, strDefault is returned, or "" when
        /// strDefault is blank or only whitespace. A misspelt property name is therefore not
        /// reported and simply yields the default.
        /// </summary>
        private string GetPropertyValue (ManagementObject objManagementObject, string strKey, string strDefault = "")
        {
            // Returns "" for a null object instead of letting the indexer throw. The
            // caught-exception path below handles a failing read on a real object.
            if (objManagementObject == null)
            {
                return "";
            }

            try
            {
                return AppHelpers.ObjectToString( objManagementObject[strKey] );
            }
            catch
            {
                // Every call in this class omits strDefault, so this branch and the one below both
                // end in "". A property read that throws is therefore stored the same way as one
                // whose value converts to an empty string.
                if (strDefault.Trim().Length == 0)
                {
                    return "";
                }

                return strDefault;
            }
        }

        /// <summary>
        /// Reads the first Win32_BIOS instance into the Bios properties. Returns false with
        /// LastError set if the query throws or yields no instance. In the no-instance case the
        /// Bios properties keep their previous values.
        /// </summary>
        private bool QueryBios()
        {
            strLastError = "";
            // Set only inside the loop, so the code after the try can tell an empty result set
            // from a successful read.
            bool bRecordPresent = false;

            #region Get Profile Information

            /* ****************************** */
            /* Query Profile Data For Machine */
            /* ****************************** */

            try
            {
                // The using block disposes the searcher even when a read throws. The catch clauses
                // below then record which group failed.
                using (ManagementObjectSearcher objManagementObjectSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_BIOS"))
                {
                    // Only the first instance is used: the break after the assignments ends the
                    // enumeration, so any further BIOS instances are ignored.
                    foreach (ManagementObject objManagementObject in objManagementObjectSearcher.Get())
                    {
                        bRecordPresent = true;
                        string strName = GetPropertyValue(objManagementObject, "Name");
                        string strReleaseDate = GetPropertyValue(objManagementObject, "ReleaseDate");
                        string strSerialNumber = GetPropertyValue(objManagementObject, "SerialNumber");
                        string strVersion = GetPropertyValue(objManagementObject, "Version");

                        Bios_Manufacturer = "Not Retrieved";
                        Bios_Name = strName;
                        Bios_ReleaseDate = strReleaseDate;
                        Bios_SerialNumber = strSerialNumber;
                        Bios_Version = strVersion;
                        break;
                    }
                }
            }
            catch (ManagementException ex1)
            {
                // ManagementException has to be caught before the general Exception clause,
                // because C# rejects a specific catch that follows a broader one. The number in
                // the message names the group, from 1 here up to 8 in QueryComputerSystem.
                strLastError = "Query Machine Profile Group 1 Failed On WMI: " + ex1.Message;
                return false;
            }
            catch (Exception ex1)
            {
                strLastError = "Query Machine Profile Group 1 Failed On General: " + ex1.Message;
                return false;
            }

            if (bRecordPresent)
            {
                return true;
            }

            // Unlike the baseboard, a missing BIOS record counts as a failure and ends
            // LoadProfile.
            strLastError = "Bios Not Found in WMI";
            return false;

            #endregion Get Profile Information
        }

        /// <summary>
        /// Reads the board's product text into Baseboard_Product. It is the only query whose empty
        /// result counts as success; it fails only when the query throws.
        /// </summary>
        private bool QueryBaseboard()
        {
            strLastError = "";
            bool bRecordPresent = false;

            #region Get Profile Information

            /* ****************************** */
            /* Query Profile Data For Machine */
            /* ****************************** */

            try
            {
                using (ManagementObjectSearcher objManagementObjectSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_BaseBoard"))
                {
                    foreach (ManagementObject objManagementObject in objManagementObjectSearcher.Get())
                    {
                        bRecordPresent = true;
                        // Only Product is read from WMI; the manufacturer assigned below is a
                        // fixed placeholder.
                        string strProduct = GetPropertyValue(objManagementObject, "Product");

                        Baseboard_Manufacturer = "Not Retrieved";
                        Baseboard_Product = strProduct;
                        break;
                    }
                }
            }
            catch (ManagementException ex1)
            {
                strLastError = "Query Machine Profile Group 2 Failed On WMI: " + ex1.Message;
                return false;
            }
            catch (Exception ex1)
            {
                strLastError = "Query Machine Profile Group 2 Failed On General: " + ex1.Message;
                return false;
            }

            if (bRecordPresent)
            {
                return true;
            }

            // No board record: both properties get "Unknown" and the method returns true, so
            // LoadProfile moves on to the processor query.
            strLastError = "";
            Baseboard_Manufacturer = "Unknown";
            Baseboard_Product = "Unknown";
            return true;

            #endregion Get Profile Information
        }

        /// <summary>
        /// Reads the processor whose DeviceID is CPU0. Other processors are excluded by the WQL
        /// WHERE clause, not by the loop. If no instance has that ID, the method fails with
        /// "Processor Not Found in WMI".
        /// </summary>
        private bool QueryProcessor()
        {
            strLastError = "";
            bool bRecordPresent = false;

            #region Get Profile Information

            /* ****************************** */
            /* Query Profile Data For Machine */
            /* ****************************** */

            try
            {
                using (ManagementObjectSearcher objManagementObjectSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_Processor WHERE DeviceID='CPU0'"))
                {
                    foreach (ManagementObject objManagementObject in objManagementObjectSearcher.Get())
                    {
                        bRecordPresent = true;
                        string strArchitecture = GetPropertyValue(objManagementObject, "Architecture");
                        string strDescription = GetPropertyValue(objManagementObject, "Description");
                        string strDeviceID = GetPropertyValue(objManagementObject, "DeviceID");
                        string strManufacturer = GetPropertyValue(objManagementObject, "Manufacturer");
                        // MaxClockSpeed is read into strValue rather than stored directly, because
                        // it is rewritten before assignment.
                        string strValue = GetPropertyValue(objManagementObject, "MaxClockSpeed");
                        string strName = GetPropertyValue(objManagementObject, "Name");
                        string strNumberOfCores = GetPropertyValue(objManagementObject, "NumberOfCores");
                        string strNumberOfLogicalProcessors = GetPropertyValue(objManagementObject, "NumberOfLogicalProcessors");
                        string strProcessorID = GetPropertyValue(objManagementObject, "ProcessorId");
                        string strProcessorType = GetPropertyValue(objManagementObject, "ProcessorType");
                        string strUniqueID = GetPropertyValue(objManagementObject, "UniqueId");

                        Processor_Architecture = strArchitecture;
                        Processor_Description = strDescription;
                        Processor_DeviceID = strDeviceID;
                        Processor_Manufacturer = strManufacturer;
                        // The rounding needs at least two non-blank characters. Shorter values
                        // take the else branch and are stored unchanged.
                        if (strValue.Trim().Length >= 2)
                        {
                            // TakeLeft with Length - 1 followed by "0" replaces the final
                            // character with zero. For example, "3412" becomes "3410" before the
                            // next test.
                            Processor_MaxClockSpeed = AppHelpers.TakeLeft(strValue, strValue.Length - 1) + "0";
                            // 100 minus the parsed two-character tail is below 100 only when that
                            // tail is above zero. In that case the tail's complement to 100 is
                            // added. For example, "3410" has tail 10, so 90 is added, giving
                            // "3500". "3400" has tail 0 and stays as it is.
                            if (100 - AppHelpers.ParseWholeNumber(AppHelpers.TakeRight(Processor_MaxClockSpeed, 2)) < 100)
                            {
                                Processor_MaxClockSpeed =(AppHelpers.ParseWholeNumber(Processor_MaxClockSpeed) + (100 - AppHelpers.ParseWholeNumber(AppHelpers.TakeRight(Processor_MaxClockSpeed, 2)))).ToString();
                            }
                        }
                        else
                        {
                            // Short values are stored as read, including the empty string produced
                            // when the read failed.
                            Processor_MaxClockSpeed = strValue;
                        }
                        Processor_Name = strName;
                        Processor_NumberOfCores = strNumberOfCores;
                        Processor_NumberOfLogicalProcessors = strNumberOfLogicalProcessors;
                        Processor_ProcessorID = strProcessorID;
                        Processor_ProcessorType = strProcessorType;
                        Processor_UniqueID = strUniqueID;
                        break;
                    }
                }
            }
            catch (ManagementException ex1)
            {
                strLastError = "Query Machine Profile Group 3 Failed On WMI: " + ex1.Message;
                return false;
            }
            catch (Exception ex1)
            {
                strLastError = "Query Machine Profile Group 3 Failed On General: " + ex1.Message;
                return false;
            }

            if (bRecordPresent)
            {
                return true;
            }

            strLastError = "Processor Not Found in WMI";
            return false;

            #endregion Get Profile Information
        }

        /// <summary>
        /// Fills the DiskDrive properties from physical drive 0. It fails if that drive is not
        /// among the fixed disks that WMI returns.
        /// </summary>
        private bool QueryDiskDrive()
        {
            strLastError = "";
            bool bRecordPresent = false;

            #region Get Profile Information

            /* ****************************** */
            /* Query Profile Data For Machine */
            /* ****************************** */

            try
            {
                // The WQL LIKE filter keeps only drives whose MediaType text starts with Fixed.
                // The loop below then narrows the result to a single drive by name.
                using (ManagementObjectSearcher objManagementObjectSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_DiskDrive where mediatype like 'Fixed%'"))
                {
                    foreach (ManagementObject objManagementObject in objManagementObjectSearcher.Get())
                    {
                        // The name is upper-cased before the comparison, so differences in case
                        // still match. Drives with any other name are skipped without setting
                        // bRecordPresent.
                        if (GetPropertyValue(objManagementObject, "Name").ToUpper() == @"\\.\PHYSICALDRIVE0")
                        {
                            bRecordPresent = true;
                            string strModel = GetPropertyValue(objManagementObject, "Model");
                            string strInterfaceType = GetPropertyValue(objManagementObject, "InterfaceType");
                            string strMediaType = GetPropertyValue(objManagementObject, "MediaType");
                            string strDeviceID = GetPropertyValue(objManagementObject, "DeviceID");
                            string strSerialNumber = GetPropertyValue(objManagementObject, "SerialNumber");
                            string strBytesPerSector = GetPropertyValue(objManagementObject, "BytesPerSector");
                            string strSectorsPerTrack = GetPropertyValue(objManagementObject, "SectorsPerTrack");
                            string strSignature = GetPropertyValue(objManagementObject, "Signature");
                            string strSize = GetPropertyValue(objManagementObject, "Size");
                            string strTotalCylinders = GetPropertyValue(objManagementObject, "TotalCylinders");
                            string strTotalHeads = GetPropertyValue(objManagementObject, "TotalHeads");
                            string strTotalSectors = GetPropertyValue(objManagementObject, "TotalSectors");
                            string strTotalTracks = GetPropertyValue(objManagementObject, "TotalTracks");
                            string strTracksPerCylinder = GetPropertyValue(objManagementObject, "TracksPerCylinder");

                            // A fixed placeholder rather than a WMI value; it is exported and
                            // included in ComputeProfileHash like the rest.
                            DiskDrive_Manufacturer = "Not Retrieved";
                            DiskDrive_Model = strModel;
                            DiskDrive_InterfaceType = strInterfaceType;
                            DiskDrive_MediaType = strMediaType;
                            DiskDrive_DeviceID = strDeviceID;
                            DiskDrive_SerialNumber = strSerialNumber;
                            DiskDrive_BytesPerSector = strBytesPerSector;
                            DiskDrive_SectorsPerTrack = strSectorsPerTrack;
                            DiskDrive_Signature = strSignature;
                            DiskDrive_Size = strSize;
                            DiskDrive_TotalCylinders = strTotalCylinders;
                            DiskDrive_TotalHeads = strTotalHeads;
                            DiskDrive_TotalSectors = strTotalSectors;
                            DiskDrive_TotalTracks = strTotalTracks;
                            DiskDrive_TracksPerCylinder = strTracksPerCylinder;
                            break;
                        }
                    }
                }
            }
            catch (ManagementException ex1)
            {
                strLastError = "Query Machine Profile Group 4 Failed On WMI: " + ex1.Message;
                return false;
            }
            catch (Exception ex1)
            {
                strLastError = "Query Machine Profile Group 4 Failed On General: " + ex1.Message;
                return false;
            }

            if (bRecordPresent)
            {
                return true;
            }

            // Reached both when WMI returns no fixed disk and when none of the fixed disks is
            // named physical drive 0.
            strLastError = "Disk Drive 0 Not Found in WMI";
            return false;

            #endregion Get Profile Information
        }

        /// <summary>
        /// Fills the LogicalDisk properties from drive C:. That drive must also match the DriveType
        /// and MediaType values in the query. A C: that fails any of the three conditions gives no
        /// record, and the load fails.
        /// </summary>
        private bool QueryLogicalDisk()
        {
            strLastError = "";
            bool bRecordPresent = false;

            #region Get Profile Information

            /* ****************************** */
            /* Query Profile Data For Machine */
            /* ****************************** */

            try
            {
                using (ManagementObjectSearcher objManagementObjectSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_LogicalDisk WHERE DriveType=3 AND MediaType=12 AND DeviceID='C:'"))
                {
                    foreach (ManagementObject objManagementObject in objManagementObjectSearcher.Get())
                    {
                        bRecordPresent = true;
                        string strDeviceID = GetPropertyValue(objManagementObject, "DeviceID");
                        string strDriveType = GetPropertyValue(objManagementObject, "DriveType");
                        string strFileSystem = GetPropertyValue(objManagementObject, "FileSystem");
                        string strMediaType = GetPropertyValue(objManagementObject, "MediaType");
                        string strName = GetPropertyValue(objManagementObject, "Name");
                        string strVolumeSerialNumber = GetPropertyValue(objManagementObject, "VolumeSerialNumber");

                        // A fixed text set in code. It is the same on every machine, so it adds
                        // nothing that varies to the fingerprint.
                        LogicalDisk_Description = "Local Fixed Disk";
                        LogicalDisk_DeviceID = strDeviceID;
                        LogicalDisk_DriveType = strDriveType;
                        LogicalDisk_FileSystem = strFileSystem;
                        LogicalDisk_MediaType = strMediaType;
                        LogicalDisk_Name = strName;
                        LogicalDisk_VolumeSerialNumber = strVolumeSerialNumber;
                        break;
                    }
                }
            }
            catch (ManagementException ex1)
            {
                strLastError = "Query Machine Profile Group 5 Failed On WMI: " + ex1.Message;
                return false;
            }
            catch (Exception ex1)
            {
                strLastError = "Query Machine Profile Group 5 Failed On General: " + ex1.Message;
                return false;
            }

            if (bRecordPresent)
            {
                return true;
            }

            // The load stops here when the filtered query returns nothing, so none of the later
            // groups are read.
            strLastError = "Fixed Disk C Not Found in WMI";
            return false;

            #endregion Get Profile Information
        }

        /// <summary>
        /// Picks one network adapter and stores its identifiers. It examines each adapter WMI
        /// returns, in turn, until one passes the filter. If none does, it fails with "NIC Not
        /// Found in WMI".
        /// </summary>
        private bool QueryNetworkAdapter()
        {
            strLastError = "";
            bool bRecordPresent = false;

            #region Get Profile Information

            /* ****************************** */
            /* Query Profile Data For Machine */
            /* ****************************** */

            try
            {
                using (ManagementObjectSearcher objManagementObjectSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_NetworkAdapter"))
                {
                    // Declared outside the loop but reassigned at the start of each pass, so a
                    // rejected adapter's values never reach the test for the next one.
                    string strManufacturer;
                    string strPhysicalAdapter;
                    string strPNPDeviceID;
                    string strMACAddress;

                    foreach (ManagementObject objManagementObject in objManagementObjectSearcher.Get())
                    {
                        strManufacturer = "";
                        strPhysicalAdapter = GetPropertyValue(objManagementObject, "PhysicalAdapter");
                        strPNPDeviceID = GetPropertyValue(objManagementObject, "PNPDeviceID");
                        strMACAddress = GetPropertyValue(objManagementObject, "MACAddress");

                        // An adapter whose PNPDeviceID starts with ROOT\ fails this test; the
                        // first five characters are compared case-insensitively. Any other adapter
                        // passes when its MAC address is non-blank and PhysicalAdapter is either
                        // TRUE, in any case, or blank. An adapter reporting PhysicalAdapter as
                        // False is never chosen.
                        if (AppHelpers.TakeLeft(strPNPDeviceID.ToUpper(), 5).ToUpper() != @"ROOT\" && (
                                (strPhysicalAdapter.ToUpper() == "TRUE" && strMACAddress.Trim().Length > 0) || //Physical adapters need a mac address
                                (strPhysicalAdapter.Trim().Length == 0 && strMACAddress.Trim().Length > 0 && strManufacturer.ToUpper() != "MICROSOFT") //not physical adapters need a mac address and not be a microsoft adapter
                                ))
                        {
                            // The remaining properties are read only for the adapter that passed,
                            // after the filter has accepted it.
                            bRecordPresent = true;
                            string strAdapterType = GetPropertyValue(objManagementObject, "AdapterType");
                            string strAdapterTypeID = GetPropertyValue(objManagementObject, "AdapterTypeId");
                            string strDeviceID = GetPropertyValue(objManagementObject, "DeviceID");
                            string strServiceName = GetPropertyValue(objManagementObject, "ServiceName");

                            NIC_AdapterType = strAdapterType;
                            NIC_AdapterTypeID = strAdapterTypeID;
                            NIC_DeviceID = strDeviceID;
                            NIC_MACAddress = strMACAddress;
                            // NIC_Manufacturer and NIC_ProductName get fixed placeholders; only
                            // the other six NIC values come from WMI.
                            NIC_Manufacturer = "Not Retrieved";
                            NIC_PhysicalAdapter = strPhysicalAdapter;
                            NIC_ProductName = "Not Retrieved";
                            NIC_ServiceName = strServiceName;
                            // The first adapter that passes wins, and later ones are not examined.
                            break;
                        }
                    }
                }
            }
            catch (ManagementException ex1)
            {
                strLastError = "Query Machine Profile Group 6 Failed On WMI: " + ex1.Message;
                return false;
            }
            catch (Exception ex1)
            {
                strLastError = "Query Machine Profile Group 6 Failed On General: " + ex1.Message;
                return false;
            }

            if (bRecordPresent)
            {
                return true;
            }

            strLastError = "NIC Not Found in WMI";
            return false;

            #endregion Get Profile Information
        }

        /// <summary>
        /// Reads the operating-system instance whose SystemDrive is C:. If that filter matches no
        /// instance, there is no record and the load fails with "OS Not Found in WMI".
        /// </summary>
        private bool QueryOperatingSystem()
        {
            strLastError = "";
            bool bRecordPresent = false;

            #region Get Profile Information

            /* ****************************** */
            /* Query Profile Data For Machine */
            /* ****************************** */

            try
            {
                using (ManagementObjectSearcher objManagementObjectSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_OperatingSystem WHERE SystemDrive='C:'"))
                {
                    foreach (ManagementObject objManagementObject in objManagementObjectSearcher.Get())
                    {
                        bRecordPresent = true;
                        string strCountryCode = GetPropertyValue(objManagementObject, "CountryCode");
                        string strLocale = GetPropertyValue(objManagementObject, "Locale");
                        string strManufacturer = GetPropertyValue(objManagementObject, "Manufacturer");
                        string strName = GetPropertyValue(objManagementObject, "Name");
                        string strOSArchitecture = GetPropertyValue(objManagementObject, "OSArchitecture");
                        string strOSLanguage = GetPropertyValue(objManagementObject, "OSLanguage");
                        string strOSProductSuite = GetPropertyValue(objManagementObject, "OSProductSuite");
                        string strOSType = GetPropertyValue(objManagementObject, "OSType");
                        string strRegisteredUser = GetPropertyValue(objManagementObject, "RegisteredUser");
                        string strSerialNumber = GetPropertyValue(objManagementObject, "SerialNumber");
                        string strSystemDrive = GetPropertyValue(objManagementObject, "SystemDrive");
                        // InstallDate is kept as whatever text ObjectToString returns; it is not
                        // converted to a date.
                        string strInstallDate = GetPropertyValue(objManagementObject, "InstallDate");

                        OS_CountryCode = strCountryCode;
                        OS_Locale = strLocale;
                        OS_Manufacturer = strManufacturer;
                        OS_Name = strName;
                        OS_OSArchitecture = strOSArchitecture;
                        OS_OSLanguage = strOSLanguage;
                        OS_OSProductSuite = strOSProductSuite;
                        OS_OSType = strOSType;
                        OS_RegisteredUser = strRegisteredUser;
                        OS_SerialNumber = strSerialNumber;
                        OS_SystemDrive = strSystemDrive;
                        OS_InstallDate = strInstallDate;
                        break;
                    }
                }
            }
            catch (ManagementException ex1)
            {
                strLastError = "Query Machine Profile Group 7 Failed On WMI: " + ex1.Message;
                return false;
            }
            catch (Exception ex1)
            {
                strLastError = "Query Machine Profile Group 7 Failed On General: " + ex1.Message;
                return false;
            }

            if (bRecordPresent)
            {
                return true;
            }

            strLastError = "OS Not Found in WMI";
            return false;

            #endregion Get Profile Information
        }

        /// <summary>
        /// Reads the first Win32_ComputerSystem instance. Its values, including UserName and the
        /// owner fields, go into the export text but not into ComputeProfileHash.
        /// </summary>
        private bool QueryComputerSystem()
        {
            strLastError = "";
            bool bRecordPresent = false;

            #region Get Profile Information

            /* ****************************** */
            /* Query Profile Data For Machine */
            /* ****************************** */

            try
            {
                using (ManagementObjectSearcher objManagementObjectSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_ComputerSystem"))
                {
                    foreach (ManagementObject objManagementObject in objManagementObjectSearcher.Get())
                    {
                        bRecordPresent = true;
                        string strCurrentTimeZone = GetPropertyValue(objManagementObject, "CurrentTimeZone");
                        string strDescription = GetPropertyValue(objManagementObject, "Description");
                        string strDNSHostName = GetPropertyValue(objManagementObject, "DNSHostName");
                        string strDomain = GetPropertyValue(objManagementObject, "Domain");
                        string strManufacturer = GetPropertyValue(objManagementObject, "Manufacturer");
                        string strModel = GetPropertyValue(objManagementObject, "Model");
                        string strName = GetPropertyValue(objManagementObject, "Name");
                        string strNumberOfLogicalProcessors = GetPropertyValue(objManagementObject, "NumberOfLogicalProcessors");
                        string strNumberOfProcessors = GetPropertyValue(objManagementObject, "NumberOfProcessors");
                        string strPrimaryOwnerContact = GetPropertyValue(objManagementObject, "PrimaryOwnerContact");
                        string strPrimaryOwnerName = GetPropertyValue(objManagementObject, "PrimaryOwnerName");
                        string strSystemType = GetPropertyValue(objManagementObject, "SystemType");
                        string strTotalPhysicalMemory = GetPropertyValue(objManagementObject, "TotalPhysicalMemory");
                        string strUserName = GetPropertyValue(objManagementObject, "UserName");
                        string strWorkgroup = GetPropertyValue(objManagementObject, "Workgroup");

                        CS_CurrentTimeZone = strCurrentTimeZone;
                        CS_Description = strDescription;
                        CS_DNSHostName = strDNSHostName;
                        CS_Domain = strDomain;
                        CS_Manufacturer = strManufacturer;
                        CS_Model = strModel;
                        CS_Name = strName;
                        CS_NumberOfLogicalProcessors = strNumberOfLogicalProcessors;
                        CS_NumberOfProcessors = strNumberOfProcessors;
                        CS_PrimaryOwnerContact = strPrimaryOwnerContact;
                        CS_PrimaryOwnerName = strPrimaryOwnerName;
                        CS_SystemType = strSystemType;
                        CS_TotalPhysicalMemory = strTotalPhysicalMemory;
                        CS_UserName = strUserName;
                        CS_Workgroup = strWorkgroup;
                        break;
                    }
                }
            }
            catch (ManagementException ex1)
            {
                strLastError = "Query Machine Profile Group 8 Failed On WMI: " + ex1.Message;
                return false;
            }
            catch (Exception ex1)
            {
                strLastError = "Query Machine Profile Group 8 Failed On General: " + ex1.Message;
                return false;
            }

            if (bRecordPresent)
            {
                return true;
            }

            // As the last query in LoadProfile, success here is what lets IsProfileLoaded become
            // true.
            strLastError = "CS Not Found in WMI";
            return false;

            #endregion Get Profile Information
        }

        #endregion Private Methods
        #region Public Methods

        /// <summary>
        /// Serialises every property as indexed entries for ImportProfile to read back. It
        /// returns "" and sets LastError until a profile has been loaded by either load method.
        /// </summary>
        public string ExportProfile()
        {
            strLastError = "";

            // The same loaded check guards ComputeProfileHash, so neither output is produced from
            // the constructor's empty values.
            if (!boolIsProfileLoaded)
            {
                strLastError = "Machine Profile Not Yet Loaded";
                return "";
            }

            string strResult;
            // Entries are appended in the same group order in which the properties are declared.
            // ImportProfile does not depend on this order, because each entry carries its own key.
            StringBuilder sb = new StringBuilder();

            // Each value is written as it is here. Separators inside values are only escaped
            // later, in one pass over the whole string.
            sb.Append(FormatElement(Enum_MachineProfileGroups.Bios_Name, Bios_Name, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Bios_Manufacturer, Bios_Manufacturer, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Bios_ReleaseDate, Bios_ReleaseDate, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Bios_SerialNumber, Bios_SerialNumber, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Bios_Version, Bios_Version, false));

            sb.Append(FormatElement(Enum_MachineProfileGroups.Baseboard_Manufacturer, Baseboard_Manufacturer, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Baseboard_Product, Baseboard_Product, false));

            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_Name, Processor_Name, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_Description, Processor_Description, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_Manufacturer, Processor_Manufacturer, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_Architecture, Processor_Architecture, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_DeviceID, Processor_DeviceID, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_ProcessorID, Processor_ProcessorID, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_ProcessorType, Processor_ProcessorType, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_UniqueID, Processor_UniqueID, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_NumberOfCores, Processor_NumberOfCores, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_NumberOfLogicalProcessors, Processor_NumberOfLogicalProcessors, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.Processor_MaxClockSpeed, Processor_MaxClockSpeed, false));

            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_Manufacturer, DiskDrive_Manufacturer, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_Model, DiskDrive_Model, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_InterfaceType, DiskDrive_InterfaceType, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_MediaType, DiskDrive_MediaType, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_DeviceID, DiskDrive_DeviceID, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_SerialNumber, DiskDrive_SerialNumber, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_BytesPerSector, DiskDrive_BytesPerSector, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_SectorsPerTrack, DiskDrive_SectorsPerTrack, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_Signature, DiskDrive_Signature, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_Size, DiskDrive_Size, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_TotalCylinders, DiskDrive_TotalCylinders, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_TotalHeads, DiskDrive_TotalHeads, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_TotalSectors, DiskDrive_TotalSectors, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_TotalTracks, DiskDrive_TotalTracks, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.DiskDrive_TracksPerCylinder, DiskDrive_TracksPerCylinder, false));

            sb.Append(FormatElement(Enum_MachineProfileGroups.LogicalDisk_Name, LogicalDisk_Name, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.LogicalDisk_Description, LogicalDisk_Description, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.LogicalDisk_DeviceID, LogicalDisk_DeviceID, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.LogicalDisk_DriveType, LogicalDisk_DriveType, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.LogicalDisk_FileSystem, LogicalDisk_FileSystem, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.LogicalDisk_MediaType, LogicalDisk_MediaType, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.LogicalDisk_VolumeSerialNumber, LogicalDisk_VolumeSerialNumber, false));

            sb.Append(FormatElement(Enum_MachineProfileGroups.NIC_Manufacturer, NIC_Manufacturer, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.NIC_AdapterType, NIC_AdapterType, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.NIC_AdapterTypeID, NIC_AdapterTypeID, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.NIC_DeviceID, NIC_DeviceID, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.NIC_MACAddress, NIC_MACAddress, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.NIC_PhysicalAdapter, NIC_PhysicalAdapter, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.NIC_ProductName, NIC_ProductName, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.NIC_ServiceName, NIC_ServiceName, false));

            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_Name, OS_Name, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_Manufacturer, OS_Manufacturer, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_CountryCode, OS_CountryCode, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_Locale, OS_Locale, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_OSArchitecture, OS_OSArchitecture, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_OSLanguage, OS_OSLanguage, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_OSProductSuite, OS_OSProductSuite, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_OSType, OS_OSType, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_RegisteredUser, OS_RegisteredUser, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_SerialNumber, OS_SerialNumber, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_SystemDrive, OS_SystemDrive, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.OS_InstallDate, OS_InstallDate, false));

            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_CurrentTimeZone, CS_CurrentTimeZone, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_Description, CS_Description, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_DNSHostName, CS_DNSHostName, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_Domain, CS_Domain, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_Manufacturer, CS_Manufacturer, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_Model, CS_Model, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_Name, CS_Name, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_NumberOfProcessors, CS_NumberOfProcessors, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_NumberOfLogicalProcessors, CS_NumberOfLogicalProcessors, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_PrimaryOwnerContact, CS_PrimaryOwnerContact, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_PrimaryOwnerName, CS_PrimaryOwnerName, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_SystemType, CS_SystemType, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_TotalPhysicalMemory, CS_TotalPhysicalMemory, false));
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_UserName, CS_UserName, false));
            // Only this last entry passes true, so the output has no trailing group separator.
            sb.Append(FormatElement(Enum_MachineProfileGroups.CS_Workgroup, CS_Workgroup, true));

            strResult = sb.ToString();
            // The substitution runs over the whole string, so the structural separators also
            // become the literal tokens. The saved text then contains no separator characters at
            // all, and ImportProfile must run UnescapeSeparators before splitting.
            strResult = EscapeSeparators(strResult);
            // A profile that is not loaded returns "" earlier, so a non-empty result always comes
            // from loaded data.
            return strResult;
        }

        /// <summary>
        /// Restores properties from a string produced by ExportProfile. It sets
        /// IsProfileLoaded only if every recognised entry was applied.
        /// </summary>
        public bool ImportProfile(string pStr)
        {
            strLastError = "";
            // The flag is cleared before parsing, so a failed import never leaves it set from an
            // earlier load. Properties applied before a failure stay changed.
            boolIsProfileLoaded = false;

            string S = UnescapeSeparators(pStr);

            // Split with a char array breaks on each character of the separator string, not on the
            // whole string. pStr must not be null, because the Replace calls in UnescapeSeparators would
            // throw.
            string[] strArrayFromGS = S.Split(AppHelpers.GetGsCharacter().ToCharArray());

            // Each piece should hold one key and one value. Pieces are applied in order, and
            // properties not mentioned keep their current values.
            foreach (string pArr in strArrayFromGS)
            {
                // The field separator is split the same char-array way. A value containing that
                // separator yields three or more fields, and its entry is dropped without notice.
                string[] strArrayFromFS = pArr.Split(AppHelpers.GetFsCharacter().ToCharArray());

                // Pieces that do not split into exactly two fields are skipped without any error.
                // For example, an empty input string gives one empty piece with one field. Nothing
                // is applied, yet the method returns true and sets IsProfileLoaded.
                if (strArrayFromFS.Length == 2)
                {
                    // The number written by FormatElement is turned back into the enum value. Any
                    // index that does not map to a member falls back to M_UNKNOWN and rejects the
                    // whole load.
                    Enum_MachineProfileGroups machineProfileGroup_Selected = AppHelpers.ToEnumValue<Enum_MachineProfileGroups>(AppHelpers.ParseWholeNumber(strArrayFromFS[0]), Enum_MachineProfileGroups.M_UNKNOWN);
                    string strValue = strArrayFromFS[1];

                    if (machineProfileGroup_Selected == Enum_MachineProfileGroups.M_UNKNOWN)
                    {
                        strLastError = "Machine Profile Element Key Was Not Defined";
                        return false;
                    }

                    // A key that maps to an enum member without a SetElement case also fails the
                    // whole import, and LastError holds SetElement's own message.
                    if (!SetElement(machineProfileGroup_Selected, strValue))
                    {
                        return false;
                    }
                }
            }

            // Reached only when every two-field piece had a recognised key, even if no piece
            // qualified at all.
            boolIsProfileLoaded = true;
            return true;
        }

        /// <summary>
        /// Runs the eight group queries in a fixed order and returns false at the first one that
        /// fails, leaving that query's message in LastError. Groups that ran before the failure
        /// keep their new values; groups after it keep what they held before.
        /// </summary>
        public bool LoadProfile()
        {
            strLastError = "";
            // Cleared first, so a failed reload cannot leave an earlier success showing.
            boolIsProfileLoaded = false;

            if (!QueryBios())
            {
                return false;
            }

            // QueryBaseboard returns true even with no board record, so it stops the load only
            // when its query throws.
            if (!QueryBaseboard())
            {
                return false;
            }

            if (!QueryProcessor())
            {
                return false;
            }

            if (!QueryDiskDrive())
            {
                return false;
            }

            if (!QueryLogicalDisk())
            {
                return false;
            }

            // This step fails on a machine where no adapter passes the filter, for example one
            // where every adapter has a blank MAC address.
            if (!QueryNetworkAdapter())
            {
                return false;
            }

            if (!QueryOperatingSystem())
            {
                return false;
            }

            if (!QueryComputerSystem())
            {
                return false;
            }

            // Set only after all eight queries succeed; this is what allows ExportProfile and
            // ComputeProfileHash to produce output.
            boolIsProfileLoaded = true;
            return true;
        }

        /// <summary>
        /// Builds one key string from the hardware-related properties of a loaded profile. It fails
        /// the same way ExportProfile does, returning "" and setting LastError. On success it also
        /// leaves the plain joined text in a static field.
        /// </summary>
        public string ComputeProfileHash()
        {
            // The static LastMachineProfile on the License class is cleared before the loaded
            // check. After a failed call it therefore holds "" rather than the previous profile's
            // text.
            CYBETIA.License.License.LastMachineProfile = "";
            strLastError = "";

            if (!boolIsProfileLoaded)
            {
                strLastError = "Machine Profile Not Yet Loaded";
                return "";
            }

            StringBuilder sb = new StringBuilder();

            // Values are joined with no separator, so different splits of the same characters
            // produce the same text. For example, a Bios_Name of "AB" with a Bios_Manufacturer of
            // "C" gives the same result as "A" with "BC".
            sb.Append(Bios_Name);
            sb.Append(Bios_Manufacturer);
            sb.Append(Bios_ReleaseDate);
            sb.Append(Bios_SerialNumber);
            sb.Append(Bios_Version);

            sb.Append(Baseboard_Manufacturer);
            sb.Append(Baseboard_Product);

            sb.Append(Processor_Name);
            sb.Append(Processor_Description);
            sb.Append(Processor_Manufacturer);
            sb.Append(Processor_Architecture);
            sb.Append(Processor_DeviceID);
            sb.Append(Processor_ProcessorID);
            sb.Append(Processor_ProcessorType);
            sb.Append(Processor_UniqueID);
            sb.Append(Processor_NumberOfCores);
            sb.Append(Processor_NumberOfLogicalProcessors);
            sb.Append(Processor_MaxClockSpeed);

            sb.Append(DiskDrive_Manufacturer);
            sb.Append(DiskDrive_Model);
            sb.Append(DiskDrive_InterfaceType);
            sb.Append(DiskDrive_MediaType);
            sb.Append(DiskDrive_DeviceID);
            sb.Append(DiskDrive_SerialNumber);
            sb.Append(DiskDrive_BytesPerSector);
            sb.Append(DiskDrive_SectorsPerTrack);
            sb.Append(DiskDrive_Signature);
            sb.Append(DiskDrive_Size);
            sb.Append(DiskDrive_TotalCylinders);
            sb.Append(DiskDrive_TotalHeads);
            sb.Append(DiskDrive_TotalSectors);
            sb.Append(DiskDrive_TotalTracks);
            sb.Append(DiskDrive_TracksPerCylinder);

            sb.Append(LogicalDisk_Name);
            sb.Append(LogicalDisk_Description);
            sb.Append(LogicalDisk_DeviceID);
            sb.Append(LogicalDisk_DriveType);
            sb.Append(LogicalDisk_FileSystem);
            sb.Append(LogicalDisk_MediaType);
            sb.Append(LogicalDisk_VolumeSerialNumber);

            // Only four NIC properties are included. Adapter type and its ID, the physical flag
            // and the service name are left out, so changes to them do not alter the key.
            sb.Append(NIC_Manufacturer);
            sb.Append(NIC_DeviceID);
            sb.Append(NIC_MACAddress);
            sb.Append(NIC_ProductName);

            string strResult = sb.ToString();
            // The fingerprint covers only the hardware and disk fields above plus four NIC fields.
            // OS and computer-system values, such as host name and user, do not affect it. The
            // volume serial number and MAC address are also joined as the second argument to
            // DecodeWithKey.
            string strResult2 = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(strResult), LogicalDisk_VolumeSerialNumber + NIC_MACAddress);

            // The static field receives the plain joined text before reversal, not the string this
            // method returns.
            CYBETIA.License.License.LastMachineProfile = strResult;
            return strResult2;
        }

        #endregion Public Methods
    }
}
