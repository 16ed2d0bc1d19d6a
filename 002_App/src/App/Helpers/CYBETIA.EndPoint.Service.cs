namespace App.Helpers
{
    using System.Diagnostics;

    internal sealed class LicenseResponse
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool success;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string lastError;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string encryptedLicenseResponse;

        public bool Success
        {
            get
            {
                return this.success;
            }
            set
            {
                this.success = value;
            }
        }

        public string LastError
        {
            get
            {
                return this.lastError;
            }
            set
            {
                this.lastError = value;
            }
        }

        public string EncryptedLicenseResponse
        {
            get
            {
                return this.encryptedLicenseResponse;
            }
            set
            {
                this.encryptedLicenseResponse = value;
            }
        }

        public LicenseResponse()
        {
            this.Success = false;
            this.LastError = "";
            this.EncryptedLicenseResponse = "";
        }
    }
}

namespace App.Lookup
{
    using System.Diagnostics;

    internal sealed class OperationResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool ok;

        public bool OK
        {
            get
            {
                return this.ok;
            }
            set
            {
                this.ok = value;
            }
        }

        public OperationResult()
        {
            this.OK = false;
        }
    }
}

namespace App.Payments
{
    using ActivationServices;
    using CYBETIA.License;
    using App.CardBrands;
    using App.Diagnostics;
    using App.Helpers;
    using FeatureStatusModels;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    internal static class LicenseManager
    {
        private static readonly string licenseCode = "<LICENSE_KEY>";

        private static string lastError = "";

        private static List<License> licenseList = null;

        public static string LastError
        {
            get
            {
                return LicenseManager.lastError;
            }
        }

        public static List<License> LicenseList
        {
            get
            {
                if (LicenseManager.licenseList == null)
                {
                    LicenseManager.licenseList = new List<License>();
                }
                return LicenseManager.licenseList;
            }
        }

        private static void ClearLastError()
        {
            LicenseManager.lastError = "";
        }

        public static License LoadLicense()
        {
            ClearLastError();
            string code = LicenseManager.licenseCode;
            License license = new License(code);
            License result;
            if (!license.Initialized)
            {
                LicenseManager.lastError = license.LastError;
                result = null;
            } else
            {
                result = license;
            }
            return result;
        }

        public static License ActivateLicense(string serialNumber, string productCode, string editionCode, string versionCode, string buildCode)
        {
            ClearLastError();
            string code = LicenseManager.licenseCode;
            string licenseFileName = serialNumber + ".lic";
            string applicationLicenseFolder = AppHelpers.ApplicationLicenseFolder;
            string productHash = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(productCode + editionCode + versionCode + buildCode), versionCode + buildCode + productCode);
            License license = new License(code, licenseFileName, applicationLicenseFolder, productCode, editionCode, versionCode, buildCode, productHash);
            License result;
            if (!license.Initialized)
            {
                LicenseManager.lastError = license.LastError;
                result = null;
            } else
            {
                result = license;
            }
            return result;
        }

        public static License LoadLicenseFromFile(string fileName)
        {
            ClearLastError();
            string code = LicenseManager.licenseCode;
            string licenseFolder = AppHelpers.ApplicationLicenseFolder;
            License license = new License(code, fileName, licenseFolder);
            License result;
            if (!license.Initialized)
            {
                LicenseManager.lastError = license.LastError;
                result = null;
            } else
            {
                result = license;
            }
            return result;
        }

        public static List<string> GetLicenseFilePaths()
        {
            List<string> result;
            try
            {
                string folder = AppHelpers.ApplicationLicenseFolder;
                string[] array = Directory.GetFiles(folder, "*.lic");
                if (array.Length == 0)
                {
                    result = new List<string>();
                    return result;
                }
                List<string> list = new List<string>();
                for (int i = 0; i < array.Length; i++)
                {
                    string item = array[i];
                    if (!list.Contains(item))
                    {
                        list.Add(item);
                    }
                }
                result = list;
                return result;
            } catch (Exception ex)
            {
                LicenseManager.lastError = "Get License Paths Failed: " + ex.Message;
                result = null;
            }
            return result;
        }

        private static List<License> LoadLicensesFromPaths(List<string> paths, ref List<ValidationResult> errors)
        {
            List<License> result = new List<License>();
            errors = new List<ValidationResult>();
            if (paths == null || paths.Count == 0)
            {
                return result;
            }
            using (IEnumerator<string> enumerator = paths.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string path = enumerator.Current;
                    License license = new License(LicenseManager.licenseCode, AppHelpers.GetFileName(path), AppHelpers.GetParentFolder(path));
                    if (!license.Initialized)
                    {
                        if (license.LicenseSuspended)
                        {
                            string suspendedMessage = license.LicenseSuspendedMessage.Trim();
                            if (suspendedMessage.Length > 0)
                            {
                                try
                                {
                                    AppHelpers.TryDeleteFile(path);
                                } catch
                                {
                                }
                                continue;
                            }
                        }
                        ValidationResult error = new ValidationResult();
                        error.SerialNumber = AppHelpers.GetFileNameWithoutExtension(path);
                        error.ErrorMessage = "'" + AppHelpers.GetFileNameWithoutExtension(path) + "' Load Failed: " + license.LastError;
                        errors.Add(error);
                    } else
                    {
                        result.Add(license);
                    }
                }
            }
            return result;
        }

        public static int RecoverLicenses(List<ValidationResult> failedLicenses)
        {
            int result;
            try
            {
                int recoveredCount = 0;
                if (failedLicenses == null)
                {
                    result = recoveredCount;
                    return result;
                }
                if (failedLicenses.Count <= 0)
                {
                    result = recoveredCount;
                    return result;
                }
                MachineProfile profile = new MachineProfile();
                string profileHash = string.Empty;
                if (!profile.LoadProfile())
                {
                    result = recoveredCount;
                    return result;
                }
                profileHash = profile.ComputeProfileHash();
                if (profileHash.Trim().Length == 0)
                {
                    result = recoveredCount;
                    return result;
                }
                using (List<ValidationResult>.Enumerator enumerator = failedLicenses.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ValidationResult current = enumerator.Current;
                        string serialNumber = current.SerialNumber.Trim();
                        if (serialNumber.Length == 0)
                        {
                            continue;
                        }
                        License license = LicenseManager.LoadLicense();
                        if (license == null)
                        {
                            continue;
                        }
                        string inquiryPayload = license.CreateSerialInquiry(serialNumber, profileHash);
                        if (inquiryPayload.Trim().Length == 0)
                        {
                            continue;
                        }
                        LicenseResponse response = LicenseGateway.ActivateLicense(inquiryPayload);
                        if (!response.Success)
                        {
                            if (ErrorCodeMatcher.HasErrorCode(response.LastError))
                            {
                                try
                                {
                                    AppHelpers.TryDeleteFile(Path.Combine(AppHelpers.ApplicationLicenseFolder, serialNumber + ".lic"));
                                } catch
                                {
                                }
                                for (int index = 0; index < LicenseManager.LicenseList.Count; index++)
                                {
                                    if (LicenseManager.LicenseList[index].SerialNumber.ToUpper() == serialNumber.ToUpper())
                                    {
                                        LicenseManager.LicenseList.RemoveAt(index);
                                        break;
                                    }
                                }
                            }
                        } else
                        {
                            if (response.EncryptedLicenseResponse.Trim().Length > 0)
                            {
                                LicenseInfo info = license.ReadSerialInquiryResponse(response.EncryptedLicenseResponse);
                                if (info != null)
                                {
                                    license = null;
                                    license = LicenseManager.ActivateLicense(serialNumber, info.ProductCode, info.EditionCode, info.VersionCode, info.BuildCode);
                                    if (license != null)
                                    {
                                        string payload = license.CreateActivation(serialNumber, info.LicenseeCompanyName, info.LicenseeUserName, info.LicenseeUserTitle, info.LicenseeAddress1, info.LicenseeAddress2, info.LicenseeCity, info.LicenseeState, info.LicenseePostalCode, info.LicenseeCountry, info.LicenseeTelephone);
                                        if (payload.Trim().Length > 0)
                                        {
                                            string path = Path.Combine(AppHelpers.ApplicationLicenseFolder, serialNumber + ".lic");
                                            try
                                            {
                                                File.Move(path, path + ".old");
                                            } catch
                                            {
                                            }
                                            LicenseResponse renewResponse = LicenseGateway.RenewLicense(payload);
                                            if (renewResponse == null)
                                            {
                                                try
                                                {
                                                    File.Move(path + ".old", path);
                                                } catch
                                                {
                                                }
                                            } else if (!renewResponse.Success)
                                            {
                                                try
                                                {
                                                    File.Move(path + ".old", path);
                                                } catch
                                                {
                                                }
                                            } else if (!(renewResponse.EncryptedLicenseResponse.Trim().Length > 0))
                                            {
                                                try
                                                {
                                                    File.Move(path + ".old", path);
                                                } catch
                                                {
                                                }
                                            } else if (!license.CompleteActivation(renewResponse.EncryptedLicenseResponse))
                                            {
                                                try
                                                {
                                                    File.Move(path + ".old", path);
                                                } catch
                                                {
                                                }
                                            } else
                                            {
                                                try
                                                {
                                                    File.Delete(path + ".old");
                                                } catch
                                                {
                                                }
                                                if (!LicenseManager.LicenseList.Contains(license))
                                                {
                                                    LicenseManager.LicenseList.Add(license);
                                                }
                                                recoveredCount++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                result = recoveredCount;
                return result;
            } catch
            {
                result = 0;
            }
            return result;
        }

        public static bool ReloadAllLicenses(ref List<ValidationResult> errors, bool recover = false)
        {
            bool result;
            try
            {
                List<string> licensePaths = LicenseManager.GetLicenseFilePaths();
                if (licensePaths == null)
                {
                    result = false;
                    return result;
                }
                if (licensePaths.Count == 0)
                {
                    result = true;
                    return result;
                }
                if (LicenseManager.licenseList != null)
                {
                    LicenseManager.licenseList.Clear();
                    LicenseManager.licenseList = null;
                }
                LicenseManager.licenseList = LicenseManager.LoadLicensesFromPaths(licensePaths, ref errors);
                if (errors != null && errors.Count > 0)
                {
                    if (recover)
                    {
                        int recoveredCount = LicenseManager.RecoverLicenses(errors);
                        if (recoveredCount == errors.Count)
                        {
                            errors.Clear();
                            result = true;
                        } else
                        {
                            result = LicenseManager.ReloadAllLicenses(ref errors, false);
                        }
                    } else
                    {
                        result = false;
                    }
                } else
                {
                    result = true;
                }
                return result;
            } catch
            {
                result = false;
            }
            return result;
        }

        public static bool ReloadLicenses()
        {
            List<ValidationResult> list = null;
            return LicenseManager.ReloadAllLicenses(ref list, false);
        }

        public static bool ReloadLicense(string serialNumber)
        {
            IEnumerable<License> source = from item in LicenseManager.LicenseList
            where item.SerialNumber.ToUpper() == serialNumber.ToUpper()
            select item;
            License license = null;
            using (IEnumerator<License> enumerator = source.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    License current = enumerator.Current;
                    license = current;
                }
            }
            bool result;
            if (license == null)
            {
                LicenseManager.lastError = "Cannot Reload License File For Serial Number '" + serialNumber + "': No Such Serial Number Associated With Loaded License List";
                result = false;
            } else if (license.LaunchLicense())
            {
                int index = 0;
                while (index < LicenseManager.LicenseList.Count)
                {
                    if (!(LicenseManager.LicenseList[index].SerialNumber.ToUpper() == license.SerialNumber.ToUpper()))
                    {
                        index++;
                        continue;
                    }
                    LicenseManager.LicenseList[index] = license;
                    break;
                }
                LicenseManager.lastError = "";
                result = true;
            } else
            {
                LicenseManager.lastError = license.LastError;
                result = false;
            }
            return result;
        }

        public static void ReplaceLicense(License license)
        {
            if (license != null && LicenseManager.LicenseList.Count > 0)
            {
                int index = 0;
                while (index < LicenseManager.LicenseList.Count)
                {
                    if (!(LicenseManager.LicenseList[index].SerialNumber.ToUpper() == license.SerialNumber.ToUpper()))
                    {
                        index++;
                        continue;
                    }
                    LicenseManager.LicenseList[index] = license;
                    break;
                }
            }
        }

        public static bool ReadServiceSettings(ref bool useHttps, ref int port)
        {
            string path = Path.Combine(AppHelpers.ApplicationConfigurationFolder, "CYBETIASettings.dat");
            string readError = "";
            string settings = AppHelpers.ReadTextFile(path, ref readError);
            bool result;
            if (settings.Trim().Length == 0)
            {
                useHttps = false;
                port = 15010;
                result = false;
            } else
            {
                string[] parts = settings.Split(",".ToCharArray());
                if (parts.Length != 2)
                {
                    useHttps = false;
                    port = 15010;
                    result = false;
                } else
                {
                    useHttps = AppHelpers.ParseBool(parts[0]);
                    port = AppHelpers.ParseWholeNumber(parts[1]);
                    if (port <= 0 || port > 65000)
                    {
                        port = 15010;
                    }
                    result = true;
                }
            }
            return result;
        }

        public static bool SaveServiceSettings(bool useHttps, int port, ref string error)
        {
            string path = Path.Combine(AppHelpers.ApplicationConfigurationFolder, "CYBETIASettings.dat");
            string contents = useHttps.ToString();
            contents = contents + "," + port.ToString();
            return AppHelpers.WriteTextFile(path, contents, false, ref error);
        }

        public static void WriteEventLog(string title, string detail, bool isInformation)
        {
            string entry = "";
            string level = "Info";
            if (!isInformation)
            {
                level = "Alert";
            }
            entry = entry + "*** [" + level.ToUpper() + " - " + title + "] " + DateTime.Now.ToString("yyyy-MM-dd hh:mm tt") + " ***\r\n";
            entry = entry + "    Event ID: " + ((!isInformation) ? "0" : "1") + "\r\n";
            entry = entry + "    Detail: " + detail + "\r\n\r\n";
            string writeError = "";
            if (!AppHelpers.WriteToEventLog("Application", "Welnoren DRM", entry, (!isInformation) ? EventLogEntryType.Warning : EventLogEntryType.Information, isInformation ? 1 : 0, ref writeError))
            {
                if (!AppHelpers.WriteTextFile(Path.Combine(AppHelpers.ApplicationLogFolder, "CYBETIALog_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log"), entry, true, ref writeError))
                {
                    AppHelpers.AppendEventLog("CYBETIA DRM", "WriteServiceTraceLogToDisk Failed", writeError);
                }
            }
        }

        public static void AddUrlAcl(int port, string domain, string userName)
        {
            string arguments = "http add urlacl url=http://+:" + port.ToString() + "/ user=\"" + (domain + "\\" + userName).Replace("\"", "") + "\"";
            try
            {
                Process.Start("netsh", arguments);
            } catch
            {
            }
        }

        public static void RemoveUrlAcl(int port)
        {
            string arguments = "http delete urlacl url=http://+:" + port.ToString() + "/";
            try
            {
                Process.Start("netsh", arguments);
            } catch
            {
            }
        }

        public static void SaveMachineKey()
        {
            License license = LicenseManager.LoadLicense();
            if (license != null)
            {
                string cultureName = CultureInfo.CurrentCulture.Name;
                string specificCulture;
                try
                {
                    specificCulture = CultureInfo.CreateSpecificCulture(cultureName).Name;
                } catch
                {
                    specificCulture = cultureName;
                }
                string encryptedCulture = AppHelpers.EncryptText(license.MachineProfile.ComputeProfileHash(), "", specificCulture);
                string writeError = "";
                AppHelpers.WriteTextFile(Path.Combine(AppHelpers.ApplicationLicenseFolder, "Machine.key"), encryptedCulture, false, ref writeError);
            }
        }
    }

    internal static class CryptoHelper
    {
        public static void AddUrlAcl(int port, string domain, string userName)
        {
            string arguments = "http add urlacl url=http://+:" + port.ToString() + "/ user=\"" + (domain + "\\" + userName).Replace("\"", "") + "\"";
            try
            {
                Process.Start("netsh", arguments);
            } catch
            {
            }
        }

        public static void RemoveUrlAcl(int port)
        {
            string arguments = "http delete urlacl url=http://+:" + port.ToString() + "/";
            try
            {
                Process.Start("netsh", arguments);
            } catch
            {
            }
        }

        private static string EncryptCore(string value)
        {
            string text = "<ENCRYPTION_KEY>";
            string key = AppHelpers.DecodeWithKey(text, "<KEY_SALT>");
            return AppHelpers.EncryptText(text, key, value);
        }

        public static string EncryptText(string value)
        {
            return CryptoHelper.EncryptCore(value);
        }

        private static string DecryptCore(string value)
        {
            string text = "<ENCRYPTION_KEY>";
            string key = AppHelpers.DecodeWithKey(text, "<KEY_SALT>");
            return AppHelpers.DecryptText(text, key, value);
        }

        public static string DecryptText(string value)
        {
            return CryptoHelper.DecryptCore(value);
        }
    }
}

namespace Hosting
{
    using System;
    using System.Web.Http;
    using System.Web.Http.SelfHost;

    internal sealed class LocalHttpHost : IDisposable
    {
        private string baseAddress = "";

        private HttpSelfHostServer server = null;

        private string lastError = "";

        public LocalHttpHost(bool https, int port)
        {
            this.baseAddress = ((!https) ? "http" : "https") + "://localhost:" + port.ToString();
        }

        ~LocalHttpHost()
        {
            this.ReleaseResources(false);
        }

        void IDisposable.Dispose()
        {
            this.ReleaseResources(true);
            GC.SuppressFinalize(this);
        }

        protected void ReleaseResources(bool disposing)
        {
            this.baseAddress = "";
            if (this.server != null)
            {
                try
                {
                    this.server.CloseAsync().Wait();
                } catch
                {
                }
                try
                {
                    this.server.Dispose();
                } catch
                {
                }
            }
            this.server = null;
        }

        public string LastError
        {
            get
            {
                return this.lastError;
            }
        }

        public bool Start()
        {
            this.lastError = "";
            if (this.server != null)
            {
                this.Stop();
            }
            bool result = false;
            HttpSelfHostConfiguration httpSelfHostConfiguration = new HttpSelfHostConfiguration(new Uri(this.baseAddress));
            // Each request the self-host may take at once holds a pool thread while it waits. Under
            // Mono those waits pile up until requests stall, so a local end point takes a few.
            httpSelfHostConfiguration.MaxConcurrentRequests = 4;
            HttpRouteCollectionExtensions.MapHttpRoute(httpSelfHostConfiguration.Routes, "API_2", "api/{controller}/{action}");
            HttpRouteCollectionExtensions.MapHttpRoute(httpSelfHostConfiguration.Routes, "API_1", "api/{controller}/{id}", new { id = RouteParameter.Optional });
            try
            {
                this.server = new HttpSelfHostServer(httpSelfHostConfiguration);
                this.server.OpenAsync().Wait();
                result = true;
            } catch (Exception ex)
            {
                string text = "";
                this.lastError = "Cannot Start Host: " + ex.Message;
                text = ((ex.StackTrace != null) ? ex.StackTrace : "");
                if (ex.InnerException != null)
                {
                    this.lastError = this.lastError + " [" + ex.InnerException.Message + "]";
                    text = text + " [" + ((ex.InnerException.StackTrace != null) ? ex.InnerException.StackTrace : "") + "]";
                }
                if (text.Trim().Length > 0)
                {
                    this.lastError = this.lastError + " CALL STACK: " + text;
                }
            }
            return result;
        }

        public bool Stop()
        {
            this.lastError = "";
            if (this.server == null)
            {
                return true;
            }
            try
            {
                this.server.CloseAsync().Wait();
            } catch (Exception ex)
            {
                this.lastError = "Cannot Stop Host: " + ex.Message;
                return false;
            }
            try
            {
                this.server.Dispose();
            } catch
            {
            }
            this.server = null;
            return true;
        }
    }
}
