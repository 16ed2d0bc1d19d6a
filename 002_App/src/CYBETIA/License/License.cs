/*
 * Manages one product license on a machine. It derives two machine-bound keys from the machine
 * profile hash and an encryption seed, and keeps the license fields in step with an XML license
 * file encrypted with those keys. It also builds and reads the layered request and response
 * strings for serial inquiry, activation, authentication, de-activation and finalize exchanges
 * with a licensing server. Construction must leave Initialized true before other methods do any
 * work, and many public operations also need licenseActivated, which the file-loading constructor,
 * LaunchLicense or CompleteActivation set. Each Create method returns a string to send, and the
 * matching Complete or Read method unwraps the reply, checks its time window and contents, updates
 * the fields and usually writes the file. Failures come back as an empty, null or false result
 * with a message in LastError, and the machine profile is cached in a static field shared by all
 * instances.
 */
using App.Diagnostics;
using ActivationServices;
using App.Helpers;
using FeatureStatusModels;
using Hosting;
using App.Security;
using App.CardBrands;
using CultureLookup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CYBETIA.License
{
    /// <summary>
    /// Holds every field of one license in memory; the shown code takes no locks, and most methods
    /// clear lastError on entry, so callers should read LastError right after the call whose
    /// failure they are handling.
    /// </summary>
    public sealed class License
    {

        #region Constructor

        /// <summary>
        /// Used when the caller supplies the product identifiers. The four codes must reproduce
        /// productHash through the DecodeWithKey check below, the machine profile must load, and
        /// both machine keys must come out non-empty. On success the instance is initialized, but
        /// licenseActivated stays false and no license file is read. newActivationNeeded tells the
        /// caller whether the file is absent, so the caller can go on either with CreateActivation
        /// and CompleteActivation or with LaunchLicense.
        /// </summary>
        public License(string encryptionSeed, string licenseFileName, string licensePathOnly, string productCode, string editionCode, string versionCode, string buildCode, string productHash)
        {
            // False means LoadLicense compares the codes read from the file against these
            // constructor codes instead of adopting them.
            loadFromFile = false;

            // load region code
            if (regionCodes == null)
            {
                // The field initialisers already create these lists; here they are emptied so the
                // new instance starts with no region, feature or storage entries until a license
                // or response is loaded.
                regionCodes = new List<RegionCode>();
            }
            else
            {
                regionCodes.Clear();
            }

            // load license features
            if (licenseFeatures == null)
            {
                licenseFeatures = new List<FeatureState>();
            }
            else
            {
                licenseFeatures.Clear();
            }

            // load restricted storage
            if (storageUnits == null)
            {
                storageUnits = new List<StorageUnit>();
            }
            else
            {
                storageUnits.Clear();
            }

            // init
            initialized = false;
            // Every key and flag starts empty or false, so any early exit from the checks below
            // leaves Initialized false and EnsureInitialized then blocks later calls.
            lastError = "";
            utilityKey = "";
            promptKey = "";
            licenseActivated = false;
            newActivationNeeded = false;
            exchangeKey = "";

            // product id have being tampered with, reset all
            string pHash = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(productCode + editionCode + versionCode + buildCode), (versionCode + buildCode + productCode));

            // Tamper check: productHash must equal DecodeWithKey of the reversed concatenation of
            // product, edition, version and build codes, keyed by version+build+product. On a
            // mismatch all four codes are blanked, which makes the non-blank test below fail, so
            // an altered identifier set ends with Initialized false rather than an exception.
            // Blanking productHash only changes the parameter, because no field stores it.
            if (pHash != productHash)
            {
                productCode = "";
                editionCode = "";
                versionCode = "";
                buildCode = "";
                productHash = "";
            }

            // store values
            this.encryptionSeed = encryptionSeed;
            this.licenseFileName = licenseFileName;
            this.licensePathOnly = licensePathOnly;
            this.productCode = productCode;
            this.editionCode = editionCode;
            this.versionCode = versionCode;
            this.buildCode = buildCode;

            // validity
            if (((!(this.encryptionSeed.Trim().Length > 0 && this.licenseFileName.Trim().Length > 0 && this.licensePathOnly.Trim().Length > 0 && this.productCode.Trim().Length > 0 && this.versionCode.Trim().Length > 0 && this.editionCode.Trim().Length > 0)) ? false : this.buildCode.Trim().Length > 0))
            {
                // Reached only when all seven inputs are non-blank after trimming; the ternary
                // above is that AND written as (!all-but-build) ? false : build. The machine
                // profile feeds both machine keys, so a failed profile load stops initialisation
                // and leaves the profile's message in lastError.
                if (LoadMachineProfile())
                {
                    utilityKey = BuildUtilityKey();
                    promptKey = BuildPromptKey();

                    // BuildUtilityKey and BuildPromptKey return an empty string when the profile
                    // hash is empty. EncryptWithMachineKey and DecryptWithMachineKey need both
                    // keys, which is why either one being blank aborts initialisation.
                    if (utilityKey.Trim().Length > 0 && promptKey.Trim().Length > 0)
                    {
                        // validate whether new activation required or not
                        newActivationNeeded = !AppHelpers.IsExistingFile(GetLicenseFilePath());

                        // true indicates initialized success
                        initialized = true;
                    }
                    else
                    {
                        initialized = false;
                    }
                }
                else
                {
                    initialized = false;
                }
            }
            else
            {
                initialized = false;
            }
        }

        /// <summary>
        /// Used when the product identifiers come from an existing license file at licensePathOnly
        /// plus licenseFileName. Because loadFromFile is true, LoadLicense adopts the codes stored
        /// in the file. The file must already exist. The constructor then calls
        /// LoadAndValidateLicense and sets licenseActivated when it passes, so a successful
        /// construction is ready for feature and storage calls. It neither counts a launch nor
        /// writes the file; LaunchLicense does that.
        /// </summary>
        public License(string encryptionSeed, string licenseFileName, string licensePathOnly)
        {
            // True means LoadLicense copies the product, edition, version and build codes from the
            // file into the instance before comparing them.
            loadFromFile = true;

            // load region code
            if (regionCodes == null)
            {
                regionCodes = new List<RegionCode>();
            }
            else
            {
                regionCodes.Clear();
            }

            // load license features
            if (licenseFeatures == null)
            {
                licenseFeatures = new List<FeatureState>();
            }
            else
            {
                licenseFeatures.Clear();
            }

            // load restricted storage
            if (storageUnits == null)
            {
                storageUnits = new List<StorageUnit>();
            }
            else
            {
                storageUnits.Clear();
            }

            // init
            initialized = false;
            lastError = "";
            utilityKey = "";
            promptKey = "";
            licenseActivated = false;
            newActivationNeeded = false;
            exchangeKey = "";

            // store values
            this.encryptionSeed = encryptionSeed;
            this.licenseFileName = licenseFileName;
            this.licensePathOnly = licensePathOnly;
            // The fixed <FileLoad> text keeps the codes non-blank so the validity test passes
            // before the real values are known; LoadLicense then replaces them with the file's
            // codes.
            productCode = "<FileLoad>";
            editionCode = "<FileLoad>";
            versionCode = "<FileLoad>";
            buildCode = "<FileLoad>";

            // validity
            if (((!(this.encryptionSeed.Trim().Length > 0 && this.licenseFileName.Trim().Length > 0 && this.licensePathOnly.Trim().Length > 0 && productCode.Trim().Length > 0 && versionCode.Trim().Length > 0 && editionCode.Trim().Length > 0)) ? false : buildCode.Trim().Length > 0))
            {
                if (LoadMachineProfile())
                {
                    utilityKey = BuildUtilityKey();
                    promptKey = BuildPromptKey();

                    if (utilityKey.Trim().Length > 0 && promptKey.Trim().Length > 0)
                    {
                        // validate whether new activation required or not
                        newActivationNeeded = !AppHelpers.IsExistingFile(GetLicenseFilePath());

                        // initialized is set to true before the license is loaded, because
                        // LoadAndValidateLicense and the helpers it calls begin with
                        // EnsureInitialized. A failed load sets it back to false and leaves the
                        // reason in lastError.
                        if (!newActivationNeeded)
                        {
                            // true indicates initialized success
                            initialized = true;

                            // attempt to load license
                            if (!LoadAndValidateLicense())
                            {
                                initialized = false;
                            }
                            else
                            {
                                licenseActivated = true;
                            }
                        }
                        else
                        {
                            // A missing file counts as a failed initialisation here. The first
                            // constructor instead accepts a missing file and only reports it
                            // through newActivationNeeded.
                            lastError = "Initialize License Failed: License Path Not Valid";
                            initialized = false;
                        }
                    }
                    else
                    {
                        initialized = false;
                    }
                }
                else
                {
                    initialized = false;
                }
            }
            else
            {
                initialized = false;
            }

        }

        /// <summary>
        /// Used with only the encryption seed. The file name and path stay blank and the product
        /// codes hold the fixed &lt;FileLoad&gt; text, so the seed is the only input that can fail
        /// the non-blank test. No file is checked or read, and newActivationNeeded is forced to
        /// true. The instance can still build requests such as CreateSerialInquiry, because those
        /// depend only on the seed and the machine profile.
        /// </summary>
        public License(string encryptionSeed)
        {
            loadFromFile = true;

            // load region code
            if (regionCodes == null)
            {
                regionCodes = new List<RegionCode>();
            }
            else
            {
                regionCodes.Clear();
            }

            // load license features
            if (licenseFeatures == null)
            {
                licenseFeatures = new List<FeatureState>();
            }
            else
            {
                licenseFeatures.Clear();
            }

            // load restricted storage
            if (storageUnits == null)
            {
                storageUnits = new List<StorageUnit>();
            }
            else
            {
                storageUnits.Clear();
            }

            // init
            initialized = false;
            lastError = "";
            utilityKey = "";
            promptKey = "";
            licenseActivated = false;
            newActivationNeeded = false;
            exchangeKey = "";

            // store values
            this.encryptionSeed = encryptionSeed;
            // Blank name and path: GetLicenseFilePath is built from these, so methods that read or
            // write the license file work against that blank-based path.
            licenseFileName = "";
            licensePathOnly = "";
            productCode = "<FileLoad>";
            editionCode = "<FileLoad>";
            versionCode = "<FileLoad>";
            buildCode = "<FileLoad>";

            // validity
            if (((!(this.encryptionSeed.Trim().Length > 0 && productCode.Trim().Length > 0 && versionCode.Trim().Length > 0 && editionCode.Trim().Length > 0)) ? false : buildCode.Trim().Length > 0))
            {
                if (LoadMachineProfile())
                {
                    utilityKey = BuildUtilityKey();
                    promptKey = BuildPromptKey();

                    if (utilityKey.Trim().Length > 0 && promptKey.Trim().Length > 0)
                    {
                        // validate whether new activation required or not
                        newActivationNeeded = true;

                        // true indicates initialized success
                        initialized = true;
                    }
                    else
                    {
                        initialized = false;
                    }
                }
                else
                {
                    initialized = false;
                }
            }
            else
            {
                initialized = false;
            }

        }

        #endregion

        #region Data Members

        // core identifiers
        private bool loadFromFile = false;                // when loading from file, product identifiers are taken from the license data
        /// <summary>
        /// Product identifiers. After the tamper check in the first constructor they hold the
        /// caller's codes or blanks, and in the file-loading constructors they hold
        /// &lt;FileLoad&gt; until LoadLicense copies the file's codes. LoadLicense and the
        /// activation, authentication and de-activation loaders all compare incoming codes with
        /// these.
        /// </summary>
        private string productCode = "";                  // product
        private string editionCode = "";                  // type = edition
        private string versionCode = "";                  // version
        private string buildCode = "";                    // build

        // distribution identifiers
        private string dealerCode = "";                   // dealer
        /// <summary>
        /// Country entries, each with a grant or deny flag. LoadAndValidateLicense matches the
        /// machine's region against them and falls back to the Neutral entries. Entries that the
        /// list already Contains are skipped on load.
        /// </summary>
        private List<RegionCode> regionCodes = new List<RegionCode>();            // supported country regions

        // license id
        private string serialNumber = "";                 // serial number
        /// <summary>
        /// Both numbers must be non-blank for the serial-key helpers. The serial number is also the
        /// DecodeWithKey key of the exchange-key fingerprint in each loader.
        /// </summary>
        private string groupNumber = "";                  // group number

        // license aspects
        private LicenseKind licenseType = LicenseKind.None;          // license type
        private int trialExpiryLaunches = 0;                        // trial launch count, 0 indicates unlimited use
        private int trialExpiryDays = 0;                            // trial days, 0 indicates unlimited use
        private DateTime? trialExpiryDate = null;                   // trial expire date
        /// <summary>
        /// subscriptionExpiryDays also sets storage units 999995 and 999996 when an activation or
        /// authentication response is loaded; the cut-off that GetFeatureStatus applies to feature
        /// 1005 uses subscriptionExpiryDate instead.
        /// </summary>
        private int subscriptionExpiryDays = 0;                     // subscription term days
        private DateTime? subscriptionExpiryDate = null;            // subscription expire date
        private int maxDailyTicketCount = 0;                        // maximum allowed daily ticket count limit; 0 = no limit
        private bool showDemoFlags = false;               // controls whether we are to show demo type nags during invoice printing and bill printing during demo mode
        private bool licenseSuspended = false;            // license is suspended mode due to non-payment or other circumstances
        private string licenseSuspendedMessage = "";      // suspended message
        /// <summary>
        /// The loaders pass this value to RsaLicenseDecoder.DecryptLicenseKey and compare the
        /// result with their own DecodeWithKey of the license fields; a blank value fails
        /// validation before that comparison.
        /// </summary>
        private string exchangeKey = "";                  // exchange key

        // licensee information
        private string licenseeCompanyName = "";          // company name
        private string licenseeUserName = "";             // user name
        private string licenseeUserTitle = "";            // user title
        private string licenseeAddress1 = "";             // address1
        private string licenseeAddress2 = "";             // address2
        private string licenseeCity = "";                 // city
        private string licenseeState = "";                // state/province
        private string licenseePostalCode = "";           // postal code
        private string licenseeCountry = "";              // country name
        private string licenseeTelephone = "";            // telephone

        // features
        private List<FeatureState> licenseFeatures = new List<FeatureState>();             // features list

        // tracking
        private DateTime? registeredDate = null;                    // registered date if first launch and not yet activated
        /// <summary>
        /// LaunchLicense stores first-use and last-use as UTC dates reduced to the day.
        /// RenderLicense writes each tracking date as yyyy-MM-dd. LoadAndValidateLicense rejects
        /// the license when today's UTC date is earlier than the registered, first-use, last-use or
        /// last-authenticated date.
        /// </summary>
        private DateTime? firstUseDate = null;                      // app first use date
        private DateTime? lastUseDate = null;                       // app last use date
        /// <summary>
        /// Raised by one on each successful LaunchLicense and compared with trialExpiryLaunches
        /// before the increment.
        /// </summary>
        private int launchCount = 0;                                // app launch count
        private DateTime? lastAuthenticatedDate = null;             // license last authenticated
        private DateTime? licenseExpireDate = null;                 // license expire date

        // machine profile loader
        private MachineProfile machineProfile = null;

        // products activation code
        private string activationCode = "";               // activation code returned

        // storage indexer used for institutions
        private List<StorageUnit> storageUnits = new List<StorageUnit>();              // storage unit 

        // error tracker
        private bool initialized = false;                 // initialization completion flag
        /// <summary>
        /// An empty string means the last call set no message. GetRegionCountry reads it to detect
        /// a failure inside GetCultureCode.
        /// </summary>
        private string lastError = "";                    // error messages

        // license file name and path
        private string licenseFileName = "";              // license file name
        private string licensePathOnly = "";              // license file path only

        // additional object use with encryption
        private string encryptionSeed = "";               // encryption seed
        /// <summary>
        /// The two machine-bound keys built from the profile hash and the seed. They encrypt the
        /// license file, the innermost request layer and the E5 element of replies, so a change of
        /// either the profile hash or the seed changes both keys.
        /// </summary>
        private string utilityKey = "";                   // utility string
        private string promptKey = "";                    // license prompt

        // license file related
        private bool licenseActivated = false;              // license activated
        /// <summary>
        /// licenseActivated gates the feature, storage, serial-value, authentication and
        /// de-activation calls, and PersistLicense requires it. The file-loading constructor,
        /// LaunchLicense and CompleteActivation set it; CompleteDeActivation, a failed load and a
        /// failed authentication write clear it.
        /// </summary>
        private bool newActivationNeeded = false;           // indicates if license activation required brand new
        #endregion // data members

        #region Properties

        public string ProductCode { get { return productCode; } }

        public string EditionCode { get { return editionCode; } }

        public string VersionCode { get { return versionCode; } }

        public string BuildCode { get { return buildCode; } }

        public string DealerCode { get { return dealerCode; } }

        /// <summary>
        /// Returns the internal list itself, creating it if null, so a caller's changes to it alter
        /// what RenderLicense writes on the next persist.
        /// </summary>
        public List<RegionCode> RegionCodesList
        {
            get
            {
                if (regionCodes == null)
                {
                    regionCodes = new List<RegionCode>();
                }
                return regionCodes;
            }
        }

        public string SerialNumber { get { return serialNumber; } }

        public string GroupNumber { get { return groupNumber; } }

        public LicenseKind LicenseType { get { return licenseType; } }

        public int TrialExpiryLaunches { get { return trialExpiryLaunches; } }

        public int TrialExpiryDays { get { return trialExpiryDays; } }

        public DateTime? TrialExpiryDate { get { return trialExpiryDate; } }

        public int SubscriptionExpiryDays { get { return subscriptionExpiryDays; } }

        public DateTime? SubscriptionExpiryDate { get { return subscriptionExpiryDate; } }

        public int MaxDailyTicketCount { get { return maxDailyTicketCount; } }

        public bool ShowDemoFlags { get { return showDemoFlags; } }

        public bool LicenseSuspended { get { return licenseSuspended; } }

        public string LicenseSuspendedMessage { get { return licenseSuspendedMessage; } }

        public string LicenseeCompanyName { get { return licenseeCompanyName; } }

        public string LicenseeUserName { get { return licenseeUserName; } }

        public string LicenseeUserTitle { get { return licenseeUserTitle; } }

        public string LicenseeAddress1 { get { return licenseeAddress1; } }

        public string LicenseeAddress2 { get { return licenseeAddress2; } }

        public string LicenseeCity { get { return licenseeCity; } }

        public string LicenseeState { get { return licenseeState; } }

        public string LicenseePostalCode { get { return licenseePostalCode; } }

        public string LicenseeCountry { get { return licenseeCountry; } }

        public string LicenseeTelephone { get { return licenseeTelephone; } }

        public List<FeatureState> LicenseFeaturesList
        {
            get
            {
                if (licenseFeatures == null)
                {
                    licenseFeatures = new List<FeatureState>();
                }
                return licenseFeatures;
            }
        }

        public DateTime? RegisteredDate { get { return registeredDate; } }

        public DateTime? FirstUseDate { get { return firstUseDate; } }

        public DateTime? LastUseDate { get { return lastUseDate; } }

        public int LaunchCount { get { return launchCount; } }

        public DateTime? LastAuthenticatedDate { get { return lastAuthenticatedDate; } }

        public DateTime? LicenseExpireDate { get { return licenseExpireDate; } }

        /// <summary>
        /// Creates an unloaded MachineProfile on demand if none is set, so callers always get an
        /// object. Whether that object holds a loaded profile is reported by IsProfileLoaded, which
        /// the Create methods check.
        /// </summary>
        public MachineProfile MachineProfile
        {
            get
            {
                if (machineProfile == null)
                {
                    machineProfile = new MachineProfile();
                }
                return machineProfile;
            }
        }

        public string ActivationCode { get { return activationCode; } }

        /// <summary>
        /// Kept private so that storage units change only through ApplyStorageAction,
        /// SetStorageUnit and the loaders.
        /// </summary>
        private List<StorageUnit> StorageUnitsList
        {
            get
            {
                if (storageUnits == null)
                {
                    storageUnits = new List<StorageUnit>();
                }
                return storageUnits;
            }
        }

        public bool Initialized { get { return initialized; } }

        public string LastError { get { return lastError; } }

        public string LicenseFileName { get { return licenseFileName; } }

        public string LicensePathOnly { get { return licensePathOnly; } }

        public bool LicenseActivated { get { return licenseActivated; } }

        public bool NewActivationNeeded { get { return newActivationNeeded; } }

        #endregion // properties

        #region Helpers

        /// <summary>
        /// Guard at the top of nearly every method. It returns false with a fixed message when
        /// construction failed, and the caller then returns its own empty value: an empty string,
        /// null, false or NotPermitted.
        /// </summary>
        private bool EnsureInitialized()
        {
            if (!initialized)
            {
                lastError = "Initialization is Required";
                return false;
            }

            return true;
        }

        private void ClearError()
        {
            lastError = "";
        }

        /// <summary>
        /// Reuses the static sharedMachineProfile once an earlier instance has loaded it, so
        /// LoadProfile runs only until it first succeeds in the process. A failed load is not
        /// cached, so the next instance tries again; the failing object stays in machineProfile and
        /// its message is copied into lastError.
        /// </summary>
        private bool LoadMachineProfile()
        {
            ClearError();

            // initialize class for producing machine profile
            if (machineProfile != null)
            {
                machineProfile = null;
            }

            bool rtnFlag = false;

            if (sharedMachineProfile == null)
            {
                machineProfile = new MachineProfile();
                if (!machineProfile.LoadProfile())
                {
                    // failure
                    lastError = machineProfile.LastError;
                    rtnFlag = false;
                }
                else
                {
                    // success
                    rtnFlag = true;
                    sharedMachineProfile = machineProfile;
                }
            }
            else
            {
                rtnFlag = true;
                machineProfile = sharedMachineProfile;
            }

            return rtnFlag;
        }

        /// <summary>
        /// The path passed through EnsureTrailingBackslash, followed by the file name; every read
        /// and write of the license file goes through this.
        /// </summary>
        private string GetLicenseFilePath()
        {
            return AppHelpers.EnsureTrailingBackslash(LicensePathOnly) + LicenseFileName;
        }

        /// <summary>
        /// Builds the first machine key in three DecodeWithKey passes: the reversed profile hash
        /// keyed by the seed; then that result with a pass over seed+result appended, keyed by the
        /// reversed result; then the whole string keyed by the reversed seed. Its only inputs are
        /// the profile hash and the seed, which is what lets a file written in one session be read
        /// in the next on the same machine.
        /// </summary>
        private string BuildUtilityKey()
        {
            ClearError();

            // An empty hash means the profile could not be hashed. The profile's message is copied
            // to lastError and an empty key is returned, which stops initialisation.
            string o = MachineProfile.ComputeProfileHash();
            if (o.Trim().Length == 0)
            {
                lastError = MachineProfile.LastError;
                return "";
            }

            string rtnStr = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(o), encryptionSeed);
            rtnStr += AppHelpers.DecodeWithKey((encryptionSeed + rtnStr), AppHelpers.ReverseString(rtnStr));

            rtnStr = AppHelpers.DecodeWithKey(rtnStr, AppHelpers.ReverseString(encryptionSeed));

            return rtnStr;
        }

        /// <summary>
        /// Second machine key, built from the same hash and seed as BuildUtilityKey but with a
        /// different sequence of passes: DecodeWithDefaultKey is applied to the seed at the start
        /// and to the intermediate result at the end.
        /// </summary>
        private string BuildPromptKey()
        {
            ClearError();

            string o = MachineProfile.ComputeProfileHash();
            if (o.Trim().Length == 0)
            {
                lastError = MachineProfile.LastError;
                return "";
            }

            string rtnStr = AppHelpers.DecodeWithKey(o, AppHelpers.DecodeWithDefaultKey(encryptionSeed));
            rtnStr += AppHelpers.DecodeWithKey((encryptionSeed + rtnStr), rtnStr);

            rtnStr = AppHelpers.DecodeWithKey(AppHelpers.DecodeWithDefaultKey(rtnStr), encryptionSeed);

            return rtnStr;
        }

        /// <summary>
        /// Encrypts with the pair of machine keys. An empty input returns an empty string without
        /// setting lastError, and callers also treat a returned ? as failure.
        /// </summary>
        private string EncryptWithMachineKey(string value)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (value.Length == 0)
            {
                return "";
            }

            return AppHelpers.EncryptText(utilityKey, promptKey, value);
        }

        /// <summary>
        /// Inverse of EncryptWithMachineKey using the same key pair. It is used to read the license
        /// file and the E5 element of each server reply, so both are read with this machine's keys.
        /// </summary>
        private string DecryptWithMachineKey(string value)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (value.Length == 0)
            {
                return "";
            }

            return AppHelpers.DecryptText(utilityKey, promptKey, value);
        }

        /// <summary>
        /// Encrypts with keys derived from the serial and group numbers, so the result depends on
        /// the license's numbers rather than on the machine. A blank serial or group gives an empty
        /// result. The public entry point is GetEncodedSerialValue.
        /// </summary>
        private string EncryptWithSerialKey(string value)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (value.Length == 0)
            {
                return "";
            }

            if ((serialNumber.Trim().Length == 0 | groupNumber.Trim().Length == 0))
            {
                return "";
            }

            // First key: DecodeWithKey of reversed serial+group, keyed by the serial. Second key:
            // the reversed serial. DecryptWithSerialKey builds the same pair.
            return AppHelpers.EncryptText(AppHelpers.DecodeWithKey(AppHelpers.ReverseString(serialNumber + groupNumber), serialNumber), AppHelpers.ReverseString(serialNumber), value);
        }

        private string DecryptWithSerialKey(string value)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (value.Length == 0)
            {
                return "";
            }

            if ((serialNumber.Trim().Length == 0 | groupNumber.Trim().Length == 0))
            {
                return "";
            }

            return AppHelpers.DecryptText(AppHelpers.DecodeWithKey(AppHelpers.ReverseString(serialNumber + groupNumber), serialNumber), AppHelpers.ReverseString(serialNumber), value);
        }

        /// <summary>
        /// General two-key variant used for the request envelope layers and, through
        /// DecryptWithKeys, for the reply layers. key2 enters only the first derived key
        /// (DecodeWithKey of reversed key1+key2, keyed by key1), while the second derived key comes
        /// from key1 alone through DecodeWithDefaultKey. A blank value, key1 or key2 returns an
        /// empty string.
        /// </summary>
        private string EncryptWithKeys(string value, string key1, string key2)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (value.Length == 0)
            {
                return "";
            }

            if ((key1.Trim().Length == 0 | key2.Trim().Length == 0))
            {
                return "";
            }

            return AppHelpers.EncryptText((AppHelpers.DecodeWithKey(AppHelpers.ReverseString(key1 + key2), key1)), AppHelpers.DecodeWithDefaultKey(AppHelpers.ReverseString(key1)), value);
        }

        /// <summary>
        /// Derives its keys exactly as EncryptWithKeys does. The reply readers call it with the
        /// same form of key arguments as the request builders, but peel the layers in reverse
        /// order.
        /// </summary>
        private string DecryptWithKeys(string value, string key1, string key2)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (value.Length == 0)
            {
                return "";
            }

            if ((key1.Trim().Length == 0 | key2.Trim().Length == 0))
            {
                return "";
            }

            return AppHelpers.DecryptText((AppHelpers.DecodeWithKey(AppHelpers.ReverseString(key1 + key2), key1)), AppHelpers.DecodeWithDefaultKey(AppHelpers.ReverseString(key1)), value);
        }

        /// <summary>
        /// Serialises the full license state into the XML that PersistLicense encrypts and writes.
        /// The element names and the numbered Region&lt;n&gt;, Feature&lt;n&gt; and
        /// Storage&lt;n&gt; elements must stay identical to the names LoadLicense and
        /// RefreshStorageData read back.
        /// </summary>
        private string RenderLicense()
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            int i = 0;

            // construct license
            LicenseDocument doc = new LicenseDocument();

            doc.StartDocument();
            doc.StartElement("License");
            // The opening HeaderTimeStamp holds the current local time in ISO form. The closing
            // one holds the reversed ISO text of now plus three minutes. Every request document in
            // this class writes the same pair.
            doc.WriteElement("HeaderTimeStamp", AppHelpers.FormatDateTimeIso(DateTime.Now));

            // product information
            doc.StartElement("ProductInfo");

            doc.WriteElement("ProductCode", productCode);
            doc.WriteElement("EditionCode", editionCode);
            doc.WriteElement("VersionCode", versionCode);
            doc.WriteElement("BuildCode", buildCode);
            doc.WriteElement("DealerCode", dealerCode);
            doc.EndElement();

            // region codes
            doc.StartElement("RegionInfo");
            // Counts are written before the numbered items, and numbering starts at 1. For
            // example, two regions produce RegionCount 2, Region1CountryCode, Region1GrantAccess,
            // Region2CountryCode and Region2GrantAccess. Country codes are stored as the enum's
            // integer value and flags as 1 or 0.
            doc.WriteElement("RegionCount", RegionCodesList.Count.ToString());
            i = 1;
            foreach (RegionCode item in RegionCodesList)
            {
                doc.WriteElement("Region" + i.ToString() + "CountryCode", ((int)(item.CountryCode)).ToString());
                doc.WriteElement("Region" + i.ToString() + "GrantAccess", (item.GrantAccess ? "1" : "0"));
                i += 1;
            }
            doc.EndElement();

            // license information
            doc.StartElement("LicenseInfo");
            doc.WriteElement("SerialNumber", serialNumber);
            doc.WriteElement("GroupNumber", groupNumber);
            // Enums are stored as integers. Nullable dates are stored as yyyy-MM-dd, or as an
            // empty element when null, and the loaders pass that text to ParseNullableDateTime.
            doc.WriteElement("LicenseType", ((int)licenseType).ToString());
            doc.WriteElement("TrialExpiryLaunches", trialExpiryLaunches.ToString());
            doc.WriteElement("TrialExpiryDays", trialExpiryDays.ToString());
            doc.WriteElement("TrialExpiryDate", (trialExpiryDate == null ? "" : AppHelpers.ParseDateOnly(trialExpiryDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("SubscriptionExpiryDays", subscriptionExpiryDays.ToString());
            doc.WriteElement("SubscriptionExpiryDate", (subscriptionExpiryDate == null ? "" : AppHelpers.ParseDateOnly(subscriptionExpiryDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("MaxDailyTicketCount", maxDailyTicketCount.ToString());
            doc.WriteElement("ShowDemoFlags", (showDemoFlags ? "1" : "0"));
            doc.WriteElement("LicenseSuspended", (licenseSuspended ? "1" : "0"));
            doc.WriteElement("LicenseSuspendedMessage", licenseSuspendedMessage);
            doc.EndElement();

            // registration
            doc.StartElement("RegistrationInfo");
            doc.WriteElement("LicenseeCompanyName", licenseeCompanyName);
            doc.WriteElement("LicenseeUserName", licenseeUserName);
            doc.WriteElement("LicenseeUserTitle", licenseeUserTitle);
            doc.WriteElement("LicenseeAddress1", licenseeAddress1);
            doc.WriteElement("LicenseeAddress2", licenseeAddress2);
            doc.WriteElement("LicenseeCity", licenseeCity);
            doc.WriteElement("LicenseeState", licenseeState);
            doc.WriteElement("LicenseePostalCode", licenseePostalCode);
            doc.WriteElement("LicenseeCountry", licenseeCountry);
            doc.WriteElement("LicenseeTelephone", licenseeTelephone);
            doc.EndElement();

            // features
            doc.StartElement("FeatureInfo");
            doc.WriteElement("FeatureCount", LicenseFeaturesList.Count.ToString());
            i = 1;
            foreach (FeatureState item in LicenseFeaturesList)
            {
                doc.WriteElement("Feature" + i.ToString() + "ID", Convert.ToString(item.FeatureID));
                doc.WriteElement("Feature" + i.ToString() + "Status", ((int)(item.FeatureStatus)).ToString());
                i += 1;
            }
            doc.EndElement();


            // tracking
            doc.StartElement("TrackingInfo");
            doc.WriteElement("RegisteredDate", (registeredDate == null ? "" : AppHelpers.ParseDateOnly(registeredDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("FirstUseDate", (firstUseDate == null ? "" : AppHelpers.ParseDateOnly(firstUseDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LastUseDate", (lastUseDate == null ? "" : AppHelpers.ParseDateOnly(lastUseDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LaunchCount", launchCount.ToString());
            doc.WriteElement("LastAuthenticatedDate", (lastAuthenticatedDate == null ? "" : AppHelpers.ParseDateOnly(lastAuthenticatedDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LicenseExpireDate", (licenseExpireDate == null ? "" : AppHelpers.ParseDateOnly(licenseExpireDate).ToString("yyyy-MM-dd")));
            // The exported profile and its hash are written into the file. LoadLicense does not
            // read either back; it only requires the current MachineProfile to be loaded.
            doc.WriteElement("MachineProfile", MachineProfile.ExportProfile());
            doc.WriteElement("MachineSignature", MachineProfile.ComputeProfileHash());
            doc.WriteElement("ActivationCode", activationCode);
            doc.EndElement();

            // storable limited access region
            doc.StartElement("StorageInfo");
            doc.WriteElement("StorageCount", StorageUnitsList.Count.ToString());
            i = 1;
            foreach (StorageUnit item in StorageUnitsList)
            {
                doc.WriteElement("Storage" + i.ToString() + "ID", item.StorageUnitID.ToString());
                doc.WriteElement("Storage" + i.ToString() + "Data", item.StorageUnitData);
                i += 1;
            }
            doc.EndElement();

            // Written outside every section, directly under License. Readers pass only the element
            // name to ReadElement, as they do for every element.
            doc.WriteElement("ExchangeKey", exchangeKey);

            doc.WriteElement("HeaderTimeStamp", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));

            doc.EndElement();
            doc.EndDocument();

            // output license
            string rtnStr = doc.GetXml();

            // release document from memory
            doc.Release();
            doc = null;

            // Release has already been called on the document, so only the returned text remains.
            return rtnStr;
        }

        /// <summary>
        /// Builds a readable summary, exposed through RenderPublicLicense. Enum values are spelled
        /// out as names and the demo flag as True or False. Product codes, the machine profile,
        /// storage units and the exchange key are left out. The output lacks the product codes and
        /// the numeric type and status fields that LoadLicense reads.
        /// </summary>
        private string RenderLicenseSummary()
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            int i = 0;

            // construct license
            LicenseDocument doc = new LicenseDocument();

            doc.StartDocument();
            doc.StartElement("License");
            doc.WriteElement("HeaderTimeStamp", AppHelpers.FormatDateTimeIso(DateTime.Now));

            // product information
            doc.StartElement("ProductInfo");
            doc.WriteElement("DealerCode", dealerCode);
            doc.EndElement();

            // license information
            doc.StartElement("LicenseInfo");
            doc.WriteElement("SerialNumber", serialNumber);
            doc.WriteElement("GroupNumber", groupNumber);
            // Any type other than Perpetual or Subscription, including None, is labelled Trial.
            if (licenseType == LicenseKind.Perpetual)
            {
                doc.WriteElement("LicenseTypeName", "Perpetual");
            }
            else if (licenseType == LicenseKind.Subscription)
            {
                doc.WriteElement("LicenseTypeName", "Subscription");
            }
            else
            {
                doc.WriteElement("LicenseTypeName", "Trial");
            }
            doc.WriteElement("MaxDailyTicketCount", maxDailyTicketCount.ToString());
            doc.WriteElement("ShowDemoFlags", (showDemoFlags ? bool.TrueString : bool.FalseString));
            doc.EndElement();

            // registration
            doc.StartElement("RegistrationInfo");
            doc.WriteElement("LicenseeCompanyName", licenseeCompanyName);
            doc.WriteElement("LicenseeUserName", licenseeUserName);
            doc.WriteElement("LicenseeUserTitle", licenseeUserTitle);
            doc.WriteElement("LicenseeAddress1", licenseeAddress1);
            doc.WriteElement("LicenseeAddress2", licenseeAddress2);
            doc.WriteElement("LicenseeCity", licenseeCity);
            doc.WriteElement("LicenseeState", licenseeState);
            doc.WriteElement("LicenseePostalCode", licenseePostalCode);
            doc.WriteElement("LicenseeCountry", licenseeCountry);
            doc.WriteElement("LicenseeTelephone", licenseeTelephone);
            doc.EndElement();

            // features
            doc.StartElement("FeatureInfo");
            doc.WriteElement("FeatureCount", LicenseFeaturesList.Count.ToString());
            i = 1;
            foreach (FeatureState item in LicenseFeaturesList)
            {
                doc.WriteElement("Feature" + i.ToString() + "ID", Convert.ToString(item.FeatureID));
                // A status matching none of the four named levels is written as NotPermitted.
                if (item.FeatureStatus == FeatureLevel.Active)
                {
                    doc.WriteElement("Feature" + i.ToString() + "StatusName", "Active");
                }
                else if (item.FeatureStatus == FeatureLevel.DisabledButAdvertised)
                {
                    doc.WriteElement("Feature" + i.ToString() + "StatusName", "DisabledButAdvertised");
                }
                else if (item.FeatureStatus == FeatureLevel.DisabledOnly)
                {
                    doc.WriteElement("Feature" + i.ToString() + "StatusName", "DisabledOnly");
                }
                else if (item.FeatureStatus == FeatureLevel.Hidden)
                {
                    doc.WriteElement("Feature" + i.ToString() + "StatusName", "Hidden");
                }
                else
                {
                    doc.WriteElement("Feature" + i.ToString() + "StatusName", "NotPermitted");
                }
                i += 1;
            }
            doc.EndElement();


            // tracking
            doc.StartElement("TrackingInfo");
            doc.WriteElement("RegisteredDate", (registeredDate == null ? "" : AppHelpers.ParseDateOnly(registeredDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("FirstUseDate", (firstUseDate == null ? "" : AppHelpers.ParseDateOnly(firstUseDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LastUseDate", (lastUseDate == null ? "" : AppHelpers.ParseDateOnly(lastUseDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LaunchCount", launchCount.ToString());
            doc.WriteElement("LastAuthenticatedDate", (lastAuthenticatedDate == null ? "" : AppHelpers.ParseDateOnly(lastAuthenticatedDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LicenseExpireDate", (licenseExpireDate == null ? "" : AppHelpers.ParseDateOnly(licenseExpireDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("ActivationCode", activationCode);
            doc.EndElement();

            doc.WriteElement("HeaderTimeStamp", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));

            doc.EndElement();
            doc.EndDocument();

            // output license
            string rtnStr = doc.GetXml();

            // release document from memory
            doc.Release();
            doc = null;

            return rtnStr;
        }

        /// <summary>
        /// Parses decrypted license XML into the fields, then validates them and recomputes the
        /// exchange-key fingerprint. Fields are overwritten as they are read and before any
        /// validation, so a false result leaves the instance holding whatever was parsed up to that
        /// point. licenseActivated is cleared first and is not set here; the caller sets it.
        /// </summary>
        private bool LoadLicense(string licenseData)
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            licenseActivated = false;      // reset license activated flag first

            int i = 0;

            // load
            LicenseDocument doc = new LicenseDocument();

            // When LoadXml fails, the method returns before any license field changes; only
            // licenseActivated has already been cleared.
            if (!doc.LoadXml(licenseData))
            {
                lastError = "Load License Data Failed";
                return false;
            }

            // core info
            string __productCode = doc.ReadElement("ProductCode");
            string __editionCode = doc.ReadElement("EditionCode");
            string __versionCode = doc.ReadElement("VersionCode");
            string __buildCode = doc.ReadElement("BuildCode");

            // In file-loading mode the stored codes become the instance codes, so the four
            // comparisons below can fail only when the instance was built with explicit codes that
            // differ from the file's. For example, a file written for build B2 and loaded by an
            // instance built for B3 fails with Build Not Valid.
            if (loadFromFile)
            {
                productCode = __productCode;
                editionCode = __editionCode;
                versionCode = __versionCode;
                buildCode = __buildCode;
            }


            // validate product
            if (productCode != __productCode)
            {
                lastError = "Product Not Valid";
                return false;
            }

            if (editionCode != __editionCode)
            {
                lastError = "Edition Not Valid";
                return false;
            }

            if (versionCode != __versionCode)
            {
                lastError = "Version Not Valid";
                return false;
            }

            if (buildCode != __buildCode)
            {
                lastError = "Build Not Valid";
                return false;
            }

            // distribution information
            dealerCode = doc.ReadElement("DealerCode");

            // load regional limits
            i = AppHelpers.ParseWholeNumber(doc.ReadElement("RegionCount"));
            // The list is emptied before reading, so a count of zero or less leaves it empty, and
            // the Region Info check further down then fails.
            RegionCodesList.Clear();
            if (i > 0)
            {
                int j = 1;
                while (j <= i)
                {
                    // Country.Undefined is the fallback passed to ToEnumValue, and any GrantAccess
                    // text other than 1 counts as a deny.
                    Country _CountryCode = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("Region" + j.ToString() + "CountryCode")), Country.Undefined);
                    bool _GrantAccess = (doc.ReadElement("Region" + j.ToString() + "GrantAccess") == "1");

                    RegionCode __rc = new RegionCode();
                    __rc.CountryCode = _CountryCode;
                    __rc.GrantAccess = _GrantAccess;

                    // An entry the list already Contains is skipped, and an exception from Add is
                    // swallowed, so the loop continues to the stated count.
                    if (!RegionCodesList.Contains(__rc))
                    {
                        try
                        {
                            RegionCodesList.Add(__rc);
                        }
                        catch
                        {
                            // do nothing
                        }
                    }

                    j += 1;
                }
            }

            // license information
            serialNumber = doc.ReadElement("SerialNumber");
            groupNumber = doc.ReadElement("GroupNumber");
            // The fallback type None is rejected by the License Info check below, as are negative
            // trial limits and a negative ticket count.
            licenseType = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("LicenseType")), LicenseKind.None);
            trialExpiryLaunches = AppHelpers.ParseWholeNumber(doc.ReadElement("TrialExpiryLaunches"));
            trialExpiryDays = AppHelpers.ParseWholeNumber(doc.ReadElement("TrialExpiryDays"));
            trialExpiryDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("TrialExpiryDate"));
            subscriptionExpiryDays = AppHelpers.ParseWholeNumber(doc.ReadElement("SubscriptionExpiryDays"));
            subscriptionExpiryDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("SubscriptionExpiryDate"));
            maxDailyTicketCount = AppHelpers.ParseWholeNumber(doc.ReadElement("MaxDailyTicketCount"));
            showDemoFlags = (doc.ReadElement("ShowDemoFlags") == "1");
            licenseSuspended = (doc.ReadElement("LicenseSuspended") == "1");
            licenseSuspendedMessage = doc.ReadElement("LicenseSuspendedMessage");

            // registration
            licenseeCompanyName = doc.ReadElement("LicenseeCompanyName");
            licenseeUserName = doc.ReadElement("LicenseeUserName");
            licenseeUserTitle = doc.ReadElement("LicenseeUserTitle");
            licenseeAddress1 = doc.ReadElement("LicenseeAddress1");
            licenseeAddress2 = doc.ReadElement("LicenseeAddress2");
            licenseeCity = doc.ReadElement("LicenseeCity");
            licenseeState = doc.ReadElement("LicenseeState");
            licenseePostalCode = doc.ReadElement("LicenseePostalCode");
            licenseeCountry = doc.ReadElement("LicenseeCountry");
            licenseeTelephone = doc.ReadElement("LicenseeTelephone");

            // load features
            i = AppHelpers.ParseWholeNumber(doc.ReadElement("FeatureCount"));
            // Features load the same way as regions. NotPermitted is the fallback status, and
            // GetFeatureStatus reports that status as Feature Not Found.
            LicenseFeaturesList.Clear();
            if (i > 0)
            {
                int j = 1;
                while (j <= i)
                {
                    int m = AppHelpers.ParseWholeNumber(doc.ReadElement("Feature" + j.ToString() + "ID"));
                    FeatureLevel n = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("Feature" + j.ToString() + "Status")), FeatureLevel.NotPermitted);

                    FeatureState b = new FeatureState();
                    b.FeatureID = m;
                    b.FeatureStatus = n;

                    if (!LicenseFeaturesList.Contains(b))
                    {
                        try
                        {
                            LicenseFeaturesList.Add(b);
                        }
                        catch
                        {
                            // do nothing
                        }
                    }

                    j += 1;
                }
            }

            // tracking
            registeredDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("RegisteredDate"));
            firstUseDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("FirstUseDate"));
            lastUseDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LastUseDate"));
            launchCount = AppHelpers.ParseWholeNumber(doc.ReadElement("LaunchCount"));
            lastAuthenticatedDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LastAuthenticatedDate"));
            licenseExpireDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LicenseExpireDate"));

            // activation code
            activationCode = doc.ReadElement("ActivationCode");

            // load restricted region storage
            i = AppHelpers.ParseWholeNumber(doc.ReadElement("StorageCount"));
            // Storage units are loaded without validation, and an empty storage list is accepted,
            // unlike empty region and feature lists.
            StorageUnitsList.Clear();
            if (i > 0)
            {
                int j = 1;
                while (j <= i)
                {
                    int m = AppHelpers.ParseWholeNumber(doc.ReadElement("Storage" + j.ToString() + "ID"));
                    string n = doc.ReadElement("Storage" + j.ToString() + "Data");

                    StorageUnit b = new StorageUnit();
                    b.StorageUnitID = m;
                    b.StorageUnitData = n;

                    if (!StorageUnitsList.Contains(b))
                    {
                        try
                        {
                            StorageUnitsList.Add(b);
                        }
                        catch
                        {
                            // do nothing
                        }
                    }

                    j += 1;
                }
            }

            // exchange key
            exchangeKey = doc.ReadElement("ExchangeKey");

            // release document from memory
            doc.Release();
            doc = null;

            // perform validation
            if ((productCode.Trim().Length == 0 | editionCode.Trim().Length == 0 | versionCode.Trim().Length == 0 | buildCode.Trim().Length == 0))
            {
                // Validation checks the loaded values group by group in a fixed order and stops at
                // the first failing group, so lastError names only the first missing part.
                // Licensee Address2 and State may be blank; the other licensee fields may not.
                lastError = "Product Info Not Detected";
                return false;
            }

            if (dealerCode.Trim().Length == 0)
            {
                lastError = "Dealer Info Not Detected";
                return false;
            }

            if (!(RegionCodesList.Count > 0))
            {
                lastError = "Region Info Not Detected";
                return false;
            }

            if ((serialNumber.Trim().Length == 0 | groupNumber.Trim().Length == 0 | licenseType == LicenseKind.None | trialExpiryLaunches < 0 | trialExpiryDays < 0 | maxDailyTicketCount < 0))
            {
                lastError = "License Info Not Detected";
                return false;
            }

            if ((licenseeCompanyName.Trim().Length == 0 | licenseeUserName.Trim().Length == 0 | licenseeUserTitle.Trim().Length == 0 | licenseeAddress1.Trim().Length == 0 | licenseeCity.Trim().Length == 0 | licenseePostalCode.Trim().Length == 0 | licenseeCountry.Trim().Length == 0 | licenseeTelephone.Trim().Length == 0))
            {
                lastError = "Registration Info Not Detected";
                return false;
            }

            if (!(LicenseFeaturesList.Count > 0))
            {
                lastError = "Feature Info Not Detected";
                return false;
            }

            // Besides the registered and last-authenticated dates and the activation code, this
            // group requires the current MachineProfile to report IsProfileLoaded.
            if ((registeredDate == null | lastAuthenticatedDate == null | activationCode.Trim().Length == 0 | MachineProfile.IsProfileLoaded == false))
            {
                lastError = "Activation Info Not Detected";
                return false;
            }

            if (exchangeKey.Trim().Length == 0)
            {
                lastError = "Exchange Key is Required";
                return false;
            }

            // get exchange key
            StringBuilder sb = new StringBuilder();
            // The fingerprint text is a plain concatenation in exactly this order. Null dates
            // become NA, and the other dates pass through ParseDateOnly and FormatDateTimeIso. The
            // value DecryptLicenseKey returns must equal DecodeWithKey of this string, so adding,
            // removing or reordering a field invalidates existing exchange keys. Launch count,
            // first-use and last-use dates, the trial launch limit, the suspended message and
            // storage units are not part of it, which is why LaunchLicense and storage changes can
            // be written without a new key.
            sb.Append(productCode);
            sb.Append(editionCode);
            sb.Append(versionCode);
            sb.Append(buildCode);
            sb.Append(dealerCode);
            sb.Append(serialNumber);
            sb.Append(groupNumber);
            sb.Append(((int)licenseType).ToString());
            sb.Append(trialExpiryDays.ToString());
            sb.Append((trialExpiryDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(trialExpiryDate))));
            sb.Append(subscriptionExpiryDays.ToString());
            sb.Append((subscriptionExpiryDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(subscriptionExpiryDate))));
            sb.Append(maxDailyTicketCount.ToString());
            sb.Append((showDemoFlags ? "1" : "0"));
            sb.Append((licenseSuspended ? "1" : "0"));
            sb.Append(licenseeCompanyName);
            sb.Append(licenseeUserName);
            sb.Append(licenseeUserTitle);
            sb.Append(licenseeAddress1);
            sb.Append(licenseeAddress2);
            sb.Append(licenseeCity);
            sb.Append(licenseeState);
            sb.Append(licenseePostalCode);
            sb.Append(licenseeCountry);
            sb.Append(licenseeTelephone);
            sb.Append((registeredDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(registeredDate))));
            sb.Append((lastAuthenticatedDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(lastAuthenticatedDate))));
            sb.Append((licenseExpireDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(licenseExpireDate))));
            sb.Append(activationCode);
            // Regions and features are appended last, in list order: country integer plus a 1/0
            // flag, then feature ID plus status integer. The result therefore depends on the order
            // of the items in the file.
            if (RegionCodesList != null && RegionCodesList.Count > 0)
            {
                foreach (var rc in RegionCodesList)
                {
                    sb.Append(((int)(rc.CountryCode)).ToString());
                    sb.Append((rc.GrantAccess ? "1" : "0"));
                }
            }
            if (LicenseFeaturesList != null && LicenseFeaturesList.Count > 0)
            {
                foreach (var lf in LicenseFeaturesList)
                {
                    sb.Append(Convert.ToString(lf.FeatureID));
                    sb.Append(((int)(lf.FeatureStatus)).ToString());
                }
            }

            string s = sb.ToString();

            string c = AppHelpers.DecodeWithKey(s, serialNumber);

            string compareKey = RsaLicenseDecoder.DecryptLicenseKey(exchangeKey);

            // Both sides are upper-cased first, so the comparison ignores letter case.
            if (c.ToUpper() != compareKey.ToUpper())
            {
                lastError = "Exchange Key Mismatched";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the innermost plain request for a serial inquiry. It carries only the caller's
        /// serial and optional activation code, with no product or machine fields, and
        /// CreateSerialInquiry wraps it.
        /// </summary>
        private string RenderSerialInquiryRequest(string mySerialNumber, string myActivationCode)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            // construct inquiry
            LicenseDocument doc = new LicenseDocument();

            doc.StartDocument();
            doc.StartElement("Activation");
            doc.WriteElement("HeaderTimeStamp", AppHelpers.FormatDateTimeIso(DateTime.Now));
            doc.WriteElement("Action", "SerialInquiry");

            // license info
            doc.StartElement("LicenseInfo");
            doc.WriteElement("MySerialNumber", mySerialNumber);
            doc.WriteElement("MyActivationCode", myActivationCode);
            doc.EndElement();

            doc.WriteElement("HeaderTimeStamp", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));

            doc.EndElement();
            doc.EndDocument();

            // output inquiry request
            string rtnStr = doc.GetXml();

            // remove class from memory
            doc.Release();
            doc = null;

            return rtnStr;
        }

        /// <summary>
        /// Reads a decrypted inquiry reply into a new LicenseInfo without touching this instance's
        /// license fields; only lastError changes. It returns null on every failure path.
        /// </summary>
        private LicenseInfo LoadSerialInquiryResponse(string responseData)
        {
            if (!EnsureInitialized())
            {
                return null;
            }

            ClearError();

            // load responseData
            LicenseDocument doc = new LicenseDocument();

            if (doc.LoadXml(responseData) == false)
            {
                lastError = "Serial Number Inquiry Failed: Load Response Data Failed";
                return null;
            }

            // Success must be exactly 1; otherwise the server's ResponseText is appended to the
            // error message.
            bool iSuccess = (doc.ReadElement("Success") == "1");
            string responseTxt = doc.ReadElement("ResponseText");

            if (iSuccess == false)
            {
                lastError = "Serial Number Inquiry Failed: " + responseTxt;
                return null;
            }

            DateTime responseStart = AppHelpers.ParseDateTime(doc.ReadElement("ResponseEffectiveDateTime"));
            DateTime responseExpire = AppHelpers.ParseDateTime(doc.ReadElement("ResponseExpireDateTime"));
            DateTime nowDate = DateTime.Now;
            DateTime nowDateUTC = nowDate.ToUniversalTime();

            // The reply's validity window is compared with the current UTC time and is inclusive
            // at both ends. For example, a window of 10:00 to 10:05 UTC accepts a reply processed
            // at 10:05:00 and rejects one processed at 10:05:01. The parsed window times are
            // compared as ParseDateTime returns them.
            if (nowDateUTC < responseStart || nowDateUTC > responseExpire)
            {
                lastError = "Serial Number Inquiry Failed: Response Not Valid (Outside Valid Time Range)";
                return null;
            }

            LicenseInfo oSerialInfo = new LicenseInfo();

            oSerialInfo.Registered = (doc.ReadElement("Registered") == "1");
            oSerialInfo.ProductCode = doc.ReadElement("ProductCode");
            oSerialInfo.EditionCode = doc.ReadElement("EditionCode");
            oSerialInfo.VersionCode = doc.ReadElement("VersionCode");
            oSerialInfo.BuildCode = doc.ReadElement("BuildCode");
            oSerialInfo.DealerCode = doc.ReadElement("DealerCode");
            oSerialInfo.SerialNumber = doc.ReadElement("SerialNumber");
            oSerialInfo.GroupNumber = doc.ReadElement("GroupNumber");
            oSerialInfo.LicenseType = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("LicenseType")), LicenseKind.None);
            oSerialInfo.LicenseExpireDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LicenseExpireDate"));
            oSerialInfo.ActivationCode = doc.ReadElement("ActivationCode");
            oSerialInfo.LicenseeCompanyName = doc.ReadElement("LicenseeCompanyName");
            oSerialInfo.LicenseeUserName = doc.ReadElement("LicenseeUserName");
            oSerialInfo.LicenseeUserTitle = doc.ReadElement("LicenseeUserTitle");
            oSerialInfo.LicenseeAddress1 = doc.ReadElement("LicenseeAddress1");
            oSerialInfo.LicenseeAddress2 = doc.ReadElement("LicenseeAddress2");
            oSerialInfo.LicenseeCity = doc.ReadElement("LicenseeCity");
            oSerialInfo.LicenseeState = doc.ReadElement("LicenseeState");
            oSerialInfo.LicenseePostalCode = doc.ReadElement("LicenseePostalCode");
            oSerialInfo.LicenseeCountry = doc.ReadElement("LicenseeCountry");
            oSerialInfo.LicenseeTelephone = doc.ReadElement("LicenseeTelephone");
            oSerialInfo.ExchangeKey = doc.ReadElement("ExchangeKey");

            // release memory
            doc.Release();
            doc = null;

            // check serial number validity
            if (oSerialInfo.DealerCode.Trim().Length == 0)
            {
                // Unlike the license loaders, this reader reads the product codes but does not
                // compare them with the instance's codes, and licensee fields may be blank.
                lastError = "Inquire Serial Number Failed: Dealer Info Not Detected";
                return null;
            }

            if ((oSerialInfo.SerialNumber.Trim().Length == 0 | oSerialInfo.GroupNumber.Trim().Length == 0 | oSerialInfo.LicenseType == LicenseKind.None))
            {
                lastError = "Inquire Serial Number Failed: License Info Not Detected";
                return null;
            }

            if (oSerialInfo.ExchangeKey.Trim().Length == 0)
            {
                lastError = "Inquire Serial Number Failed: Exchange Key is Required";
                return null;
            }

            // get exchange key
            StringBuilder sb = new StringBuilder();
            // This fingerprint is shorter than the license loaders' one: product codes, dealer,
            // serial, group, type, expire date, activation code and licensee fields, keyed by the
            // reply's own serial number.
            sb.Append(oSerialInfo.ProductCode);
            sb.Append(oSerialInfo.EditionCode);
            sb.Append(oSerialInfo.VersionCode);
            sb.Append(oSerialInfo.BuildCode);
            sb.Append(oSerialInfo.DealerCode);
            sb.Append(oSerialInfo.SerialNumber);
            sb.Append(oSerialInfo.GroupNumber);
            sb.Append(((int)oSerialInfo.LicenseType).ToString());
            sb.Append((oSerialInfo.LicenseExpireDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(oSerialInfo.LicenseExpireDate))));
            sb.Append(oSerialInfo.ActivationCode);
            sb.Append(oSerialInfo.LicenseeCompanyName);
            sb.Append(oSerialInfo.LicenseeUserName);
            sb.Append(oSerialInfo.LicenseeUserTitle);
            sb.Append(oSerialInfo.LicenseeAddress1);
            sb.Append(oSerialInfo.LicenseeAddress2);
            sb.Append(oSerialInfo.LicenseeCity);
            sb.Append(oSerialInfo.LicenseeState);
            sb.Append(oSerialInfo.LicenseePostalCode);
            sb.Append(oSerialInfo.LicenseeCountry);
            sb.Append(oSerialInfo.LicenseeTelephone);

            string s = sb.ToString();

            string c = AppHelpers.DecodeWithKey(s, oSerialInfo.SerialNumber);

            string compareKey = RsaLicenseDecoder.DecryptLicenseKey(oSerialInfo.ExchangeKey);

            if (c.ToUpper() != compareKey.ToUpper())
            {
                lastError = "Inquire Serial Number Failed: Exchange Key Mismatched";
                return null;
            }

            return oSerialInfo;
        }

        /// <summary>
        /// Builds the innermost activation request from the caller's serial and licensee details,
        /// the instance's product codes, the machine's region country, the current tracking values
        /// and the machine profile. CreateActivation and CreateRegistration wrap it.
        /// </summary>
        private string RenderActivationRequest(string mySerialNumber, string myCompanyName, string myUserName, string myUserTitle, string myAddress1, string myAddress2, string myCity, string myState, string myPostalCode, string myCountry, string myTelephone)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            // construct register action request
            LicenseDocument doc = new LicenseDocument();

            doc.StartDocument();
            doc.StartElement("Activation");
            doc.WriteElement("HeaderTimeStamp", AppHelpers.FormatDateTimeIso(DateTime.Now));
            doc.WriteElement("Action", "Activation");

            // product info
            doc.StartElement("ProductInfo");
            doc.WriteElement("MyProductCode", productCode);
            doc.WriteElement("MyEditionCode", editionCode);
            doc.WriteElement("MyVersionCode", versionCode);
            doc.WriteElement("MyBuildCode", buildCode);
            doc.EndElement();

            // destination country
            doc.StartElement("RegionInfo");
            // The country comes from GetCultureCode (a Machine.key override or the current
            // culture) and is sent as the Country enum's integer value; Undefined is sent when no
            // region can be determined.
            doc.WriteElement("MyRegionCountryCode", ((int)GetRegionCountry()).ToString());
            doc.EndElement();

            // license info
            doc.StartElement("LicenseInfo");
            doc.WriteElement("MySerialNumber", mySerialNumber);
            doc.EndElement();

            // registration
            doc.StartElement("RegistrationInfo");
            doc.WriteElement("MyLicenseeCompanyName", myCompanyName);
            doc.WriteElement("MyLicenseeUserName", myUserName);
            doc.WriteElement("MyLicenseeUserTitle", myUserTitle);
            doc.WriteElement("MyLicenseeAddress1", myAddress1);
            doc.WriteElement("MyLicenseeAddress2", myAddress2);
            doc.WriteElement("MyLicenseeCity", myCity);
            doc.WriteElement("MyLicenseeState", myState);
            doc.WriteElement("MyLicenseePostalCode", myPostalCode);
            doc.WriteElement("MyLicenseeCountry", myCountry);
            doc.WriteElement("MyLicenseeTelephone", myTelephone);
            doc.EndElement();

            // tracking
            doc.StartElement("TrackingInfo");
            doc.WriteElement("RegisteredDate", (registeredDate == null ? "" : AppHelpers.ParseDateOnly(registeredDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("FirstUseDate", (firstUseDate == null ? "" : AppHelpers.ParseDateOnly(firstUseDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LastUseDate", (lastUseDate == null ? "" : AppHelpers.ParseDateOnly(lastUseDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LaunchCount", launchCount.ToString());
            doc.WriteElement("LastAuthenticatedDate", (lastAuthenticatedDate == null ? "" : AppHelpers.ParseDateOnly(lastAuthenticatedDate).ToString("yyyy-MM-dd")));
            doc.WriteElement("LicenseExpireDate", (licenseExpireDate == null ? "" : AppHelpers.ParseDateOnly(licenseExpireDate).ToString("yyyy-MM-dd")));
            // The profile export also travels separately in the E3 layer of the envelope that the
            // Create methods build.
            doc.WriteElement("MachineProfile", MachineProfile.ExportProfile());
            doc.WriteElement("MachineSignature", MachineProfile.ComputeProfileHash());
            doc.WriteElement("ActivationCode", activationCode);
            doc.EndElement();

            doc.WriteElement("HeaderTimeStamp", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));

            doc.EndElement();
            doc.EndDocument();

            // output action request
            string rtnStr = doc.GetXml();

            // remove class from memory
            doc.Release();
            doc = null;

            return rtnStr;
        }

        /// <summary>
        /// Applies a decrypted activation reply to the instance: the validity window, the product
        /// codes, then the full set of license fields, followed by the same completeness checks and
        /// fingerprint comparison as LoadLicense. It also seeds the session storage units from
        /// subscriptionExpiryDays. Fields and storage units change before validation, so a false
        /// result can leave them updated in memory but not written; CompleteActivation writes only
        /// after success.
        /// </summary>
        private bool LoadActivationResponse(string responseData)
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            int i = 0;

            // load licenseData
            LicenseDocument doc = new LicenseDocument();

            if (doc.LoadXml(responseData) == false)
            {
                lastError = "Activate License Failed: Load Response Data Failed";
                return false;
            }

            bool iSuccess = (doc.ReadElement("Success") == "1");
            string responseTxt = doc.ReadElement("ResponseText");

            if (iSuccess == false)
            {
                lastError = "Activate License Failed: " + responseTxt;
                return false;
            }

            DateTime responseStart = AppHelpers.ParseDateTime(doc.ReadElement("ResponseEffectiveDateTime"));
            DateTime responseExpire = AppHelpers.ParseDateTime(doc.ReadElement("ResponseExpireDateTime"));
            DateTime nowDate = DateTime.Now;
            DateTime nowDateUTC = nowDate.ToUniversalTime();

            if (nowDateUTC < responseStart || nowDateUTC > responseExpire)
            {
                lastError = "Activate License Failed: Response Not Valid";
                return false;
            }

            // product verification
            string __productCode = doc.ReadElement("ProductCode");
            string __editionCode = doc.ReadElement("EditionCode");
            string __versionCode = doc.ReadElement("VersionCode");
            string __buildCode = doc.ReadElement("BuildCode");

            // Each local code must equal the reply's code and be non-blank, so an instance whose
            // codes were blanked by the tamper check cannot be activated. The message shows both
            // values.
            if (productCode != __productCode || productCode.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Product Not Valid (" + productCode + " <> " + __productCode + ")";
                return false;
            }

            if (editionCode != __editionCode || editionCode.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Edition Not Valid (" + editionCode + " <> " + __editionCode + ")";
                return false;
            }

            if (versionCode != __versionCode || versionCode.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Version Not Valid (" + versionCode + " <> " + __versionCode + ")";
                return false;
            }

            if (buildCode != __buildCode || buildCode.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Build Not Valid (" + buildCode + " <> " + __buildCode + ")";
                return false;
            }

            // distribution information
            dealerCode = doc.ReadElement("DealerCode");

            // load regional limits
            i = AppHelpers.ParseWholeNumber(doc.ReadElement("RegionCount"));
            RegionCodesList.Clear();
            if (i > 0)
            {
                int j = 1;
                while (j <= i)
                {
                    Country _CountryCode = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("Region" + j.ToString() + "CountryCode")), Country.Undefined);
                    bool _GrantAccess = (doc.ReadElement("Region" + j.ToString() + "GrantAccess") == "1");

                    RegionCode __rc = new RegionCode();
                    __rc.CountryCode = _CountryCode;
                    __rc.GrantAccess = _GrantAccess;

                    if (!RegionCodesList.Contains(__rc))
                    {
                        try
                        {
                            RegionCodesList.Add(__rc);
                        }
                        catch
                        {
                            // do nothing
                        }
                    }

                    j += 1;
                }
            }

            // license information
            serialNumber = doc.ReadElement("SerialNumber");
            groupNumber = doc.ReadElement("GroupNumber");
            licenseType = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("LicenseType")), LicenseKind.None);
            trialExpiryLaunches = AppHelpers.ParseWholeNumber(doc.ReadElement("TrialExpiryLaunches"));
            trialExpiryDays = AppHelpers.ParseWholeNumber(doc.ReadElement("TrialExpiryDays"));
            trialExpiryDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("TrialExpiryDate"));
            subscriptionExpiryDays = AppHelpers.ParseWholeNumber(doc.ReadElement("SubscriptionExpiryDays"));
            subscriptionExpiryDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("SubscriptionExpiryDate"));
            maxDailyTicketCount = AppHelpers.ParseWholeNumber(doc.ReadElement("MaxDailyTicketCount"));
            showDemoFlags = (doc.ReadElement("ShowDemoFlags") == "1");
            licenseSuspended = (doc.ReadElement("LicenseSuspended") == "1");
            licenseSuspendedMessage = doc.ReadElement("LicenseSuspendedMessage");

            // registration
            licenseeCompanyName = doc.ReadElement("LicenseeCompanyName");
            licenseeUserName = doc.ReadElement("LicenseeUserName");
            licenseeUserTitle = doc.ReadElement("LicenseeUserTitle");
            licenseeAddress1 = doc.ReadElement("LicenseeAddress1");
            licenseeAddress2 = doc.ReadElement("LicenseeAddress2");
            licenseeCity = doc.ReadElement("LicenseeCity");
            licenseeState = doc.ReadElement("LicenseeState");
            licenseePostalCode = doc.ReadElement("LicenseePostalCode");
            licenseeCountry = doc.ReadElement("LicenseeCountry");
            licenseeTelephone = doc.ReadElement("LicenseeTelephone");

            // load features
            i = AppHelpers.ParseWholeNumber(doc.ReadElement("FeatureCount"));
            LicenseFeaturesList.Clear();
            if (i > 0)
            {
                int j = 1;
                while (j <= i)
                {
                    int m = AppHelpers.ParseWholeNumber(doc.ReadElement("Feature" + j.ToString() + "ID"));
                    FeatureLevel n = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("Feature" + j.ToString() + "Status")), FeatureLevel.NotPermitted);

                    FeatureState b = new FeatureState();
                    b.FeatureID = m;
                    b.FeatureStatus = n;

                    if (!LicenseFeaturesList.Contains(b))
                    {
                        try
                        {
                            LicenseFeaturesList.Add(b);
                        }
                        catch
                        {
                            // do nothing
                        }
                    }

                    j += 1;
                }
            }

            // tracking
            if (registeredDate == null)
            {
                // Local tracking values take precedence. The reply fills the registered, first-use
                // and last-use dates and the launch count only where the instance still has none
                // (null, or zero for the count), so values already held locally are kept.
                registeredDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("RegisteredDate"));
            }
            if (firstUseDate == null)
            {
                firstUseDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("FirstUseDate"));
            }
            if (lastUseDate == null)
            {
                lastUseDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LastUseDate"));
            }
            if (launchCount == 0)
            {
                launchCount = AppHelpers.ParseWholeNumber(doc.ReadElement("LaunchCount"));
            }
            // The last-authenticated and license-expire dates are taken from the reply whenever
            // this point is reached.
            lastAuthenticatedDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LastAuthenticatedDate"));
            licenseExpireDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LicenseExpireDate"));

            // activation code
            activationCode = doc.ReadElement("ActivationCode");

            // data items used by uac security indicator
            if (subscriptionExpiryDays > 0)
            {
                // subscription expire days > 0, turn on uac account control
                SetStorageUnit(999996, bool.TrueString);
                // Seeds the session units that ApplyStorageAction reads. 999996 holds the enable
                // flag, 999995 the session limit taken from subscriptionExpiryDays, 999994 the
                // session count reset to 0, and 999993 the credential list, emptied. For example,
                // SubscriptionExpiryDays 3 stores True, 3, 0 and an empty list, and
                // ApplyStorageAction then admits up to three credentials.
                SetStorageUnit(999995, subscriptionExpiryDays.ToString());
                SetStorageUnit(999994, "0");
                SetStorageUnit(999993, "");
            }
            else
            {
                // subscription expire days == 0 or < 0, remove uac account control
                SetStorageUnit(999996, bool.FalseString);
                // With zero or negative days the flag is False, which makes ApplyStorageAction use
                // a limit of one session. 999995 still stores the absolute day count; for example,
                // -4 stores 4.
                SetStorageUnit(999995, AppHelpers.AbsoluteInt(subscriptionExpiryDays).ToString());
                SetStorageUnit(999994, "0");
                SetStorageUnit(999993, "");
            }

            // exchange key
            exchangeKey = doc.ReadElement("ExchangeKey");

            // release document from memory
            doc.Release();
            doc = null;

            // perform validation
            if (dealerCode.Trim().Length == 0)
            {
                // The product codes were already checked against the reply above, so validation
                // here starts at the dealer code.
                lastError = "Activate License Failed: Dealer Info Not Detected";
                return false;
            }

            if (!(RegionCodesList.Count > 0))
            {
                lastError = "Activate License Failed: Region Info Not Detected";
                return false;
            }

            if ((serialNumber.Trim().Length == 0 | groupNumber.Trim().Length == 0 | licenseType == LicenseKind.None | trialExpiryLaunches < 0 | trialExpiryDays < 0 | maxDailyTicketCount < 0))
            {
                lastError = "Activate License Failed: License Info Not Detected";
                return false;
            }

            if ((licenseeCompanyName.Trim().Length == 0 | licenseeUserName.Trim().Length == 0 | licenseeUserTitle.Trim().Length == 0 | licenseeAddress1.Trim().Length == 0 | licenseeCity.Trim().Length == 0 | licenseePostalCode.Trim().Length == 0 | licenseeCountry.Trim().Length == 0 | licenseeTelephone.Trim().Length == 0))
            {
                lastError = "Activate License Failed: Registration Info Not Detected";
                return false;
            }

            if (!(LicenseFeaturesList.Count > 0))
            {
                lastError = "Activate License Failed: Feature Info Not Detected";
                return false;
            }

            // Unlike LoadLicense, this loader does not require the machine profile here. The dates
            // and the activation code are checked separately, so each gets its own message.
            if ((registeredDate == null | lastAuthenticatedDate == null))
            {
                lastError = "Activate License Failed: Register Date or Last Authenticate Date Not Detected";
                return false;
            }

            if (activationCode.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Activation Code Not Detected";
                return false;
            }

            if (exchangeKey.Trim().Length == 0)
            {
                lastError = "Exchange Key is Required";
                return false;
            }

            // get exchange key
            StringBuilder sb = new StringBuilder();
            // Same field order as LoadLicense's fingerprint, so once this state is written,
            // loading the file rebuilds the same string.
            sb.Append(productCode);
            sb.Append(editionCode);
            sb.Append(versionCode);
            sb.Append(buildCode);
            sb.Append(dealerCode);
            sb.Append(serialNumber);
            sb.Append(groupNumber);
            sb.Append(((int)licenseType).ToString());
            sb.Append(trialExpiryDays.ToString());
            sb.Append((trialExpiryDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(trialExpiryDate))));
            sb.Append(subscriptionExpiryDays.ToString());
            sb.Append((subscriptionExpiryDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(subscriptionExpiryDate))));
            sb.Append(maxDailyTicketCount.ToString());
            sb.Append((showDemoFlags ? "1" : "0"));
            sb.Append((licenseSuspended ? "1" : "0"));
            sb.Append(licenseeCompanyName);
            sb.Append(licenseeUserName);
            sb.Append(licenseeUserTitle);
            sb.Append(licenseeAddress1);
            sb.Append(licenseeAddress2);
            sb.Append(licenseeCity);
            sb.Append(licenseeState);
            sb.Append(licenseePostalCode);
            sb.Append(licenseeCountry);
            sb.Append(licenseeTelephone);
            sb.Append((registeredDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(registeredDate))));
            sb.Append((lastAuthenticatedDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(lastAuthenticatedDate))));
            sb.Append((licenseExpireDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(licenseExpireDate))));
            sb.Append(activationCode);
            if (RegionCodesList != null && RegionCodesList.Count > 0)
            {
                foreach (var rc in RegionCodesList)
                {
                    sb.Append(((int)(rc.CountryCode)).ToString());
                    sb.Append((rc.GrantAccess ? "1" : "0"));
                }
            }
            if (LicenseFeaturesList != null && LicenseFeaturesList.Count > 0)
            {
                foreach (var lf in LicenseFeaturesList)
                {
                    sb.Append(Convert.ToString(lf.FeatureID));
                    sb.Append(((int)(lf.FeatureStatus)).ToString());
                }
            }

            string s = sb.ToString();

            string c = AppHelpers.DecodeWithKey(s, serialNumber);

            string compareKey = RsaLicenseDecoder.DecryptLicenseKey(exchangeKey);

            if (c.ToUpper() != compareKey.ToUpper())
            {
                lastError = "Exchange Key Mismatched";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the plain de-activation request from the stored serial and activation code;
        /// CreateDeActivation checks that both are present before calling it.
        /// </summary>
        private string RenderDeActivationRequest()
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            // construct action request
            LicenseDocument doc = new LicenseDocument();

            doc.StartDocument();
            doc.StartElement("Activation");
            doc.WriteElement("HeaderTimeStamp", AppHelpers.FormatDateTimeIso(DateTime.Now));
            doc.WriteElement("Action", "DeActivation");

            // license info
            doc.StartElement("LicenseInfo");
            doc.WriteElement("MySerialNumber", serialNumber);
            doc.WriteElement("MyActivationCode", activationCode);
            doc.EndElement();

            doc.WriteElement("HeaderTimeStamp", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));

            doc.EndElement();
            doc.EndDocument();

            // output action request
            string rtnStr = doc.GetXml();

            // remove class from memory
            doc.Release();
            doc = null;

            return rtnStr;
        }

        /// <summary>
        /// Applies a de-activation reply. After the validity window and product checks, the reply
        /// must echo the instance's serial and activation code and report LicenseSuspended as 1.
        /// Only the suspended flag, its message and the last-authenticated date change; the other
        /// fields keep their loaded values.
        /// </summary>
        private bool LoadDeActivationResponse(string responseData)
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            // load licenseData
            LicenseDocument doc = new LicenseDocument();

            if (doc.LoadXml(responseData) == false)
            {
                lastError = "De-Activate License Failed: Load Response Data Failed";
                return false;
            }

            bool iSuccess = (doc.ReadElement("Success") == "1");
            string responseTxt = doc.ReadElement("ResponseText");

            if (iSuccess == false)
            {
                lastError = "De-Activate License Failed: " + responseTxt;
                return false;
            }

            DateTime responseStart = AppHelpers.ParseDateTime(doc.ReadElement("ResponseEffectiveDateTime"));
            DateTime responseExpire = AppHelpers.ParseDateTime(doc.ReadElement("ResponseExpireDateTime"));
            DateTime nowDate = DateTime.Now;
            DateTime nowDateUTC = nowDate.ToUniversalTime();

            if (nowDateUTC < responseStart || nowDateUTC > responseExpire)
            {
                lastError = "De-Activate License Failed: Response Not Valid";
                return false;
            }

            // product verification
            string __productCode = doc.ReadElement("ProductCode");
            string __editionCode = doc.ReadElement("EditionCode");
            string __versionCode = doc.ReadElement("VersionCode");
            string __buildCode = doc.ReadElement("BuildCode");

            if (productCode != __productCode || productCode.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Product Not Valid";
                return false;
            }

            if (editionCode != __editionCode || editionCode.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Edition Not Valid";
                return false;
            }

            if (versionCode != __versionCode || versionCode.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Version Not Valid";
                return false;
            }

            if (buildCode != __buildCode || buildCode.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Build Not Valid";
                return false;
            }

            // license verification
            string __serialNumber = doc.ReadElement("SerialNumber");
            string __activationCode = doc.ReadElement("ActivationCode");

            // Serial and activation code must match exactly, including letter case.
            if (__serialNumber != serialNumber)
            {
                lastError = "De-Activate License Failed: Serial Number Not Valid";
                return false;
            }

            if (__activationCode != activationCode)
            {
                lastError = "De-Activate License Failed: Activation Code Not Valid";
                return false;
            }

            // An accepted reply must mark the license suspended; any other value fails.
            if (doc.ReadElement("LicenseSuspended") != "1")
            {
                lastError = "De-Activate License Failed: License Was Not Suspended";
                return false;
            }

            // Once CompleteDeActivation writes the file, this flag makes the next
            // LoadAndValidateLicense fail with License Already Deactivated.
            licenseSuspended = true;
            licenseSuspendedMessage = doc.ReadElement("LicenseSuspendedMessage");
            lastAuthenticatedDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LastAuthenticatedDate"));

            // release memory
            doc.Release();
            doc = null;

            return true;
        }

        /// <summary>
        /// Plain authentication request built from the stored serial and activation code;
        /// CreateAuthentication wraps it.
        /// </summary>
        private string RenderAuthenticationRequest()
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            // construct action request
            LicenseDocument doc = new LicenseDocument();

            doc.StartDocument();
            doc.StartElement("Activation");
            doc.WriteElement("HeaderTimeStamp", AppHelpers.FormatDateTimeIso(DateTime.Now));
            doc.WriteElement("Action", "Authentication");

            // license info
            doc.StartElement("LicenseInfo");
            doc.WriteElement("MySerialNumber", serialNumber);
            doc.WriteElement("MyActivationCode", activationCode);
            doc.EndElement();

            doc.WriteElement("HeaderTimeStamp", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));

            doc.EndElement();
            doc.EndDocument();

            // output action request
            string rtnStr = doc.GetXml();

            // remove class from memory
            doc.Release();
            doc = null;

            return rtnStr;
        }

        /// <summary>
        /// Applies an authentication reply incrementally. After the validity window, product,
        /// serial and activation-code checks, each field is replaced only when the reply's matching
        /// &lt;Name&gt;Updated element is 1. The last-authenticated date and the exchange key are
        /// replaced unconditionally. The completeness checks and the fingerprint comparison then
        /// run on the merged values, so the reply's exchange key must match the merged state as a
        /// whole.
        /// </summary>
        private bool LoadAuthenticationResponse(string responseData)
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            int i = 0;

            // load licenseData
            LicenseDocument doc = new LicenseDocument();

            if (doc.LoadXml(responseData) == false)
            {
                lastError = "Authenticate License Failed: Load Response Data Failed";
                return false;
            }

            bool iSuccess = (doc.ReadElement("Success") == "1");
            string responseTxt = doc.ReadElement("ResponseText");

            if (iSuccess == false)
            {
                lastError = "Authenticate License Failed: " + responseTxt;
                return false;
            }

            DateTime responseStart = AppHelpers.ParseDateTime(doc.ReadElement("ResponseEffectiveDateTime"));
            DateTime responseExpire = AppHelpers.ParseDateTime(doc.ReadElement("ResponseExpireDateTime"));
            DateTime nowDate = DateTime.Now;
            DateTime nowDateUTC = nowDate.ToUniversalTime();

            if (nowDateUTC < responseStart || nowDateUTC > responseExpire)
            {
                lastError = "Authenticate License Failed: Response Not Valid";
                return false;
            }

            // product verification
            string __productCode = doc.ReadElement("ProductCode");
            string __editionCode = doc.ReadElement("EditionCode");
            string __versionCode = doc.ReadElement("VersionCode");
            string __buildCode = doc.ReadElement("BuildCode");

            if (productCode != __productCode || productCode.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Product Not Valid (" + productCode + " <> " + __productCode + ")";
                return false;
            }

            if (editionCode != __editionCode || editionCode.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Edition Not Valid (" + editionCode + " <> " + __editionCode + ")";
                return false;
            }

            if (versionCode != __versionCode || versionCode.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Version Not Valid (" + versionCode + " <> " + __versionCode + ")";
                return false;
            }

            if (buildCode != __buildCode || buildCode.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Build Not Valid (" + buildCode + " <> " + __buildCode + ")";
                return false;
            }

            // license verification
            string __serialNumber = doc.ReadElement("SerialNumber");
            string __activationCode = doc.ReadElement("ActivationCode");

            // The non-short-circuit | evaluates both sides, and a blank local serial fails even
            // when the reply echoes it.
            if (__serialNumber != serialNumber | serialNumber.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Serial Number Did Not Match (" + serialNumber + " <> " + __serialNumber + ")";
                return false;
            }

            if (__activationCode != activationCode | activationCode.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Activation Code Did Not Match (" + activationCode + " <> " + __activationCode + ")";
                return false;
            }

            // always update last auth date
            lastAuthenticatedDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LastAuthenticatedDate"));

            // determine and update info
            if (doc.ReadElement("DealerCodeUpdated") == "1")
            {
                dealerCode = doc.ReadElement("DealerCode");
            }

            // A RegionListUpdated of 1 replaces the whole region list, so the reply has to carry
            // every region, not only the changed ones.
            if (doc.ReadElement("RegionListUpdated") == "1")
            {
                // load regional limits
                i = AppHelpers.ParseWholeNumber(doc.ReadElement("RegionCount"));
                RegionCodesList.Clear();
                if (i > 0)
                {
                    int j = 1;
                    while (j <= i)
                    {
                        Country _CountryCode = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("Region" + j.ToString() + "CountryCode")), Country.Undefined);
                        bool _GrantAccess = (doc.ReadElement("Region" + j.ToString() + "GrantAccess") == "1");

                        RegionCode __rc = new RegionCode();
                        __rc.CountryCode = _CountryCode;
                        __rc.GrantAccess = _GrantAccess;

                        if (!RegionCodesList.Contains(__rc))
                        {
                            try
                            {
                                RegionCodesList.Add(__rc);
                            }
                            catch
                            {
                                // do nothing
                            }
                        }

                        j += 1;
                    }
                }
            }

            if (doc.ReadElement("GroupNumberUpdated") == "1")
            {
                groupNumber = doc.ReadElement("GroupNumber");
            }
            if (doc.ReadElement("LicenseTypeUpdated") == "1")
            {
                licenseType = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("LicenseType")), LicenseKind.None);
            }
            if (doc.ReadElement("TrialExpiryLaunchesUpdated") == "1")
            {
                trialExpiryLaunches = AppHelpers.ParseWholeNumber(doc.ReadElement("TrialExpiryLaunches"));
            }
            if (doc.ReadElement("TrialExpiryDaysUpdated") == "1")
            {
                trialExpiryDays = AppHelpers.ParseWholeNumber(doc.ReadElement("TrialExpiryDays"));
            }
            if (doc.ReadElement("TrialExpiryDateUpdated") == "1")
            {
                trialExpiryDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("TrialExpiryDate"));
            }
            if (doc.ReadElement("SubscriptionExpiryDaysUpdated") == "1")
            {
                // v records whether sessions were disabled before the update. When the days go
                // from zero or less to a positive number, the session count and credentials are
                // reset; when they were already positive, only the limit changes and open sessions
                // stay. For example, going from 3 to 5 keeps two open sessions and raises the
                // limit to 5, while going from 0 to 5 clears them.
                bool v = (subscriptionExpiryDays <= 0);
                subscriptionExpiryDays = AppHelpers.ParseWholeNumber(doc.ReadElement("SubscriptionExpiryDays"));

                if (subscriptionExpiryDays > 0)
                {
                    // subscription expire days > 0, turn on uac account control
                    SetStorageUnit(999996, bool.TrueString);
                    SetStorageUnit(999995, subscriptionExpiryDays.ToString());

                    if (v)
                    {
                        // original subscription days = 0, reset count down tracker
                        SetStorageUnit(999994, "0");
                        SetStorageUnit(999993, "");
                    }
                }
                else
                {
                    // subscription expire days == 0 or < 0, remove uac account control
                    SetStorageUnit(999996, bool.FalseString);
                    // Dropping to zero or less turns the flag off and clears the sessions,
                    // whatever the previous value was.
                    SetStorageUnit(999995, AppHelpers.AbsoluteInt(subscriptionExpiryDays).ToString());
                    SetStorageUnit(999994, "0");
                    SetStorageUnit(999993, "");
                }
            }
            if (doc.ReadElement("SubscriptionExpiryDateUpdated") == "1")
            {
                subscriptionExpiryDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("SubscriptionExpiryDate"));
            }
            if (doc.ReadElement("MaxDailyTicketCountUpdated") == "1")
            {
                maxDailyTicketCount = AppHelpers.ParseWholeNumber(doc.ReadElement("MaxDailyTicketCount"));
            }
            if (doc.ReadElement("ShowDemoFlagsUpdated") == "1")
            {
                showDemoFlags = (doc.ReadElement("ShowDemoFlags") == "1");
            }
            if (doc.ReadElement("LicenseSuspendedUpdated") == "1")
            {
                licenseSuspended = (doc.ReadElement("LicenseSuspended") == "1");
            }
            if (doc.ReadElement("LicenseSuspendedMessageUpdated") == "1")
            {
                licenseSuspendedMessage = doc.ReadElement("LicenseSuspendedMessage");
            }
            if (doc.ReadElement("LicenseeCompanyNameUpdated") == "1")
            {
                licenseeCompanyName = doc.ReadElement("LicenseeCompanyName");
            }
            if (doc.ReadElement("LicenseeUserNameUpdated") == "1")
            {
                licenseeUserName = doc.ReadElement("LicenseeUserName");
            }
            if (doc.ReadElement("LicenseeUserTitleUpdated") == "1")
            {
                licenseeUserTitle = doc.ReadElement("LicenseeUserTitle");
            }
            if (doc.ReadElement("LicenseeAddress1Updated") == "1")
            {
                licenseeAddress1 = doc.ReadElement("LicenseeAddress1");
            }
            if (doc.ReadElement("LicenseeAddress2Updated") == "1")
            {
                licenseeAddress2 = doc.ReadElement("LicenseeAddress2");
            }
            if (doc.ReadElement("LicenseeCityUpdated") == "1")
            {
                licenseeCity = doc.ReadElement("LicenseeCity");
            }
            if (doc.ReadElement("LicenseeStateUpdated") == "1")
            {
                licenseeState = doc.ReadElement("LicenseeState");
            }
            if (doc.ReadElement("LicenseePostalCodeUpdated") == "1")
            {
                licenseePostalCode = doc.ReadElement("LicenseePostalCode");
            }
            if (doc.ReadElement("LicenseeCountryUpdated") == "1")
            {
                licenseeCountry = doc.ReadElement("LicenseeCountry");
            }
            if (doc.ReadElement("LicenseeTelephoneUpdated") == "1")
            {
                licenseeTelephone = doc.ReadElement("LicenseeTelephone");
            }
            // A FeatureListUpdated of 1 replaces the whole feature list, as with regions.
            if (doc.ReadElement("FeatureListUpdated") == "1")
            {
                // load features
                i = AppHelpers.ParseWholeNumber(doc.ReadElement("FeatureCount"));
                LicenseFeaturesList.Clear();
                if (i > 0)
                {
                    int j = 1;
                    while (j <= i)
                    {
                        int m = AppHelpers.ParseWholeNumber(doc.ReadElement("Feature" + j.ToString() + "ID"));
                        FeatureLevel n = AppHelpers.ToEnumValue(AppHelpers.ParseWholeNumber(doc.ReadElement("Feature" + j.ToString() + "Status")), FeatureLevel.NotPermitted);

                        FeatureState b = new FeatureState();
                        b.FeatureID = m;
                        b.FeatureStatus = n;

                        if (!LicenseFeaturesList.Contains(b))
                        {
                            try
                            {
                                LicenseFeaturesList.Add(b);
                            }
                            catch
                            {
                                // do nothing
                            }
                        }

                        j += 1;
                    }
                }
            }
            if (doc.ReadElement("LicenseExpireDateUpdated") == "1")
            {
                licenseExpireDate = AppHelpers.ParseNullableDateTime(doc.ReadElement("LicenseExpireDate"));
            }

            // exchange key always updated
            exchangeKey = doc.ReadElement("ExchangeKey");

            // release document from memory
            doc.Release();
            // Validation starts only after the document is released, and it checks the merged
            // in-memory values rather than the reply alone.
            doc = null;

            // perform validation
            if (dealerCode.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Dealer Info Not Detected";
                return false;
            }

            if (!(RegionCodesList.Count > 0))
            {
                lastError = "Authenticate License Failed: Region Info Not Detected";
                return false;
            }

            if ((serialNumber.Trim().Length == 0 | groupNumber.Trim().Length == 0 | licenseType == LicenseKind.None | trialExpiryLaunches < 0 | trialExpiryDays < 0 | maxDailyTicketCount < 0))
            {
                lastError = "Authenticate License Failed: License Info Not Detected";
                return false;
            }

            if ((licenseeCompanyName.Trim().Length == 0 | licenseeUserName.Trim().Length == 0 | licenseeUserTitle.Trim().Length == 0 | licenseeAddress1.Trim().Length == 0 | licenseeCity.Trim().Length == 0 | licenseePostalCode.Trim().Length == 0 | licenseeCountry.Trim().Length == 0 | licenseeTelephone.Trim().Length == 0))
            {
                lastError = "Authenticate License Failed: Registration Info Not Detected";
                return false;
            }

            if (!(LicenseFeaturesList.Count > 0))
            {
                lastError = "Authenticate License Failed: Feature Info Not Detected";
                return false;
            }

            // Here the activation group needs the registered and last-authenticated dates and the
            // activation code, but not the machine profile.
            if ((registeredDate == null | lastAuthenticatedDate == null | activationCode.Trim().Length == 0))
            {
                lastError = "Authenticate License Failed: Activation Info Not Detected";
                return false;
            }

            if (exchangeKey.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Exchange Key is Required";
                return false;
            }

            // get exchange key
            StringBuilder sb = new StringBuilder();
            // Rebuilt from the merged fields in the same order as LoadLicense, so the new exchange
            // key stored above also matches when the written file is loaded later.
            sb.Append(productCode);
            sb.Append(editionCode);
            sb.Append(versionCode);
            sb.Append(buildCode);
            sb.Append(dealerCode);
            sb.Append(serialNumber);
            sb.Append(groupNumber);
            sb.Append(((int)licenseType).ToString());
            sb.Append(trialExpiryDays.ToString());
            sb.Append((trialExpiryDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(trialExpiryDate))));
            sb.Append(subscriptionExpiryDays.ToString());
            sb.Append((subscriptionExpiryDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(subscriptionExpiryDate))));
            sb.Append(maxDailyTicketCount.ToString());
            sb.Append((showDemoFlags ? "1" : "0"));
            sb.Append((licenseSuspended ? "1" : "0"));
            sb.Append(licenseeCompanyName);
            sb.Append(licenseeUserName);
            sb.Append(licenseeUserTitle);
            sb.Append(licenseeAddress1);
            sb.Append(licenseeAddress2);
            sb.Append(licenseeCity);
            sb.Append(licenseeState);
            sb.Append(licenseePostalCode);
            sb.Append(licenseeCountry);
            sb.Append(licenseeTelephone);
            sb.Append((registeredDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(registeredDate))));
            sb.Append((lastAuthenticatedDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(lastAuthenticatedDate))));
            sb.Append((licenseExpireDate == null ? "NA" : AppHelpers.FormatDateTimeIso(AppHelpers.ParseDateOnly(licenseExpireDate))));
            sb.Append(activationCode);
            if (RegionCodesList != null && RegionCodesList.Count > 0)
            {
                foreach (var rc in RegionCodesList)
                {
                    sb.Append(((int)(rc.CountryCode)).ToString());
                    sb.Append((rc.GrantAccess ? "1" : "0"));
                }
            }
            if (LicenseFeaturesList != null && LicenseFeaturesList.Count > 0)
            {
                foreach (var lf in LicenseFeaturesList)
                {
                    sb.Append(Convert.ToString(lf.FeatureID));
                    sb.Append(((int)(lf.FeatureStatus)).ToString());
                }
            }

            string s = sb.ToString();

            string c = AppHelpers.DecodeWithKey(s, serialNumber);

            string compareKey = RsaLicenseDecoder.DecryptLicenseKey(exchangeKey);

            if (c.ToUpper() != compareKey.ToUpper())
            {
                lastError = "Authenticate License Failed: Exchange Key Mismatched";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Plain finalize request: the stored serial, the activation code and the acknowledged
        /// action as its AcknowledgeType integer.
        /// </summary>
        private string RenderFinalizeRequest(AcknowledgeType _LicenseAction)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            // construct action request
            LicenseDocument doc = new LicenseDocument();

            doc.StartDocument();
            doc.StartElement("Activation");
            doc.WriteElement("HeaderTimeStamp", AppHelpers.FormatDateTimeIso(DateTime.Now));
            doc.WriteElement("Action", "Finalize");

            // license info
            doc.StartElement("LicenseInfo");
            doc.WriteElement("MySerialNumber", serialNumber);
            doc.WriteElement("MyActivationCode", activationCode);
            // OriginalLicenseAction is the only field that differs between finalize requests for
            // different actions.
            doc.WriteElement("OriginalLicenseAction", ((int)_LicenseAction).ToString());
            doc.EndElement();

            doc.WriteElement("HeaderTimeStamp", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));

            doc.EndElement();
            doc.EndDocument();

            // output action request
            string rtnStr = doc.GetXml();

            // remove class from memory
            doc.Release();
            doc = null;

            return rtnStr;
        }

        /// <summary>
        /// Looks in the application license folder for a Machine.key file whose decrypted content
        /// overrides the culture code. It returns an empty string for a missing file, empty
        /// content, or a decrypted result that is empty or ?, and GetCultureCode then uses the
        /// current culture. The profile hash is passed as the decryption key.
        /// </summary>
        private string ReadMachineKeyCulture()
        {
            string s = System.IO.Path.Combine(AppHelpers.ApplicationLicenseFolder, "Machine.key");
            if (!AppHelpers.IsExistingFile(s))
            {
                return "";
            }

            string readError = "";
            string c = AppHelpers.ReadTextFile(s, ref readError);
            if (c.Trim().Length == 0)
            {
                return "";
            }

            c = AppHelpers.DecryptText(MachineProfile.ComputeProfileHash(), "", c);
            if (c.Trim().Length == 0 || c == "?")
            {
                return "";
            }

            return c;
        }

        /// <summary>
        /// Returns the Machine.key override when present, otherwise the current culture name made
        /// specific. For example, a neutral en becomes a specific culture such as en-US through
        /// CreateSpecificCulture, and the raw name is kept if that call throws.
        /// </summary>
        private string GetCultureCode()
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            // check to see if user has exist edition code
            string t = ReadMachineKeyCulture();
            if (t.Trim().Length > 0)
            {
                return t;
            }

            // perform check by software host language
            string s = CultureInfo.CurrentCulture.Name;
            string initCode = "";

            try
            {
                initCode = CultureInfo.CreateSpecificCulture(s).Name;
            }
            catch
            {
                initCode = s;
            }

            return initCode;
        }

        /// <summary>
        /// Maps the culture code to a Country through CultureTable.ParseRegion. It returns
        /// Undefined when not initialized or when GetCultureCode left a message in lastError.
        /// </summary>
        private Country GetRegionCountry()
        {
            if (!EnsureInitialized())
            {
                return Country.Undefined;
            }

            ClearError();

            string s = GetCultureCode();
            if (lastError.Trim().Length > 0)
            {
                return Country.Undefined;
            }

            return CultureTable.ParseRegion(s);
        }

        /// <summary>
        /// Display text made of the culture code, a spaced dash, and the region name. It skips the
        /// initialization guard, so an uninitialized instance gets an empty culture part and
        /// whatever name CultureTable gives for Undefined.
        /// </summary>
        public string GetLocaleDisplayName()
        {
            string s = GetCultureCode();
            string s_ = CultureTable.GetRegionName(GetRegionCountry());

            return s + " - " + s_;
        }

        private bool LoadAndValidateLicense()
        {
            // loads the license file and ensures it is valid for the current region, dates and launch count
            // false indicates unable to load license (many reasons) or validation failed

            if (!EnsureInitialized())
            {
                // Steps run in this order: file presence and decryption, LoadLicense, suspension,
                // launch limit, date checks, storage conflict, region, activation code. The first
                // failing step sets lastError and returns, and newActivationNeeded is set only
                // when the file is missing.
                return false;
            }

            ClearError();

            // reset flags
            licenseActivated = false;
            // Both flags are reset, so a failed validation leaves licenseActivated false even if
            // it was true before; a passing one also returns with it false, and the caller sets
            // it.
            newActivationNeeded = false;

            // validate license path
            string fPath = GetLicenseFilePath();
            if (fPath.Trim().Length == 0)
            {
                lastError = "License File Path Not Set";
                return false;
            }

            if (!AppHelpers.IsExistingFile(fPath))
            {
                lastError = "License File Does Not Exist";
                newActivationNeeded = true;       // new activation required
                return false;
            }

            // read file content
            string readError = "";
            string licenseStr = AppHelpers.ReadTextFile(fPath, ref readError);
            if (licenseStr.Trim().Length == 0)
            {
                lastError = "License File Content Not Detected";
                return false;
            }

            // decrypt
            licenseStr = DecryptWithMachineKey(licenseStr);
            // An empty or ? result means the file did not decrypt with this machine's keys, for
            // example after the profile hash or the seed changed.
            if (licenseStr.Trim().Length == 0 || licenseStr == "?")
            {
                lastError = "License File Not Valid\r\n\r\nUnable To Read License\r\nEither Machine Profile Changed or License Content is Corrupted.\r\n\r\nAuto Recovery Will Initiate. Please Restart Software After 60 Seconds. If Issue Persists, Please Visit www.support-portal.example.";
                return false;
            }

            // load license
            if (LoadLicense(licenseStr) == false)
            {
                return false;
            }

            // check to see if license was suspended
            if (licenseSuspended)
            {
                // The suspended message, when present, is appended after a colon.
                lastError = "License Already Deactivated";

                if (!(licenseSuspendedMessage.Trim().Length == 0))
                {
                    lastError = lastError + ": " + licenseSuspendedMessage;
                }

                return false;
            }

            // check to see if trial has hit max launch count
            if ((trialExpiryLaunches > 0 && launchCount >= trialExpiryLaunches))
            {
                // The limit is checked before LaunchLicense increments the count. With
                // trialExpiryLaunches 5, launches succeed while launchCount is 0 to 4, and the
                // sixth call sees 5 and fails. Zero means no limit.
                lastError = "License Expired: Launch Count Limit Reached";
                return false;
            }

            // next, perform date checkings
            DateTime nowDate = DateTime.Now;
            // All date checks compare UTC calendar dates, so the time of day is ignored, and a
            // stored date later than today fails.
            DateTime nowDateUTC = AppHelpers.ParseDateOnly(nowDate.ToUniversalTime());

            if (registeredDate == null)
            {
                lastError = "License Not Valid: Registered Date Not Found";
                return false;
            }

            if (nowDateUTC < AppHelpers.ParseDateOnly(registeredDate))
            {
                lastError = "License Not Valid: Registered Date Not Valid";
                return false;
            }

            if ((firstUseDate != null && nowDateUTC < AppHelpers.ParseDateOnly(firstUseDate)))
            {
                lastError = "License Not Valid: First Use Date Not Valid";
                return false;
            }

            // LaunchLicense sets first use and last use together, so a first-use date without a
            // last-use date is rejected.
            if ((firstUseDate != null && lastUseDate == null))
            {
                lastError = "License Not Valid: Last Use Date Not Found";
                return false;
            }

            if ((lastUseDate != null && nowDateUTC < AppHelpers.ParseDateOnly(lastUseDate)))
            {
                lastError = "License Not Valid: Last Use Date Not Valid";
                return false;
            }

            if (lastAuthenticatedDate == null)
            {
                lastError = "License Not Valid: Last Auth Date Not Found";
                return false;
            }

            if (nowDateUTC < AppHelpers.ParseDateOnly(lastAuthenticatedDate))
            {
                lastError = "License Not Valid: Last Auth Date Not Valid";
                return false;
            }

            // The expiry day itself is still valid; only a day strictly after licenseExpireDate
            // fails. For example, expiry on day D passes on D and fails from D+1.
            if ((licenseExpireDate != null && nowDateUTC > AppHelpers.ParseDateOnly(licenseExpireDate)))
            {
                lastError = "License Not Valid: License Expired";
                return false;
            }

            // check to see usage conflict
            DateTime? storageLastUse = AppHelpers.ParseNullableDateTime(GetStorageUnitData(999997));
            // A date from storage unit 999997, when GetStorageUnitData yields text that parses as
            // one, must also not be later than today.
            if (storageLastUse != null && nowDateUTC < AppHelpers.ParseDateOnly(storageLastUse))
            {
                lastError = "License Not Valid: License Usage Conflict";
                return false;
            }

            // finally, validate the current machine region setting
            Country myRegionCountry = GetRegionCountry();

            // Undefined is rejected before the region list is consulted.
            if (myRegionCountry == Country.Undefined)
            {
                lastError = "License Not Valid: Region Not Defined";
                return false;
            }

            // Region rules. An explicit deny for the machine's country fails at once, and an
            // explicit grant passes. With neither, at least one Neutral entry must exist and every
            // Neutral entry must grant. For example, entries US-grant and Neutral-grant admit a
            // machine in CA, while a CA-deny entry blocks CA even when Neutral grants.
            IEnumerable<RegionCode> enm = (from r in RegionCodesList
                                           where r.CountryCode == myRegionCountry && r.GrantAccess == false
                                           select r);

            if (enm.Count() > 0)
            {
                lastError = "License Not Authorized: Specific Region Not Supported";
                return false;
            }

            enm = (from r in RegionCodesList
                   where r.CountryCode == myRegionCountry && r.GrantAccess == true
                   select r);

            // No entry grants the machine's country, so the decision passes to the Neutral
            // entries.
            if (enm.Count() == 0)
            {
                enm = (from r in RegionCodesList
                       where r.CountryCode == Country.Neutral
                       select r);

                // entry must exist as auth process ensures neutral region always added as default
                if (!(enm.Count() > 0))
                {
                    lastError = "License Not Authorized: Neutral Region Not Found";
                    return false;
                }

                // A single denying Neutral entry is enough to fail, even when another Neutral
                // entry grants.
                foreach (RegionCode net_ in enm)
                {
                    // entry must exist as auth process ensures neutral region always added as default					
                    if (net_.GrantAccess == false)
                    {
                        lastError = "License Not Authorized: Neutral Region Not Supported";
                        return false;
                    }
                }
            }

            // if reached here, the registration exists, checkings done
            if (activationCode.Trim().Length == 0)
            {
                // The activation code is checked last, after the region rules.
                lastError = "License Not Valid: Activation Code Not Found";
                return false;
            }

            // all ok
            return true;
        }

        /// <summary>
        /// Writes the in-memory state to the license file: it renders the full XML, encrypts it
        /// with the machine keys and writes it to GetLicenseFilePath. licenseActivated must already
        /// be true, which is why CompleteActivation sets it before calling here and LaunchLicense
        /// sets it after validation.
        /// </summary>
        private bool PersistLicense()
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            // shall call LaunchLicense first before calling this method
            if (!licenseActivated)
            {
                lastError = "License Not Yet Activated";
                return false;
            }

            // render license
            string licenseStr = RenderLicense();
            // An empty render is reported with RenderLicense's message folded in when there is
            // one.
            if (licenseStr.Trim().Length == 0)
            {
                if (lastError.Trim().Length > 0)
                {
                    lastError = "Cannot Persist License File Because Render License Failed: " + lastError;
                }
                else
                {
                    lastError = "Cannot Persist License File Because Render License Failed";
                }

                return false;
            }

            // persist
            string fName = GetLicenseFilePath();
            // A render and encrypt happen on each call, so the file's timestamps change even when
            // no license field did.
            licenseStr = EncryptWithMachineKey(licenseStr);
            if (licenseStr.Trim().Length == 0 || licenseStr == "?")
            {
                lastError = "License File Not Valid\r\n\r\nUnable To Read License\r\nEither Machine Profile Changed or License Content is Corrupted.\r\n\r\nAuto Recovery Will Initiate. Please Restart Software After 60 Seconds. If Issue Persists, Please Contact Welnoren Support at 555-0100.";
                return false;
            }

            string iErr = "";

            // The helper's error text is appended to the message.
            if (AppHelpers.WriteTextFile(fName, licenseStr, false, ref iErr) == false)
            {
                lastError = "Cannot Persist License File: " + iErr;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Start-up call. It reloads and validates the file from disk, counts one launch, sets the
        /// first-use date once and the last-use date on every launch as UTC dates, and writes the
        /// file back. Because LoadLicense overwrites the fields, any in-memory change not yet
        /// written is discarded by the reload.
        /// </summary>
        public bool LaunchLicense()
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            if (!LoadAndValidateLicense())
            {
                return false;
            }

            // bump launch count
            // when first use date is null, clean activation was done, so init everything
            // when not null, we shall only update last use date
            launchCount += 1;

            if (firstUseDate == null)
            {
                firstUseDate = AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime());
            }

            // update last launch date
            lastUseDate = AppHelpers.ParseDateOnly(DateTime.Now.ToUniversalTime());

            // LoadAndValidateLicense returns with licenseActivated false, so it is set here before
            // PersistLicense, which requires it, and it stays true for the caller afterwards.
            licenseActivated = true;

            // persist to license
            if (PersistLicense() == false)
            {
                lastError = "Launch License Failed: Cannot Persist License Update";
                return false;
            }

            // successful
            return true;
        }

        /// <summary>
        /// Checks only that the file exists, is non-empty and decrypts to something other than an
        /// empty string or ?. It does not parse or validate the license and changes no field apart
        /// from lastError.
        /// </summary>
        public bool VerifyLicenseFile()
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            string fPath = GetLicenseFilePath();
            if (fPath.Trim().Length == 0)
            {
                lastError = "License File Path Not Set";
                return false;
            }

            if (!AppHelpers.IsExistingFile(fPath))
            {
                lastError = "License Already De-Activated";
                return false;
            }

            string readError = "";
            string licenseStr = AppHelpers.ReadTextFile(fPath, ref readError);
            if (licenseStr.Trim().Length == 0)
            {
                lastError = "License File Content Not Detected";
                return false;
            }

            licenseStr = DecryptWithMachineKey(licenseStr);
            if (licenseStr.Trim().Length == 0 || licenseStr == "?")
            {
                lastError = "License File Not Valid\r\n\r\nUnable To Read License\r\nEither Machine Profile Changed or License Content is Corrupted.\r\n\r\nAuto Recovery Will Initiate. Please Restart Software After 60 Seconds. If Issue Persists, Please Contact Welnoren Support at 555-0100.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the request string for a serial inquiry. It makes four inner layers: E4 is the
        /// plain request under the machine keys, E3 the exported profile keyed by serial and seed,
        /// E2 the text serial,seed keyed by serial and reversed serial, and E1 the serial keyed by
        /// a date-derived seed. These go into an Activation envelope that is encrypted twice with
        /// date-derived keys. The result is that ciphertext, an equals sign, and a check value. It
        /// works before activation.
        /// </summary>
        public string CreateSerialInquiry(string mySerialNumber, string myActivationCode = "")
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (mySerialNumber.Trim().Length == 0)
            {
                lastError = "Serial Number Inquiry Failed: Serial Number Required";
                return "";
            }

            if (encryptionSeed.Trim().Length == 0)
            {
                lastError = "Serial Number Inquiry Failed: Initializer Required";
                return "";
            }

            // The profile must be loaded, because both the machine-key layer and the exported
            // profile depend on it.
            if (MachineProfile.IsProfileLoaded == false)
            {
                lastError = "Serial Number Inquiry Failed: Profile Required";
                return "";
            }

            // step 1 -- base inquiry request
            string outBasePayload = RenderSerialInquiryRequest(mySerialNumber, myActivationCode);
            if (outBasePayload.Trim().Length == 0)
            {
                lastError = "Serial Number Inquiry Failed: Request Not Rendered";
                return "";
            }

            // step 2.1 -- serialized inquiry request
            string outPayload_1 = EncryptWithMachineKey(outBasePayload);
            if (outPayload_1.Trim().Length == 0 || outPayload_1 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Request Payload Not Generated";
                return "";
            }

            // step 2.2 -- serialized profile payload
            string outPayload_2 = EncryptWithKeys(MachineProfile.ExportProfile(), mySerialNumber, encryptionSeed);
            if (outPayload_2.Trim().Length == 0 || outPayload_2 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Profile Payload Not Generated";
                return "";
            }

            // step 2.3 -- serialized authentication payload
            string outPayload_3 = EncryptWithKeys((mySerialNumber + "," + encryptionSeed), mySerialNumber, AppHelpers.ReverseString(mySerialNumber));
            if (outPayload_3.Trim().Length == 0 || outPayload_3 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Key Payload Not Generated";
                return "";
            }

            // step 2.4
            DateTime utcNow = DateTime.Now;
            // The UTC calendar date as yyyy-MM-dd is the shared time input of the outer keys. The
            // reply readers recompute it from the clock at their own call time.
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            // tempSeed comes from a fixed literal keyed by the date string; the reply readers
            // start from a different literal.
            string tempSeed = AppHelpers.DecodeWithKey("REQUEST_SEED_PLACEHOLDER", utcDate);

            // E1: the serial number under keys built from tempSeed and DecodeWithDefaultKey of the
            // date string.
            string outPayload_4 = EncryptWithKeys(mySerialNumber, tempSeed, AppHelpers.DecodeWithDefaultKey(utcDate));
            if (outPayload_4.Trim().Length == 0 || outPayload_4 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Key Container Not Generated";
                return "";
            }

            // step 3 -- finalize license inquiry request
            LicenseDocument payloadDoc = new LicenseDocument();

            // The envelope holds the ES and EE timestamps around E1 to E4; ES is the local ISO
            // time now and EE the reversed ISO text of now plus three minutes.
            payloadDoc.StartDocument();
            payloadDoc.StartElement("Activation");
            payloadDoc.WriteElement("Action", "SerialInquiry");
            payloadDoc.WriteElement("ES", AppHelpers.FormatDateTimeIso(DateTime.Now));
            payloadDoc.WriteElement("E1", outPayload_4);
            payloadDoc.WriteElement("E2", outPayload_3);
            payloadDoc.WriteElement("E3", outPayload_2);
            payloadDoc.WriteElement("E4", outPayload_1);
            payloadDoc.WriteElement("EE", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));
            payloadDoc.EndElement();
            payloadDoc.EndDocument();

            string outFinalPayload = payloadDoc.GetXml();
            if (outFinalPayload.Trim().Length == 0 || outFinalPayload == "?")
            {
                lastError = "Serial Number Inquiry Failed: Serial Inquiry Payload Not Generated";
                return "";
            }

            payloadDoc.Release();
            payloadDoc = null;

            // Outer layers: first keyed by DecodeWithKey(tempSeed+date, date) and tempSeed, then
            // by tempSeed and the date. The reply readers remove their layers in the opposite
            // order.
            string outFinalPayload_0 = EncryptWithKeys(outFinalPayload, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (outFinalPayload_0.Trim().Length == 0 || outFinalPayload_0 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Serial Inquiry Request Not Generated";
                return "";
            }

            string outFinalPayload_1 = EncryptWithKeys(outFinalPayload_0, tempSeed, utcDate);
            if (outFinalPayload_1.Trim().Length == 0 || outFinalPayload_1 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Serial Inquiry Message Not Generated";
                return "";
            }

            string outFinalPayload_2 = AppHelpers.DecodeWithKey(outFinalPayload_1, utcDate);

            // The returned format is ciphertext=check, where check is DecodeWithKey of the
            // ciphertext keyed by the UTC date string.
            string rtnPayload = outFinalPayload_1 + "=" + outFinalPayload_2;

            return rtnPayload;
        }

        /// <summary>
        /// Unwraps a serial inquiry reply of the form data=check. It verifies the check value
        /// against today's UTC date, removes the two outer layers with keys built from a response
        /// literal and the date, requires Action SerialInquiry, decrypts E5 with the machine keys,
        /// and passes the XML to LoadSerialInquiryResponse. It returns null with lastError set on
        /// every failure, and the instance's license fields are not changed.
        /// </summary>
        public LicenseInfo ReadSerialInquiryResponse(string responsePayload)
        {
            if (!EnsureInitialized())
            {
                return null;
            }

            ClearError();

            if (responsePayload.Trim().Length == 0)
            {
                lastError = "Serial Number Inquiry Failed: No Response Detected";
                return null;
            }

            // perform formatting checking
            if (!responsePayload.Contains("="))
            {
                lastError = "Serial Number Inquiry Failed: Response Format Not Valid";
                return null;
            }

            // construct temp key
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("RESPONSE_SEED_PLACEHOLDER", utcDate);

            // perform payload retrieval
            string[] payloadContent = responsePayload.Split("=".ToCharArray());

            // Exactly two parts are required, so a data or check part containing another equals
            // sign is rejected; for example, a=b=c splits into three parts and fails here.
            if (!(payloadContent.Length == 2))
            {
                lastError = "Serial Number Inquiry Failed: Response Elements Not Valid";
                return null;
            }

            // The data comes before the equals sign and the check value after it, the same layout
            // the Create methods produce.
            string payloadKey = payloadContent[1];
            string payloadData = payloadContent[0];

            if (payloadKey.Trim().Length == 0)
            {
                lastError = "Serial Number Inquiry Failed: Response Key Not Detected";
                return null;
            }

            if (payloadData.Trim().Length == 0)
            {
                lastError = "Serial Number Inquiry Failed: Response Data Not Detected";
                return null;
            }

            // perform tempseed key checking
            if (AppHelpers.DecodeWithKey(payloadData, utcDate) != payloadKey)
            {
                // The check value must equal DecodeWithKey of the data keyed by today's UTC date
                // string, and this comparison runs before any decryption.
                lastError = "Serial Number Inquiry Failed: Response Key Not Valid";
                return null;
            }

            // The first layer is removed with tempSeed and the date, the second with
            // DecodeWithKey(tempSeed+date, date) and tempSeed; this is the reverse of the order in
            // which the request builders add their layers.
            string r1 = DecryptWithKeys(payloadData, tempSeed, utcDate);
            if (r1.Trim().Length == 0 || r1 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Activation Message Not Valid";
                return null;
            }

            string r2 = DecryptWithKeys(r1, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (r2.Trim().Length == 0 || r2 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Activation Response Not Valid";
                return null;
            }

            // The document is released on each early return here as well as after E5 is read.
            LicenseDocument doc = new LicenseDocument();
            if (doc.LoadXml(r2) == false)
            {
                doc.Release();
                doc = null;

                lastError = "Serial Number Inquiry Failed: Cannot Load Response";
                return null;
            }

            // The inner document must name the same action as the request, so a reply for a
            // different exchange is rejected.
            if (doc.ReadElement("Action") != "SerialInquiry")
            {
                doc.Release();
                doc = null;

                lastError = "Serial Number Inquiry Failed: Response Action Not Valid";
                return null;
            }

            string finalPayload_E5 = doc.ReadElement("E5");

            doc.Release();
            doc = null;

            if (finalPayload_E5.Trim().Length == 0 || finalPayload_E5 == "?")
            {
                lastError = "Serial Number Inquiry Failed: Response Does Not Exist In Element";
                return null;
            }

            // perform license encryption load
            string licenseStr = DecryptWithMachineKey(finalPayload_E5);
            if (licenseStr.Trim().Length == 0 || licenseStr == "?")
            {
                lastError = "Serial Number Inquiry Failed: Response Content Not Valid";
                return null;
            }

            // E5 has been decrypted with the machine keys; LoadSerialInquiryResponse sets its own
            // lastError when it fails.
            LicenseInfo serialInfo = LoadSerialInquiryResponse(licenseStr);
            if (serialInfo == null)
            {
                // we already have lastError updated
                return null;
            }

            // if reached here, the inquiry is successful
            return serialInfo;
        }

        /// <summary>
        /// Builds the activation request envelope after requiring the serial, the seed, a loaded
        /// profile and every licensee field except Address2 and State. Its output has the same
        /// structure as CreateActivation's, including Action Activation, so CompleteActivation
        /// reads the reply to either.
        /// </summary>
        public string CreateRegistration(string mySerialNumber, string myCompanyName, string myUserName, string myUserTitle, string myAddress1, string myAddress2, string myCity, string myState, string myPostalCode, string myCountry, string myTelephone)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (mySerialNumber.Trim().Length == 0)
            {
                lastError = "Register License Failed: Serial Number Required";
                return "";
            }

            if (encryptionSeed.Trim().Length == 0)
            {
                lastError = "Register License Failed: Initializer Required";
                return "";
            }

            if (MachineProfile.IsProfileLoaded == false)
            {
                lastError = "Register License Failed: Profile Required";
                return "";
            }

            if (myCompanyName.Trim().Length == 0)
            {
                lastError = "Register License Failed: Licensee Company Name Required";
                return "";
            }

            if (myUserName.Trim().Length == 0)
            {
                lastError = "Register License Failed: Licensee Owner Name Required";
                return "";
            }

            if (myUserTitle.Trim().Length == 0)
            {
                lastError = "Register License Failed: Licensee Owner Title Required";
                return "";
            }

            if (myAddress1.Trim().Length == 0)
            {
                lastError = "Register License Failed: Licensee Address 1 Required";
                return "";
            }

            if (myCity.Trim().Length == 0)
            {
                lastError = "Register License Failed: Licensee City Required";
                return "";
            }

            if (myPostalCode.Trim().Length == 0)
            {
                lastError = "Register License Failed: Licensee Postal Code Required";
                return "";
            }

            if (myCountry.Trim().Length == 0)
            {
                lastError = "Register License Failed: Licensee Country Required";
                return "";
            }

            if (myTelephone.Trim().Length == 0)
            {
                lastError = "Register License Failed: Licensee Telephone Required";
                return "";
            }

            // step 1 -- base activation request
            string outBasePayload = RenderActivationRequest(mySerialNumber, myCompanyName, myUserName, myUserTitle, myAddress1, myAddress2, myCity, myState, myPostalCode, myCountry, myTelephone);
            // The inner request is RenderActivationRequest with the caller's details; the other
            // layers follow the same scheme as CreateSerialInquiry.
            if (outBasePayload.Trim().Length == 0)
            {
                lastError = "Register License Failed: Request Not Rendered";
                return "";
            }

            // step 2.1 -- serialized activation request
            string outPayload_1 = EncryptWithMachineKey(outBasePayload);
            if (outPayload_1.Trim().Length == 0 || outPayload_1 == "?")
            {
                lastError = "Register License Failed: Request Payload Not Generated";
                return "";
            }

            // step 2.2 -- serialized profile payload
            string outPayload_2 = EncryptWithKeys(MachineProfile.ExportProfile(), mySerialNumber, encryptionSeed);
            if (outPayload_2.Trim().Length == 0 || outPayload_2 == "?")
            {
                lastError = "Register License Failed: Profile Payload Not Generated";
                return "";
            }

            // step 2.3 -- serialized authentication payload
            string outPayload_3 = EncryptWithKeys((mySerialNumber + "," + encryptionSeed), mySerialNumber, AppHelpers.ReverseString(mySerialNumber));
            if (outPayload_3.Trim().Length == 0 || outPayload_3 == "?")
            {
                lastError = "Register License Failed: Key Payload Not Generated";
                return "";
            }

            // step 2.4
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("REQUEST_SEED_PLACEHOLDER", utcDate);

            string outPayload_4 = EncryptWithKeys(mySerialNumber, tempSeed, AppHelpers.DecodeWithDefaultKey(utcDate));
            if (outPayload_4.Trim().Length == 0 || outPayload_4 == "?")
            {
                lastError = "Register License Failed: Key Container Not Generated";
                return "";
            }

            // step 3 -- finalize license activation request
            LicenseDocument payloadDoc = new LicenseDocument();

            payloadDoc.StartDocument();
            payloadDoc.StartElement("Activation");
            payloadDoc.WriteElement("Action", "Activation");
            payloadDoc.WriteElement("ES", AppHelpers.FormatDateTimeIso(DateTime.Now));
            payloadDoc.WriteElement("E1", outPayload_4);
            payloadDoc.WriteElement("E2", outPayload_3);
            payloadDoc.WriteElement("E3", outPayload_2);
            payloadDoc.WriteElement("E4", outPayload_1);
            payloadDoc.WriteElement("EE", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));
            payloadDoc.EndElement();
            payloadDoc.EndDocument();

            string outFinalPayload = payloadDoc.GetXml();
            if (outFinalPayload.Trim().Length == 0 || outFinalPayload == "?")
            {
                lastError = "Register License Failed: Activation Payload Not Generated";
                return "";
            }

            payloadDoc.Release();
            payloadDoc = null;

            string outFinalPayload_0 = EncryptWithKeys(outFinalPayload, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (outFinalPayload_0.Trim().Length == 0 || outFinalPayload_0 == "?")
            {
                lastError = "Register License Failed: Activaton Request Not Generated";
                return "";
            }

            string outFinalPayload_1 = EncryptWithKeys(outFinalPayload_0, tempSeed, utcDate);
            if (outFinalPayload_1.Trim().Length == 0 || outFinalPayload_1 == "?")
            {
                lastError = "Register License Failed: Activation Message Not Generated";
                return "";
            }

            string outFinalPayload_2 = AppHelpers.DecodeWithKey(outFinalPayload_1, utcDate);

            string rtnPayload = outFinalPayload_1 + "=" + outFinalPayload_2;

            return rtnPayload;
        }

        /// <summary>
        /// Same checks and same output as CreateRegistration; only the wording of its error
        /// messages differs. CompleteActivation reads the server's reply.
        /// </summary>
        public string CreateActivation(string mySerialNumber, string myCompanyName, string myUserName, string myUserTitle, string myAddress1, string myAddress2, string myCity, string myState, string myPostalCode, string myCountry, string myTelephone)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (mySerialNumber.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Serial Number Required";
                return "";
            }

            if (encryptionSeed.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Initializer Required";
                return "";
            }

            if (MachineProfile.IsProfileLoaded == false)
            {
                lastError = "Activate License Failed: Profile Required";
                return "";
            }

            // Address2 and State are optional. Every other licensee field must be non-blank, the
            // same set the Registration Info check in LoadActivationResponse applies to the reply.
            if (myCompanyName.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Licensee Company Name Required";
                return "";
            }

            if (myUserName.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Licensee Owner Name Required";
                return "";
            }

            if (myUserTitle.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Licensee Owner Title Required";
                return "";
            }

            if (myAddress1.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Licensee Address 1 Required";
                return "";
            }

            if (myCity.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Licensee City Required";
                return "";
            }

            if (myPostalCode.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Licensee Postal Code Required";
                return "";
            }

            if (myCountry.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Licensee Country Required";
                return "";
            }

            if (myTelephone.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Licensee Telephone Required";
                return "";
            }

            // step 1 -- base activation request
            string outBasePayload = RenderActivationRequest(mySerialNumber, myCompanyName, myUserName, myUserTitle, myAddress1, myAddress2, myCity, myState, myPostalCode, myCountry, myTelephone);
            if (outBasePayload.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Request Not Rendered";
                return "";
            }

            // step 2.1 -- serialized activation request
            string outPayload_1 = EncryptWithMachineKey(outBasePayload);
            if (outPayload_1.Trim().Length == 0 || outPayload_1 == "?")
            {
                lastError = "Activate License Failed: Request Payload Not Generated";
                return "";
            }

            // step 2.2 -- serialized profile payload
            string outPayload_2 = EncryptWithKeys(MachineProfile.ExportProfile(), mySerialNumber, encryptionSeed);
            if (outPayload_2.Trim().Length == 0 || outPayload_2 == "?")
            {
                lastError = "Activate License Failed: Profile Payload Not Generated";
                return "";
            }

            // step 2.3 -- serialized authentication payload
            string outPayload_3 = EncryptWithKeys((mySerialNumber + "," + encryptionSeed), mySerialNumber, AppHelpers.ReverseString(mySerialNumber));
            if (outPayload_3.Trim().Length == 0 || outPayload_3 == "?")
            {
                lastError = "Activate License Failed: Key Payload Not Generated";
                return "";
            }

            // step 2.4
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("REQUEST_SEED_PLACEHOLDER", utcDate);

            string outPayload_4 = EncryptWithKeys(mySerialNumber, tempSeed, AppHelpers.DecodeWithDefaultKey(utcDate));
            if (outPayload_4.Trim().Length == 0 || outPayload_4 == "?")
            {
                lastError = "Activate License Failed: Key Container Not Generated";
                return "";
            }

            // step 3 -- finalize license activation request
            LicenseDocument payloadDoc = new LicenseDocument();

            payloadDoc.StartDocument();
            payloadDoc.StartElement("Activation");
            payloadDoc.WriteElement("Action", "Activation");
            payloadDoc.WriteElement("ES", AppHelpers.FormatDateTimeIso(DateTime.Now));
            payloadDoc.WriteElement("E1", outPayload_4);
            payloadDoc.WriteElement("E2", outPayload_3);
            payloadDoc.WriteElement("E3", outPayload_2);
            payloadDoc.WriteElement("E4", outPayload_1);
            payloadDoc.WriteElement("EE", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));
            payloadDoc.EndElement();
            payloadDoc.EndDocument();

            string outFinalPayload = payloadDoc.GetXml();
            if (outFinalPayload.Trim().Length == 0 || outFinalPayload == "?")
            {
                lastError = "Activate License Failed: Activation Payload Not Generated";
                return "";
            }

            payloadDoc.Release();
            payloadDoc = null;

            string outFinalPayload_0 = EncryptWithKeys(outFinalPayload, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (outFinalPayload_0.Trim().Length == 0 || outFinalPayload_0 == "?")
            {
                lastError = "Activate License Failed: Activaton Request Not Generated";
                return "";
            }

            string outFinalPayload_1 = EncryptWithKeys(outFinalPayload_0, tempSeed, utcDate);
            if (outFinalPayload_1.Trim().Length == 0 || outFinalPayload_1 == "?")
            {
                lastError = "Activate License Failed: Activation Message Not Generated";
                return "";
            }

            string outFinalPayload_2 = AppHelpers.DecodeWithKey(outFinalPayload_1, utcDate);

            string rtnPayload = outFinalPayload_1 + "=" + outFinalPayload_2;

            return rtnPayload;
        }

        /// <summary>
        /// Takes the server's activation reply and unwraps it like ReadSerialInquiryResponse,
        /// expecting Action Activation. It applies the reply through LoadActivationResponse, writes
        /// the license file, and then runs LaunchLicense, which reloads that file, validates it and
        /// records the first launch. The write and the reload both use the instance's file name and
        /// path.
        /// </summary>
        public bool CompleteActivation(string responsePayload)
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            if (responsePayload.Trim().Length == 0)
            {
                lastError = "Activate License Failed: No Response Detected";
                return false;
            }

            // perform formatting checking
            if (!responsePayload.Contains("="))
            {
                lastError = "Activate License Failed: Response Format Not Valid";
                return false;
            }

            // construct temp key
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("RESPONSE_SEED_PLACEHOLDER", utcDate);

            // perform payload retrieval
            string[] payloadContent = responsePayload.Split("=".ToCharArray());

            if (!(payloadContent.Length == 2))
            {
                lastError = "Activate License Failed: Response Elements Not Valid";
                return false;
            }

            string payloadKey = payloadContent[1];
            string payloadData = payloadContent[0];

            if (payloadKey.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Response Key Not Detected";
                return false;
            }

            if (payloadData.Trim().Length == 0)
            {
                lastError = "Activate License Failed: Response Data Not Detected";
                return false;
            }

            // perform tempseed key checking
            if (AppHelpers.DecodeWithKey(payloadData, utcDate) != payloadKey)
            {
                lastError = "Activate License Failed: Response Key Not Valid";
                return false;
            }

            string r1 = DecryptWithKeys(payloadData, tempSeed, utcDate);
            if (r1.Trim().Length == 0 || r1 == "?")
            {
                lastError = "Activate License Failed: Activation Message Not Valid";
                return false;
            }

            string r2 = DecryptWithKeys(r1, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (r2.Trim().Length == 0 || r2 == "?")
            {
                lastError = "Activate License Failed: Activation Response Not Valid";
                return false;
            }

            LicenseDocument doc = new LicenseDocument();
            if (doc.LoadXml(r2) == false)
            {
                doc.Release();
                doc = null;

                lastError = "Activate License Failed: Cannot Load Response";
                return false;
            }

            if (doc.ReadElement("Action") != "Activation")
            {
                doc.Release();
                doc = null;

                lastError = "Activate License Failed: Response Action Not Valid";
                return false;
            }

            string finalPayload_E5 = doc.ReadElement("E5");

            doc.Release();
            doc = null;

            if (finalPayload_E5.Trim().Length == 0 || finalPayload_E5 == "?")
            {
                lastError = "Activate License Failed: Response Does Not Exist In Element";
                return false;
            }

            // perform license encryption load
            string licenseStr = DecryptWithMachineKey(finalPayload_E5);
            if (licenseStr.Trim().Length == 0 || licenseStr == "?")
            {
                lastError = "Activate License Failed: Response Content Not Valid";
                return false;
            }

            // On failure here, fields may already be updated in memory, but nothing has been
            // written.
            if (LoadActivationResponse(licenseStr) == false)
            {
                return false;
            }

            // if reached here, the activation is successful
            licenseActivated = true;      // this is needed in the PersistLicense method in order to save
            // PersistLicense refuses to write unless licenseActivated is true, so the flag is set
            // just before the call, and a write failure sets it back to false.
            if (PersistLicense() == false)
            {
                licenseActivated = false;
                lastError = "Activate License Failed: " + lastError;
                return false;
            }

            // bump launch count, etc (it is very imperative that this method succeeds to turn on the system)
            licenseActivated = false;
            // licenseActivated is cleared so that LaunchLicense's own validation decides the final
            // state. A launch failure after a successful write leaves the written file on disk and
            // licenseActivated false.
            if (LaunchLicense() == false)
            {
                lastError = "[Activate License Successful But Launch License Failed] " + lastError;
                return false;
            }

            // successful
            return true;
        }

        /// <summary>
        /// Builds the de-activation request. It requires an activated license with a serial and
        /// activation code, then wraps RenderDeActivationRequest like the other Create methods,
        /// using the stored serial instead of one supplied by the caller.
        /// </summary>
        public string CreateDeActivation()
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (serialNumber.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Serial Number is Required";
                return "";
            }

            if (activationCode.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Activation Code is Required";
                return "";
            }

            // The request is refused unless the license is currently activated, as set by
            // LaunchLicense, the file-loading constructor or CompleteActivation.
            if (licenseActivated == false)
            {
                lastError = "De-Activate License Failed: License Must Be Activated Already";
                return "";
            }

            if (encryptionSeed.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Initializer Required";
                return "";
            }

            if (MachineProfile.IsProfileLoaded == false)
            {
                lastError = "De-Activate License Failed: Profile Required";
                return "";
            }

            // step 1 -- base action payload
            string outBasePayload = RenderDeActivationRequest();
            if (outBasePayload.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Request Not Rendered";
                return "";
            }

            // step 2.1 -- serialized action payload
            string outPayload_1 = EncryptWithMachineKey(outBasePayload);
            if (outPayload_1.Trim().Length == 0 || outPayload_1 == "?")
            {
                lastError = "De-Activate License Failed: Request Payload Not Generated";
                return "";
            }

            // step 2.2 -- serialized profile payload
            string outPayload_2 = EncryptWithKeys(MachineProfile.ExportProfile(), serialNumber, encryptionSeed);
            if (outPayload_2.Trim().Length == 0 || outPayload_2 == "?")
            {
                lastError = "De-Activate License Failed: Profile Payload Not Generated";
                return "";
            }

            // step 2.3 -- serialized authentication payload
            string outPayload_3 = EncryptWithKeys((serialNumber + "," + encryptionSeed), serialNumber, AppHelpers.ReverseString(serialNumber));
            if (outPayload_3.Trim().Length == 0 || outPayload_3 == "?")
            {
                lastError = "De-Activate License Failed: Key Payload Not Generated";
                return "";
            }

            // step 2.4
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("REQUEST_SEED_PLACEHOLDER", utcDate);

            string outPayload_4 = EncryptWithKeys(serialNumber, tempSeed, AppHelpers.DecodeWithDefaultKey(utcDate));
            if (outPayload_4.Trim().Length == 0 || outPayload_4 == "?")
            {
                lastError = "De-Activate License Failed: Key Container Not Generated";
                return "";
            }

            // step 3 -- finalize license de-activation request
            LicenseDocument payloadDoc = new LicenseDocument();

            payloadDoc.StartDocument();
            payloadDoc.StartElement("Activation");
            payloadDoc.WriteElement("Action", "DeActivation");
            payloadDoc.WriteElement("ES", AppHelpers.FormatDateTimeIso(DateTime.Now));
            payloadDoc.WriteElement("E1", outPayload_4);
            payloadDoc.WriteElement("E2", outPayload_3);
            payloadDoc.WriteElement("E3", outPayload_2);
            payloadDoc.WriteElement("E4", outPayload_1);
            payloadDoc.WriteElement("EE", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));
            payloadDoc.EndElement();
            payloadDoc.EndDocument();

            string outFinalPayload = payloadDoc.GetXml();
            if (outFinalPayload.Trim().Length == 0 || outFinalPayload == "?")
            {
                lastError = "De-Activate License Failed: De-Activation Payload Not Generated";
                return "";
            }

            payloadDoc.Release();
            payloadDoc = null;

            string outFinalPayload_0 = EncryptWithKeys(outFinalPayload, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (outFinalPayload_0.Trim().Length == 0 || outFinalPayload_0 == "?")
            {
                lastError = "De-Activate License Failed: De-Activaton Request Not Generated";
                return "";
            }

            string outFinalPayload_1 = EncryptWithKeys(outFinalPayload_0, tempSeed, utcDate);
            if (outFinalPayload_1.Trim().Length == 0 || outFinalPayload_1 == "?")
            {
                lastError = "De-Activate License Failed: De-Activation Message Not Generated";
                return "";
            }

            string outFinalPayload_2 = AppHelpers.DecodeWithKey(outFinalPayload_1, utcDate);

            string rtnPayload = outFinalPayload_1 + "=" + outFinalPayload_2;

            return rtnPayload;
        }

        /// <summary>
        /// Unwraps a de-activation reply (Action DeActivation) and applies it with
        /// LoadDeActivationResponse. It writes the suspended state while licenseActivated is still
        /// true, and only then clears licenseActivated.
        /// </summary>
        public bool CompleteDeActivation(string responsePayload)
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            // licenseActivated must be true on entry: it is a precondition, and the write step
            // below also needs it.
            if (licenseActivated == false)
            {
                lastError = "De-Activate License Failed: License Must be Activated Already";
                return false;
            }

            if (responsePayload.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: No Response Detected";
                return false;
            }

            // perform formatting checking
            if (!responsePayload.Contains("="))
            {
                lastError = "De-Activate License Failed: Response Format Not Valid";
                return false;
            }

            // construct temp key
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("RESPONSE_SEED_PLACEHOLDER", utcDate);

            // perform payload retrieval
            string[] payloadContent = responsePayload.Split("=".ToCharArray());

            if (!(payloadContent.Length == 2))
            {
                lastError = "De-Activate License Failed: Response Elements Not Valid";
                return false;
            }

            string payloadKey = payloadContent[1];
            string payloadData = payloadContent[0];

            if (payloadKey.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Response Key Not Detected";
                return false;
            }

            if (payloadData.Trim().Length == 0)
            {
                lastError = "De-Activate License Failed: Response Data Not Detected";
                return false;
            }

            // perform tempseed key checking
            if (AppHelpers.DecodeWithKey(payloadData, utcDate) != payloadKey)
            {
                lastError = "De-Activate License Failed: Response Key Not Valid";
                return false;
            }

            string r1 = DecryptWithKeys(payloadData, tempSeed, utcDate);
            if (r1.Trim().Length == 0 || r1 == "?")
            {
                lastError = "De-Activate License Failed: De-Activation Message Not Valid";
                return false;
            }

            string r2 = DecryptWithKeys(r1, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (r2.Trim().Length == 0 || r2 == "?")
            {
                lastError = "De-Activate License Failed: De-Activation Response Not Valid";
                return false;
            }

            LicenseDocument doc = new LicenseDocument();
            if (doc.LoadXml(r2) == false)
            {
                doc.Release();
                doc = null;

                lastError = "De-Activate License Failed: Cannot Load Response";
                return false;
            }

            if (doc.ReadElement("Action") != "DeActivation")
            {
                doc.Release();
                doc = null;

                lastError = "De-Activate License Failed: Response Action Not Valid";
                return false;
            }

            string finalPayload_E5 = doc.ReadElement("E5");

            doc.Release();
            doc = null;

            if (finalPayload_E5.Trim().Length == 0 || finalPayload_E5 == "?")
            {
                lastError = "De-Activate License Failed: Response Does Not Exist In Element";
                return false;
            }

            // perform license encryption load
            string licenseStr = DecryptWithMachineKey(finalPayload_E5);
            if (licenseStr.Trim().Length == 0 || licenseStr == "?")
            {
                lastError = "De-Activate License Failed: Response Content Not Valid";
                return false;
            }

            if (LoadDeActivationResponse(licenseStr) == false)
            {
                return false;
            }

            // if reached here, the de-activation is successful
            if (PersistLicense() == false)
            {
                // The write runs while licenseActivated is still true. If it fails, the flag stays
                // true and the suspended state exists only in memory.
                lastError = "De-Activate License Failed: " + lastError;
                return false;
            }

            // mark license as de-activated
            licenseActivated = false;

            return true;
        }

        /// <summary>
        /// Builds the authentication request for an activated license from the stored serial and
        /// activation code, wrapped like the other Create methods.
        /// </summary>
        public string CreateAuthentication()
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (licenseActivated == false)
            {
                lastError = "Authenticate License Failed: License Must Already Be Activated";
                return "";
            }

            if (serialNumber.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Serial Number is Required";
                return "";
            }

            if (activationCode.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Activation Code is Required";
                return "";
            }

            if (encryptionSeed.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Initializer Required";
                return "";
            }

            if (MachineProfile.IsProfileLoaded == false)
            {
                lastError = "Authenticate License Failed: Profile Required";
                return "";
            }

            // step 1 -- base action payload
            string outBasePayload = RenderAuthenticationRequest();
            if (outBasePayload.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Request Not Rendered";
                return "";
            }

            // step 2.1 -- serialized authentication payload
            string outPayload_1 = EncryptWithMachineKey(outBasePayload);
            if (outPayload_1.Trim().Length == 0 || outPayload_1 == "?")
            {
                lastError = "Authenticate License Failed: Request Payload Not Generated";
                return "";
            }

            // step 2.2 -- serialized profile payload
            string outPayload_2 = EncryptWithKeys(MachineProfile.ExportProfile(), serialNumber, encryptionSeed);
            if (outPayload_2.Trim().Length == 0 || outPayload_2 == "?")
            {
                lastError = "Authenticate License Failed: Profile Payload Not Generated";
                return "";
            }

            // step 2.3 -- serialized authentication payload
            string outPayload_3 = EncryptWithKeys((serialNumber + "," + encryptionSeed), serialNumber, AppHelpers.ReverseString(serialNumber));
            if (outPayload_3.Trim().Length == 0 || outPayload_3 == "?")
            {
                lastError = "Authenticate License Failed: Key Payload Not Generated";
                return "";
            }

            // step 2.4
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("REQUEST_SEED_PLACEHOLDER", utcDate);

            string outPayload_4 = EncryptWithKeys(serialNumber, tempSeed, AppHelpers.DecodeWithDefaultKey(utcDate));
            if (outPayload_4.Trim().Length == 0 || outPayload_4 == "?")
            {
                lastError = "Authenticate License Failed: Key Container Not Generated";
                return "";
            }

            // step 3 -- finalize license authentication request
            LicenseDocument payloadDoc = new LicenseDocument();

            payloadDoc.StartDocument();
            payloadDoc.StartElement("Activation");
            payloadDoc.WriteElement("Action", "Authentication");
            payloadDoc.WriteElement("ES", AppHelpers.FormatDateTimeIso(DateTime.Now));
            payloadDoc.WriteElement("E1", outPayload_4);
            payloadDoc.WriteElement("E2", outPayload_3);
            payloadDoc.WriteElement("E3", outPayload_2);
            payloadDoc.WriteElement("E4", outPayload_1);
            payloadDoc.WriteElement("EE", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));
            payloadDoc.EndElement();
            payloadDoc.EndDocument();

            string outFinalPayload = payloadDoc.GetXml();
            if (outFinalPayload.Trim().Length == 0 || outFinalPayload == "?")
            {
                lastError = "Authenticate License Failed: Authentication Payload Not Generated";
                return "";
            }

            payloadDoc.Release();
            payloadDoc = null;

            string outFinalPayload_0 = EncryptWithKeys(outFinalPayload, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (outFinalPayload_0.Trim().Length == 0 || outFinalPayload_0 == "?")
            {
                lastError = "Authenticate License Failed: Authentication Request Not Generated";
                return "";
            }

            string outFinalPayload_1 = EncryptWithKeys(outFinalPayload_0, tempSeed, utcDate);
            if (outFinalPayload_1.Trim().Length == 0 || outFinalPayload_1 == "?")
            {
                lastError = "Authenticate License Failed: Authentication Message Not Generated";
                return "";
            }

            string outFinalPayload_2 = AppHelpers.DecodeWithKey(outFinalPayload_1, utcDate);

            string rtnPayload = outFinalPayload_1 + "=" + outFinalPayload_2;

            return rtnPayload;
        }

        /// <summary>
        /// Unwraps an authentication reply (Action Authentication), merges it through
        /// LoadAuthenticationResponse and writes the file. A write failure clears licenseActivated,
        /// so feature and storage calls stop working until the license is launched again.
        /// </summary>
        public bool CompleteAuthentication(string responsePayload)
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            if (licenseActivated == false)
            {
                lastError = "Authenticate License Failed: License Must Already Be Activated";
                return false;
            }

            if (responsePayload.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: No Response Detected";
                return false;
            }

            // perform formatting checking
            if (!responsePayload.Contains("="))
            {
                lastError = "Authenticate License Failed: Response Format Not Valid";
                return false;
            }

            // construct temp key
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("RESPONSE_SEED_PLACEHOLDER", utcDate);

            // perform payload retrieval
            string[] payloadContent = responsePayload.Split("=".ToCharArray());

            if (!(payloadContent.Length == 2))
            {
                lastError = "Authenticate License Failed: Response Elements Not Valid";
                return false;
            }

            string payloadKey = payloadContent[1];
            string payloadData = payloadContent[0];

            if (payloadKey.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Response Key Not Detected";
                return false;
            }

            if (payloadData.Trim().Length == 0)
            {
                lastError = "Authenticate License Failed: Response Data Not Detected";
                return false;
            }

            // perform tempseed key checking
            if (AppHelpers.DecodeWithKey(payloadData, utcDate) != payloadKey)
            {
                lastError = "Authenticate License Failed: Response Key Not Valid";
                return false;
            }

            string r1 = DecryptWithKeys(payloadData, tempSeed, utcDate);
            if (r1.Trim().Length == 0 || r1 == "?")
            {
                lastError = "Authenticate License Failed: Authentication Message Not Valid";
                return false;
            }

            string r2 = DecryptWithKeys(r1, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (r2.Trim().Length == 0 || r2 == "?")
            {
                lastError = "Authenticate License Failed: Authentication Response Not Valid";
                return false;
            }

            LicenseDocument doc = new LicenseDocument();
            if (doc.LoadXml(r2) == false)
            {
                doc.Release();
                doc = null;

                lastError = "Authenticate License Failed: Cannot Load Response";
                return false;
            }

            if (doc.ReadElement("Action") != "Authentication")
            {
                doc.Release();
                doc = null;

                lastError = "Authenticate License Failed: Response Action Not Valid";
                return false;
            }

            string finalPayload_E5 = doc.ReadElement("E5");

            doc.Release();
            doc = null;

            if (finalPayload_E5.Trim().Length == 0 || finalPayload_E5 == "?")
            {
                lastError = "Authenticate License Failed: Response Does Not Exist In Element";
                return false;
            }

            // perform license encryption load
            string licenseStr = DecryptWithMachineKey(finalPayload_E5);
            if (licenseStr.Trim().Length == 0 || licenseStr == "?")
            {
                lastError = "Authenticate License Failed: Response Content Not Valid";
                return false;
            }

            // A merge failure returns before any write, and the merged fields in memory may then
            // differ from the file until the next reload.
            if (LoadAuthenticationResponse(licenseStr) == false)
            {
                return false;
            }

            // if reached here, the authentication is successful
            if (PersistLicense() == false)
            {
                licenseActivated = false;
                lastError = "Authenticate License Failed: " + lastError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the finalize acknowledgement for an earlier action. Activation and Authentication
        /// require an activated license. DeActivation does not, because CompleteDeActivation has
        /// already cleared licenseActivated while the serial and activation code remain in memory.
        /// </summary>
        public string CreateFinalize(AcknowledgeType _LicenseAction)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            string licenseAction = "";

            // Any AcknowledgeType value outside these three cases leaves the name empty, and the
            // check below fails.
            switch (_LicenseAction)
            {
                case AcknowledgeType.Activation:
                    licenseAction = "Activation";
                    break;
                case AcknowledgeType.DeActivation:
                    licenseAction = "De-Activation";
                    break;
                case AcknowledgeType.Authentication:
                    licenseAction = "Authentication";
                    break;
            }

            if (licenseAction.Trim().Length == 0)
            {
                lastError = "Finalize License Action Failed: License Action Name is Required";
                return "";
            }

            // DeActivation is exempt from the activation check, but the serial and activation code
            // must still be non-blank.
            if ((_LicenseAction != AcknowledgeType.DeActivation && licenseActivated == false))
            {
                lastError = "Finalize License " + licenseAction + " Failed: Current License Not Yet Activated";
                return "";
            }

            if (serialNumber.Trim().Length == 0)
            {
                lastError = "Finalize License " + licenseAction + " Failed: Serial Number is Required";
                return "";
            }

            if (activationCode.Trim().Length == 0)
            {
                lastError = "Finalize License " + licenseAction + " Failed: Activation Code is Required";
                return "";
            }

            if (encryptionSeed.Trim().Length == 0)
            {
                lastError = "Finalize License Failed: Initializer Required";
                return "";
            }

            if (MachineProfile.IsProfileLoaded == false)
            {
                lastError = "Finalize License Failed: Profile Required";
                return "";
            }

            // step 1 -- base finalized payload
            string outBasePayload = RenderFinalizeRequest(_LicenseAction);
            if (outBasePayload.Trim().Length == 0)
            {
                lastError = "Finalize License " + licenseAction + " Failed: Request Not Rendered";
                return "";
            }

            // step 2.1 -- serialized action payload
            string outPayload_1 = EncryptWithMachineKey(outBasePayload);
            if (outPayload_1.Trim().Length == 0 || outPayload_1 == "?")
            {
                lastError = "Finalize License " + licenseAction + " Failed: Request Payload Not Generated";
                return "";
            }

            // step 2.2 -- serialized profile payload
            string outPayload_2 = EncryptWithKeys(MachineProfile.ExportProfile(), serialNumber, encryptionSeed);
            if (outPayload_2.Trim().Length == 0 || outPayload_2 == "?")
            {
                lastError = "Finalize License Failed: Profile Payload Not Generated";
                return "";
            }

            // step 2.3 -- serialized authentication payload
            string outPayload_3 = EncryptWithKeys((serialNumber + "," + encryptionSeed), serialNumber, AppHelpers.ReverseString(serialNumber));
            if (outPayload_3.Trim().Length == 0 || outPayload_3 == "?")
            {
                lastError = "Finalize License Failed: Key Payload Not Generated";
                return "";
            }

            // step 2.4
            DateTime utcNow = DateTime.Now;
            utcNow = utcNow.ToUniversalTime();
            string utcDate = utcNow.ToString("yyyy-MM-dd");

            string tempSeed = AppHelpers.DecodeWithKey("REQUEST_SEED_PLACEHOLDER", utcDate);

            string outPayload_4 = EncryptWithKeys(serialNumber, tempSeed, AppHelpers.DecodeWithDefaultKey(utcDate));
            if (outPayload_4.Trim().Length == 0 || outPayload_4 == "?")
            {
                lastError = "Authenticate License Failed: Key Container Not Generated";
                return "";
            }

            // step 3 -- finalize license finalize request
            LicenseDocument payloadDoc = new LicenseDocument();

            payloadDoc.StartDocument();
            payloadDoc.StartElement("Activation");
            payloadDoc.WriteElement("Action", "Finalize");
            payloadDoc.WriteElement("ES", AppHelpers.FormatDateTimeIso(DateTime.Now));
            payloadDoc.WriteElement("E1", outPayload_4);
            payloadDoc.WriteElement("E2", outPayload_3);
            payloadDoc.WriteElement("E3", outPayload_2);
            payloadDoc.WriteElement("E4", outPayload_1);
            payloadDoc.WriteElement("EE", AppHelpers.ReverseString(AppHelpers.FormatDateTimeIso(DateTime.Now.AddMinutes(3.0))));
            payloadDoc.EndElement();
            payloadDoc.EndDocument();

            string outFinalPayload = payloadDoc.GetXml();
            if (outFinalPayload.Trim().Length == 0 || outFinalPayload == "?")
            {
                lastError = "Finalize License " + licenseAction + " Failed: Finalize Payload Not Generated";
                return "";
            }

            payloadDoc.Release();
            payloadDoc = null;

            string outFinalPayload_0 = EncryptWithKeys(outFinalPayload, AppHelpers.DecodeWithKey((tempSeed + utcDate), utcDate), tempSeed);
            if (outFinalPayload_0.Trim().Length == 0 || outFinalPayload_0 == "?")
            {
                lastError = "Finalize License " + licenseAction + " Failed: Finalize Request Not Generated";
                return "";
            }

            string outFinalPayload_1 = EncryptWithKeys(outFinalPayload_0, tempSeed, utcDate);
            if (outFinalPayload_1.Trim().Length == 0 || outFinalPayload_1 == "?")
            {
                lastError = "Finalize License " + licenseAction + " Failed: Finalize Message Not Generated";
                return "";
            }

            string outFinalPayload_2 = AppHelpers.DecodeWithKey(outFinalPayload_1, utcDate);

            string rtnPayload = outFinalPayload_1 + "=" + outFinalPayload_2;

            return rtnPayload;
        }

        /// <summary>
        /// Returns the level stored for featureId, taken from the first matching entry.
        /// NotPermitted is returned when the instance is not initialized or not activated, the list
        /// is empty, or no entry matches. A feature stored as NotPermitted gets the same Feature
        /// Not Found message as a missing one.
        /// </summary>
        public FeatureLevel GetFeatureStatus(int featureId)
        {
            if (!EnsureInitialized())
            {
                return FeatureLevel.NotPermitted;
            }

            ClearError();

            if (licenseActivated == false)
            {
                lastError = "License Not Yet Activated";
                return FeatureLevel.NotPermitted;
            }

            if (LicenseFeaturesList.Count == 0)
            {
                lastError = "Features List is Blank";
                return FeatureLevel.NotPermitted;
            }

            IEnumerable<FeatureState> enm = (from l in LicenseFeaturesList
                                             where l.FeatureID == featureId
                                             select l);

            FeatureLevel _n = FeatureLevel.NotPermitted;
            foreach (FeatureState b_ in enm)
            {
                _n = b_.FeatureStatus;
                break;
            }

            if (_n == FeatureLevel.NotPermitted)
            {
                lastError = "Feature Not Found";
            }
            else
            {
                // Feature 1005 is additionally cut off once subscriptionExpiryDate has passed.
                // Both dates are reduced to the day and converted to UTC, and only an expiry
                // strictly earlier than today makes it NotPermitted, so the expiry day itself
                // still grants access. A null subscription date leaves the stored level.
                if (featureId == 1005)      // pos interactive
                {
                    if (!(this.subscriptionExpiryDate == null))
                    {
                        if (AppHelpers.ParseDateOnly(this.subscriptionExpiryDate).ToUniversalTime() < AppHelpers.ParseDateOnly(DateTime.Now).ToUniversalTime())
                        {
                            _n = FeatureLevel.NotPermitted;
                            lastError = "Welnoren POS Interactive API Interface Access Had Expired. Please Renewal Support Contract and then Re-Authenticate This License";
                        }
                    }
                }
            }

            return _n;
        }

        /// <summary>
        /// Encrypts a caller's value with the serial-number keys. It requires an activated license,
        /// and a blank serial or group gives an empty string.
        /// </summary>
        public string GetEncodedSerialValue(string value)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (licenseActivated == false)
            {
                lastError = "License Not Yet Activated";
                return "";
            }

            return EncryptWithSerialKey(value);
        }

        /// <summary>
        /// Reverses GetEncodedSerialValue using the same keys derived from the serial and group
        /// numbers.
        /// </summary>
        public string GetDecodedSerialValue(string value)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (licenseActivated == false)
            {
                lastError = "License Not Yet Activated";
                return "";
            }

            return DecryptWithSerialKey(value);
        }

        /// <summary>
        /// Reads a storage unit's data by ID for an activated license. IDs 0, 999990, 999991,
        /// 999992 and 999999 are refused; the four non-zero ones are action codes handled by
        /// ApplyStorageAction.
        /// </summary>
        public string GetStorageUnitData(int storageUnitId)
        {
            if (!EnsureInitialized())
            {
                return "";
            }

            ClearError();

            if (licenseActivated == false)
            {
                lastError = "License Not Yet Activated";
                return "";
            }

            if (storageUnitId == 0)
            {
                lastError = "Storage Unit Lookup ID Must Not Be Zero";
                return "";
            }
            else if ((storageUnitId == 999990 | storageUnitId == 999991 | storageUnitId == 999992 | storageUnitId == 999999))
            {
                lastError = "Storage Unit Lookup ID is Not Valid For Action and is Reserved";
                return "";
            }

            if (StorageUnitsList.Count == 0)
            {
                lastError = "Storage List is Blank";
                return "";
            }

            // use linq to get actual data content
            IEnumerable<StorageUnit> enm = (from l in StorageUnitsList
                                            where l.StorageUnitID == storageUnitId
                                            select l);

            // ? marks not found, so a unit whose stored data is exactly ? is also reported as not
            // found and returned as an empty string.
            string rtnStr = "?";
            foreach (StorageUnit b_ in enm)
            {
                rtnStr = b_.StorageUnitData;
                break;
            }

            // return storage unit data content
            if (rtnStr == "?")
            {
                lastError = "Storage Unit ID Specified Cannot Be Found";
                rtnStr = "";
            }
            return rtnStr;
        }

        /// <summary>
        /// Stores caller data in a storage unit or performs a session action, then writes the file
        /// when the case sets doFlag. 999990 checks or starts a session, 999991 ends one and 999992
        /// begins one; 999993, 999994 and 999999 do nothing and return true, and any other ID is
        /// stored as given. Only a failed write after 999992 returns false. For the other cases a
        /// failed write still returns true, with PersistLicense's message left in lastError.
        /// </summary>
        public bool ApplyStorageAction(int storageUnitId, string storageData)
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            if (licenseActivated == false)
            {
                lastError = "License Not Yet Activated";
                return false;
            }

            if (storageUnitId == 0)
            {
                lastError = "Storage Unit Lookup ID Must Not Be Zero";
                return false;
            }

            // perform special validation (to disable op)
            bool doFlag = false;
            // saveFlag is set only by the begin-session case, the one case whose write failure is
            // reported as false.
            bool saveFlag = false;
            string tStr1;
            int tInt1;
            string[] harr;
            int tInt2;
            string tStr2;
            int tInt3;
            string[] tarr;
            bool tFlag1;

            switch (storageUnitId)
            {
                case 999990:          // tsModeValidateSession
                    // Validate session. With at least one open session, the credential must
                    // already be in the list, compared ignoring case, and nothing is written. With
                    // none, the call starts a session with the same credential through a recursive
                    // 999992 call.
                    if (storageData.Trim().Length == 0)
                    {
                        lastError = "TS Mode Validate Session Requires Credential Data";
                        return false;
                    }

                    bool matchFlag = false;
                    // These reads go through GetStorageUnitData, which requires activation, and a
                    // negative parsed count is treated as zero.
                    string rawCreds = GetStorageUnitData(999993);
                    int currCount = AppHelpers.ParseWholeNumber(GetStorageUnitData(999994));
                    if (currCount < 0)
                    {
                        currCount = 0;
                    }

                    if (currCount > 0)
                    {
                        // Credentials are kept in one string, each followed by the separator from
                        // GetFsCharacter. Splitting leaves an empty last part, which the blank
                        // check skips.
                        string[] credsArr = rawCreds.Split(AppHelpers.GetFsCharacter().ToCharArray());
                        foreach (string d in credsArr)
                        {
                            if (d.Trim().Length > 0)
                            {
                                if (d.ToUpper() == storageData.ToUpper())
                                {
                                    matchFlag = true;
                                    break;
                                }
                            }
                        }

                        if (matchFlag == true)
                        {
                            lastError = "";
                            return true;
                        }
                        else
                        {
                            lastError = "No TS Session Found For Given Credential";
                            return false;
                        }
                    }
                    else
                    {
                        // if no existing ts session, attempt to start new session, and update method status flag accordingly
                        if (ApplyStorageAction(999992, storageData) == true)
                        {
                            lastError = "";
                            return true;
                        }
                        else
                        {
                            lastError = "No TS Session Found, Cannot Start New Session: " + lastError;
                            return false;
                        }
                    }


                case 999991:          // tsModeEnd
                    if (storageData.Trim().Length == 0)
                    {
                        lastError = "TS Mode End Action Requires Credential Data";
                        return false;
                    }

                    // End session. When the count is positive, the first credential that matches
                    // ignoring case is dropped, the rest are rebuilt with trailing separators, the
                    // count drops by one, and the file is written. For example, the list A, B, A
                    // with count 3, ended with a, becomes B, A with count 2. With a count of 0
                    // nothing changes and true is returned.
                    tStr1 = GetStorageUnitData(999993);
                    tInt1 = AppHelpers.ParseWholeNumber(GetStorageUnitData(999994));
                    if (tInt1 < 0)
                    {
                        tInt1 = 0;
                    }

                    if (tInt1 > 0)
                    {
                        harr = tStr1.Split(AppHelpers.GetFsCharacter().ToCharArray());
                        tStr1 = "";
                        tFlag1 = false;
                        foreach (string c in harr)
                        {
                            if (c.Trim().Length > 0)
                            {
                                if (c.ToUpper() != storageData.ToUpper() | tFlag1 == true)
                                {
                                    tStr1 = tStr1 + c + AppHelpers.GetFsCharacter();
                                }
                                else
                                {
                                    if (tFlag1 == false)
                                    {
                                        tFlag1 = true;
                                    }
                                }
                            }
                        }

                        // decrement
                        tInt1 -= 1;

                        // update
                        SetStorageUnit(999993, tStr1);
                        SetStorageUnit(999994, tInt1.ToString());

                        // mark op save
                        doFlag = true;
                    }

                    break;


                // Begin session. A credential already in the list returns true without change. The
                // limit is 1 when the 999996 flag does not parse as true; otherwise it is the
                // 999995 value, raised to 1 when zero or less. The credential is appended only
                // while the count is below the limit. For example, limit 3 with count 2 admits a
                // third and stores count 3, and a fourth is then refused with TS Max Session
                // Reached.
                case 999992:          // tsModeBegin
                    if (storageData.Trim().Length == 0)
                    {
                        lastError = "TS Mode Begin Action Requires Credential Data";
                        return false;
                    }

                    tStr2 = GetStorageUnitData(999993);
                    tInt2 = AppHelpers.ParseWholeNumber(GetStorageUnitData(999994));
                    // A count of zero or less also discards any leftover credential text, so the
                    // list restarts from empty.
                    if (!(tInt2 > 0))
                    {
                        tInt2 = 0;
                        tStr2 = "";
                    }

                    if (tInt2 > 0)
                    {
                        // This loop has no blank skip, but the trailing empty part cannot match
                        // the non-blank credential required above.
                        tarr = tStr2.Split(AppHelpers.GetFsCharacter().ToCharArray());
                        foreach (string e in tarr)
                        {
                            if (e.ToUpper() == storageData.ToUpper())
                            {
                                lastError = "";
                                return true;
                            }
                        }
                    }

                    // get ts max sessions
                    tInt3 = 0;

                    if (!AppHelpers.ParseBool(GetStorageUnitData(999996)))
                    {
                        tInt3 = 1;
                    }
                    else
                    {
                        tInt3 = AppHelpers.ParseWholeNumber(GetStorageUnitData(999995));
                        if (!(tInt3 > 0))
                        {
                            tInt3 = 1;
                        }
                    }

                    // session limit validation
                    if (!(tInt2 < tInt3))
                    {
                        lastError = "TS Max Session Reached";
                        return false;
                    }

                    // add new credential
                    tStr2 = tStr2 + storageData + AppHelpers.GetFsCharacter();
                    tInt2 += 1;
                    SetStorageUnit(999993, tStr2);
                    SetStorageUnit(999994, tInt2.ToString());

                    // mark op save
                    doFlag = true;
                    saveFlag = true;
                    break;


                // Reserved IDs are accepted but change nothing here; 999993 and 999994 are written
                // only through the session cases and the loaders.
                case 999993:          // ts session credentials, reserved
                    break;


                case 999994:          // ts session count, reserved
                    break;


                case 999999:          // force save load support
                    break;


                // Any other non-zero ID is stored as given, the unit is created if absent, and the
                // file is written.
                default:               // all other
                    SetStorageUnit(storageUnitId, storageData);
                    doFlag = true;
                    break;
            }

            // perform op save when do flag is true
            if (doFlag == true)
            {
                if (!PersistLicense())
                {
                    // When PersistLicense fails and saveFlag is false, the change stays in memory
                    // and the method still returns true.
                    if (saveFlag == true)
                    {
                        lastError = "Persist Data Storage Failed";
                        return false;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Inserts or updates a unit in memory: the first unit with the ID gets the new data,
        /// otherwise a new unit is appended. It checks neither initialization nor activation and
        /// never writes the file, so callers persist afterwards.
        /// </summary>
        private void SetStorageUnit(int storageUnitId, string storageData)
        {
            if ((StorageUnitsList != null))
            {
                if (StorageUnitsList.Count == 0)
                {
                    StorageUnitsList.Add(new StorageUnit() { StorageUnitID = storageUnitId, StorageUnitData = storageData });
                }
                else
                {
                    IEnumerable<StorageUnit> enm = (from l in StorageUnitsList
                                                    where l.StorageUnitID == storageUnitId
                                                    select l);

                    foreach (StorageUnit b_ in enm)
                    {
                        b_.StorageUnitData = storageData;
                        return;
                    }

                    StorageUnitsList.Add(new StorageUnit() { StorageUnitID = storageUnitId, StorageUnitData = storageData });
                }
            }
        }

        /// <summary>
        /// Public entry to PersistLicense. It writes the current in-memory state and requires an
        /// activated license.
        /// </summary>
        public bool PersistLicenseState()
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            return PersistLicense();
        }

        /// <summary>
        /// Re-reads the license file and replaces only the storage unit list with what the file
        /// holds, leaving every other field as it is. Any storage change not yet written is
        /// discarded.
        /// </summary>
        public bool RefreshStorageData()
        {
            if (!EnsureInitialized())
            {
                return false;
            }

            ClearError();

            string fPath = GetLicenseFilePath();
            if (fPath.Trim().Length == 0)
            {
                lastError = "License File Path Not Set";
                return false;
            }

            if (!AppHelpers.IsExistingFile(fPath))
            {
                lastError = "License File Does Not Exist";
                return false;
            }

            string readError = "";
            string licenseStr = AppHelpers.ReadTextFile(fPath, ref readError);
            if (licenseStr.Trim().Length == 0)
            {
                lastError = "License File Content Not Detected";
                return false;
            }

            licenseStr = DecryptWithMachineKey(licenseStr);
            if (licenseStr.Trim().Length == 0 || licenseStr == "?")
            {
                lastError = "License File Not Valid\r\n\r\nUnable To Read License\r\nEither Machine Profile Changed or License Content is Corrupted.\r\n\r\nAuto Recovery Will Initiate. Please Restart Software After 60 Seconds. If Issue Persists, Please Contact Welnoren Support at 555-0100.";
                return false;
            }

            // successfully loaded
            int i = 0;

            // load
            LicenseDocument doc = new LicenseDocument();

            // Unlike LoadLicense, no product check or fingerprint runs here; only the StorageCount
            // and Storage<n> elements are read.
            if (doc.LoadXml(licenseStr) == false)
            {
                doc.Release();
                doc = null;

                lastError = "Load License To Refresh Storage Data Failed";
                return false;
            }

            // storage information only
            i = AppHelpers.ParseWholeNumber(doc.ReadElement("StorageCount"));
            // The list is emptied first, so a stored count of zero or less leaves no storage
            // units.
            StorageUnitsList.Clear();
            if (i > 0)
            {
                int j = 1;
                while (j <= i)
                {
                    int m = AppHelpers.ParseWholeNumber(doc.ReadElement("Storage" + j.ToString() + "ID"));
                    string n = doc.ReadElement("Storage" + j.ToString() + "Data");

                    StorageUnit b = new StorageUnit();
                    b.StorageUnitID = m;
                    b.StorageUnitData = n;

                    if (!StorageUnitsList.Contains(b))
                    {
                        try
                        {
                            StorageUnitsList.Add(b);
                        }
                        catch
                        {
                            // do nothing
                        }
                    }

                    j += 1;
                }
            }

            doc.Release();
            doc = null;

            return true;
        }

        /// <summary>
        /// Public access to the readable summary built by RenderLicenseSummary.
        /// </summary>
        public string RenderPublicLicense()
        {
            return RenderLicenseSummary();
        }

        #endregion // helpers

        #region Shared Members

        public static string LastMachineProfile = "";

        /// <summary>
        /// Process-wide cache of the first profile that loaded successfully; each later
        /// LoadMachineProfile call reuses it instead of loading again.
        /// </summary>
        private static MachineProfile sharedMachineProfile = null;      // class for producing machine profile

        #endregion // shared members
    }
}
