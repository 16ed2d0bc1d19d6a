using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using App.Ui.Binding;
using App.ErrorCodes;
using App.Resources.Strings;
using App.Culture;
using ActivationServices;
using CYBETIA.License;
using LicenseManager = App.Payments.LicenseManager;
using App.CardBrands;
using App.Diagnostics;
using App.Helpers;
using App.Payments;
using CultureLookup;

namespace CYBETIA.Client
{
    /// <summary>
    /// Wizard dialog with four stacked panels (serial number, registration, confirmation,
    /// progress), of which only one is visible at a time. Callers use the static
    /// ShowLicenseActivation rather than constructing the form directly.
    /// </summary>
    internal sealed class FLicenseActivation : Form
    {
        /// <summary>
        /// Guards the Activated handler. Activated fires again whenever the form regains focus, for
        /// example after every MessageBox, and ShowSerialNumberScreen must run only the first time.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// Stays false unless an action completes. Closing through Cancel, or through the
        /// None-action path, therefore reports failure to the caller.
        /// </summary>
        private bool _result = false;
        /// <summary>
        /// _action decides how the serial screen behaves, what the Finish button says and which
        /// method btnFinish_Click runs. Left at None, the first Activated event shows an error and
        /// closes the form, so the caller gets false.
        /// </summary>
        private LicenseAction _action = LicenseAction.None;
        /// <summary>
        /// Pre-filled serial number. A non-blank value is copied into the serial field and locked
        /// each time ShowSerialNumberScreen runs.
        /// </summary>
        private string _serialNumber = "";
        /// <summary>
        /// Activation code passed unchanged into the inquiry payload alongside the serial number.
        /// </summary>
        private string _activationCode = "";
        /// <summary>
        /// Built once in the constructor from the saved service settings and used only by
        /// ReloadServiceLicenses after a successful action.
        /// </summary>
        private ApiClient _serviceClient = null;

        /// <summary>
        /// Owns the non-control components, such as the touch provider, and is disposed in Dispose.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Serial number field. Its text, not _serialNumber, is what the inquiry, registration and
        /// every action send, and it also names the local license file as the text plus ".lic". Its
        /// right-hand editor button starts the on-screen keyboard.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSerialNumber;
        /// <summary>
        /// Title bar label. ShowLicenseActivation sets its text per action; any other action keeps
        /// the designer's default title.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        /// <summary>
        /// Besides holding data, this field's ReadOnly flag is the marker
        /// btnNextToConfirmation_Click uses to tell a registered serial number, whose fields are
        /// locked, from one that still needs online registration, whose fields are editable.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCompanyName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtContactPersonName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtContactPersonTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAddress1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAddress2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCity;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtState;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPostalCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCountry;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTelephone;
        /// <summary>
        /// Its location is the anchor to which InitializeScreens moves the other three panels.
        /// </summary>
        private System.Windows.Forms.Panel pnlSerialNumber;
        private Infragistics.Win.Misc.UltraButton btnNextToRegistration;
        private Infragistics.Win.Misc.UltraButton btnCancelSerialNumber;
        private System.Windows.Forms.Panel pnlRegistration;
        private Infragistics.Win.Misc.UltraButton btnCancelRegistration;
        /// <summary>
        /// This button's Tag doubles as the registration retry counter read and written by
        /// btnNextToConfirmation_Click.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton btnNextToConfirmation;
        private Infragistics.Win.Misc.UltraButton btnBackToSerialNumber;
        private System.Windows.Forms.Panel pnlConfirmation;
        private Infragistics.Win.Misc.UltraButton btnCancelConfirmation;
        private Infragistics.Win.Misc.UltraButton btnFinish;
        private Infragistics.Win.Misc.UltraButton btnBackToRegistration;
        /// <summary>
        /// Confirmation fields show a "Name = value" text while their Tags keep the raw values.
        /// ActivateSerialNumber calls Tag.ToString on the product, edition, version and build Tags,
        /// which ShowSerialNumberScreen resets to "" so they are not null when no inquiry filled
        /// them.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProductCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEditionCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtVersionCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMessage;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBuildCode;
        /// <summary>
        /// The Tag keeps the raw expiry value from the inquiry, which may be null for a license
        /// that never expires.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLicenseExpireDate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDealerCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLicenseType;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtGroupCode;
        private System.Windows.Forms.Panel pnlProgress;
        /// <summary>
        /// Message shown on the progress panel while a blocking call runs.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblInfo;
        /// <summary>
        /// Its Tag carries the activation code from the inquiry; deactivation and verification pass
        /// it to SendAcknowledgement through AppHelpers.ToStringOrEmpty.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtActivationCode;
        /// <summary>
        /// Shown on the serial panel only while QuerySerialNumber is talking to the cloud.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblQuerying;
        private Infragistics.Win.Touch.UltraTouchProvider ultraTouchProvider;

        //Init
        public FLicenseActivation()
        {
            // The designer lays the panels out far apart on a large client area. InitializeScreens
            // must run right after this to stack them and shrink the form.
            InitializeComponent();
            ////Initialize Controls
            InitializeScreens();

            ////Control Events
            this.Activated += FLicenseActivation_Activated;

            // _action is not known yet at this point. ShowLicenseActivation sets it after
            // construction, which is why the first screen is chosen in the Activated handler and
            // not here.
            btnNextToRegistration.Click += btnNextToRegistration_Click;
            // Next on the registration screen either registers online or goes straight to
            // confirmation, depending on whether the fields are locked.
            btnNextToConfirmation.Click += btnNextToConfirmation_Click;

            // Back to registration only switches panels, while Back to the serial screen runs
            // ShowSerialNumberScreen, which clears every field.
            btnBackToRegistration.Click += btnBackToRegistration_Click;
            btnBackToSerialNumber.Click += btnBackToSerialNumber_Click;

            // Finish is the only button that runs a license action and the only path that can set
            // _result to true.
            btnFinish.Click += btnFinish_Click;

            // All three Cancel handlers just close the form, which leaves _result false, so
            // ShowLicenseActivation returns false.
            btnCancelSerialNumber.Click += btnCancelSerialNumber_Click;
            btnCancelRegistration.Click += btnCancelRegistration_Click;
            btnCancelConfirmation.Click += btnCancelConfirmation_Click;

            // Enter in the serial field acts like the Next button through txtSerialNumber_KeyUp.
            txtSerialNumber.KeyUp += txtSerialNumber_KeyUp;
            // The editor button is the one keyed "OSK" and labelled "abc" on the right side of the
            // serial field.
            txtSerialNumber.EditorButtonClick += txtSerialNumber_EditorButtonClick;

            ////Create TCP Client
            bool useHttps = false;
            // ReadServiceSettings fills both values through ref; the values here only matter as a
            // starting point, and the branch below replaces them when the read fails.
            int port = 0;
            // If the saved settings cannot be read, the client falls back to HTTP and port
            // 15010.
            if (!LicenseManager.ReadServiceSettings(ref useHttps, ref port))
            {
                useHttps = false;
                port = 15010;
            }

            // The rights service is reached on the loopback address, so it must run on this same
            // machine.
            _serviceClient = new ApiClient(useHttps, "127.0.0.1", port);

            return;
        }

        //Event
        private void txtSerialNumber_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            if(Environment.Is64BitOperatingSystem == true)
            {
                // On 64-bit Windows, a 32-bit process has System32 redirected, so the on-screen
                // keyboard is started through OSKLauncher. A 64-bit process, or any process on a
                // 32-bit OS, starts OSK directly.
                if(Environment.Is64BitProcess == false)
                {
                    // OSKLauncher is started by name, so it must be found through the normal
                    // program lookup for this process.
                    Process.Start("OSKLauncher");
                    return;
                }
                else
                {
                    Process.Start("OSK");
                    return;
                }
            }
            // Reached only on a 32-bit operating system, where no redirection applies.
            Process.Start("OSK");
            return;
        }

        /// <summary>
        /// Strips the transport wrapper text so the user sees only the inner error. For example,
        /// "Execute Action Failed: [Execute : Timeout]" becomes "Timeout". Every "]" in the message
        /// is removed, not only a closing one.
        /// </summary>
        private static string CleanErrorMessage(string message)
        {
            // Replacements run left to right and nothing is trimmed. Example: "Process TCP Message
            // Failed: [Execute : Refused]" loses its prefix to give "[Execute : Refused]", then
            // "[Execute : " to give "Refused]", then the bracket to give "Refused".
            return message.Replace("Execute Action Failed: ", "").Replace("Response Not Successful", "").Replace("Process TCP Message Failed: ", "").Replace("Execute Response Not Successful: ", "").Replace("[Execute : ", "").Replace("]", "");
        }

        #region Screen Control

        /// <summary>
        /// Moves the registration, confirmation and progress panels onto the serial number panel's
        /// spot. The form is then cut to 478x424, so the designer's off-screen positions never
        /// show.
        /// </summary>
        private void InitializeScreens()
        {
            //Location Control
            pnlRegistration.Location = pnlSerialNumber.Location;
            // All four panels share one location, so only their Visible flags decide which screen
            // the user sees.
            pnlConfirmation.Location = pnlSerialNumber.Location;
            pnlProgress.Location = pnlSerialNumber.Location;

            //Panel Control
            pnlRegistration.Visible = false;
            pnlConfirmation.Visible = false;
            pnlProgress.Visible = false;

            //Info Controls
            lblInfo.Visible = true;

            //Form Size
            this.Size = new Size(478, 424);
            return;
        }

        //[Serial Number Screen]
        private void ShowSerialNumberScreen()
        {
            //[Panel Display]
            //Screens
            pnlRegistration.Visible = false;
            // Resets the whole wizard, not only its first panel: every text field and Tag is
            // cleared and the registration fields are unlocked, which makes it the restart path
            // for Back, the retry limit, an aborted registration and a completed registration.
            pnlConfirmation.Visible = false;
            pnlProgress.Visible = false;

            //Panel
            pnlSerialNumber.Visible = true;

            //[All Text Fields]
            //Serial Number
            txtSerialNumber.Text = "";
            // Tags hold the raw values behind the display text. They are reset to "" rather than
            // null so later Tag.ToString() calls do not fail.
            txtSerialNumber.Tag = "";

            //Registration
            txtCompanyName.Text = "";
            txtCompanyName.Tag = "";

            txtContactPersonName.Text = "";
            txtContactPersonName.Tag = "";

            txtContactPersonTitle.Text = "";
            txtContactPersonTitle.Tag = "";

            txtAddress1.Text = "";
            txtAddress1.Tag = "";

            txtAddress2.Text = "";
            txtAddress2.Tag = "";

            txtCity.Text = "";
            txtCity.Tag = "";

            txtState.Text = "";
            txtState.Tag = "";

            txtPostalCode.Text = "";
            txtPostalCode.Tag = "";

            txtCountry.Text = "";
            txtCountry.Tag = "";

            txtTelephone.Text = "";
            txtTelephone.Tag = "";

            //Confirmation
            txtProductCode.Text = "";
            // Clearing the confirmation Tags matters for activation, which reads them with
            // Tag.ToString and would otherwise reuse the previous inquiry's product data.
            txtProductCode.Tag = "";

            txtEditionCode.Text = "";
            txtEditionCode.Tag = "";

            txtVersionCode.Text = "";
            txtVersionCode.Tag = "";

            txtBuildCode.Text = "";
            txtBuildCode.Tag = "";

            txtDealerCode.Text = "";
            txtDealerCode.Tag = "";

            txtGroupCode.Text = "";
            txtGroupCode.Tag = "";

            txtLicenseType.Text = "";
            txtLicenseType.Tag = "";

            txtLicenseExpireDate.Text = "";
            txtLicenseExpireDate.Tag = "";

            // Deactivation and verification acknowledgements read this Tag, so a restart drops the
            // previous inquiry's activation code.
            txtActivationCode.Text = "";
            txtActivationCode.Tag = "";

            txtMessage.Text = "";
            txtMessage.Tag = "";

            //Make Sure Registration Text Fields Are All Enabled
            txtCompanyName.ReadOnly = false;
            // A previous registered inquiry locks these fields; unlocking them here keeps a new
            // serial number from skipping registration because of the old lock.
            txtContactPersonName.ReadOnly = false;
            txtContactPersonTitle.ReadOnly = false;
            txtAddress1.ReadOnly = false;
            txtAddress2.ReadOnly = false;
            txtCity.ReadOnly = false;
            txtState.ReadOnly = false;
            txtPostalCode.ReadOnly = false;
            txtCountry.ReadOnly = false;
            txtTelephone.ReadOnly = false;

            //Assign Focus
            btnNextToRegistration.Focus();

            //[Based on Mode, Assign Control]
            if (_action == LicenseAction.None)
            {
                //When mode == none, display error
                MessageBox.Show("Licensing Action Not Defined", "Abort", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The Close happens inside the first Activated event, before the user can use any
                // panel.
                _result = false;
                this.Close();
            }
            else if (_action == LicenseAction.Deactivate || _action == LicenseAction.Verify)
            {
                //Decativate Or Verify Actions

                //Prepolote Serial Number If It Was Passed In
                if(_serialNumber.Trim().Length > 0)
                {
                    txtSerialNumber.Text = _serialNumber;
                    txtSerialNumber.ReadOnly = true; //lock down
                }
            }
            else if (_action == LicenseAction.Activate)
            {
                //Activate Serial Number Action

                //Prepopulate Serial Number If It Was Passed In
                if(_serialNumber.Trim().Length > 0)
                {
                    // Same pre-fill as the deactivate and verify branch. Deactivate and verify
                    // later load the .lic file named after this text, so a passed-in serial must
                    // match a file in the license folder for those actions to work.
                    txtSerialNumber.Text = _serialNumber;
                    txtSerialNumber.ReadOnly = true; //lock down
                }
            }
        }

        //[Registration Screen]
        private void ShowRegistrationScreen()
        {
            // Only changes visibility and focus. Field contents and their ReadOnly state are kept,
            // so going Back and Next again preserves what was entered.
            pnlConfirmation.Visible = false;
            pnlSerialNumber.Visible = false;
            pnlProgress.Visible = false;
            pnlRegistration.Visible = true;

            btnNextToConfirmation.Focus(); //quick select from keyboard (enter)
        }

        //[Confirmation Screen]
        private void ShowConfirmationScreen()
        {
            pnlSerialNumber.Visible = false;
            pnlRegistration.Visible = false;
            pnlProgress.Visible = false;
            pnlConfirmation.Visible = true;

            // Any action other than the three known ones leaves Finish disabled and labelled N/A.
            switch (_action)
            {
                // Finish is disabled only in this branch. btnFinish_Click enables it again after
                // an action has run.
                default:
                    btnFinish.Text = "N/A";
                    btnFinish.Enabled = false;
                    break;
                case LicenseAction.Activate:
                    btnFinish.Text = "Activate";
                    break;
                case LicenseAction.Deactivate:
                    btnFinish.Text = "De-Activate";
                    break;
                case LicenseAction.Verify:
                    btnFinish.Text = "Verify";
                    break;
            }

            btnFinish.Focus(); //quick select from keyboard (enter)
        }

        private void ShowProgressScreen()
        {
            // Callers may overwrite lblInfo right after this call, as the registration step does.
            switch (_action)
            {
                default:
                    // Used for any action value outside the three known ones.
                    lblInfo.Text = "Please Wait...";
                    break;
                case LicenseAction.Activate:
                    lblInfo.Text = "Activating License ... Please Wait";
                    break;
                case LicenseAction.Deactivate:
                    lblInfo.Text = "De-Activating License ... Please Wait";
                    break;
                case LicenseAction.Verify:
                    lblInfo.Text = "Verifying License ... Please Wait";
                    break;
            }

            //[Panel Display]
            pnlSerialNumber.Visible = false;
            pnlRegistration.Visible = false;
            pnlConfirmation.Visible = false;
            pnlProgress.Visible = true;
            return;
        }

        #endregion Screen Control

        #region Verification

        /// <summary>
        /// Returns false for null, empty or whitespace-only input after showing a warning that
        /// names the field. Returns true otherwise.
        /// </summary>
        private bool ValidateRequired(string value, string fieldName)
        {
            // errmsg starts empty, so the final check fires only when one of the two branches
            // filled it. Example: a value of "   " trims to length 0 and shows "Please Enter City"
            // under the title "City Required".
            string errmsg = "";

            if (value == null)
            {
                errmsg = "Please Enter " + fieldName;
            }
            else
            {
                if (value.Trim().Length == 0)
                {
                    errmsg = "Please Enter " + fieldName;
                }
            }

            if(errmsg.Trim().Length > 0)
            {
                MessageBox.Show(errmsg, fieldName + " Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private bool ValidateSerialNumber()
        {
            // The text is trimmed before the check, so a serial of only spaces is refused, but the
            // later inquiry and actions still send the untrimmed text.
            return ValidateRequired(txtSerialNumber.Text.Trim(), "Serial Number");
        }

        /// <summary>
        /// Stops at the first missing field, so the user sees one warning per click, in screen
        /// order. Address 2 is the only optional field.
        /// </summary>
        private bool ValidateRegistration()
        {
            // Example: with Company Name filled and Contact Person Name blank, only the Contact
            // Person Name warning appears and false is returned; the fields after it are not
            // checked on that click.
            if(ValidateRequired(txtCompanyName.Text.Trim(), "Company Name") == false)
            {
                return false;
            }
            if(ValidateRequired(txtContactPersonName.Text.Trim(), "Contact Person Name") == false)
            {
                return false;
            }
            if (ValidateRequired(txtContactPersonTitle.Text.Trim(), "Contact Person Title") == false)
            {
                return false;
            }
            if (ValidateRequired(txtAddress1.Text.Trim(), "Address 1") == false)
            {
                return false;
            }
            if (ValidateRequired(txtCity.Text.Trim(), "City") == false)
            {
                return false;
            }
            if (ValidateRequired(txtState.Text.Trim(), "State / Province") == false)
            {
                return false;
            }
            if (ValidateRequired(txtPostalCode.Text.Trim(), "Postal Code") == false)
            {
                return false;
            }
            if (ValidateRequired(txtCountry.Text.Trim(), "Country") == false)
            {
                return false;
            }
            if (ValidateRequired(txtTelephone.Text.Trim(), "Telephone") == false)
            {
                return false;
            }

            //All Fields Are Ok
            return true;
        }

        #endregion Verification

        #region Business Logic

        //[Query Serial Number For Registration]
        private bool QuerySerialNumber(ref LicenseInfo licenseInfo)
        {
            // Set to null first, so every failure path leaves the caller with null. A true return
            // with null means the serial needs registration; a true return with a value carries
            // the inquiry result.
            licenseInfo = null;

            //Create License Object
            CYBETIA.License.License license = LicenseManager.LoadLicense();
            // This license object only builds the inquiry and reads its reply; nothing in this
            // method saves it.
            if (license == null)
            {
                MessageBox.Show("Cannot Create License Object For Serial Number Inquiry" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseManager.LastError)
                    , "Perform Serial Number Inquiry Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Inquire
            string payload = license.CreateSerialInquiry(txtSerialNumber.Text, _activationCode);
            // An empty payload is how CreateSerialInquiry signals failure, with the reason in
            // license.LastError.
            if (payload.Trim().Length == 0)
            {
                MessageBox.Show("Cannot Generate Serial Number Inquiry Payload" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform Serial Number Inquiry Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The inquiry goes out through LicenseGateway.ActivateLicense; a null result means no
            // response, and LicenseGateway.LastError holds the reason shown to the user.
            LicenseResponse result = LicenseGateway.ActivateLicense(payload);
            if (result == null)
            {
                MessageBox.Show("Cannot Inquire Serial Number: (No Response From Server)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseGateway.LastError)
                    , "Perform Serial Number Inquiry Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Process Result
            if (result.Success == false)
            {
                //Handle Error
                if (ErrorCodeMatcher.HasErrorCode(result.LastError) == true)
                {
                    //May Need To Reset Licensing
                    try
                    {
                        // Deleting is best effort. A missing or locked file must not stop the list
                        // cleanup or the error message below.
                        AppHelpers.TryDeleteFile(Path.Combine(AppHelpers.ApplicationLicenseFolder, this.txtSerialNumber.Text + ".lic"));
                    }
                    catch
                    {
                        //ignore error
                    }
                    if (LicenseManager.LicenseList.Count > 0)
                    {
                        // i tracks the position of the current item so RemoveAt can drop it by
                        // index from inside the loop.
                        int i = 0;
                        foreach (var item in LicenseManager.LicenseList)
                        {
                            // The match ignores case, and only the first matching entry is
                            // removed.
                            if (item.SerialNumber.ToUpper() == this.txtSerialNumber.Text.ToUpper())
                            {
                                //Remove
                                LicenseManager.LicenseList.RemoveAt(i);
                                // This break must stay directly after RemoveAt, because the loop
                                // must not continue over a list that was changed during
                                // enumeration.
                                break;
                            }
                            i++;
                        }
                    }

                    // A known error other than CODE 19002 ends the inquiry here. CODE 19002 falls
                    // through to the registration branch below.
                    if (result.LastError.ToUpper().IndexOf("CODE 19002") < 0)
                    {
                        // The message adds "(Local License Cleared)" because the file delete and
                        // list removal above have already run for this known error code.
                        MessageBox.Show("Cannot Inquire Serial Number: (Inquiry Action Not Successful)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError) + " (Local License Cleared)"
                            , "Perform Serial Number Inquiry Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        licenseInfo = null;
                        return false;
                    }
                }

                // The match ignores case because the error text is upper-cased first. This branch
                // is the only failure that returns true.
                if (result.LastError.ToUpper().IndexOf("CODE 19002") >= 0)
                {   
                    //[Not Registered]
                    //Ask User To Register This Serial Number
                    MessageBox.Show("Please Register This License In The Following Screen" + "\r\n\r\n" + "Tip: If you need to add this license to an existing customer account, make sure the 'Company Name', 'Contact Name', and 'City' MATCH EXACTLY as previously registered. The licensing cloud will locate the existing account and add to it.", "Product Registration is Required", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    //Software Needs To Prepare Registration Window For Display
                    licenseInfo = null; //Tell Calling Software To Prepare For Registration Window
                    
                    //Return
                    return true;
                }

                // Reached for failures with no known error code. Unlike the known-code branch, the
                // local license file and list entry stay in place.
                MessageBox.Show("Cannot Inquire Serial Number: (Inquiry Action Not Successful)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError)
                    , "Perform Serial Number Inquiry Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                licenseInfo = null;
                return false;
            }

            //Deserialize Inquiry
            if(result.EncryptedLicenseResponse.Trim().Length == 0)
            {
                // A successful result with an empty encrypted reply still counts as a failed
                // inquiry.
                MessageBox.Show("Cannot Inquire Serial Number: (No Inquiry Response)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError)
                    , "Perform Serial Number Inquiry Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The encrypted reply is decoded by the same license object that built the inquiry; a
            // null LicenseInfo means the reply could not be read.
            licenseInfo = license.ReadSerialInquiryResponse(result.EncryptedLicenseResponse);
            if(licenseInfo == null)
            {
                MessageBox.Show("Cannot Inquire Serial Number: (Cannot Process Inquiry Response)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform Serial Number Inquiry Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // A true return here always has a non-null licenseInfo, which
            // btnNextToRegistration_Click uses to choose between filling locked fields and sending
            // the user to the portal.
            return true;
        }

        //[Register New Serial Number]
        private bool RegisterSerialNumber(ref bool requireLocalRegistration)
        {
            // Values are trimmed for the checks below, but CreateRegistration is passed the
            // untrimmed control text.
            string companyName = this.txtCompanyName.Text.Trim();
            string contactName = this.txtContactPersonName.Text.Trim();
            string contactTitle = this.txtContactPersonTitle.Text.Trim();
            string address1 = this.txtAddress1.Text.Trim();
            string address2 = this.txtAddress2.Text.Trim();
            string city = this.txtCity.Text.Trim();
            string state = this.txtState.Text.Trim();
            string postalCode = this.txtPostalCode.Text.Trim();
            string country = this.txtCountry.Text.Trim();
            string telephone = this.txtTelephone.Text.Trim();

            // Reset first so every early return reports "not a local-registration case".
            requireLocalRegistration = false;

            //Validate
            if (companyName.Length == 0)
            {
                // Checks stop at the first missing field and follow screen order; Address 2 is not
                // checked, matching ValidateRegistration.
                MessageBox.Show("Company Name is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (contactName.Length == 0)
            {
                MessageBox.Show("Contact Name is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (contactTitle.Length == 0)
            {
                MessageBox.Show("Contact Title is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (address1.Length == 0)
            {
                MessageBox.Show("Address 1 is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (city.Length == 0)
            {
                MessageBox.Show("City is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (state.Length == 0)
            {
                MessageBox.Show("State is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (postalCode.Length == 0)
            {
                MessageBox.Show("Postal Code is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (country.Length == 0)
            {
                MessageBox.Show("Country is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (telephone.Length == 0)
            {
                MessageBox.Show("Telephone is Required", "Product Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //Create License Object
            CYBETIA.License.License license = LicenseManager.LoadLicense();
            // A fresh license object is loaded just to build the registration payload.
            if(license == null)
            {
                MessageBox. Show("Cannot Create License Object For Serial Number Registration" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseManager.LastError)
                    , "Perform Serial Number Registration Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            

            //Register
            string RegisterPayload = license.CreateRegistration(txtSerialNumber.Text, txtCompanyName.Text, txtContactPersonName.Text, txtContactPersonTitle.Text, txtAddress1.Text, txtAddress2.Text, txtCity.Text, txtState.Text, txtPostalCode.Text, txtCountry.Text, txtTelephone.Text);
            // An empty payload means CreateRegistration failed; license.LastError gives the reason
            // shown to the user.
            if(RegisterPayload.Trim().Length == 0)
            {
                MessageBox.Show("Cannot Generate Serial Number Registration Payload" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform Serial Number Registration Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The return value is not used. Success is decided only from
            // LicenseGateway.LastError below.
            LicenseGateway.RenewLicense(RegisterPayload);

            //Verify Registration Result
            if(LicenseGateway.LastError.ToUpper().IndexOf("CODE OK 001") >= 0)
            {
                //Result is ok
                return true;
            }

            //Result is Not Ok
            MessageBox.Show(LicenseGateway.LastError, "Cannot Register Online", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Both phrases are matched without regard to case, and either one triggers the
            // local-registration path.
            if(LicenseGateway.LastError.ToUpper().IndexOf("NOT ALLOW FOR ONLINE REGISTRATION") >= 0 ||
                LicenseGateway.LastError.ToUpper().IndexOf("NOT SUPPORT ONLINE REGISTRATION") >= 0)
            {
                // Example: a LastError containing "not allow for online registration" upper-cases
                // to match the first phrase, so the caller clears the serial number and aborts to
                // the serial screen instead of reopening registration.
                requireLocalRegistration = true; //Instructor user to redirect to cloud service portal for registration
            }
            
            // Every outcome other than "CODE OK 001" returns false; requireLocalRegistration tells
            // the caller whether to let the user retry or to abort.
            return false;
        }

        //[Activate Serial Number]
        private bool ActivateSerialNumber()
        {
            //Check if serial number was activated on this client before
            if (AppHelpers.FileExists(Path.Combine(AppHelpers.ApplicationLicenseFolder, this.txtSerialNumber.Text + ".lic")) == true)
            {
                // The check looks for the file named after the serial text plus ".lic" in the
                // license folder; if it exists, activation stops before any cloud call.
                MessageBox.Show("Cannot Activate Serial Number: This Serial Number Was Already Activated On This Machine"
                    , "Serial Number Already Activated", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //Create License And Issue Activate
            CYBETIA.License.License license = LicenseManager.ActivateLicense(this.txtSerialNumber.Text, this.txtProductCode.Tag.ToString(), this.txtEditionCode.Tag.ToString(), this.txtVersionCode.Tag.ToString(), this.txtBuildCode.Tag.ToString());
            // LicenseManager.ActivateLicense builds the license from the serial text and the raw
            // product, edition, version and build values that a registered inquiry stored in the
            // confirmation Tags.
            if (license == null)
            {
                MessageBox.Show("Cannot Create License Object For Serial Number Activation" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseManager.LastError)
                    , "Perform Serial Number Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Generate Payload
            string ActivatePayload = license.CreateActivation(this.txtSerialNumber.Text, this.txtCompanyName.Text, this.txtContactPersonName.Text, this.txtContactPersonTitle.Text, this.txtAddress1.Text, this.txtAddress2.Text, this.txtCity.Text, this.txtState.Text, this.txtPostalCode.Text, this.txtCountry.Text, this.txtTelephone.Text);
            if (ActivatePayload.Trim().Length == 0)
            {
                // An empty payload means CreateActivation failed; the reason comes from
                // license.LastError.
                MessageBox.Show("Cannot Generate Serial Number Activation Payload" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform Serial Number Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Serialize
            LicenseResponse result = LicenseGateway.RenewLicense(ActivatePayload);
            // A null response means the server did not answer; LicenseGateway.LastError holds the
            // detail shown to the user.
            if (result == null)
            {
                MessageBox.Show("Cannot Activate Serial Number: (No Response From Server)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseGateway.LastError)
                    , "Perform Serial Number Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (result.Success == false)
            {
                // Unlike deactivation and verification, an unsuccessful activation clears no local
                // state, even for a known error code.
                MessageBox.Show("Cannot Activate Serial Number: (Activation Not Successful)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError)
                    , "Perform Serial Number Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Deserialize
            if(result.EncryptedLicenseResponse.Trim().Length == 0)
            {
                MessageBox.Show("Cannot Activate Serial Number: (No Activation Response)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError)
                    , "Perform Serial Number Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Populate License Values
            if (license.CompleteActivation(result.EncryptedLicenseResponse) == false)
            {
                // CompleteActivation fills the license object from the encrypted reply; a false
                // return ends the method before anything is added to LicenseList.
                MessageBox.Show("Cannot Activate Serial Number: (Cannot Process Activation Response)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform License Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Send Activate Acknowledgement
            if (SendAcknowledgement(license, LicenseAction.Activate, license.SerialNumber, license.ActivationCode) == false)
            {
                // When the acknowledgement fails, the method warns and still returns true,
                // returning before the LicenseList.Add below, so the caller treats activation as
                // done.
                MessageBox.Show("Activate Serial Number Successful, BUT SERVER DID NOT RESPOND WITH ACKNOWLEDGEMENT"
                    , "Attention Might Be Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }

            //Populate License Object and Add To List
            LicenseManager.LicenseList.Add(license);

            // Only the path where the acknowledgement succeeds adds the new license to
            // LicenseList.
            MessageBox.Show("Activate Serial Number Successful", "Perform License Activation Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        //[Deactivate Serial Number]
        private bool DeactivateSerialNumber()
        {
            //Create License
            CYBETIA.License.License license = LicenseManager.LoadLicenseFromFile(this.txtSerialNumber.Text + ".lic");
            // The license is loaded from the .lic file named after the serial text; if it cannot
            // be loaded, deactivation stops before any cloud call.
            if (license == null)
            {
                MessageBox.Show("Cannot Create License Object For Serial Number De-Activation" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseManager.LastError)
                    , "Perform Serial Number De-Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Generate Payload
            string DeactivatePayload = license.CreateDeActivation();
            if (DeactivatePayload.Trim().Length == 0)
            {
                // An empty payload means CreateDeActivation failed; license.LastError holds the
                // reason.
                MessageBox.Show("Cannot Generate Serial Number De-Activation Payload" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform Serial Number De-Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Serialize
            LicenseResponse result = LicenseGateway.ValidateLicense(DeactivatePayload);
            if (result == null)
            {
                // A null response means the server did not answer; nothing local is changed on
                // this path.
                MessageBox.Show("Cannot De-Activate Serial Number: (No Response From Server)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseGateway.LastError)
                    , "Perform Serial Number De-Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // A known error code clears the local license and counts as success, so the caller
            // still reloads the rights service and closes. Any other failure keeps local state and
            // returns false.
            if (result.Success == false)
            {
                //Handle Error
                if (ErrorCodeMatcher.HasErrorCode(result.LastError) == true)
                {
                    //May Need To Reset Licensing
                    try
                    {
                        // Same best-effort delete as in QuerySerialNumber; the catch keeps an
                        // exception from stopping the list cleanup and message that follow.
                        AppHelpers.TryDeleteFile(Path.Combine(AppHelpers.ApplicationLicenseFolder, this.txtSerialNumber.Text + ".lic"));
                    }
                    catch
                    {
                        //ignore error
                    }
                    if (LicenseManager.LicenseList.Count > 0)
                    {
                        int i = 0;
                        // The match on license.SerialNumber ignores case. The break after RemoveAt
                        // keeps the enumeration from continuing over a changed list.
                        foreach (var item in LicenseManager.LicenseList)
                        {
                            if (item.SerialNumber.ToUpper() == license.SerialNumber.ToUpper())
                            {
                                //Remove
                                LicenseManager.LicenseList.RemoveAt(i);
                                break;
                            }
                            i++;
                        }
                    }

                    // The error box is shown even though true is returned, so btnFinish_Click
                    // still sets a success result, reloads the rights service and closes.
                    MessageBox.Show("Cannot De-Activate Serial Number: (De-Activation Not Successful)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError) + " (Local License Cleared)"
                        , "Perform Serial Number De-Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return true; //Productively speaking, this is considered successful
                }
                
                // Failures without a known error code leave the .lic file and list entry intact,
                // and btnFinish_Click returns to the registration screen.
                MessageBox.Show("Cannot De-Activate Serial Number: (De-Activation Not Successful)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError)
                    , "Perform Serial Number De-Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Deserialize
            if(result.EncryptedLicenseResponse.Trim().Length == 0)
            {
                // A successful result with an empty encrypted reply still fails the deactivation.
                MessageBox.Show("Cannot De-Activate Serial Number: (No De-Activation Response)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError)
                    , "Perform Serial Number De-Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // CompleteDeActivation processes the reply; a failure here keeps the local file,
            // because local cleanup runs only after the acknowledgement step below.
            if (license.CompleteDeActivation(result.EncryptedLicenseResponse) == false)
            {
                //Error
                MessageBox.Show("Cannot De-Activate Serial Number: (Cannot Process De-Activation Response)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform License De-Activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Send De-Activate Acknowledgement
            if (SendAcknowledgement(license, LicenseAction.Deactivate, txtSerialNumber.Text, AppHelpers.ToStringOrEmpty(this.txtActivationCode.Tag)) == false)
            {
                //Error
                MessageBox.Show("De-Activate Serial Number Successful, BUT SERVER DID NOT RESPOND WITH ACKNOWLEDGEMENT"
                    , "Attention Might Be Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On a failed acknowledgement the method returns true before the file delete and
                // list removal below, so the .lic file and list entry stay in place in that case.
                return true;
            }

            //Remove From Registration File
            try
            {
                // Local cleanup runs only once the server has confirmed the deactivation and
                // accepted the acknowledgement.
                AppHelpers.TryDeleteFile(Path.Combine(AppHelpers.ApplicationLicenseFolder, this.txtSerialNumber.Text + ".lic"));
            }
            catch
            {
                //ignore error
            }

            //Remove From License Object List
            if (LicenseManager.LicenseList.Count > 0)
            {
                // i counts positions so RemoveAt removes the entry the loop is on; the match uses
                // the loaded license's SerialNumber without regard to case.
                int i = 0;
                foreach (var item in LicenseManager.LicenseList)
                {
                    if (item.SerialNumber.ToUpper() == license.SerialNumber.ToUpper())
                    {
                        //Remove
                        LicenseManager.LicenseList.RemoveAt(i);
                        break;
                    }
                    i++;
                }
            }

            //Show Completion
            MessageBox.Show("De-Activate Serial Number Successful", "Perform License De-Activation Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        //[Authenticate Serial Number]
        private bool AuthenticateSerialNumber(string payload)
        {
            return LicenseGateway.DeActivateLicense(payload);
        }

        //[Re-Authenticate Serial Number / Verify License]
        private bool ReauthenticateSerialNumber()
        {
            //Create License
            CYBETIA.License.License license = LicenseManager.LoadLicenseFromFile(this.txtSerialNumber.Text + ".lic");
            // Verification loads the existing .lic file named after the serial text, so a serial
            // never activated on this machine fails here.
            if(license == null)
            {
                MessageBox.Show("Cannot Create License Object For Serial Number Authentication" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseManager.LastError)
                    , "Perform Serial Number Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Generate Payload
            string AuthenticatePayload = license.CreateAuthentication();
            if(AuthenticatePayload.Trim().Length == 0)
            {
                // An empty payload means CreateAuthentication failed; license.LastError holds the
                // reason.
                MessageBox.Show("Cannot Generate Serial Number Authenticatin Payload" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform Serial Number Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Serialize
            LicenseResponse result = LicenseGateway.RequestLicenseUpdate(AuthenticatePayload);
            if(result == null)
            {
                // A null response means no answer from the server; the local license is left
                // unchanged.
                MessageBox.Show("Cannot Authenticate Serial Number: (No Response From Server)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseGateway.LastError)
                    , "Perform Serial Number Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // As with deactivation, a known error code clears the local license and is reported as
            // success. Other failures leave the local license untouched.
            if(result.Success == false)
            {
                //Handle Error
                if (ErrorCodeMatcher.HasErrorCode(result.LastError) == true)
                {
                    //May Need To Reset Licensing
                    try
                    {
                        AppHelpers.TryDeleteFile(Path.Combine(AppHelpers.ApplicationLicenseFolder, this.txtSerialNumber.Text + ".lic"));
                    }
                    catch
                    {
                        //ignore error
                    }
                    if (LicenseManager.LicenseList.Count > 0)
                    {
                        int i = 0;
                        foreach (var item in LicenseManager.LicenseList)
                        {
                            if (item.SerialNumber.ToUpper() == license.SerialNumber.ToUpper())
                            {
                                //Remove
                                LicenseManager.LicenseList.RemoveAt(i);
                                break;
                            }
                            i++;
                        }
                    }

                    // As with deactivation, returning true here makes btnFinish_Click report
                    // success, reload the rights service and close.
                    MessageBox.Show("Cannot Authenticate Serial Number: (Authentication Not Successful)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError) + " (Local License Cleared)"
                        , "Perform Serial Number Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return true; //Productively speaking, this is considered successful
                }

                // Failures without a known error code leave the local license untouched and return
                // the user to the registration screen.
                MessageBox.Show("Cannot Authenticate Serial Number: (Authentication Not Successful)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError)
                    , "Perform Serial Number Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Deserialize
            if(result.EncryptedLicenseResponse.Trim().Length == 0)
            {
                // A successful result with an empty encrypted reply still fails verification.
                MessageBox.Show("Cannot Authenticate Serial Number: (No Authentication Response)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(result.LastError)
                    , "Perform Serial Number Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // CompleteAuthentication updates the loaded license from the reply; the renewed values
            // are saved only by the ReplaceLicense call further down.
            if(license.CompleteAuthentication(result.EncryptedLicenseResponse) == false)
            {
                //Error
                MessageBox.Show("Cannot Authenticate Serial Number: (Cannot Process Authentication Response)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform License Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Send Authenticate Acknowledgement
            if(SendAcknowledgement(license, LicenseAction.Verify, this.txtSerialNumber.Text, AppHelpers.ToStringOrEmpty(this.txtActivationCode.Tag)) == false)
            {
                //Error
                MessageBox.Show("Authenticate Serial Number Successful, BUT SERVER DID NOT RESPOND WITH ACKNOWLEDGEMENT"
                    , "Attention Might Be Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returns before ReplaceLicense, so the renewed values are not saved locally when
                // the acknowledgement fails.
                return true;
            }

            //Save License
            LicenseManager.ReplaceLicense(license);

            // The renewed license is handed to LicenseManager.ReplaceLicense; this path neither
            // adds to nor removes from LicenseList in this method.
            MessageBox.Show("Authenticate Serial Number Successful", "Perform License Authentication Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        //Send Acknowledgement
        private bool SendAcknowledgement(CYBETIA.License.License license, LicenseAction action, string serialNumber, string activationCode)
        {
            //set element
            if(license == null)
            {
                // A null license fails the acknowledgement with its own message; each caller turns
                // that false into a warning but still returns true.
                MessageBox.Show("Cannot Acknowledge License Action Completion Because License Object was Not Set", "Acknowledge License Action Completion Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Generate Payload
            AcknowledgeType acknowledgement = (action == LicenseAction.Activate) ? AcknowledgeType.Activation : (action == LicenseAction.Deactivate) ? AcknowledgeType.DeActivation : AcknowledgeType.Authentication;
            // The type chosen just above maps Activate to Activation, Deactivate to DeActivation
            // and any other action, Verify included, to Authentication, and CreateFinalize builds
            // the payload for that type.
            string AckPayload = license.CreateFinalize(acknowledgement);
            if(AckPayload.Trim().Length == 0)
            {
                MessageBox.Show("Cannot Generate Serial Number Action Complete Acknowledgement Payload" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(license.LastError)
                    , "Perform Serial Number Action Complete Acknowledgement Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Send
            if(LicenseGateway.AcknowledgeAuthentication(AckPayload) == false)
            {
                //Error
                MessageBox.Show("Cannot Acknolwedge Serial Number Action Completion" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(LicenseGateway.LastError)
                    , "Perform Serial Number Action Complete Acknowledgement Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // One gateway call carries all three acknowledgement kinds; they differ only
                // through the payload CreateFinalize built.
                return false;
            }

            return true;
        }

        #region Reload Current License Info

        /// <summary>
        /// Asks the rights service to reload its licenses through the "drm" "execute" call.
        /// Failures only warn, because the license action has already succeeded by the time this
        /// runs.
        /// </summary>
        private void ReloadServiceLicenses()
        {
            //Reload Licensing Using DRM Service
            try
            {
                // ServerResponse serves as both the request and the response type of the service
                // call.
                ServerResponse request = new ServerResponse();
                // The command is sent encrypted with the "[F]" prefix, and the service expects
                // this form.
                request.EncryptedStream = "[F]" + CryptoHelper.EncryptText("RELOADLICENSES");

                // Posts the request to the "drm" resource with "execute" on the service client
                // built in the constructor. Any exception from encryption or the call lands in the
                // catch below and never reaches btnFinish_Click.
                var response = this._serviceClient.PostResource<ServerResponse, ServerResponse>("drm", "execute", request);

                // A null response means the service did not answer, so the user is told to start
                // or restart it.
                if(response == null)
                {
                    MessageBox.Show("Cannot Reload DRM Service Licenses" + "\r\n\r\n" + "Please Ensure DRM Service is Operational"
                        , "Please Start/Restart DRM Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch(Exception ex)
            {
                // Only a warning: _result is already true and the form still closes after this
                // returns.
                MessageBox.Show("Cannot Reload DRM Service Licenses (Exception Encountered)" + "\r\n\r\n" + FLicenseActivation.CleanErrorMessage(ex.Message)
                    , "Please Start/Restart DRM Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion Reload Current License Info

        #endregion Bussiness Logic

        #region Control Events

        //[Form Event]
        private void FLicenseActivation_Activated(object sender, EventArgs e)
        {
            // Runs ShowSerialNumberScreen only once. A second run would wipe the fields after
            // every MessageBox closes and focus comes back.
            if (this._initialized == false)
            {
                this._initialized = true;
                ShowSerialNumberScreen();
            }
        }

        //[Serial Number Screen Events]
        private void btnNextToRegistration_Click(object sender, EventArgs e)
        {
            //Disable
            btnCancelSerialNumber.Enabled = false;
            // Both buttons stay disabled during the blocking cloud query. Every return path below
            // must enable them again.
            btnNextToRegistration.Enabled = false;

            //Verify
            if (ValidateSerialNumber() == false)
            {
                //Restore
                btnCancelSerialNumber.Enabled = true;
                // Both buttons are restored so the user can correct the serial number and click
                // Next again.
                btnNextToRegistration.Enabled = true;
                return;
            }

            //Perform Registration Inquiry
            LicenseInfo licenseInfo = null;
            // alreadyRegistered is the only way to reach the ShowRegistrationScreen call at the
            // end; every other path returns earlier.
            bool alreadyRegistered = false;

            //Display Verification
            lblQuerying.Visible = true; //Show
            // Refresh paints the label at once, because the query runs on the UI thread and would
            // otherwise block painting until it finishes.
            lblQuerying.Refresh(); 

            // A true query has three outcomes: a registered LicenseInfo fills and locks the
            // fields, an unregistered LicenseInfo sends the user to the portal, and a null
            // LicenseInfo, from CODE 19002, opens editable registration.
            if (QuerySerialNumber(ref licenseInfo) == true)
            {
                // Hidden again before any of the branches below shows a message box or switches
                // panels.
                lblQuerying.Visible = false; //Restore
                lblQuerying.Refresh();

                //Allow Serial Number To Continue
                if (licenseInfo != null)
                {
                    // Registered serial numbers get their company data filled and locked. The
                    // locked txtCompanyName later tells btnNextToConfirmation_Click to skip
                    // registration.
                    if (licenseInfo.Registered == true)
                    {
                        alreadyRegistered = true;

                        //Populate Serial Number Info
                        this.txtCompanyName.Text = licenseInfo.LicenseeCompanyName;
                        this.txtContactPersonName.Text = licenseInfo.LicenseeUserName;
                        this.txtContactPersonTitle.Text = licenseInfo.LicenseeUserTitle;
                        this.txtAddress1.Text = licenseInfo.LicenseeAddress1;
                        this.txtAddress2.Text = licenseInfo.LicenseeAddress2;
                        this.txtCity.Text = licenseInfo.LicenseeCity;
                        this.txtState.Text = licenseInfo.LicenseeState;
                        this.txtPostalCode.Text = licenseInfo.LicenseePostalCode;
                        this.txtCountry.Text = licenseInfo.LicenseeCountry;
                        this.txtTelephone.Text = licenseInfo.LicenseeTelephone;

                        //Lock Down Edit
                        this.txtCompanyName.ReadOnly = true;
                        this.txtContactPersonName.ReadOnly = true;
                        this.txtContactPersonTitle.ReadOnly = true;
                        this.txtAddress1.ReadOnly = true;
                        this.txtAddress2.ReadOnly = true;
                        this.txtCity.ReadOnly = true;
                        this.txtState.ReadOnly = true;
                        this.txtPostalCode.ReadOnly = true;
                        this.txtCountry.ReadOnly = true;
                        this.txtTelephone.ReadOnly = true;

                        //Populate Product Controls
                        this.txtProductCode.Text = "Product Code = " + licenseInfo.ProductCode;
                        // The Text values are for display only. ActivateSerialNumber reads the raw
                        // values from the Tags.
                        this.txtProductCode.Tag = licenseInfo.ProductCode;

                        this.txtEditionCode.Text = "Edition Code = " + licenseInfo.EditionCode;
                        this.txtEditionCode.Tag = licenseInfo.EditionCode;

                        this.txtVersionCode.Text = "Version Code = " + licenseInfo.VersionCode;
                        this.txtVersionCode.Tag = licenseInfo.VersionCode;

                        this.txtBuildCode.Text = "Build Code = " + licenseInfo.BuildCode;
                        this.txtBuildCode.Tag = licenseInfo.BuildCode;

                        this.txtDealerCode.Text = "Dealer Code = " + licenseInfo.DealerCode;
                        this.txtDealerCode.Tag = licenseInfo.DealerCode;

                        this.txtGroupCode.Text = "Group Code = " + licenseInfo.GroupNumber;
                        this.txtGroupCode.Tag = licenseInfo.GroupNumber;

                        this.txtLicenseType.Text = "License Type = " + licenseInfo.LicenseType;
                        // The Tag stores the license type's integer value as a string, while the
                        // Text shows its name.
                        this.txtLicenseType.Tag = ((int)(licenseInfo.LicenseType)).ToString();

                        // A null expiry shows "Never". Any other value is shown as yyyy-MM-dd.
                        this.txtLicenseExpireDate.Text = "License Expires = " + ((licenseInfo.LicenseExpireDate == null) ? "Never" : AppHelpers.ToDateTime(licenseInfo.LicenseExpireDate).ToString("yyyy-MM-dd"));
                        // The raw expiry value, null included, is kept in the Tag while the Text
                        // carries the formatted version.
                        this.txtLicenseExpireDate.Tag = licenseInfo.LicenseExpireDate;

                        // An empty activation code is shown as "New Activation", and the Tag keeps
                        // the empty string.
                        this.txtActivationCode.Text = "Activation Code = " + ((licenseInfo.ActivationCode.Trim().Length == 0) ? "New Activation" : licenseInfo.ActivationCode);
                        this.txtActivationCode.Tag = licenseInfo.ActivationCode;
                    }
                    else
                    {
                        //Require Activation
                        btnCancelSerialNumber.Enabled = true;
                        // Buttons are enabled before the message box so the serial screen is
                        // usable after it closes; the serial text is then cleared for a new entry.
                        btnNextToRegistration.Enabled = true;

                        MessageBox.Show("Please Register This Serial Number On The Cloud Licensing Portal Before Retrying Activation Again"
                            , "Serial Registration Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        //Clear Serial Number Field
                        this.txtSerialNumber.Text = "";
                        return;
                    }
                }
                else
                {
                    //Account For Registration

                    //Enable Editing
                    this.txtCompanyName.ReadOnly = false;
                    // Editable fields make btnNextToConfirmation_Click take the online
                    // registration path instead of jumping to confirmation.
                    this.txtContactPersonName.ReadOnly = false;
                    this.txtContactPersonTitle.ReadOnly = false;
                    this.txtAddress1.ReadOnly = false;
                    this.txtAddress2.ReadOnly = false;
                    this.txtCity.ReadOnly = false;
                    this.txtState.ReadOnly = false;
                    this.txtPostalCode.ReadOnly = false;
                    this.txtCountry.ReadOnly = false;
                    this.txtTelephone.ReadOnly = false;

                    //Switch Panel
                    ShowRegistrationScreen();


                    //Enable Editing
                    btnCancelSerialNumber.Enabled = true;
                    // Both buttons are enabled again after the panel switch, because this path
                    // returns before the shared restore further down.
                    btnNextToRegistration.Enabled = true;

                    return;
                }
            }
            else
            {
                // QuerySerialNumber has already shown its specific error, and the generic retry
                // message below follows it.
                lblQuerying.Visible = false; //Restore
            }

            btnCancelSerialNumber.Enabled = true;
            btnNextToRegistration.Enabled = true;

            // A failed query always reaches here with alreadyRegistered false. Next stays disabled
            // and the user must act again before retrying.
            if (alreadyRegistered == false)
            {
                btnNextToRegistration.Enabled = false;
                MessageBox.Show("Cannot retrieve registration record from Licensing Server.  Please retry.  If problem persist, Please contact Welnoren Technical Services at www.welnoren.example"
                    , "Retrieve Registration Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Switch Panel
            ShowRegistrationScreen();
        }

        //[Registration Screen Events]
        private void btnNextToConfirmation_Click(object sender, EventArgs e)
        {
            // Retry counter kept in the button's Tag. It is checked before being increased, so
            // starting from 0, eleven clicks pass and the twelfth resets everything and returns to
            // the serial number screen.
            if (AppHelpers.ToInt(btnNextToConfirmation.Tag) > 10)
            {
                // Example: a Tag holding 11 is greater than 10, so this click resets the counter,
                // clears _serialNumber and restarts from the serial screen.
                btnNextToConfirmation.Tag = "";
                _serialNumber = ""; //clear serial number
                //Restart
                ShowSerialNumberScreen(); //switch to serial number

                MessageBox.Show("Please Restart Activity Because Maximum Retry Threshold Reached", "Restart Activity Needed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The counter is stored as an int. It is reset to "" after a successful registration,
            // after an abort, and when registration is skipped.
            this.btnNextToConfirmation.Tag = (AppHelpers.ToInt(btnNextToConfirmation.Tag) + 1);

            //Disable
            btnCancelRegistration.Enabled = false;
            // All three buttons stay disabled while validation shows its warnings, so a second
            // click cannot start another pass.
            btnBackToSerialNumber.Enabled = false;
            btnNextToConfirmation.Enabled = false;

            //Validate
            if (ValidateRegistration() == false)
            {
                // A failed validation still counts against the retry limit, because the counter
                // was increased before validating.
                btnCancelRegistration.Enabled = true;
                btnBackToSerialNumber.Enabled = true;
                btnNextToConfirmation.Enabled = true;
                return;
            }

            // Buttons are enabled again as soon as validation passes, before the blocking
            // registration call below.
            btnCancelRegistration.Enabled = true;
            btnBackToSerialNumber.Enabled = true;
            btnNextToConfirmation.Enabled = true;
            //validate ok

            //Check Registration
            if (this.txtCompanyName.ReadOnly == false)
            {
                //Need Registration

                ShowProgressScreen(); //re-assert progress display
                // Overrides the action-specific text that ShowProgressScreen just set.
                lblInfo.Text = "Registering License...Please Wait";
                lblInfo.Refresh();

                // RegisterSerialNumber sets this through ref; it is true only when the server said
                // online registration is not allowed or not supported.
                bool require_local_registration = false;

                //Register
                if (RegisterSerialNumber(ref require_local_registration) == true)
                {
                    // Must be set before ShowSerialNumberScreen, which clears the serial field and
                    // fills it back only from _serialNumber.
                    _serialNumber = txtSerialNumber.Text;
                    // Resetting the counter here means the re-query below starts a fresh retry
                    // budget for the same serial number.
                    this.btnNextToConfirmation.Tag = ""; //reset back to zero
                    // Resets the wizard, then queries the same serial number again so the newly
                    // registered data fills and locks the fields.
                    ShowSerialNumberScreen();

                    //Query By Passing Serial Number
                    btnNextToRegistration_Click(null, null);
                }
                else if(require_local_registration == false)
                {
                    // An ordinary registration failure keeps the serial number and entries, so the
                    // user can correct them and retry. The retry counter keeps counting.
                    _serialNumber = txtSerialNumber.Text;
                    // ShowRegistrationScreen takes the form off the progress panel that
                    // ShowProgressScreen put up above, with the entered fields kept.
                    ShowRegistrationScreen();
                }
                else
                {
                    //do not allow further action
                    _serialNumber = ""; //clear serial number
                    // The counter and serial number are both cleared, so the restarted serial
                    // screen comes up empty.
                    this.btnNextToConfirmation.Tag = "";

                    //Abort Completely
                    ShowSerialNumberScreen();
                }
            }
            else
            {
                // Registered serial numbers reach confirmation directly and never call
                // RegisterSerialNumber.
                this.btnNextToConfirmation.Tag = ""; //reset back to zero
                //Already Registered

                //Jump to confirmation
                ShowConfirmationScreen();
            }
        }

        private void btnBackToSerialNumber_Click(object sender, EventArgs e)
        {
            // Back to the serial screen resets the whole wizard through ShowSerialNumberScreen, so
            // any entered registration data and inquiry results are lost.
            ShowSerialNumberScreen();
        }

        //[Confirmation Screen Events]
        private void btnBackToRegistration_Click(object sender, EventArgs e)
        {
            // Back to registration only switches panels; the locked or edited fields stay as they
            // were.
            ShowRegistrationScreen();
        }

        /// <summary>
        /// Flow: write the machine key, run the action while buttons are disabled, then either go
        /// back to registration on failure, or record success, reload the rights service and close.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            //Write Machine Key
            LicenseManager.SaveMachineKey();

            //Disable
            btnCancelConfirmation.Enabled = false;
            // By this point the machine key has been written, which happens on every Finish click,
            // before any action runs and whether or not the action later succeeds.
            btnBackToRegistration.Enabled = false;
            btnFinish.Enabled = false;

            //Update
            ShowProgressScreen();
            // Paints the progress panel before the blocking cloud calls start.
            this.Refresh(); //force update of screen elements

            bool success = false;

            switch (_action)
            {
                default:
                    MessageBox.Show("Action Not Valid", "Not Valid", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                case LicenseAction.Activate:
                    // Each action method shows its own messages and returns whether the action
                    // counts as done; a true can follow a warning, such as a missing
                    // acknowledgement or a cleared local license.
                    success = ActivateSerialNumber(); //perform activate
                    break;
                case LicenseAction.Deactivate:
                    success = DeactivateSerialNumber(); //perform de-activate
                    break;
                case LicenseAction.Verify:
                    success = ReauthenticateSerialNumber(); //perform authenticate
                    break;
            }

            //Enable
            btnCancelConfirmation.Enabled = true;
            // Buttons are enabled again on both outcomes, since a failure leaves the user able to
            // go back and click Finish again.
            btnBackToRegistration.Enabled = true;
            btnFinish.Enabled = true;

            // Failure returns to the registration screen with its fields kept, so Next can be used
            // to reach Finish again.
            if (success == false)
            {
                // _result is written false even though it may already be false, so a failed retry
                // after nothing else never reports success.
                _result = false; //indicate error
                ShowRegistrationScreen(); //back to registration screen
                return;
            }

            // Set before the service reload, so a failed reload does not change what the caller
            // receives.
            _result = true; //export a success indicator

            //Trigger License Reload
            this.ReloadServiceLicenses();

            // Closing ends ShowDialog in ShowLicenseActivation, which then reads _result.
            this.Close();
            return;
        }

        //[Cancel Button Events]
        private void btnCancelSerialNumber_Click(object sender, EventArgs e)
        {
            // Closing from any screen without a completed action leaves _result false.
            this.Close();
        }

        private void btnCancelRegistration_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnCancelConfirmation_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtSerialNumber_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the serial field moves forward only when the field is not blank.
            if (e.KeyCode == Keys.Enter)
            {
                // PerformClick runs the same handler as a mouse click, so the same validation,
                // cloud query and button locking apply.
                if(this.txtSerialNumber.Text.Trim().Length > 0)
                {
                    this.btnNextToRegistration.PerformClick();
                }
            }
        }

        #endregion Control Events

        #region Export Methods

        //Call This Method To Perform License Activate, De-Activate, and Verify
        public static bool ShowLicenseActivation(LicenseAction action, string serialNumber = "", string activationCode = "")
        {
            // A new form is built on each call, so no wizard state carries over between calls.
            FLicenseActivation f = new FLicenseActivation();
            // These fields must be set before ShowDialog, because the first Activated event reads
            // them to set up the serial number screen.
            f._action = action;
            f._serialNumber = serialNumber;
            f._activationCode = activationCode;

            // Only the title label depends on the action here; LicenseAction.None keeps the
            // designer's default title and then aborts on the first Activated event.
            switch (action)
            {
                case LicenseAction.Activate:
                    //Activate
                    f.lblInstructions.Text = "Perform License Activation";
                    break;
                case LicenseAction.Deactivate:
                    //De-Activate
                    f.lblInstructions.Text = "Perform License De-Activation";
                    break;
                case LicenseAction.Verify:
                    //Reauthenticate/Verify
                    f.lblInstructions.Text = "Perform License Renewal";
                    break;
            }

            // ShowDialog blocks the caller until one of the Close calls in the form runs.
            f.ShowDialog();
            // _result is read before Dispose, and the form must not be used after that.
            bool results = f._result;

            // The form is disposed right after its result is copied, so the returned bool is the
            // only thing that outlives it.
            f.Dispose();
            f = null;
            return results;
        }

        #endregion Export Methods

        #region Do Not Asset - Generated Code

        /// <summary>
        /// Releases the component container, which holds the touch provider, then lets the base
        /// class dispose the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the panels at separate spots on a large client area and starts every
        /// registration and confirmation field read-only; InitializeScreens and
        /// ShowSerialNumberScreen change both at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new global::Infragistics.Win.UltraWinEditors.EditorButton("OSK");
            global::Infragistics.Win.Appearance appearance1 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance2 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance3 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance4 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance5 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance6 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance7 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance8 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance9 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance10 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance11 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance12 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance13 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance14 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance15 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance16 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance17 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance18 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance19 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance20 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance21 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance22 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance23 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance24 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance25 = new global::Infragistics.Win.Appearance();
            this.txtSerialNumber = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblInstructions = new global::Infragistics.Win.Misc.UltraLabel();
            this.txtCompanyName = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtContactPersonName = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtContactPersonTitle = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtAddress1 = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtAddress2 = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCity = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtState = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPostalCode = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCountry = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtTelephone = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pnlSerialNumber = new System.Windows.Forms.Panel();
            this.lblQuerying = new global::Infragistics.Win.Misc.UltraLabel();
            this.btnNextToRegistration = new global::Infragistics.Win.Misc.UltraButton();
            this.btnCancelSerialNumber = new global::Infragistics.Win.Misc.UltraButton();
            this.pnlRegistration = new System.Windows.Forms.Panel();
            this.btnCancelRegistration = new global::Infragistics.Win.Misc.UltraButton();
            this.btnNextToConfirmation = new global::Infragistics.Win.Misc.UltraButton();
            this.btnBackToSerialNumber = new global::Infragistics.Win.Misc.UltraButton();
            this.pnlConfirmation = new System.Windows.Forms.Panel();
            this.txtActivationCode = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnCancelConfirmation = new global::Infragistics.Win.Misc.UltraButton();
            this.btnFinish = new global::Infragistics.Win.Misc.UltraButton();
            this.btnBackToRegistration = new global::Infragistics.Win.Misc.UltraButton();
            this.txtProductCode = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtEditionCode = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtVersionCode = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtMessage = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtBuildCode = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtLicenseExpireDate = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDealerCode = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtLicenseType = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtGroupCode = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.lblInfo = new global::Infragistics.Win.Misc.UltraLabel();
            this.ultraTouchProvider = new global::Infragistics.Win.Touch.UltraTouchProvider(this.components);
            ((global::System.ComponentModel.ISupportInitialize)(this.txtSerialNumber)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtCompanyName)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtContactPersonName)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtContactPersonTitle)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtAddress1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtAddress2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtCity)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtState)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtPostalCode)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtCountry)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtTelephone)).BeginInit();
            this.pnlSerialNumber.SuspendLayout();
            this.pnlRegistration.SuspendLayout();
            this.pnlConfirmation.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtActivationCode)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtProductCode)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtEditionCode)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtVersionCode)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtMessage)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtBuildCode)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtLicenseExpireDate)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtDealerCode)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtLicenseType)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtGroupCode)).BeginInit();
            this.pnlProgress.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraTouchProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.AcceptsReturn = true;
            appearance1.FontData.BoldAsString = "True";
            appearance1.FontData.Name = "Arial";
            appearance1.FontData.SizeInPoints = 10F;
            appearance1.TextHAlignAsString = "Center";
            editorButton1.Appearance = appearance1;
            editorButton1.ButtonStyle = global::Infragistics.Win.UIElementButtonStyle.Flat;
            editorButton1.Key = "OSK";
            editorButton1.Text = "abc";
            this.txtSerialNumber.ButtonsRight.Add(editorButton1);
            this.txtSerialNumber.Location = new global::System.Drawing.Point(22, 103);
            this.txtSerialNumber.MaxLength = 50;
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.NullText = "Product Serial Number";
            appearance2.FontData.ItalicAsString = "True";
            appearance2.ForeColor = global::System.Drawing.Color.Red;
            this.txtSerialNumber.NullTextAppearance = appearance2;
            this.txtSerialNumber.Size = new global::System.Drawing.Size(402, 37);
            this.txtSerialNumber.TabIndex = 0;
            this.txtSerialNumber.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // lblInstructions
            // 
            appearance3.BackColor = global::System.Drawing.Color.Black;
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.Name = "Arial";
            appearance3.FontData.SizeInPoints = 10F;
            appearance3.ForeColor = global::System.Drawing.Color.White;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Middle";
            this.lblInstructions.Appearance = appearance3;
            this.lblInstructions.Location = new global::System.Drawing.Point(-1, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new global::System.Drawing.Size(475, 62);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "Perform License Activation";
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Location = new global::System.Drawing.Point(22, 10);
            this.txtCompanyName.MaxLength = 30;
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.NullText = "Company Name";
            appearance4.FontData.ItalicAsString = "True";
            appearance4.ForeColor = global::System.Drawing.Color.Red;
            this.txtCompanyName.NullTextAppearance = appearance4;
            this.txtCompanyName.ReadOnly = true;
            this.txtCompanyName.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtCompanyName.Size = new global::System.Drawing.Size(402, 37);
            this.txtCompanyName.TabIndex = 2;
            this.txtCompanyName.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtContactPersonName
            // 
            this.txtContactPersonName.Location = new global::System.Drawing.Point(22, 52);
            this.txtContactPersonName.MaxLength = 50;
            this.txtContactPersonName.Name = "txtContactPersonName";
            this.txtContactPersonName.NullText = "Contact Person Name";
            appearance5.FontData.ItalicAsString = "True";
            appearance5.ForeColor = global::System.Drawing.Color.Red;
            this.txtContactPersonName.NullTextAppearance = appearance5;
            this.txtContactPersonName.ReadOnly = true;
            this.txtContactPersonName.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtContactPersonName.Size = new global::System.Drawing.Size(187, 37);
            this.txtContactPersonName.TabIndex = 3;
            this.txtContactPersonName.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtContactPersonTitle
            // 
            this.txtContactPersonTitle.Location = new global::System.Drawing.Point(215, 52);
            this.txtContactPersonTitle.MaxLength = 50;
            this.txtContactPersonTitle.Name = "txtContactPersonTitle";
            this.txtContactPersonTitle.NullText = "Contact Personal Title";
            appearance6.FontData.ItalicAsString = "True";
            appearance6.ForeColor = global::System.Drawing.Color.Red;
            this.txtContactPersonTitle.NullTextAppearance = appearance6;
            this.txtContactPersonTitle.ReadOnly = true;
            this.txtContactPersonTitle.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtContactPersonTitle.Size = new global::System.Drawing.Size(209, 37);
            this.txtContactPersonTitle.TabIndex = 4;
            this.txtContactPersonTitle.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtAddress1
            // 
            this.txtAddress1.Location = new global::System.Drawing.Point(22, 94);
            this.txtAddress1.MaxLength = 30;
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.NullText = "Address 1";
            appearance7.FontData.ItalicAsString = "True";
            appearance7.ForeColor = global::System.Drawing.Color.Red;
            this.txtAddress1.NullTextAppearance = appearance7;
            this.txtAddress1.ReadOnly = true;
            this.txtAddress1.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtAddress1.Size = new global::System.Drawing.Size(402, 37);
            this.txtAddress1.TabIndex = 5;
            this.txtAddress1.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtAddress2
            // 
            this.txtAddress2.Location = new global::System.Drawing.Point(22, 136);
            this.txtAddress2.MaxLength = 30;
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.NullText = "Address 2";
            appearance8.FontData.ItalicAsString = "True";
            appearance8.ForeColor = global::System.Drawing.Color.Gray;
            this.txtAddress2.NullTextAppearance = appearance8;
            this.txtAddress2.ReadOnly = true;
            this.txtAddress2.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtAddress2.Size = new global::System.Drawing.Size(402, 37);
            this.txtAddress2.TabIndex = 6;
            this.txtAddress2.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtCity
            // 
            this.txtCity.Location = new global::System.Drawing.Point(22, 178);
            this.txtCity.MaxLength = 50;
            this.txtCity.Name = "txtCity";
            this.txtCity.NullText = "City";
            appearance9.FontData.ItalicAsString = "True";
            appearance9.ForeColor = global::System.Drawing.Color.Red;
            this.txtCity.NullTextAppearance = appearance9;
            this.txtCity.ReadOnly = true;
            this.txtCity.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtCity.Size = new global::System.Drawing.Size(187, 37);
            this.txtCity.TabIndex = 7;
            this.txtCity.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtState
            // 
            this.txtState.Location = new global::System.Drawing.Point(215, 178);
            this.txtState.MaxLength = 30;
            this.txtState.Name = "txtState";
            this.txtState.NullText = "State / Province";
            appearance10.FontData.ItalicAsString = "True";
            appearance10.ForeColor = global::System.Drawing.Color.Red;
            this.txtState.NullTextAppearance = appearance10;
            this.txtState.ReadOnly = true;
            this.txtState.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtState.Size = new global::System.Drawing.Size(102, 37);
            this.txtState.TabIndex = 8;
            this.txtState.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.Location = new global::System.Drawing.Point(322, 178);
            this.txtPostalCode.MaxLength = 15;
            this.txtPostalCode.Name = "txtPostalCode";
            this.txtPostalCode.NullText = "Postal Code";
            appearance11.FontData.ItalicAsString = "True";
            appearance11.ForeColor = global::System.Drawing.Color.Red;
            this.txtPostalCode.NullTextAppearance = appearance11;
            this.txtPostalCode.ReadOnly = true;
            this.txtPostalCode.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtPostalCode.Size = new global::System.Drawing.Size(102, 37);
            this.txtPostalCode.TabIndex = 9;
            this.txtPostalCode.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtCountry
            // 
            this.txtCountry.Location = new global::System.Drawing.Point(22, 220);
            this.txtCountry.MaxLength = 50;
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.NullText = "Country";
            appearance12.FontData.ItalicAsString = "True";
            appearance12.ForeColor = global::System.Drawing.Color.Red;
            this.txtCountry.NullTextAppearance = appearance12;
            this.txtCountry.ReadOnly = true;
            this.txtCountry.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtCountry.Size = new global::System.Drawing.Size(187, 37);
            this.txtCountry.TabIndex = 10;
            this.txtCountry.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtTelephone
            // 
            this.txtTelephone.Location = new global::System.Drawing.Point(215, 220);
            this.txtTelephone.MaxLength = 15;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.NullText = "Telephone (Area Code + Phone #)";
            appearance13.FontData.ItalicAsString = "True";
            appearance13.ForeColor = global::System.Drawing.Color.Red;
            this.txtTelephone.NullTextAppearance = appearance13;
            this.txtTelephone.ReadOnly = true;
            this.txtTelephone.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtTelephone.Size = new global::System.Drawing.Size(209, 37);
            this.txtTelephone.TabIndex = 11;
            this.txtTelephone.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // pnlSerialNumber
            // 
            this.pnlSerialNumber.Controls.Add(this.lblQuerying);
            this.pnlSerialNumber.Controls.Add(this.btnNextToRegistration);
            this.pnlSerialNumber.Controls.Add(this.btnCancelSerialNumber);
            this.pnlSerialNumber.Controls.Add(this.txtSerialNumber);
            this.pnlSerialNumber.Location = new global::System.Drawing.Point(12, 74);
            this.pnlSerialNumber.Name = "pnlSerialNumber";
            this.pnlSerialNumber.Size = new global::System.Drawing.Size(448, 315);
            this.pnlSerialNumber.TabIndex = 12;
            // 
            // lblQuerying
            // 
            appearance14.FontData.BoldAsString = "True";
            appearance14.FontData.Name = "Arial";
            appearance14.FontData.SizeInPoints = 14F;
            appearance14.TextHAlignAsString = "Center";
            appearance14.TextVAlignAsString = "Middle";
            this.lblQuerying.Appearance = appearance14;
            this.lblQuerying.Location = new global::System.Drawing.Point(9, 158);
            this.lblQuerying.Name = "lblQuerying";
            this.lblQuerying.Size = new global::System.Drawing.Size(430, 55);
            this.lblQuerying.TabIndex = 3;
            this.lblQuerying.Text = "Contacting Licensing Cloud ... Please Wait";
            this.lblQuerying.Visible = false;
            // 
            // btnNextToRegistration
            // 
            this.btnNextToRegistration.Location = new global::System.Drawing.Point(322, 268);
            this.btnNextToRegistration.Name = "btnNextToRegistration";
            this.btnNextToRegistration.Size = new global::System.Drawing.Size(102, 37);
            this.btnNextToRegistration.TabIndex = 2;
            this.btnNextToRegistration.Text = "Next >";
            this.btnNextToRegistration.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // btnCancelSerialNumber
            // 
            this.btnCancelSerialNumber.Location = new global::System.Drawing.Point(22, 268);
            this.btnCancelSerialNumber.Name = "btnCancelSerialNumber";
            this.btnCancelSerialNumber.Size = new global::System.Drawing.Size(102, 37);
            this.btnCancelSerialNumber.TabIndex = 1;
            this.btnCancelSerialNumber.Text = "Cancel";
            this.btnCancelSerialNumber.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // pnlRegistration
            // 
            this.pnlRegistration.Controls.Add(this.btnCancelRegistration);
            this.pnlRegistration.Controls.Add(this.btnNextToConfirmation);
            this.pnlRegistration.Controls.Add(this.btnBackToSerialNumber);
            this.pnlRegistration.Controls.Add(this.txtCompanyName);
            this.pnlRegistration.Controls.Add(this.txtContactPersonName);
            this.pnlRegistration.Controls.Add(this.txtTelephone);
            this.pnlRegistration.Controls.Add(this.txtContactPersonTitle);
            this.pnlRegistration.Controls.Add(this.txtCountry);
            this.pnlRegistration.Controls.Add(this.txtAddress1);
            this.pnlRegistration.Controls.Add(this.txtPostalCode);
            this.pnlRegistration.Controls.Add(this.txtAddress2);
            this.pnlRegistration.Controls.Add(this.txtState);
            this.pnlRegistration.Controls.Add(this.txtCity);
            this.pnlRegistration.Location = new global::System.Drawing.Point(12, 407);
            this.pnlRegistration.Name = "pnlRegistration";
            this.pnlRegistration.Size = new global::System.Drawing.Size(448, 315);
            this.pnlRegistration.TabIndex = 13;
            // 
            // btnCancelRegistration
            // 
            this.btnCancelRegistration.Location = new global::System.Drawing.Point(22, 268);
            this.btnCancelRegistration.Name = "btnCancelRegistration";
            this.btnCancelRegistration.Size = new global::System.Drawing.Size(102, 37);
            this.btnCancelRegistration.TabIndex = 14;
            this.btnCancelRegistration.Text = "Cancel";
            this.btnCancelRegistration.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // btnNextToConfirmation
            // 
            this.btnNextToConfirmation.Location = new global::System.Drawing.Point(322, 268);
            this.btnNextToConfirmation.Name = "btnNextToConfirmation";
            this.btnNextToConfirmation.Size = new global::System.Drawing.Size(102, 37);
            this.btnNextToConfirmation.TabIndex = 13;
            this.btnNextToConfirmation.Text = "Next >";
            this.btnNextToConfirmation.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // btnBackToSerialNumber
            // 
            this.btnBackToSerialNumber.Location = new global::System.Drawing.Point(215, 268);
            this.btnBackToSerialNumber.Name = "btnBackToSerialNumber";
            this.btnBackToSerialNumber.Size = new global::System.Drawing.Size(102, 37);
            this.btnBackToSerialNumber.TabIndex = 12;
            this.btnBackToSerialNumber.Text = "< Back";
            this.btnBackToSerialNumber.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // pnlConfirmation
            // 
            this.pnlConfirmation.Controls.Add(this.txtActivationCode);
            this.pnlConfirmation.Controls.Add(this.btnCancelConfirmation);
            this.pnlConfirmation.Controls.Add(this.btnFinish);
            this.pnlConfirmation.Controls.Add(this.btnBackToRegistration);
            this.pnlConfirmation.Controls.Add(this.txtProductCode);
            this.pnlConfirmation.Controls.Add(this.txtEditionCode);
            this.pnlConfirmation.Controls.Add(this.txtVersionCode);
            this.pnlConfirmation.Controls.Add(this.txtMessage);
            this.pnlConfirmation.Controls.Add(this.txtBuildCode);
            this.pnlConfirmation.Controls.Add(this.txtLicenseExpireDate);
            this.pnlConfirmation.Controls.Add(this.txtDealerCode);
            this.pnlConfirmation.Controls.Add(this.txtLicenseType);
            this.pnlConfirmation.Controls.Add(this.txtGroupCode);
            this.pnlConfirmation.Location = new global::System.Drawing.Point(12, 733);
            this.pnlConfirmation.Name = "pnlConfirmation";
            this.pnlConfirmation.Size = new global::System.Drawing.Size(448, 315);
            this.pnlConfirmation.TabIndex = 14;
            // 
            // txtActivationCode
            // 
            this.txtActivationCode.Location = new global::System.Drawing.Point(215, 94);
            this.txtActivationCode.MaxLength = 100;
            this.txtActivationCode.Name = "txtActivationCode";
            this.txtActivationCode.NullText = "Activation Code";
            appearance15.FontData.ItalicAsString = "True";
            appearance15.ForeColor = global::System.Drawing.Color.Gray;
            this.txtActivationCode.NullTextAppearance = appearance15;
            this.txtActivationCode.ReadOnly = true;
            this.txtActivationCode.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtActivationCode.Size = new global::System.Drawing.Size(209, 37);
            this.txtActivationCode.TabIndex = 15;
            this.txtActivationCode.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // btnCancelConfirmation
            // 
            this.btnCancelConfirmation.Location = new global::System.Drawing.Point(22, 268);
            this.btnCancelConfirmation.Name = "btnCancelConfirmation";
            this.btnCancelConfirmation.Size = new global::System.Drawing.Size(102, 37);
            this.btnCancelConfirmation.TabIndex = 14;
            this.btnCancelConfirmation.Text = "Cancel";
            this.btnCancelConfirmation.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new global::System.Drawing.Point(322, 268);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new global::System.Drawing.Size(102, 37);
            this.btnFinish.TabIndex = 13;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // btnBackToRegistration
            // 
            this.btnBackToRegistration.Location = new global::System.Drawing.Point(215, 268);
            this.btnBackToRegistration.Name = "btnBackToRegistration";
            this.btnBackToRegistration.Size = new global::System.Drawing.Size(102, 37);
            this.btnBackToRegistration.TabIndex = 12;
            this.btnBackToRegistration.Text = "< Back";
            this.btnBackToRegistration.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtProductCode
            // 
            this.txtProductCode.Location = new global::System.Drawing.Point(22, 10);
            this.txtProductCode.MaxLength = 100;
            this.txtProductCode.Name = "txtProductCode";
            this.txtProductCode.NullText = "Product Code";
            appearance16.FontData.ItalicAsString = "True";
            appearance16.ForeColor = global::System.Drawing.Color.Gray;
            this.txtProductCode.NullTextAppearance = appearance16;
            this.txtProductCode.ReadOnly = true;
            this.txtProductCode.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtProductCode.Size = new global::System.Drawing.Size(187, 37);
            this.txtProductCode.TabIndex = 2;
            this.txtProductCode.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtEditionCode
            // 
            this.txtEditionCode.Location = new global::System.Drawing.Point(22, 52);
            this.txtEditionCode.MaxLength = 100;
            this.txtEditionCode.Name = "txtEditionCode";
            this.txtEditionCode.NullText = "Edition Code";
            appearance17.FontData.ItalicAsString = "True";
            appearance17.ForeColor = global::System.Drawing.Color.Gray;
            this.txtEditionCode.NullTextAppearance = appearance17;
            this.txtEditionCode.ReadOnly = true;
            this.txtEditionCode.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtEditionCode.Size = new global::System.Drawing.Size(187, 37);
            this.txtEditionCode.TabIndex = 3;
            this.txtEditionCode.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtVersionCode
            // 
            this.txtVersionCode.Location = new global::System.Drawing.Point(22, 94);
            this.txtVersionCode.MaxLength = 100;
            this.txtVersionCode.Name = "txtVersionCode";
            this.txtVersionCode.NullText = "Version Code";
            appearance18.FontData.ItalicAsString = "True";
            appearance18.ForeColor = global::System.Drawing.Color.Gray;
            this.txtVersionCode.NullTextAppearance = appearance18;
            this.txtVersionCode.ReadOnly = true;
            this.txtVersionCode.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtVersionCode.Size = new global::System.Drawing.Size(187, 37);
            this.txtVersionCode.TabIndex = 4;
            this.txtVersionCode.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new global::System.Drawing.Point(215, 136);
            this.txtMessage.MaxLength = 500;
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.NullText = "Message";
            appearance19.FontData.ItalicAsString = "True";
            appearance19.ForeColor = global::System.Drawing.Color.Gray;
            this.txtMessage.NullTextAppearance = appearance19;
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Scrollbars = global::System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtMessage.Size = new global::System.Drawing.Size(209, 121);
            this.txtMessage.TabIndex = 10;
            this.txtMessage.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtBuildCode
            // 
            this.txtBuildCode.Location = new global::System.Drawing.Point(22, 136);
            this.txtBuildCode.MaxLength = 100;
            this.txtBuildCode.Name = "txtBuildCode";
            this.txtBuildCode.NullText = "Build Code";
            appearance20.FontData.ItalicAsString = "True";
            appearance20.ForeColor = global::System.Drawing.Color.Gray;
            this.txtBuildCode.NullTextAppearance = appearance20;
            this.txtBuildCode.ReadOnly = true;
            this.txtBuildCode.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtBuildCode.Size = new global::System.Drawing.Size(187, 37);
            this.txtBuildCode.TabIndex = 5;
            this.txtBuildCode.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtLicenseExpireDate
            // 
            this.txtLicenseExpireDate.Location = new global::System.Drawing.Point(215, 52);
            this.txtLicenseExpireDate.MaxLength = 100;
            this.txtLicenseExpireDate.Name = "txtLicenseExpireDate";
            this.txtLicenseExpireDate.NullText = "License Expire Date";
            appearance21.FontData.ItalicAsString = "True";
            appearance21.ForeColor = global::System.Drawing.Color.Gray;
            this.txtLicenseExpireDate.NullTextAppearance = appearance21;
            this.txtLicenseExpireDate.ReadOnly = true;
            this.txtLicenseExpireDate.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtLicenseExpireDate.Size = new global::System.Drawing.Size(209, 37);
            this.txtLicenseExpireDate.TabIndex = 9;
            this.txtLicenseExpireDate.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtDealerCode
            // 
            this.txtDealerCode.Location = new global::System.Drawing.Point(22, 178);
            this.txtDealerCode.MaxLength = 100;
            this.txtDealerCode.Name = "txtDealerCode";
            this.txtDealerCode.NullText = "Dealer Code";
            appearance22.FontData.ItalicAsString = "True";
            appearance22.ForeColor = global::System.Drawing.Color.Gray;
            this.txtDealerCode.NullTextAppearance = appearance22;
            this.txtDealerCode.ReadOnly = true;
            this.txtDealerCode.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtDealerCode.Size = new global::System.Drawing.Size(187, 37);
            this.txtDealerCode.TabIndex = 6;
            this.txtDealerCode.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtLicenseType
            // 
            this.txtLicenseType.Location = new global::System.Drawing.Point(215, 10);
            this.txtLicenseType.MaxLength = 100;
            this.txtLicenseType.Name = "txtLicenseType";
            this.txtLicenseType.NullText = "License Type";
            appearance23.FontData.ItalicAsString = "True";
            appearance23.ForeColor = global::System.Drawing.Color.Gray;
            this.txtLicenseType.NullTextAppearance = appearance23;
            this.txtLicenseType.ReadOnly = true;
            this.txtLicenseType.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtLicenseType.Size = new global::System.Drawing.Size(209, 37);
            this.txtLicenseType.TabIndex = 8;
            this.txtLicenseType.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // txtGroupCode
            // 
            this.txtGroupCode.Location = new global::System.Drawing.Point(22, 220);
            this.txtGroupCode.MaxLength = 100;
            this.txtGroupCode.Name = "txtGroupCode";
            this.txtGroupCode.NullText = "Group Code";
            appearance24.FontData.ItalicAsString = "True";
            appearance24.ForeColor = global::System.Drawing.Color.Gray;
            this.txtGroupCode.NullTextAppearance = appearance24;
            this.txtGroupCode.ReadOnly = true;
            this.txtGroupCode.ShowInkButton = global::Infragistics.Win.ShowInkButton.Always;
            this.txtGroupCode.Size = new global::System.Drawing.Size(187, 37);
            this.txtGroupCode.TabIndex = 7;
            this.txtGroupCode.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.lblInfo);
            this.pnlProgress.Location = new global::System.Drawing.Point(518, 74);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new global::System.Drawing.Size(448, 315);
            this.pnlProgress.TabIndex = 15;
            // 
            // lblInfo
            // 
            appearance25.FontData.BoldAsString = "True";
            appearance25.FontData.Name = "Arial";
            appearance25.FontData.SizeInPoints = 14F;
            appearance25.TextHAlignAsString = "Center";
            appearance25.TextVAlignAsString = "Middle";
            this.lblInfo.Appearance = appearance25;
            this.lblInfo.Location = new global::System.Drawing.Point(17, 104);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new global::System.Drawing.Size(415, 93);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Activating License ... Please Wait";
            // 
            // ultraTouchProvider
            // 
            this.ultraTouchProvider.ContainingControl = this;
            // 
            // FLicenseActivation
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.White;
            this.ClientSize = new global::System.Drawing.Size(1028, 1067);
            this.ControlBox = false;
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.pnlConfirmation);
            this.Controls.Add(this.pnlRegistration);
            this.Controls.Add(this.pnlSerialNumber);
            this.Controls.Add(this.lblInstructions);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FLicenseActivation";
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License Activation";
            ((global::System.ComponentModel.ISupportInitialize)(this.txtSerialNumber)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtCompanyName)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtContactPersonName)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtContactPersonTitle)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtAddress1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtAddress2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtCity)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtState)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtPostalCode)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtCountry)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtTelephone)).EndInit();
            this.pnlSerialNumber.ResumeLayout(false);
            this.pnlSerialNumber.PerformLayout();
            this.pnlRegistration.ResumeLayout(false);
            this.pnlRegistration.PerformLayout();
            this.pnlConfirmation.ResumeLayout(false);
            this.pnlConfirmation.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtActivationCode)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtProductCode)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtEditionCode)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtVersionCode)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtMessage)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtBuildCode)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtLicenseExpireDate)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtDealerCode)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtLicenseType)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtGroupCode)).EndInit();
            this.pnlProgress.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraTouchProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }

}
