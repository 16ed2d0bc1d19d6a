/*
 * Exposes a Web API endpoint where a client gets a time-stamped handshake token and then sends
 * encrypted DRM requests that are checked against licenses held by LicenseManager. Hello returns
 * the current UTC instant and a service token encrypted with a key and salt derived from that
 * instant. Execute hands the request to ProcessPayload and turns any exception into a failed
 * ServerResponse instead of letting it escape. ProcessPayload first handles a few "[F]"-prefixed
 * commands; otherwise it decrypts the stream as license XML, checks the requested action and a
 * recomputed product key, finds a matching license in LicenseManager's shared list (reloading that
 * list when needed) and dispatches on the action. Every successful reply carries its result
 * encrypted with CryptoHelper, and every failure carries an empty stream plus a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYBETIA.License;
using App.Diagnostics;
using App.Helpers;
using App.Payments;
using App.CardBrands;
using FeatureStatusModels;
using Hosting;

namespace CYBETIA.EndPoint.WebAPI.Controllers
{
    /// <summary>
    /// Holds no per-request state of its own beyond a constant. All license state is read from and
    /// written to the shared LicenseManager members, so one request can change what the next
    /// request sees.
    /// </summary>
    public sealed class DRMController : System.Web.Http.ApiController
    {
        /// <summary>
        /// Plaintext that Hello encrypts into the endpoint token.
        /// </summary>
        private const string C_EndPointServiceName = "DRM";

        /// <summary>
        /// Builds the handshake token from a single UTC instant and returns that instant alongside
        /// it, so the time in the reply is exactly the one the key and salt were derived from.
        /// </summary>
        [System.Web.Http.HttpGet]
        public ServerSession Hello()
        {
            // Taken once and reused for the key, the salt and the returned time; reading the clock
            // again would let these drift apart by a few ticks.
            DateTime cCurrentDT = DateTime.Now.ToUniversalTime();
            // Key: the ISO-formatted instant, run through DecodeWithKey with the tick count as
            // text as the key.
            string tHandshakeKey = AppHelpers.DecodeWithKey(AppHelpers.FormatDateTimeIso(cCurrentDT), cCurrentDT.Ticks.ToString());
            // Salt: the tick string reversed (for example "12345" becomes "54321"), run through
            // DecodeWithKey with the default-keyed result of "Hello" as the key.
            string tHandshakeSalt = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(cCurrentDT.Ticks.ToString()), AppHelpers.DecodeWithDefaultKey("Hello"));
            string tEPToken = C_EndPointServiceName;
            // The constant service name is encrypted with the derived key and salt, and the result
            // becomes the token.
            tEPToken = AppHelpers.EncryptText(tHandshakeKey, tHandshakeSalt, tEPToken);
            return new ServerSession()
            {
                CurrentUniversalDateTime = cCurrentDT,
                EndPointToken = tEPToken
            };
        }

        /// <summary>
        /// POST entry point. A null payload or any failure deeper in ProcessPayload raises an
        /// exception, which is caught here and returned as "Execute Error: " plus the exception
        /// message, with an empty stream.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ServerResponse Execute(ServerResponse payload)
        {
            // The try covers the whole request, including every LicenseManager, license and
            // gateway call inside ProcessPayload.
            try
            {
                ServerResponse returnPayload = this.ProcessPayload(payload);
                return returnPayload;
            }
            catch (Exception ex)
            {
                return new ServerResponse() { ResponseSuccess = false, EncryptedStream = "", ResponseErrorMessage = "Execute Error: " + ex.Message };
            }
        }

        /// <summary>
        /// Returns a response from one of three places: an early "[F]" command reply, an early
        /// validation failure, or the action switch at the end. Apart from the "[F]" commands,
        /// iLicense is always non-null by the time any action other than RefreshPersistedStates
        /// reaches the switch.
        /// </summary>
        private ServerResponse ProcessPayload(ServerResponse payload)
        {
            // Only used by the storage actions; it must be positive for PersistData and
            // RetrieveData.
            Int32 tUnitID;
            // Set by the "[F]" machine-signature command or by the license lookup, and used by
            // every action except RefreshPersistedStates.
            CYBETIA.License.License iLicense = null;
            String tAppProductCode, tAppEditionCode, tAppVersionCode, tAppBuildCode;

            // Start as empty strings so the later concatenations and comparisons never see
            // unassigned values.
            tAppProductCode = ""; tAppEditionCode = ""; tAppVersionCode = ""; tAppBuildCode = "";
            String tFunctionPayload = AppHelpers.ObjectToString(payload.EncryptedStream);
            // The prefix test upper-cases the text, so "[f]" is accepted as well as "[F]".
            if (AppHelpers.TakeLeft(tFunctionPayload, 3).ToUpper() == "[F]")
            {
                // Drops the three prefix characters: "[F]abc" leaves "abc", which is then
                // decrypted as the command name.
                tFunctionPayload = AppHelpers.TakeRight(tFunctionPayload, tFunctionPayload.Length - 3);
                tFunctionPayload = CryptoHelper.DecryptText(tFunctionPayload);
                // Command names are matched case-insensitively. Any other command name falls out
                // of this switch and continues down the normal path.
                switch (tFunctionPayload.ToUpper())
                {
                    // Reloads the licenses and replies with an encrypted "OK"; no product key or
                    // license match is needed for this command.
                    case "RELOADLICENSES":
                        LicenseManager.ReloadLicenses();
                        return new ServerResponse() { ResponseSuccess = true, ResponseErrorMessage = "", EncryptedStream = CryptoHelper.EncryptText("OK") };
                    // Uses the loaded license's machine-profile hash when one loads; otherwise it
                    // falls back to the computer's name. Either way the value is returned
                    // encrypted.
                    case "GETMACHINESIGNATURE":
                        iLicense = LicenseManager.LoadLicense();
                        String tMachineSignature = "";
                        if (iLicense != null)
                            tMachineSignature = iLicense.MachineProfile.ComputeProfileHash();
                        else
                            tMachineSignature = System.Environment.MachineName;
                        // Reached in both branches, so this command never fails on a missing
                        // license.
                        return new ServerResponse() { ResponseSuccess = true, ResponseErrorMessage = "", EncryptedStream = CryptoHelper.EncryptText(tMachineSignature) };
                }
            }
            // The whole original stream is decrypted here, including any "[F]" prefix left by an
            // unrecognised command.
            string tDecryptedPayload = CryptoHelper.DecryptText(payload.EncryptedStream);
            // A blank result or the single character "?" is treated as a decryption failure, and
            // processing stops before any XML parsing.
            if ((tDecryptedPayload.Trim().Length == 0) || (tDecryptedPayload == "?")) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: Unable To Decrypt Payload", EncryptedStream = "" };
            // All request fields come from this XML document; it is released once they have been
            // read.
            LicenseDocument tCYBETIAPayload = new LicenseDocument();
            // On a parse failure, LastError is copied before Release, because the document is
            // discarded before the reply is built.
            if (!tCYBETIAPayload.LoadXml(tDecryptedPayload))
            {
                String tCYBETIAError;
                tCYBETIAError = tCYBETIAPayload.LastError; tCYBETIAPayload.Release(); tCYBETIAPayload = null;
                return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: Unable To Parse Payload Into XML (" + tCYBETIAError + ")", EncryptedStream = "" };
            }
            // Now it's time to check the DRM 'Action Request' validity as well as mandatory information!;
            // 1) First of all, check the DRM Action, if the DRM Action is not valid, then abort and return with an error!;
            // 2) Then, to ensure the integrity of the XML and its validity, let's get the 'DRMProductKey' and 'GeneratedOn' to check this;
            // The 'DRMProductKey' is re-computed from the primary app identifiers, the 'DRM Action Value' and 'GeneratedOn', and must match the supplied one.

            DrmAction tDRMAction = AppHelpers.ToEnumValue<DrmAction>(AppHelpers.ParseWholeNumber(tCYBETIAPayload.ReadElement("DRMActionEnum")), DrmAction.CYBETIA_NA);
            // GeneratedOn comes from the "Timestamp" element and is used only to rebuild the
            // product key.
            DateTime tGeneratedOn = AppHelpers.ParseDateTime(tCYBETIAPayload.ReadElement("Timestamp"));
            // The four application codes are used twice: to rebuild the product key and to find
            // the matching license.
            tAppProductCode = tCYBETIAPayload.ReadElement("ProductCode");
            tAppEditionCode = tCYBETIAPayload.ReadElement("EditionCode");
            tAppVersionCode = tCYBETIAPayload.ReadElement("VersionCode");
            tAppBuildCode = tCYBETIAPayload.ReadElement("BuildCode");
            String tDRMProductKey = tCYBETIAPayload.ReadElement("ProductKey");
            // FeatureID must be positive for ValidateFeature; the other actions ignore it.
            Int32 tFeaturePrimaryId = AppHelpers.ParseWholeNumber(tCYBETIAPayload.ReadElement("FeatureID"));
            // Only required, as non-blank, for AuthenticateLicense.
            String tSerialNumber = tCYBETIAPayload.ReadElement("SerialNumber");
            // Must be non-blank for EncryptData and DecryptData. PersistData does not check it, so
            // empty data can be stored.
            String tData = tCYBETIAPayload.ReadElement("Data");
            tUnitID = AppHelpers.ParseWholeNumber(tCYBETIAPayload.ReadElement("UnitID"));
            // Number of numbered serial elements to read for RefreshPersistedStates.
            Int32 tRefreshCount = AppHelpers.ParseWholeNumber(tCYBETIAPayload.ReadElement("RefreshCount"));
            List<String> tSerialNumberList = new List<string>();
            if (tRefreshCount > 0)
            {
                // Reads SerialNumber1 through SerialNumberN. For example, with RefreshCount 3 and
                // values "A", "" and "A", the list ends as ["A"].
                for (Int32 I = 1; I <= tRefreshCount; I++)
                {
                    String tCurSerial = tCYBETIAPayload.ReadElement("SerialNumber" + I);
                    // Skips blank entries and exact duplicates. List.Contains compares
                    // case-sensitively, so "a" and "A" are both kept.
                    if ((tCurSerial.Trim().Length > 0) && (!tSerialNumberList.Contains(tCurSerial))) tSerialNumberList.Add(tCurSerial);
                }
            }
            // Every value needed later is now held in locals, so the document is released before
            // validation.
            tCYBETIAPayload.Release(); tCYBETIAPayload = null;
            // Make sure 'DRM Action' is valid;
            if (tDRMAction == DrmAction.CYBETIA_NA) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: Action Not Defined", EncryptedStream = "" };
            // Make sure 'ProductKey' is valid;
            String tProductKey = tAppProductCode + tAppBuildCode + tAppVersionCode + tAppEditionCode + AppHelpers.FormatDateTimeIso(tGeneratedOn);
            // The expected key is the concatenation
            // Product+Build+Version+Edition+ISO(GeneratedOn), decoded with a key made of the
            // action's integer value followed by the same ISO time. With codes P, E, V and B, the
            // text starts "PBVE", in build-before-version order, not the order in which the
            // elements were read.
            tProductKey = AppHelpers.DecodeWithKey(tProductKey, ((Int32)tDRMAction).ToString() + AppHelpers.FormatDateTimeIso(tGeneratedOn));
            // An exact, case-sensitive match with the supplied ProductKey is required.
            if (tProductKey != tDRMProductKey)
            {
                // Nothing has touched the license list yet when this failure is returned.
                return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: Product Identifier Not Valid (Try To Renew License and Restart DRM Service)", EncryptedStream = "" };
            }
            // Make sure 'Feature' setting is valid (only when validating feature);
            if ((tDRMAction == DrmAction.CYBETIA_ValidateFeature) && (tFeaturePrimaryId <= 0))
                return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: Feature ID is Required For Validate Feature Action", EncryptedStream = "" };
            // Make sure 'SerialNumber' setting is valid (only when authenticating license);
            if ((tDRMAction == DrmAction.CYBETIA_AuthenticateLicense) && (tSerialNumber.Trim().Length == 0))
                return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: Serial Number is Required For Authenticate License Action", EncryptedStream = "" };
            // Make sure 'Data' setting is valid (only when encrypting or decrypting data);
            if (((tDRMAction == DrmAction.CYBETIA_EncryptData) || (tDRMAction == DrmAction.CYBETIA_DecryptData)) && (tData.Trim().Length == 0))
                return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: Data to Encrypt or Decrypt is Required", EncryptedStream = "" };
            // Make sure 'UnitID' setting is valid (only when using the storage facility);
            if (((tDRMAction == DrmAction.CYBETIA_RetrieveData) || (tDRMAction == DrmAction.CYBETIA_PersistData)) && (tUnitID <= 0)) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: Storage Unit ID is Required For Data Retrieval and Persistence", EncryptedStream = "" };
            // Up until here, we have a valid CYBETIA Payload XML from the client, with Action Type and Key specifications that match our records - now time to attempt to find a valid license (not needed when refreshing the license collection);
            // The First thing we do is to go through the already loaded license list, and see if we can find a matching license (using CYBETIA Payload Product/Edition/Version/Build as Keys);
            // If we couldn't find a license in the currently already loaded license list, then we go through the process of refreshing the license list to re-see if we can find a match;
            // A license found without a refresh could have become invalid since it was loaded into memory, therefore it is verified and, if invalid, removed from the list;
            if (tDRMAction != DrmAction.CYBETIA_RefreshPersistedStates)
            {
                // True when the list was (re)loaded during this request; it lets the found license
                // skip the file verification further down.
                Boolean tLicenseRefreshed = false;
                String tLicenseErrorMessage = "";
                // Set only by the first load, and used to stop the fallback search from reloading
                // the list a second time.
                Boolean tInvokedLicenseRefresh = false;

                // An empty list is loaded before any search, so the first request after startup or
                // after a clear triggers a full load.
                if (LicenseManager.LicenseList.Count == 0)
                {
                    LicenseManager.WriteEventLog("DRM Service Controller Execute Loading Licenses List", "Existing Licenses List Not Loaded, Will Initiate License List Loading Action", true);
                    List<ValidationResult> tLicenseLoadError = null;
                    // Load problems come back in the ref list, which starts as null; the code
                    // handles both null and empty.
                    LicenseManager.ReloadAllLicenses(ref tLicenseLoadError, true);
                    tLicenseRefreshed = true;
                    tInvokedLicenseRefresh = true;
                    // Joins the messages with "; ", so two errors "a" and "b" become "a; b". With
                    // no listed errors, it falls back to LicenseManager.LastError, but only if the
                    // list is still empty.
                    if ((tLicenseLoadError != null) && (tLicenseLoadError.Count > 0))
                    {
                        foreach (ValidationResult tLicErr in tLicenseLoadError)
                        {
                            if (tLicenseErrorMessage.Trim().Length > 0) tLicenseErrorMessage = tLicenseErrorMessage + "; ";
                            tLicenseErrorMessage = tLicenseErrorMessage + tLicErr.ErrorMessage;
                        }
                    }
                    else if ((LicenseManager.LicenseList.Count == 0) && (LicenseManager.LastError.Trim().Length > 0)) tLicenseErrorMessage = LicenseManager.LastError;
                }

                // Matching compares all four codes case-insensitively through ToUpper, and the
                // first matching license in list order wins.
                if (LicenseManager.LicenseList.Count > 0)
                {
                    var found = from lic in LicenseManager.LicenseList
                                  where ((lic.ProductCode.ToUpper() == tAppProductCode.ToUpper()) && (lic.EditionCode.ToUpper() == tAppEditionCode.ToUpper()) &&
                                  (lic.VersionCode.ToUpper() == tAppVersionCode.ToUpper()) && (lic.BuildCode.ToUpper() == tAppBuildCode.ToUpper()))
                                  select lic;

                    // Takes only the first element of the query; the loop exists just to pull that
                    // element out.
                    foreach (CYBETIA.License.License tFoundLic in found)
                    {
                        iLicense = tFoundLic;
                        break; // if we found it at LicenceList[0], then it won't be there again in [1]!;
                    }
                }

                // The fallback reload runs only when nothing matched and the list was not already
                // loaded in this request.
                if ((iLicense == null) && (!tInvokedLicenseRefresh))
                {
                    // Reloads only when at least one license file path exists. A null result with
                    // a LastError adds that error to the message instead.
                    List<String> tSerialList = LicenseManager.GetLicenseFilePaths();
                    if ((tSerialList != null) && (tSerialList.Count > 0))
                    {
                        LicenseManager.WriteEventLog("DRM Service Controller Execute Reloading Licenses List", "Cannot Find License In Already Loaded Licenses List, Will Initiate License List Re-Loading Action", true);
                        List<ValidationResult> tLicenseLoadError = null;
                        // The error message is still empty at this point, because the first load
                        // block did not run, so only this reload's errors are collected.
                        LicenseManager.ReloadAllLicenses(ref tLicenseLoadError, true);
                        if ((tLicenseLoadError != null) && (tLicenseLoadError.Count > 0))
                        {
                            foreach (ValidationResult tLicErr in tLicenseLoadError)
                            {
                                if (tLicenseErrorMessage.Trim().Length > 0) tLicenseErrorMessage = tLicenseErrorMessage + "; ";
                                tLicenseErrorMessage = tLicenseErrorMessage + tLicErr.ErrorMessage;
                            }
                        }
                        // Searches again on the refreshed list. tLicenseRefreshed is set only when
                        // this search finds a match, so a match here also skips the file
                        // verification.
                        var found = from lic in LicenseManager.LicenseList
                                    where ((lic.ProductCode.ToUpper() == tAppProductCode.ToUpper()) && (lic.EditionCode.ToUpper() == tAppEditionCode.ToUpper()) &&
                                    (lic.VersionCode.ToUpper() == tAppVersionCode.ToUpper()) && (lic.BuildCode.ToUpper() == tAppBuildCode.ToUpper()))
                                    select lic;

                        // As before, only the first match is used.
                        foreach (CYBETIA.License.License tFoundLic in found)
                        {
                            iLicense = tFoundLic;
                            tLicenseRefreshed = true;
                            break; // if we found it at LicenceList[0], then it won't be there again in [1]!;
                        }
                    }
                    else if ((tSerialList == null) && (LicenseManager.LastError.Trim().Length > 0)) tLicenseErrorMessage = tLicenseErrorMessage + LicenseManager.LastError;
                }

                // Still no license: the reply names the application as
                // Product.Edition.Version.Build, gives the number of licenses loaded and a locale
                // name taken from LoadLicense, and appends any collected load errors.
                if (iLicense == null)
                {
                    String tCountry = "Country Unknown";
                    CYBETIA.License.License tActiveLicense = LicenseManager.LoadLicense();
                    if (tActiveLicense != null) tCountry = tActiveLicense.GetLocaleDisplayName();
                    // The collected error stack is written to the event log only when it is
                    // non-empty.
                    if (tLicenseErrorMessage.Trim().Length > 0) LicenseManager.WriteEventLog("DRM Service Controller Error Stack", tLicenseErrorMessage, false);
                    return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Find Valid License For Application '" + tAppProductCode + "." + tAppEditionCode + "." + tAppVersionCode + "." + tAppBuildCode + "': (License Count Loaded = " + LicenseManager.LicenseList.Count + "; " + tCountry + ") " + tLicenseErrorMessage, EncryptedStream = "" };
                }
                // A license found without any reload in this request is checked against its file.
                // When the check fails, the license is removed from the shared list, so the next
                // request for the same codes falls through to the reload path.
                if ((!tLicenseRefreshed) && (!iLicense.VerifyLicenseFile()))
                {
                    // The removal runs inside a lock on this controller instance, and any
                    // exception from it is ignored so the failure reply is still returned.
                    try
                    {
                        lock (this)
                        {
                            LicenseManager.LicenseList.Remove(iLicense);
                        }
                    }
                    catch { }
                    // The reply reports the license's own LastError and its locale name.
                    return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "License In Memory Not Valid: " + iLicense.LastError + " (" + iLicense.GetLocaleDisplayName() + ")", EncryptedStream = "" };
                }
            }
            // If we reach here, then it's time to perform the actual 'action' of the request payload;
            //
            // 1) Launch License;
            // 2) Authenticate License;
            // 3) Validate Feature Access;                   (Returns the feature status);
            // 4) Data Encryption, Decryption;
            // 5) Setting Storage Data;                      (CYBETIA_PersistData);
            // 6) Getting Storage Data;                      (CYBETIA_RetrieveData);
            // 7) Refresh License Collection;                (CYBETIA_RefreshPersistedStates);

            String tPayload = "";

            // Every case except RefreshPersistedStates relies on iLicense being non-null, which
            // the lookup above guarantees for those actions.
            switch (tDRMAction)
            {
                // Re-launches each requested serial, and reports counts and errors as XML.
                case DrmAction.CYBETIA_RefreshPersistedStates:
                    // An empty serial list, including a RefreshCount of zero, aborts with a
                    // failure.
                    if (tSerialNumberList.Count > 0)
                    {
                        // Reloads the licenses first, so the serials are matched against a fresh
                        // list.
                        LicenseManager.ReloadLicenses();
                        List<String> tErrorList = new List<string>();
                        Int64 tSuccessCount = 0; Int64 tErrorCount = 0;
                        foreach (String tCurSerial in tSerialNumberList)
                        {
                            // Serials are matched case-insensitively. A serial with no loaded
                            // license counts as neither a success nor a failure.
                            var found = from lic in LicenseManager.LicenseList
                                        where (lic.SerialNumber.ToUpper() == tCurSerial.ToUpper())
                                        select lic;

                            CYBETIA.License.License tFoundLic = null;
                            foreach (CYBETIA.License.License tLic in found)
                            {
                                tFoundLic = tLic;
                                break;
                            }

                            if (tFoundLic != null)
                            {
                                // For example, with three serials where one is not loaded, one
                                // launches and one fails, SuccessCount is 1, FailureCount is 1 and
                                // there is a single Error1 element.
                                if (tFoundLic.LaunchLicense()) tSuccessCount++; else
                                {
                                    tErrorList.Add("Cannot Re-Launch License " + tCurSerial + " When Refresh License Collection is Invoked: " + tFoundLic.LastError);
                                    tErrorCount++;
                                }
                            }
                        }
                        // Builds <Response> with SuccessCount and FailureCount, then Error1 to
                        // ErrorN in the order the failures occurred.
                        LicenseDocument tRefreshResponsePayload = new LicenseDocument();
                        tRefreshResponsePayload.StartDocument();
                        tRefreshResponsePayload.StartElement("Response");
                        tRefreshResponsePayload.WriteElement("SuccessCount", tSuccessCount.ToString());
                        tRefreshResponsePayload.WriteElement("FailureCount", tErrorCount.ToString());
                        Int64 cErrorCounter = 0;
                        foreach (String tErrors in tErrorList)
                        {
                            cErrorCounter++;
                            // Error element names are numbered from 1.
                            tRefreshResponsePayload.WriteElement("Error" + cErrorCounter, tErrors);
                        }
                        tRefreshResponsePayload.EndElement();
                        tRefreshResponsePayload.EndDocument();
                        tPayload = tRefreshResponsePayload.GetXml();
                        // The XML text is taken before the document is released, and that text
                        // becomes the encrypted reply.
                        tRefreshResponsePayload.Release(); tRefreshResponsePayload = null;
                    }
                    else
                        return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Refresh License Collection Aborted: No Licenses Need To Be Refreshed", EncryptedStream = "" };
                    break;
                // An inactive license is launched and written back with ReplaceLicense. An active
                // one is relaunched only when its last-use date is before yesterday: with today as
                // day 10 the cutoff is day 9, so a last use on day 8 relaunches and a last use on
                // day 9 does not.
                case DrmAction.CYBETIA_Launch:
                    if (!iLicense.LicenseActivated) { if (!iLicense.LaunchLicense()) { return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Launch License: " + iLicense.LastError, EncryptedStream = "" }; } LicenseManager.ReplaceLicense(iLicense); }
                    else { if (AppHelpers.ParseDateOnly(iLicense.LastUseDate) < AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime()).AddDays(-1)) { if (iLicense.LaunchLicense()) LicenseManager.ReplaceLicense(iLicense); else return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Launch License: (Re-Launch) " + iLicense.LastError, EncryptedStream = "" }; } }
                    // Whether or not a relaunch happened, the reply is the license's public
                    // rendering.
                    tPayload = iLicense.RenderPublicLicense();
                    break;
                // Because && short-circuits, LaunchLicense runs only for a license that is not yet
                // activated, and only its failure aborts.
                case DrmAction.CYBETIA_AuthenticateLicense:
                    if ((!iLicense.LicenseActivated) && (!iLicense.LaunchLicense())) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Authenticate License: (Re-Launch License Failed) " + iLicense.LastError, EncryptedStream = "" };
                    //
                    // The license first supplies an authentication request, which is sent through the 'DRM Gateway';
                    // the license response from the reply is then set into the license, and an acknowledgement is sent to complete the authentication;
                    //
                    String tSignature = iLicense.CreateAuthentication();
                    // An empty authentication request from the license stops here, before the
                    // gateway is contacted.
                    if (tSignature.Trim().Length == 0) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Authenticate License: (Retrieve Payload Failed) " + iLicense.LastError, EncryptedStream = "" };
                    //
                    // Now it's time to invoke the 'DRM Gateway' which talks to the Cloud Service;
                    LicenseResponse tServiceResponse = LicenseGateway.RequestLicenseUpdate(tSignature);
                    // A null gateway reply is reported with LicenseGateway.LastError; a non-null
                    // but unsuccessful reply is reported with its own LastError.
                    if (tServiceResponse == null) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Authenticate License: (Response From DRM Gateway Was Null) " + LicenseGateway.LastError, EncryptedStream = "" };
                    if (tServiceResponse.Success)
                    {
                        // A successful reply must still contain license data; blank data is a
                        // failure.
                        if (tServiceResponse.EncryptedLicenseResponse.Trim().Length == 0) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Authenticate License: (No License Response Found In Cloud Reply)", EncryptedStream = "" };
                        // The gateway's encrypted response is applied to the license before any
                        // acknowledgement is built.
                        if (iLicense.CompleteAuthentication(tServiceResponse.EncryptedLicenseResponse)) // Success!;
                        {
                            //
                            // Retrieve the 'Acknowledge Action' query for the Messaging Gateway to issue;
                            //
                            tSignature = iLicense.CreateFinalize(AcknowledgeType.CYBETIA_Acknowledge);
                            // The acknowledgement request comes from the license after the
                            // response has been applied, so these calls must stay in this order.
                            if (tSignature.Trim().Length == 0) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Authenticate License: (Retrieve Acknowledge Response Failed) " + iLicense.LastError, EncryptedStream = "" };
                            // ReplaceLicense runs only after the acknowledgement succeeds, so the
                            // shared list changes only when the full round trip has completed.
                            if (LicenseGateway.AcknowledgeAuthentication(tSignature))
                            {
                                LicenseManager.ReplaceLicense(iLicense);
                                tPayload = iLicense.RenderPublicLicense();
                            }
                            else return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Authenticate License: (Acknowledge Action Completion Failed) " + LicenseGateway.LastError, EncryptedStream = "" };
                        }
                        else return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Authenticate License: (Set Response Into License Object Failed) " + iLicense.LastError, EncryptedStream = "" };
                    }
                    else return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = tServiceResponse.LastError, EncryptedStream = "" };
                    // Only the fully successful path reaches this break with a payload.
                    break;
                // Unlike Authenticate, this action never launches an inactive license; it fails
                // instead.
                case DrmAction.CYBETIA_ValidateFeature:
                    if (!iLicense.LicenseActivated) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Validate Feature: (License Not Yet Launched)", EncryptedStream = "" };
                    // A stale license is relaunched and written back. In that branch the
                    // suspension, expiry and list-membership checks in the else branch are
                    // skipped.
                    if (AppHelpers.ParseDateOnly(iLicense.LastUseDate) < AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime()).AddDays(-1))
                    {
                        if (!iLicense.LaunchLicense()) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Validate Feature: (Launch License Failed)", EncryptedStream = "" };
                        LicenseManager.ReplaceLicense(iLicense);
                    }
                    else
                    {
                        // A suspended license fails with its stored suspension message.
                        if (iLicense.LicenseSuspended) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Validate Feature: (License Suspended) " + iLicense.LicenseSuspendedMessage, EncryptedStream = "" };
                        if (iLicense.LicenseExpireDate != null)
                        {
                            DateTime tUTCTime = DateTime.Now.ToUniversalTime();
                            // Only the date parts are compared, so the expiry day itself is still
                            // valid: with expiry on day 10, day 10 passes and day 11 fails.
                            if (AppHelpers.ParseDateOnly(tUTCTime) > AppHelpers.ParseDateOnly(iLicense.LicenseExpireDate)) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Validate Feature: (License Expired)", EncryptedStream = "" };
                        }
                        // Catches a license that another request removed from the shared list
                        // after this request found it.
                        if (!LicenseManager.LicenseList.Contains(iLicense)) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Valid Feature: (License No Longer Exist)", EncryptedStream = "" };
                    }
                    //
                    // The Validate Feature Action answers based on the 'Feature Primary Key' provided:
                    //
                    //      Identifier   Status;                                   Answer;
                    //      888001       (Reserved);                               'Active';
                    //      any          Feature active;                           'Active';
                    //      any          Feature disabled but still advertised;    'DisabledButAdvertised';
                    //      any          Feature disabled only;                    'DisabledOnly';
                    //      any          No status available;                      'NotPermitted';
                    //      any          Any other status;                         'Hidden';
                    //
                    String tValidated = "";
                    // Identifier 888001 is answered "Active" without consulting the license.
                    if (tFeaturePrimaryId == 888001) tValidated = "Active"; else
                    {
                        // Each known FeatureLevel maps to a fixed word; any value not listed,
                        // including values added to the enum later, becomes "Hidden".
                        FeatureLevel tFeatureStatus = iLicense.GetFeatureStatus(tFeaturePrimaryId);
                        if (tFeatureStatus == FeatureLevel.CYBETIA_FeatureActive) tValidated = "Active"; else
                            if (tFeatureStatus == FeatureLevel.CYBETIA_FeatureDisabledButAdvertised) tValidated = "DisabledButAdvertised"; else
                                if (tFeatureStatus == FeatureLevel.CYBETIA_FeatureDisabledOnly) tValidated = "DisabledOnly"; else
                                    if (tFeatureStatus == FeatureLevel.CYBETIA_FeatureStatusNA) tValidated = "NotPermitted"; else tValidated = "Hidden";
                    }
                    // The status word itself is the whole reply, encrypted with the rest of the
                    // successful replies.
                    tPayload = tValidated;
                    break;
                // Requires an activated license and relaunches it when stale, like the other data
                // actions, and then returns the license's encoding of the Data element.
                case DrmAction.CYBETIA_EncryptData:
                    if (!iLicense.LicenseActivated) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Encrypt Data: (License Not Yet Launched)", EncryptedStream = "" };
                    if (AppHelpers.ParseDateOnly(iLicense.LastUseDate) < AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime()).AddDays(-1))
                    {
                        if (!iLicense.LaunchLicense()) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Encrypt Data: (Re-Launch License Failed) " + iLicense.LastError, EncryptedStream = "" };
                        LicenseManager.ReplaceLicense(iLicense);
                    }
                    // The result depends on this particular license, through its own
                    // GetEncodedSerialValue.
                    tPayload = iLicense.GetEncodedSerialValue(tData);
                    break;
                // Mirror of EncryptData: it passes the Data element to GetDecodedSerialValue on
                // the same license.
                case DrmAction.CYBETIA_DecryptData:
                    if (!iLicense.LicenseActivated) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Decrypt Data: (License Not Yet Launched)", EncryptedStream = "" };
                    if (AppHelpers.ParseDateOnly(iLicense.LastUseDate) < AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime()).AddDays(-1))
                    {
                        if (!iLicense.LaunchLicense()) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Encrypt Data: (Re-Launch License Failed) " + iLicense.LastError, EncryptedStream = "" };
                        LicenseManager.ReplaceLicense(iLicense);
                    }
                    tPayload = iLicense.GetDecodedSerialValue(tData);
                    break;
                // Stores the Data element under the positive UnitID through the license and
                // replies "OK" only when ApplyStorageAction succeeds.
                case DrmAction.CYBETIA_PersistData:
                    if (!iLicense.LicenseActivated) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Set Storage Data: (License Not Yet Launched)", EncryptedStream = "" };
                    if (AppHelpers.ParseDateOnly(iLicense.LastUseDate) < AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime()).AddDays(-1))
                    {
                        if (!iLicense.LaunchLicense()) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Set Storage Data: (Re-Launch License Failed) " + iLicense.LastError, EncryptedStream = "" };
                        LicenseManager.ReplaceLicense(iLicense);
                    }
                    // Empty Data is passed through here, because the earlier Data check covers
                    // only encrypt and decrypt.
                    if (!iLicense.ApplyStorageAction(tUnitID, tData)) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Set Storage Data: (Set Storage Data Failed) " + iLicense.LastError, EncryptedStream = "" };
                    tPayload = "OK";
                    break;
                // Returns whatever the license holds for the UnitID, with the same activation and
                // staleness handling as the other data actions.
                case DrmAction.CYBETIA_RetrieveData:
                    if (!iLicense.LicenseActivated) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Retrieve Storage Data: (License Not Yet Launched)", EncryptedStream = "" };
                    if (AppHelpers.ParseDateOnly(iLicense.LastUseDate) < AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime()).AddDays(-1))
                    {
                        if (!iLicense.LaunchLicense()) return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Cannot Retrieve Storage Data: (Re-Launch License Failed) " + iLicense.LastError, EncryptedStream = "" };
                        LicenseManager.ReplaceLicense(iLicense);
                    }
                    // The stored text is returned as is and is encrypted with the rest of the
                    // reply.
                    tPayload = iLicense.GetStorageUnitData(tUnitID);
                    break;
                // Catches any DrmAction value that passed validation but has no case above.
                default:
                    return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = "Process DRM Payload Failed: DRM Action Not Handled", EncryptedStream = "" };
            }
            // When we reach here, it's time to prepare the response back to the client;
            //
            return new ServerResponse() { ResponseSuccess = true, ResponseErrorMessage = "", EncryptedStream = CryptoHelper.EncryptText(tPayload) };
        }
    }
}
