// Stand-in for Windows WMI (System.Management), written for this project; it answers WMI
// queries from Linux machine data. This file builds the rows of the Win32_* classes the callers
// query from /sys, /proc, /etc and the runtime environment. A value that cannot be read is ""
// (nothing is invented); files may be missing or unreadable, e.g. DMI data in containers.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Management
{
    internal static class LinuxMachineData
    {
        // Drive letter the callers ask for; it stands for the root file system "/".
        private const string SystemDrive = "C:";

        public static List<Dictionary<string, object>> Rows(string className)
        {
            switch ((className ?? "").ToLowerInvariant())
            {
                case "win32_bios": return One(Bios());
                case "win32_baseboard": return One(BaseBoard());
                case "win32_processor": return Processors();
                case "win32_diskdrive": return DiskDrives();
                case "win32_logicaldisk": return One(LogicalDisk());
                case "win32_networkadapter": return NetworkAdapters();
                case "win32_operatingsystem": return One(OperatingSystem());
                case "win32_computersystem": return One(ComputerSystem());
                default: throw new ManagementException("Invalid class (" + className + ")");
            }
        }

        private static List<Dictionary<string, object>> One(Dictionary<string, object> row)
        {
            return new List<Dictionary<string, object>> { row };
        }

        // ---------------------------------------------------------------- classes

        private static Dictionary<string, object> Bios()
        {
            var row = new Dictionary<string, object>();
            row["Name"] = Dmi("bios_version");
            row["Manufacturer"] = Dmi("bios_vendor");
            row["ReleaseDate"] = DmiDateToWmi(Dmi("bios_date"));
            row["SerialNumber"] = Dmi("product_serial");
            row["Version"] = Dmi("bios_version");
            row["SMBIOSBIOSVersion"] = Dmi("bios_version");
            return row;
        }

        private static Dictionary<string, object> BaseBoard()
        {
            var row = new Dictionary<string, object>();
            row["Manufacturer"] = Dmi("board_vendor");
            row["Product"] = Dmi("board_name");
            row["SerialNumber"] = Dmi("board_serial");
            row["Version"] = Dmi("board_version");
            return row;
        }

        private static List<Dictionary<string, object>> Processors()
        {
            var rows = new List<Dictionary<string, object>>();
            string arch = MachineArchitecture();
            int index = 0;
            foreach (List<Dictionary<string, string>> socket in CpuSockets())
            {
                Dictionary<string, string> first = socket[0];
                string vendor = Get(first, "vendor_id");
                string family = Get(first, "cpu family");
                string model = Get(first, "model");
                string stepping = Get(first, "stepping");

                string description = "";
                if (family.Length > 0 && model.Length > 0 && stepping.Length > 0)
                {
                    string prefix = arch == "x86_64" ? (vendor == "GenuineIntel" ? "Intel64" : vendor == "AuthenticAMD" ? "AMD64" : "x64") : arch;
                    description = prefix + " Family " + family + " Model " + model + " Stepping " + stepping;
                }

                string cores = Get(first, "cpu cores");
                if (cores.Length == 0)
                {
                    int distinctCores = socket.Select(p => Get(p, "core id")).Where(c => c.Length > 0).Distinct().Count();
                    cores = distinctCores > 0 ? distinctCores.ToString(CultureInfo.InvariantCulture) : "";
                }

                var row = new Dictionary<string, object>();
                row["DeviceID"] = "CPU" + index.ToString(CultureInfo.InvariantCulture);
                row["Name"] = Get(first, "model name");
                row["Description"] = description;
                row["Manufacturer"] = vendor;
                row["Architecture"] = WmiArchitectureCode(arch);
                row["MaxClockSpeed"] = MaxClockSpeedMHz(Get(first, "cpu MHz"));
                row["NumberOfCores"] = cores;
                row["NumberOfLogicalProcessors"] = socket.Count.ToString(CultureInfo.InvariantCulture);
                row["ProcessorId"] = "";
                row["ProcessorType"] = "";
                row["UniqueId"] = "";
                rows.Add(row);
                index++;
            }
            return rows;
        }

        private static List<Dictionary<string, object>> DiskDrives()
        {
            var rows = new List<Dictionary<string, object>>();
            int index = 0;
            foreach (string name in PhysicalDisks())
            {
                string dir = "/sys/block/" + name;
                string driveName = @"\\.\PHYSICALDRIVE" + index.ToString(CultureInfo.InvariantCulture);
                long sectors;
                string size = long.TryParse(ReadText(dir + "/size"), out sectors) ? (sectors * 512).ToString(CultureInfo.InvariantCulture) : "";
                string serial = ReadText(dir + "/device/serial");
                if (serial.Length == 0)
                    serial = ReadText(dir + "/serial");

                var row = new Dictionary<string, object>();
                row["Name"] = driveName;
                row["DeviceID"] = driveName;
                row["Model"] = ReadText(dir + "/device/model");
                row["InterfaceType"] = DiskInterfaceType(ReadLink(dir));
                row["MediaType"] = ReadText(dir + "/removable") == "1" ? "Removable Media" : "Fixed hard disk media";
                row["SerialNumber"] = serial;
                row["BytesPerSector"] = ReadText(dir + "/queue/logical_block_size");
                row["Signature"] = MbrSignature("/dev/" + name);
                row["Size"] = size;
                // Windows reports a made-up CHS geometry here; this stand-in has no real one.
                row["SectorsPerTrack"] = "";
                row["TotalCylinders"] = "";
                row["TotalHeads"] = "";
                row["TotalSectors"] = "";
                row["TotalTracks"] = "";
                row["TracksPerCylinder"] = "";
                rows.Add(row);
                index++;
            }
            return rows;
        }

        private static Dictionary<string, object> LogicalDisk()
        {
            string source, fsType;
            RootMount(out source, out fsType);

            string disk = DiskOfDevice(source);
            bool removable = disk.Length > 0 && ReadText("/sys/block/" + disk + "/removable") == "1";
            bool network = new[] { "nfs", "nfs4", "cifs", "smb3", "9p", "sshfs" }.Contains(fsType);

            var row = new Dictionary<string, object>();
            row["DeviceID"] = SystemDrive;
            row["Name"] = SystemDrive;
            row["DriveType"] = network ? "4" : removable ? "2" : "3";
            row["MediaType"] = network ? "" : removable ? "11" : "12";
            row["FileSystem"] = fsType;
            row["VolumeSerialNumber"] = VolumeSerial(source, fsType);
            return row;
        }

        private static List<Dictionary<string, object>> NetworkAdapters()
        {
            var rows = new List<Dictionary<string, object>>();
            string[] names;
            try { names = Directory.GetDirectories("/sys/class/net").Concat(Directory.GetFiles("/sys/class/net")).Select(Path.GetFileName).ToArray(); }
            catch { names = new string[0]; }

            foreach (string name in names.OrderBy(n => ParseInt(ReadText("/sys/class/net/" + n + "/ifindex"))).ThenBy(n => n, StringComparer.Ordinal))
            {
                string dir = "/sys/class/net/" + name;
                bool physical = Directory.Exists(dir + "/device");
                string mac = ReadText(dir + "/address").ToUpperInvariant();
                if (mac.Length != 17 || mac == "00:00:00:00:00:00")
                    mac = "";
                bool ethernet = ReadText(dir + "/type") == "1";

                var row = new Dictionary<string, object>();
                row["DeviceID"] = ReadText(dir + "/ifindex");
                row["Name"] = name;
                row["MACAddress"] = mac;
                row["PhysicalAdapter"] = physical ? "True" : "False";
                row["PNPDeviceID"] = physical ? SysfsDevicePath(ReadLink(dir), "/net/" + name) : "";
                row["AdapterType"] = ethernet ? "Ethernet 802.3" : "";
                row["AdapterTypeId"] = ethernet ? "0" : "";
                row["ServiceName"] = physical ? UeventValue(dir + "/device/uevent", "DRIVER") : "";
                rows.Add(row);
            }
            return rows;
        }

        private static Dictionary<string, object> OperatingSystem()
        {
            Dictionary<string, string> osRelease = ReadKeyValues("/etc/os-release", '=');
            if (osRelease.Count == 0)
                osRelease = ReadKeyValues("/usr/lib/os-release", '=');
            string name = Get(osRelease, "PRETTY_NAME");
            if (name.Length == 0)
                name = (Get(osRelease, "NAME") + " " + Get(osRelease, "VERSION")).Trim();
            string machineId = ReadText("/etc/machine-id");
            if (machineId.Length == 0)
                machineId = ReadText("/var/lib/dbus/machine-id");

            var row = new Dictionary<string, object>();
            row["Name"] = name;
            row["Manufacturer"] = "";
            row["CountryCode"] = "";
            row["Locale"] = CultureInfo.CurrentCulture.LCID.ToString("X4", CultureInfo.InvariantCulture);
            row["OSArchitecture"] = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
            row["OSLanguage"] = CultureInfo.CurrentUICulture.LCID.ToString(CultureInfo.InvariantCulture);
            row["OSProductSuite"] = "";
            row["OSType"] = "36"; // CIM_OperatingSystem.OSType value for LINUX
            row["RegisteredUser"] = "";
            row["SerialNumber"] = machineId;
            row["SystemDrive"] = SystemDrive;
            row["InstallDate"] = "";
            row["Version"] = Get(osRelease, "VERSION_ID");
            return row;
        }

        private static Dictionary<string, object> ComputerSystem()
        {
            List<List<Dictionary<string, string>>> sockets = CpuSockets();
            Dictionary<string, string> memInfo = ReadKeyValues("/proc/meminfo", ':');
            string memTotal = "";
            long kb;
            if (long.TryParse(Get(memInfo, "MemTotal").Replace("kB", "").Trim(), out kb))
                memTotal = (kb * 1024).ToString(CultureInfo.InvariantCulture);
            string domain = ReadText("/proc/sys/kernel/domainname");
            if (domain == "(none)")
                domain = "";

            var row = new Dictionary<string, object>();
            row["CurrentTimeZone"] = ((int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes).ToString(CultureInfo.InvariantCulture);
            row["Description"] = "";
            row["DNSHostName"] = Environment.MachineName;
            row["Domain"] = domain;
            row["Manufacturer"] = Dmi("sys_vendor");
            row["Model"] = Dmi("product_name");
            row["Name"] = Environment.MachineName;
            row["NumberOfProcessors"] = sockets.Count > 0 ? sockets.Count.ToString(CultureInfo.InvariantCulture) : "";
            row["NumberOfLogicalProcessors"] = Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture);
            row["PrimaryOwnerContact"] = "";
            row["PrimaryOwnerName"] = "";
            row["SystemType"] = SystemType(MachineArchitecture());
            row["TotalPhysicalMemory"] = memTotal;
            row["UserName"] = Environment.UserName;
            row["Workgroup"] = "";
            return row;
        }

        // ---------------------------------------------------------------- CPU

        // /proc/cpuinfo blocks (one per logical processor), grouped by "physical id".
        private static List<List<Dictionary<string, string>>> CpuSockets()
        {
            var blocks = new List<Dictionary<string, string>>();
            var current = new Dictionary<string, string>();
            string text = ReadText("/proc/cpuinfo");
            foreach (string line in text.Split('\n').Concat(new[] { "" }))
            {
                int colon = line.IndexOf(':');
                if (line.Trim().Length == 0)
                {
                    if (current.ContainsKey("processor"))
                        blocks.Add(current);
                    current = new Dictionary<string, string>();
                }
                else if (colon > 0)
                {
                    current[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            return blocks.GroupBy(b => Get(b, "physical id"))
                         .OrderBy(g => ParseInt(g.Key))
                         .Select(g => g.ToList())
                         .ToList();
        }

        private static string MaxClockSpeedMHz(string cpuMHz)
        {
            long khz;
            if (long.TryParse(ReadText("/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq"), out khz))
                return (khz / 1000).ToString(CultureInfo.InvariantCulture);
            double mhz;
            if (double.TryParse(cpuMHz, NumberStyles.Float, CultureInfo.InvariantCulture, out mhz))
                return ((long)Math.Round(mhz)).ToString(CultureInfo.InvariantCulture);
            return "";
        }

        // Machine name as uname -m would give it, from the ELF header of the running executable.
        private static string MachineArchitecture()
        {
            byte[] header = ReadBytes("/proc/self/exe", 0, 20);
            if (header == null || header[0] != 0x7F || header[1] != (byte)'E')
                return "";
            int machine = header[18] | (header[19] << 8);
            switch (machine)
            {
                case 0x03: return "i686";
                case 0x28: return "arm";
                case 0x3E: return "x86_64";
                case 0xB7: return "aarch64";
                default: return "";
            }
        }

        private static string WmiArchitectureCode(string arch)
        {
            switch (arch)
            {
                case "i686": return "0";
                case "arm": return "5";
                case "x86_64": return "9";
                case "aarch64": return "12";
                default: return "";
            }
        }

        private static string SystemType(string arch)
        {
            switch (arch)
            {
                case "i686": return "X86-based PC";
                case "arm": return "ARM-based PC";
                case "x86_64": return "x64-based PC";
                case "aarch64": return "ARM64-based PC";
                default: return "";
            }
        }

        // ---------------------------------------------------------------- disks

        // Whole disks backed by a device (no loop/zram/dm), the one holding "/" first.
        private static List<string> PhysicalDisks()
        {
            List<string> disks;
            try
            {
                disks = Directory.GetFileSystemEntries("/sys/block").Select(Path.GetFileName)
                                 .Where(n => Directory.Exists("/sys/block/" + n + "/device"))
                                 .OrderBy(n => n, StringComparer.Ordinal).ToList();
            }
            catch { return new List<string>(); }

            string source, fsType;
            RootMount(out source, out fsType);
            string rootDisk = DiskOfDevice(source);
            if (disks.Remove(rootDisk))
                disks.Insert(0, rootDisk);
            return disks;
        }

        // "/dev/sda2" -> "sda"; "" when the device is not a block device in /sys/block.
        private static string DiskOfDevice(string device)
        {
            if (!device.StartsWith("/dev/", StringComparison.Ordinal))
                return "";
            string name = Path.GetFileName(device);
            if (Directory.Exists("/sys/block/" + name))
                return name;
            try
            {
                foreach (string disk in Directory.GetFileSystemEntries("/sys/block"))
                    if (Directory.Exists(disk + "/" + name))
                        return Path.GetFileName(disk);
            }
            catch { }
            return "";
        }

        private static string DiskInterfaceType(string sysfsLink)
        {
            if (sysfsLink.Contains("/usb")) return "USB";
            if (sysfsLink.Contains("/ata")) return "IDE";
            if (sysfsLink.Contains("/nvme") || sysfsLink.Contains("/virtio") || sysfsLink.Contains("/host")) return "SCSI";
            return "";
        }

        // MBR disk signature (bytes 440..443) as WMI shows it; "" when unreadable or not MBR.
        private static string MbrSignature(string device)
        {
            byte[] mbr = ReadBytes(device, 0, 512);
            if (mbr == null || mbr[510] != 0x55 || mbr[511] != 0xAA)
                return "";
            uint signature = BitConverter.ToUInt32(mbr, 440);
            return signature == 0 ? "" : signature.ToString(CultureInfo.InvariantCulture);
        }

        private static void RootMount(out string source, out string fsType)
        {
            source = "";
            fsType = "";
            foreach (string line in ReadText("/proc/mounts").Split('\n'))
            {
                string[] f = line.Split(' ');
                if (f.Length >= 3 && f[1] == "/")
                {
                    source = f[0];
                    fsType = f[2];
                }
            }
        }

        // File system UUID of the root device, shown like a Windows volume serial (8 hex digits).
        private static string VolumeSerial(string source, string fsType)
        {
            string uuid = "";
            try
            {
                if (Directory.Exists("/dev/disk/by-uuid"))
                    foreach (string link in Directory.GetFileSystemEntries("/dev/disk/by-uuid"))
                        if (Path.GetFileName(ReadLink(link)) == Path.GetFileName(source))
                            uuid = Path.GetFileName(link);
            }
            catch { }

            if (uuid.Length == 0 && fsType.StartsWith("ext", StringComparison.Ordinal) && source.StartsWith("/dev/", StringComparison.Ordinal))
            {
                // ext2/3/4 superblock starts at 1024; s_uuid is at offset 0x68 in it.
                byte[] raw = ReadBytes(source, 1024 + 0x68, 16);
                if (raw != null)
                    uuid = BitConverter.ToString(raw).Replace("-", "");
            }

            uuid = uuid.Replace("-", "").ToUpperInvariant();
            return uuid.Length >= 8 ? uuid.Substring(0, 8) : uuid;
        }

        // ---------------------------------------------------------------- helpers

        private static string Dmi(string name)
        {
            return ReadText("/sys/class/dmi/id/" + name);
        }

        // DMI "MM/DD/YYYY" -> WMI datetime "YYYYMMDD000000.000000+000"; other text is kept.
        private static string DmiDateToWmi(string date)
        {
            DateTime d;
            if (DateTime.TryParseExact(date, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "000000.000000+000";
            return date;
        }

        private static string ReadText(string path)
        {
            try { return File.ReadAllText(path).Trim(); }
            catch { return ""; }
        }

        private static byte[] ReadBytes(string path, long offset, int count)
        {
            try
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    stream.Seek(offset, SeekOrigin.Begin);
                    byte[] buffer = new byte[count];
                    int total = 0, n;
                    while (total < count && (n = stream.Read(buffer, total, count - total)) > 0)
                        total += n;
                    return total == count ? buffer : null;
                }
            }
            catch { return null; }
        }

        private static Dictionary<string, string> ReadKeyValues(string path, char separator)
        {
            var values = new Dictionary<string, string>();
            foreach (string line in ReadText(path).Split('\n'))
            {
                int at = line.IndexOf(separator);
                if (at > 0)
                    values[line.Substring(0, at).Trim()] = line.Substring(at + 1).Trim().Trim('"');
            }
            return values;
        }

        private static string UeventValue(string path, string key)
        {
            return Get(ReadKeyValues(path, '='), key);
        }

        // "../../devices/pci0000:00/0000:00:03.0/virtio2/net/eth0" -> "pci0000:00\0000:00:03.0\virtio2"
        private static string SysfsDevicePath(string link, string suffix)
        {
            int at = link.IndexOf("devices/", StringComparison.Ordinal);
            if (at < 0)
                return "";
            string path = link.Substring(at + "devices/".Length);
            if (path.EndsWith(suffix, StringComparison.Ordinal))
                path = path.Substring(0, path.Length - suffix.Length);
            return path.Replace('/', '\\');
        }

        private static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        private static int ParseInt(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : int.MaxValue;
        }

        [DllImport("libc", EntryPoint = "readlink", SetLastError = true)]
        private static extern IntPtr NativeReadLink(string path, byte[] buffer, IntPtr size);

        private static string ReadLink(string path)
        {
            try
            {
                byte[] buffer = new byte[4096];
                long n = NativeReadLink(path, buffer, (IntPtr)buffer.Length).ToInt64();
                return n > 0 ? Encoding.UTF8.GetString(buffer, 0, (int)n) : "";
            }
            catch { return ""; }
        }
    }
}
