using CYBETIA.License;
using App.Diagnostics;
using App.Helpers;
using App.Payments;
using FeatureStatusModels;
using Hosting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;

namespace CYBETIA.EndPoint.Service
{
    public sealed class EndPointWinService : ServiceBase
    {
        private System.ComponentModel.IContainer components;

        private LocalHttpHost localHttpHost;

        private Timer renewalTimer; //auto renewal timer

        private Timer validationTimer; //auto validation timer

        private Timer usageTimer; //auto usage update timer

        public EndPointWinService()
        {
            InitializeComponent();
            AutoLog = false;
            ServiceName = "Welnoren DRM Services";
            LicenseManager.WriteEventLog("Welnoren CYBETIA Service Loaded", "Service Loaded", true);
        }

        private bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        private void OnRenewalTimer(object state)
        {
            LicenseManager.WriteEventLog("CYBETIA Service Subscription Auto Renewal Triggered", "Subscription Auto Renewal Triggered", true);
            var erroredLicenses = null as List<ValidationResult>;
            LicenseManager.ReloadAllLicenses(ref erroredLicenses, false);
            if (LicenseManager.LicenseList == null || LicenseManager.LicenseList.Count <= 0)
            {
                LicenseManager.WriteEventLog("CYBETIA Service Subscription Auto Renewal Completed", "No Subscription Licenses Found In Loaded List", true);
            }
            else
            {
                var clearedSerials = new List<string>();
                try
                {
                    var dueLicenses = LicenseManager.LicenseList.Where(item => item.LicenseType == LicenseKind.Subscription && !item.LicenseSuspended && item.LicenseExpireDate != null && item.LicenseExpireDate <= AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime()).AddDays(14.0));
                    var processedCount = 0;
                    var successCount = 0;
                    var summary = "";
                    foreach (var license in dueLicenses)
                    {
                        processedCount++;
                        if (!license.LicenseActivated && !license.LaunchLicense())
                        {
                            LicenseManager.WriteEventLog("CYBETIA Service Renew License Error", "Renew License '" + license.SerialNumber + "' Failed: (Launch License Failed) " + license.LastError, false);
                        }
                        else
                        {
                            var authentication = license.CreateAuthentication();
                            var response = LicenseGateway.RequestLicenseUpdate(authentication);
                            if (response == null)
                            {
                                LicenseManager.WriteEventLog("CYBETIA Service Renew License Error", "Renew License '" + license.SerialNumber + "' Failed: (Response was Null) " + LicenseGateway.LastError, false);
                            }
                            else if (!response.Success)
                            {
                                if (ErrorCodeMatcher.HasErrorCode(response.LastError))
                                {
                                    clearedSerials.Add(license.SerialNumber);
                                    LicenseManager.WriteEventLog("CYBETIA Service Renew License Error", "Renew License '" + license.SerialNumber + "' Failed: (Response was Not Successful) " + response.LastError + " (Local License Cleared)", false);
                                }
                                else
                                {
                                    LicenseManager.WriteEventLog("CYBETIA Service Renew License Error", "Renew License '" + license.SerialNumber + "' Failed: (Response was Not Successful) " + response.LastError, false);
                                }
                            }
                            else if (response.EncryptedLicenseResponse.Trim().Length == 0)
                            {
                                LicenseManager.WriteEventLog("CYBETIA Service Renew License Error", "Renew License '" + license.SerialNumber + "' Failed: (No Response XML Returned)", false);
                            }
                            else if (license.CompleteAuthentication(response.EncryptedLicenseResponse))
                            {
                                var acknowledgement = license.CreateFinalize(AcknowledgeType.AuthenticationCompletion);
                                if (acknowledgement.Trim().Length == 0)
                                {
                                    LicenseManager.WriteEventLog("CYBETIA Service Renew License Error", "Renew License '" + license.SerialNumber + "' Failed: (Create Authentication Completion Acknowledgement Payload Failed) " + license.LastError, false);
                                }
                                else if (LicenseGateway.AcknowledgeAuthentication(acknowledgement))
                                {
                                    successCount++;
                                    if (license.LicenseExpireDate != null)
                                    {
                                        summary = summary + "Serial Number '" + license.SerialNumber + "' Renewed Successfully To '" + AppHelpers.ParseDateOnly(license.LicenseExpireDate).ToString("yyyy-MM-dd") + "'\r\n";
                                    }
                                    else
                                    {
                                        var licenseTypeName = "";
                                        switch (license.LicenseType)
                                        {
                                            case LicenseKind.Subscription:
                                                licenseTypeName = "Subscription";
                                                break;
                                            case LicenseKind.Perpetual:
                                                licenseTypeName = "Perpetual";
                                                break;
                                            default:
                                                licenseTypeName = "Trial";
                                                break;
                                        }
                                        summary = summary + "Serial Number '" + license.SerialNumber + "' Renewed Successfully As '" + licenseTypeName + "'\r\n";
                                    }
                                }
                                else
                                {
                                    LicenseManager.WriteEventLog("CYBETIA Service Renew License Error", "Renew License '" + license.SerialNumber + "' Failed: (Perform Authentication Completion Acknowledgement Failed) " + LicenseGateway.LastError, false);
                                }
                            }
                            else
                            {
                                LicenseManager.WriteEventLog("CYBETIA Service Renew License Error", "Renew License '" + license.SerialNumber + "' Failed: (Parse Response Failed) " + license.LastError, false);
                            }
                        }
                    }
                    if (clearedSerials.Count > 0)
                    {
                        for (var i = clearedSerials.Count - 1; i >= 0; i--)
                        {
                            var serialNumber = clearedSerials[i];
                            try
                            {
                                AppHelpers.TryDeleteFile(System.IO.Path.Combine(AppHelpers.ApplicationLicenseFolder, serialNumber + ".lic"));
                            }
                            catch
                            {
                            }
                            if (LicenseManager.LicenseList.Count > 0)
                            {
                                for (var j = 0; j < LicenseManager.LicenseList.Count; j++)
                                {
                                    if (LicenseManager.LicenseList[j].SerialNumber.ToUpper() == serialNumber.ToUpper())
                                    {
                                        LicenseManager.LicenseList.RemoveAt(j);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    LicenseManager.WriteEventLog("CYBETIA Service Subscription Auto Renewal Completed", "Failure Count = " + (processedCount - successCount) + "\r\nSuccess Count = " + successCount + "\r\n" + summary, true);
                }
                catch (Exception ex)
                {
                    LicenseManager.WriteEventLog("CYBETIA Service Subscription Auto Renewal Failed", "Error During Collection Enumeration: " + ex.Message, false);
                }
            }
            try
            {
                if (erroredLicenses != null && erroredLicenses.Count > 0)
                {
                    LicenseManager.WriteEventLog("CYBETIA Auto Activate Errored Licenses at Subscription Renewal", "Action Invoked", true);
                    var recoveredCount = LicenseManager.RecoverLicenses(erroredLicenses);
                    LicenseManager.WriteEventLog("CYBETIA Auto Activate Errored Licenses at Subscription Renewal", "Completed Count = " + recoveredCount, true);
                }
            }
            catch (Exception ex2)
            {
                LicenseManager.WriteEventLog("CYBETIA Auto Activate Errored Licenses at Subscription Renewal", "Exception Encountered: " + ex2.Message, false);
            }
        }

        private void OnValidationTimer(object state)
        {
            LicenseManager.WriteEventLog("CYBETIA Service Validation Triggered", "DRM Validation Triggered", true);
            if (!IsNetworkAvailable())
            {
                LicenseManager.WriteEventLog("CYBETIA Service Validation Terminated", "DRM Validation Terminated", true);
                return;
            }
            var erroredLicenses = null as List<ValidationResult>;
            LicenseManager.ReloadAllLicenses(ref erroredLicenses, false);
            if (LicenseManager.LicenseList == null || LicenseManager.LicenseList.Count <= 0)
            {
                LicenseManager.WriteEventLog("CYBETIA Service Validation Completed", "No Perpetual Licenses Found In Loaded List", true);
            }
            else
            {
                var clearedSerials = new List<string>();
                try
                {
                    var dueLicenses = LicenseManager.LicenseList.Where(item => item.LicenseType == LicenseKind.Perpetual && !item.LicenseSuspended && item.LicenseExpireDate == null && (item.GetStorageUnitData(999998).Trim().Length == 0 || (item.GetStorageUnitData(999998).Trim().Length > 0 && AppHelpers.ParseDateOnly(item.GetStorageUnitData(999998)).AddDays(7.0) <= AppHelpers.ParseDateOnly(DateTime.Now))));
                    var processedCount = 0;
                    var successCount = 0;
                    var summary = "";
                    foreach (var license in dueLicenses)
                    {
                        processedCount++;
                        if (!license.LicenseActivated && !license.LaunchLicense())
                        {
                            clearedSerials.Add(license.SerialNumber);
                            LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Validate License '" + license.SerialNumber + "' Failed: (Launch License Failed) " + license.LastError + " (Local License Cleared)", false);
                        }
                        else
                        {
                            var authentication = license.CreateAuthentication();
                            var response = LicenseGateway.RequestLicenseUpdate(authentication);
                            if (response == null)
                            {
                                LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Validate License '" + license.SerialNumber + "' Failed: (Response was Null) " + LicenseGateway.LastError, false);
                            }
                            else if (!response.Success)
                            {
                                if (ErrorCodeMatcher.HasErrorCode(response.LastError))
                                {
                                    clearedSerials.Add(license.SerialNumber);
                                    LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Renew License '" + license.SerialNumber + "' Failed: (Response was Not Successful) " + response.LastError + " (Local License Cleared)", false);
                                }
                                else
                                {
                                    LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Renew License '" + license.SerialNumber + "' Failed: (Response was Not Successful) " + response.LastError, false);
                                }
                            }
                            else if (response.EncryptedLicenseResponse.Trim().Length == 0)
                            {
                                clearedSerials.Add(license.SerialNumber);
                                LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Validate License '" + license.SerialNumber + "' Failed: (No Response XML Returned)", false);
                            }
                            else if (license.CompleteAuthentication(response.EncryptedLicenseResponse))
                            {
                                var acknowledgement = license.CreateFinalize(AcknowledgeType.AuthenticationCompletion);
                                if (acknowledgement.Trim().Length == 0)
                                {
                                    LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Validate License '" + license.SerialNumber + "' Failed: (Create Authentication Completion Acknowledgement Payload Failed) " + license.LastError, false);
                                }
                                else if (LicenseGateway.AcknowledgeAuthentication(acknowledgement))
                                {
                                    successCount++;
                                    var licenseTypeName = "";
                                    switch (license.LicenseType)
                                    {
                                        case LicenseKind.Subscription:
                                            licenseTypeName = "Subscription";
                                            break;
                                        case LicenseKind.Perpetual:
                                            licenseTypeName = "Perpetual";
                                            break;
                                        default:
                                            licenseTypeName = "Trial";
                                            break;
                                    }
                                    summary = summary + "Serial Number '" + license.SerialNumber + "' Validated Successfully As '" + licenseTypeName + "'\r\n";
                                    license.ApplyStorageAction(999998, AppHelpers.ParseDateOnly(DateTime.Now).ToString("yyyy-MM-dd"));
                                    if (!license.PersistLicenseState())
                                    {
                                        LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Save Validated License '" + license.SerialNumber + "' Exit Point Failed: " + license.LastError, false);
                                    }
                                }
                                else
                                {
                                    LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Validate License '" + license.SerialNumber + "' Failed: (Perform Authentication Completion Acknowledgement Failed) " + LicenseGateway.LastError, false);
                                }
                            }
                            else
                            {
                                LicenseManager.WriteEventLog("CYBETIA Service Validate License Error", "Validate License '" + license.SerialNumber + "' Failed: (Parse Response Failed) " + license.LastError, false);
                            }
                        }
                    }
                    if (clearedSerials.Count > 0)
                    {
                        for (var i = clearedSerials.Count - 1; i >= 0; i--)
                        {
                            var serialNumber = clearedSerials[i];
                            try
                            {
                                AppHelpers.TryDeleteFile(System.IO.Path.Combine(AppHelpers.ApplicationLicenseFolder, serialNumber + ".lic"));
                            }
                            catch
                            {
                            }
                            if (LicenseManager.LicenseList.Count > 0)
                            {
                                for (var j = 0; j < LicenseManager.LicenseList.Count; j++)
                                {
                                    if (LicenseManager.LicenseList[j].SerialNumber.ToUpper() == serialNumber.ToUpper())
                                    {
                                        LicenseManager.LicenseList.RemoveAt(j);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    LicenseManager.WriteEventLog("CYBETIA Service Validation Completed", "Failure Count = " + (processedCount - successCount) + "\r\nSuccess Count = " + successCount + "\r\n" + summary, true);
                }
                catch (Exception ex)
                {
                    LicenseManager.WriteEventLog("CYBETIA Service Validation Failed", "Error During Collection Enumeration: " + ex.Message, false);
                }
            }
            try
            {
                if (erroredLicenses != null && erroredLicenses.Count > 0)
                {
                    LicenseManager.WriteEventLog("CYBETIA Auto Activate Errored Licenses at Validation", "Action Invoked", true);
                    var recoveredCount = LicenseManager.RecoverLicenses(erroredLicenses);
                    LicenseManager.WriteEventLog("CYBETIA Auto Activate Errored Licenses at Validation", "Completed Count = " + recoveredCount, true);
                }
            }
            catch (Exception ex2)
            {
                LicenseManager.WriteEventLog("CYBETIA Auto Activate Errored Licenses at Validation", "Exception Encountered: " + ex2.Message, false);
            }
        }

        private void OnUsageTimer(object state)
        {
            if (LicenseManager.LicenseList != null && LicenseManager.LicenseList.Count > 0)
            {
                try
                {
                    var dueLicenses = LicenseManager.LicenseList.Where(item => item.LicenseType != LicenseKind.Trial && item.LicenseType != LicenseKind.None && !item.LicenseSuspended && (item.GetStorageUnitData(999997).Trim().Length == 0 || (item.GetStorageUnitData(999997).Trim().Length > 0 && AppHelpers.ParseDateOnly(AppHelpers.ParseDateOnly(item.GetStorageUnitData(999997)).ToString("yyyy-MM-dd")) < AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd")))));
                    var processedCount = 0;
                    var successCount = 0;
                    foreach (var license in dueLicenses)
                    {
                        processedCount++;
                        if (!license.LicenseActivated)
                        {
                            processedCount--;
                        }
                        else
                        {
                            var usageLicense = license;
                            var usageUnit = 999997;
                            if (!usageLicense.ApplyStorageAction(usageUnit, DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd")))
                            {
                                LicenseManager.WriteEventLog("CYBETIA Service Usage Update Saving Failed", "Save Serial '" + license.SerialNumber + "' with Usage Info Failed: " + license.LastError, false);
                            }
                            else
                            {
                                successCount++;
                            }
                        }
                    }
                    if (processedCount - successCount > 0)
                    {
                        LicenseManager.WriteEventLog("CYBETIA Service Usage Update Completed", "Failure Count = " + (processedCount - successCount) + "\r\nSuccess Count = " + successCount, true);
                    }
                }
                catch (Exception ex)
                {
                    LicenseManager.WriteEventLog("CYBETIA Service Usage Update Failed", "Error During Collection Enumeration: " + ex.Message, false);
                }
            }
        }
        protected override void OnStart(string[] args)
        {
            var useHttps = false;
            var serverPort = 0;
            LicenseManager.ReadServiceSettings(ref useHttps, ref serverPort);
            LicenseManager.WriteEventLog("Starting Welnoren CYBETIA Service", "Https = " + (useHttps ? "Yes" : "No") + "; Server Port = " + serverPort, true);
            localHttpHost = new LocalHttpHost(useHttps, serverPort);
            if (localHttpHost.Start())
            {
                var renewalCallback = new TimerCallback(OnRenewalTimer);
                renewalTimer = new Timer(renewalCallback, null, 0, 18000000);
                var validationCallback = new TimerCallback(OnValidationTimer);
                validationTimer = new Timer(validationCallback, null, 0, 10800000);
                var usageCallback = new TimerCallback(OnUsageTimer);
                usageTimer = new Timer(usageCallback, null, 0, 3600000);
                LicenseManager.WriteEventLog("Welnoren CYBETIA Service Started", "Service Started " + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt") + " Successfully: Internet " + (IsNetworkAvailable() ? "Up" : "Down"), true);
                LicenseManager.WriteEventLog("Welnoren CYBETIA Service Load Licenses Start", "Load Activated Licenses Started", true);
                try
                {
                    var erroredLicenses = null as List<ValidationResult>;
                    LicenseManager.ReloadAllLicenses(ref erroredLicenses, false);
                    if (erroredLicenses != null && erroredLicenses.Count > 0)
                    {
                        LicenseManager.RecoverLicenses(erroredLicenses);
                    }
                    LicenseManager.WriteEventLog("Welnoren CYBETIA Service Load Licenses End", "Load Activated Licenses Ended", true);
                }
                catch (Exception ex)
                {
                    LicenseManager.WriteEventLog("Welnoren CYBETIA Service Load Licenses End With Exception", "Load Activated Licenses Ended With Exception: " + ex.Message, false);
                }
                return;
            }
            LicenseManager.WriteEventLog("Welnoren CYBETIA Service Failed To Start", localHttpHost.LastError, false);
            Stop();
        }

        protected override void OnStop()
        {
            if (renewalTimer != null)
            {
                renewalTimer.Dispose();
                renewalTimer = null;
            }
            if (validationTimer != null)
            {
                validationTimer.Dispose();
                validationTimer = null;
            }
            if (usageTimer != null)
            {
                usageTimer.Dispose();
                usageTimer = null;
            }
            if (localHttpHost != null)
            {
                localHttpHost.Stop();
                ((IDisposable)localHttpHost).Dispose();
            }
            LicenseManager.WriteEventLog("Welnoren CYBETIA Service Stopped", "Service Stopped Successfully", true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ServiceName = "Service1";
        }
    }
}
