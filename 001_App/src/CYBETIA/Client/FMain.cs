/*
 * Shows the licenses on this machine in a tree and lets the user view a license's details,
 * activate, renew or de-activate licenses, and open a panel that installs, starts, stops or
 * uninstalls a Windows service, edits HTTP namespace reservations and the service port, and
 * exports an encrypted machine profile. LicenseManager.LicenseList acts as a shared cache:
 * RebuildLicenseTree reloads it only when it is empty, so handlers clear it when they need fresh
 * data from disk. Tree node keys carry meaning that the handlers parse back: "PATH=<license file>"
 * marks a license leaf whose Tag holds its activation code, and "Error<n>;<serial>" marks an error
 * message. The tree is first built on the form's first Activated event, and the machine key is
 * saved at construction, on close and at the start of most license and service actions.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using System.Collections.Generic;

using Common;
using App.Ui.Binding;
using App.Resources.Strings;
using App.Culture;
using App.Tooltips;
using CYBETIA.License;
using App.CardBrands;
using App.Diagnostics;
using App.Helpers;
using App.Payments;
using CultureLookup;
using FeatureStatusModels;

namespace CYBETIA.Client
{
	/// <summary> 
	/// Summary description for FMain.
	/// </summary>
	public sealed class FMain : System.Windows.Forms.Form
	{
		#region Attributes
		/// <summary>
		/// Holds two roots, "Licenses" and "Messages". Only leaf keys starting with "PATH=" or
		/// "Error" are treated as selectable records by the other handlers.
		/// </summary>
		private Infragistics.Win.UltraWinTree.UltraTree treeLicenses;
		private Infragistics.Win.Misc.UltraButton btnActivateLicense;
		private Infragistics.Win.Misc.UltraLabel lblInstructions;
		private Infragistics.Win.Misc.UltraButton btnRenewLicense;
		private Infragistics.Win.Misc.UltraButton btnDeActivateLicense;
		private Infragistics.Win.Misc.UltraButton btnManageServices;
		private Infragistics.Win.Misc.UltraButton btnExitProgram;
		/// <summary>
		/// RebuildLicenseTree uses images by index: 0 for the licenses root, 1 for the messages
		/// root, 2 for product group nodes, 3 for the not-found node and 4 for license leaves,
		/// matching the keys set in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Has the same area as the tree and covers it while licenses load. Each visibility change
		/// is followed by Refresh so it paints before the blocking load starts.
		/// </summary>
		private Infragistics.Win.Misc.UltraLabel lblProgress;
		private System.Windows.Forms.PictureBox btnSettings;
		/// <summary>
		/// Has the same location and size as the tree, so showing it hides the license list.
		/// btnManageServices toggles it and btnRefresh closes it.
		/// </summary>
		private System.Windows.Forms.Panel pnlManageServices;
		private System.Windows.Forms.PictureBox logo;
		private System.Windows.Forms.Button btnUninstallService;
		private System.Windows.Forms.Button btnStopService;
		private System.Windows.Forms.Button btnStartService;
		private System.Windows.Forms.Button btnInstallService;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button btnRemoveHttpReservation;
		private System.Windows.Forms.Button btnAddHttpReservation;
		private System.Windows.Forms.LinkLabel linkMachineProfile;
		private PictureBox btnRefresh;
		/// <summary>
		/// Set after a successful uninstall. From then on NormalizeServiceButtons leaves the four
		/// service buttons unchanged, so they stay disabled until the application restarts.
		/// </summary>
		private bool serviceUninstalled = false;
		/// <summary>
		/// Activated fires every time the window regains focus. This flag limits the automatic tree
		/// build to the first activation.
		/// </summary>
		private bool licensesLoaded = false;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;   
		#endregion

		#region Constructor
		/// <summary>
		/// Class Constructor
		/// </summary>
		public FMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Attach Events
			//
			btnActivateLicense.Click += new System.EventHandler(btnActivateLicense_Click);		
			// Only the UltraButton and tree events are wired here. btnSettings and
			// linkMachineProfile get their handlers inside InitializeComponent, so attaching them
			// here as well would run them twice per click.
			btnRenewLicense.Click += new System.EventHandler(btnRenewLicense_Click);
			btnDeActivateLicense.Click += new System.EventHandler(btnDeActivateLicense_Click);
			btnManageServices.Click += new System.EventHandler(btnManageServices_Click);
			btnExitProgram.Click += new System.EventHandler(btnExitProgram_Click);
			// The tree is built from Activated rather than in the constructor, so the window is
			// already shown when the progress label appears.
			this.Activated += new System.EventHandler(FMain_Activated);
			this.treeLicenses.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(treeLicenses_AfterSelect);
			//
			// Toolbar
			//
			this.btnInstallService.Click += new System.EventHandler(btnInstallService_Click);
			this.btnUninstallService.Click += new System.EventHandler(btnUninstallService_Click);
			this.btnStartService.Click += new System.EventHandler(btnStartService_Click);
			this.btnStopService.Click += new System.EventHandler(btnStopService_Click);
			this.btnAddHttpReservation.Click += new System.EventHandler(btnAddHttpReservation_Click);
			this.btnRemoveHttpReservation.Click += new System.EventHandler(btnRemoveHttpReservation_Click);
			this.treeLicenses.DoubleClick += new System.EventHandler(treeLicenses_DoubleClick);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(FMain_FormClosing);
			// btnRefresh is a PictureBox used as a button, so its Click event is the only input it
			// handles.
			this.btnRefresh.Click += new EventHandler(btnRefresh_Click);
			//
			// Infrastructure
			//
			LicenseManager.SaveMachineKey();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Rebuilds the whole tree from LicenseManager.LicenseList. It reloads licenses from
		/// storage only when the cache is empty, groups them into one node per
		/// product/edition/version/build, and adds one leaf per distinct serial. Errors collected
		/// during a reload go under the Messages root. Callers that need fresh data clear
		/// LicenseList first, because a non-empty cache is shown as it is.
		/// </summary>
		private void RebuildLicenseTree()
		//
		// Rebuild Unit Serials - Tree 
		//
		{
			//
			// Clear
			//
			this.treeLicenses.Nodes.Clear();
			// Clearing and repainting at once keeps stale nodes from showing while the load below
			// blocks the UI thread.
			this.treeLicenses.Refresh();
			//
			// UI Normalize
			//
			this.lblProgress.Visible = true;
			this.lblProgress.Refresh();
			//
			// Start
			//
			UltraTreeNode lic  = this.treeLicenses.Nodes.Add("Licenses", "Installed Licenses");
			UltraTreeNode warn = this.treeLicenses.Nodes.Add("Messages", "Messages");
			TextCipher.ApplyDefaultTreeStyle(lic, this.imageList.Images[0], this.imageList.Images[0]);
			TextCipher.ApplyDefaultTreeStyle(warn, this.imageList.Images[1], this.imageList.Images[1]);
			//
			// Data Load
			//
			List<ValidationResult> error = null;
			//
			// Load Licenses
			//
			if (LicenseManager.LicenseList.Count == 0)
				LicenseManager.ReloadAllLicenses(ref error, true);
			//
			// Display
			//
			if (LicenseManager.LicenseList.Count == 0)
			{
				// This is reached only when the list is still empty after the reload attempt. A
				// single red "No Licenses Found" node is added, and any reload errors are still
				// listed under Messages below.
				TextCipher.ApplyTreeStyleWithColor(lic.Nodes.Add("NotFound", "No Licenses Found"), Color.Red, imageList.Images[3], imageList.Images[3]);
			}
			else
			{
				// The group key is also the node text. For example, codes P1, STD, 6 and 200 give
				// "Product=P1;  Edition=STD;  Version=6;  Build=200". Every license with the same
				// four codes lands under one node, and groups keep the order in which their key
				// first appears in the list.
				var query = from item in LicenseManager.LicenseList
							group item by "Product=" + item.ProductCode + ";  Edition=" + item.EditionCode + ";  Version=" + item.VersionCode + ";  Build=" + item.BuildCode into grp
							select new
							{
								Product = grp.Key,
								Serials = grp
							};
				//
				// Collect Products
				//
				int product_id = 0;
				// Tracks serials across the whole tree, not per group. If a serial repeats, only
				// its first occurrence in list order gets a leaf, even when a later copy falls
				// under a different product group.
				List<string> serial_list = new List<string>();

				// Product nodes are keyed "1", "2", … in group order. These keys match neither
				// "PATH=" nor "Error", so selecting one shows no serial and renew or de-activate
				// rejects it.
				foreach (var prod in query)
				{
					//
					// Main Product
					//
					product_id++;
					// The node text is the composite group key.
					UltraTreeNode main_node = lic.Nodes.Add(product_id.ToString(), prod.Product);
					TextCipher.ApplyTreeStyleWithColor(main_node, Color.Black, this.imageList.Images[2], this.imageList.Images[2]);
					//
					// Child Serials
					//
					foreach (CYBETIA.License.License lic_item in prod.Serials)
					{
						//
						// Child Nodes Don't Duplicate
						//
						if (!serial_list.Contains(lic_item.SerialNumber))
						{
							serial_list.Add(lic_item.SerialNumber);
							//
							// Add
							//
							String str_desc = "";
							// A leaf's text is built in a fixed order: serial, type tag, three
							// dates, expiry, then the suspension marker. For example: "Serial #:
							// ABC  [ Trial ]  Registered: 2020-01-02;  Last Used: …;  Last Auth:
							// …;  Expires: Never  ".
							str_desc += "Serial #: " + lic_item.SerialNumber;
							//
							// Type
							//
							switch (lic_item.LicenseType)
							{
								// The switch has no default, so a license kind other than these
								// three adds no type tag.
								case LicenseKind.Perpetual:
									str_desc += "  [ Perpetual ]  ";
									break;
								case LicenseKind.Trial:
									str_desc += "  [ Trial ]  ";
									break;
								case LicenseKind.Subscription:
									str_desc += "  [ Subscription ]  ";
									break;
							}
							//
							// Display Extended Data - Dates
							//
							str_desc += "Registered: " + AppHelpers.ToDateTime(lic_item.RegisteredDate).ToLocalTime().ToString("yyyy-MM-dd") + ";  ";
							// Each stored date goes through AppHelpers.ToDateTime and is converted
							// to local time before formatting, so the day shown can differ from
							// the stored date near midnight.
							str_desc += "Last Used: " + AppHelpers.ToDateTime(lic_item.LastUseDate).ToLocalTime().ToString("yyyy-MM-dd") + ";  ";
							str_desc += "Last Auth: " + AppHelpers.ToDateTime(lic_item.LastAuthenticatedDate).ToLocalTime().ToString("yyyy-MM-dd") + ";  ";
							// A null expiry date is shown as "Never" rather than formatted.
							if (lic_item.LicenseExpireDate.HasValue)
								str_desc += "Expires: " + AppHelpers.ToDateTime(lic_item.LicenseExpireDate).ToLocalTime().ToString("yyyy-MM-dd") + "  ";
							else
								str_desc += "Expires: Never  ";
							//
							// ** Product has been Suspended **
							//
							if (lic_item.LicenseSuspended)
							{
								// The suspension message is appended after the marker, separated
								// by one space.
								str_desc += "<SUSPENDED>";
								//
								// Append Suspension Msg
								//
								str_desc = str_desc + " " + lic_item.LicenseSuspendedMessage;
							}
							//
							// Path to License
							//
							UltraTreeNode aux_node = main_node.Nodes.Add("PATH=" + lic_item.LicenseFileName, str_desc);
							// The key is "PATH=" plus the license file name. The double-click,
							// selection, renew and de-activate handlers strip these five
							// characters to recover the file name. The Tag holds the activation
							// code, which renew and de-activate read back with ToStringOrEmpty.
							aux_node.Tag = lic_item.ActivationCode;
							// TextCipher.ApplyTreeStyleSmall styles license leaves. The other
							// styling calls above take the same arguments, with the color included
							// only for the "WithColor" variant.
							TextCipher.ApplyTreeStyleSmall(aux_node, Color.Black, imageList.Images[4], imageList.Images[4]);
						}
					}
				}
			}


			//
			// Error List
			//
			if (error != null && error.Count > 0)
			{
				// Error nodes are keyed "Error<n>;<serial>", for example "Error2;XYZ". Handlers
				// split this key on ';' and use the serial only when there are exactly two parts.
				// The counter keeps keys unique when one serial has several errors.
				int err_id = 0;
				foreach (ValidationResult item in error)
				{
					err_id++;
					warn.Nodes.Add("Error" + err_id.ToString() + ";" + item.SerialNumber, item.ErrorMessage);
				}
				//
				// Visible Node
				//
				warn.Visible = true;
			}
			else
			{
				// The Messages root is also hidden when the cache was not empty, because no reload
				// ran and the error list stays null.
				warn.Visible = false;
			}
			//
			// Expand
			//
			this.treeLicenses.ExpandAll();
			//
			// UI Normalize
			//
			this.lblProgress.Visible = false;
			// The progress label is hidden only after ExpandAll, so the user sees the finished
			// tree.
			this.lblProgress.Refresh();
		}

		/// <summary>
		/// Shows a message box with the full details of one license. It acts only on "PATH="
		/// leaves. The file name is stripped of its prefix and run through RemoveExtension, then
		/// compared case-insensitively with each cached license's SerialNumber. So a license is
		/// found only when its file name, minus extension, equals its serial.
		/// </summary>
		private void treeLicenses_DoubleClick(object sender, System.EventArgs e)
		//
		// View License Details
		//
		{
			if (this.treeLicenses.SelectedNodes != null && this.treeLicenses.SelectedNodes.Count > 0)
			{
				String key = this.treeLicenses.SelectedNodes[0].Key;
				// The leaf keys are always built with an upper-case "PATH=", so the ToUpper here
				// changes nothing for keys made by RebuildLicenseTree.
				if (AppHelpers.TakeLeft(key, 5).ToUpper() == "PATH=")
				{
					key = AppHelpers.TakeRight(key, key.Length - 5);
					key = AppHelpers.RemoveExtension(key);
					if (key.Trim().Length > 0)
					{
						if (LicenseManager.LicenseList != null)
						{
							if (LicenseManager.LicenseList.Count > 0)
							{
								//
								// Get License
								//
								var query = from item in LicenseManager.LicenseList
											where item.SerialNumber.ToUpper() == key.ToUpper()
											select item;
								foreach (CYBETIA.License.License license in query)
								{
									//
									// Refresh
									//
									if (!license.RefreshStorageData())
									{
										// If the stored data cannot be refreshed, the dialog is
										// abandoned and the license's LastError is shown instead.
										MessageBox.Show(license.LastError, "Refresh Data Failed");
										return;
									}
									//
									// Build String For Display
									//
									string dialog_message = "";
									// Shared by the three list sections. The first item in a
									// section gets a three-space indent and later items get ", ".
									// For example, two granted regions A and B print as "   A, B".
									// The flag is reset before each section.
									bool is_first = true;
									dialog_message += "*** Regions Licensed ***\r\n";
									// The region list is scanned twice, once for granted regions
									// and once for the rest. An empty or null list leaves the
									// section heading followed only by blank lines.
									if (license.RegionCodesList != null && license.RegionCodesList.Count > 0)
									{
										foreach (RegionCode regioncode in license.RegionCodesList)
										{
											if (regioncode.GrantAccess)
											{
												if (is_first == false) dialog_message += ", ";
												else
												{
													dialog_message += "   ";
													is_first = false;
												}
												// Country codes are turned into display names
												// through CultureTable.GetRegionName.
												dialog_message += CultureTable.GetRegionName(regioncode.CountryCode);
											}
										}
									}
									dialog_message += "\r\n\r\n";
									//
									dialog_message += "*** Regions Not Licensed ***\r\n";
									is_first = true;
									if (license.RegionCodesList != null && license.RegionCodesList.Count > 0)
									{
										foreach (RegionCode regioncode in license.RegionCodesList)
										{
											if (!regioncode.GrantAccess)
											{
												if (is_first == false) dialog_message += ", ";
												else
												{
													dialog_message += "   ";
													is_first = false;
												}
												dialog_message += CultureTable.GetRegionName(regioncode.CountryCode);
											}
										}
									}
									dialog_message += "\r\n\r\n";

									dialog_message += "*** Features ***\r\n";
									is_first = true;
									// Only features whose status is Enabled are listed, printed as
									// their FeatureID values.
									if (license.LicenseFeaturesList != null && license.LicenseFeaturesList.Count > 0)
									{
										foreach (FeatureState feature in license.LicenseFeaturesList)
										{
											if (feature.FeatureStatus == FeatureLevel.Enabled)
											{
												if (is_first == false) dialog_message += ", ";
												else
												{
													dialog_message += "   ";
													is_first = false;
												}
												dialog_message += feature.FeatureID.ToString();
											}
										}
									}
									dialog_message += "\r\n\r\n";
									//
									dialog_message += "*** License Details ***\r\n";
									dialog_message = dialog_message + "   Activation Code: " + license.ActivationCode + "\r\n";
									// "N/A" when there is no subscription expiry date. Otherwise
									// only the date part is formatted.
									dialog_message = dialog_message + "   API Access Expires: " + (!license.SubscriptionExpiryDate.HasValue ? "N/A" : AppHelpers.ParseDateOnly(license.SubscriptionExpiryDate).ToString("yyyy-MM-dd")) + "\r\n";
									// GetStorageUnitData returns strings by numeric slot. The slot
									// parsed as a bool here picks one of two blocks. Both blocks
									// read the same count slot and session-name slot but label
									// them differently.
									if (AppHelpers.ParseBool(license.GetStorageUnitData(999996)))
									{
										dialog_message += "   License Mode: Terminal Services\r\n";
										dialog_message = dialog_message + "   TS Max Sessions: " + AppHelpers.ParseWholeNumber(license.GetStorageUnitData(999995)).ToString() + "\r\n";
										dialog_message = dialog_message + "   TS Used Sessions: " + AppHelpers.ParseWholeNumber(license.GetStorageUnitData(999994)).ToString() + "\r\n";
										// The session names are stored joined by
										// AppHelpers.GetFsCharacter(). After each separator
										// becomes ", ", the last two characters are cut. For
										// example, "A<fs>B<fs>" becomes "A, B, " and then "A, B".
										string ts_users = license.GetStorageUnitData(999993).Replace(AppHelpers.GetFsCharacter(), ", ");
										ts_users = AppHelpers.TakeLeft(ts_users, ts_users.Length - 2);
										dialog_message = dialog_message + "   TS Session Names: " + ts_users + "\r\n";
									}
									else
									{
										dialog_message += "   License Mode: Standard\r\n";
										// A parsed count of 0 shows a prompt to renew instead of a
										// number. Otherwise the same slot is parsed again for
										// display.
										int count = AppHelpers.ParseWholeNumber(license.GetStorageUnitData(999995));
										if (count == 0)
											dialog_message += "   License Count: Renew Serial To Refresh License Count\r\n";
										else
											dialog_message = dialog_message + "   License Count: " + AppHelpers.ParseWholeNumber(license.GetStorageUnitData(999995)).ToString() + "\r\n";
										string ts_users = license.GetStorageUnitData(999993).Replace(AppHelpers.GetFsCharacter(), ", ");
										ts_users = AppHelpers.TakeLeft(ts_users, ts_users.Length - 2);
										dialog_message = dialog_message + "   Current Session: " + ts_users + "\r\n";
									}
									
									dialog_message = dialog_message + "   Dealer Code: " + license.DealerCode + "\r\n";
									dialog_message = dialog_message + "   Group Code: " + license.GroupNumber + "\r\n";
									dialog_message = dialog_message + "   Demo Version: " + (license.ShowDemoFlags ? "Yes" : "No") + "\r\n";
									dialog_message = dialog_message + "   Daily Ticket Limit: " + license.MaxDailyTicketCount.ToString() + "\r\n";
									// The running-date slot is shown as its raw stored string,
									// without date parsing.
									dialog_message = dialog_message + "   Running Date: " + license.GetStorageUnitData(999997) + "\r\n";
									dialog_message += "\r\n\r\n";
									dialog_message += "*** Registration Info ***\r\n";

									dialog_message = dialog_message + "   Registered To: " + license.LicenseeCompanyName + "\r\n";
									dialog_message = dialog_message + "   User Name: " + license.LicenseeUserName + "\r\n";
									dialog_message = dialog_message + "   User Title: " + license.LicenseeUserTitle + "\r\n";
									dialog_message = dialog_message + "   Address 1: " + license.LicenseeAddress1 + "\r\n";
									dialog_message = dialog_message + "   Address 2: " + license.LicenseeAddress2 + "\r\n";
									dialog_message = dialog_message + "   City: " + license.LicenseeCity + "\r\n";
									dialog_message = dialog_message + "   State: " + license.LicenseeState + "\r\n";
									dialog_message = dialog_message + "   Postal Code: " + license.LicenseePostalCode + "\r\n";
									dialog_message = dialog_message + "   Country: " + license.LicenseeCountry + "\r\n";
									dialog_message = dialog_message + "   Telephone: " + license.LicenseeTelephone;
									//
									// Show
									//
									MessageBox.Show(dialog_message, "License Details", MessageBoxButtons.OK, MessageBoxIcon.Information);
									// Only the first matching license is shown, even if several
									// cached licenses share the serial.
									break;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Rewrites the header label for the new selection. For a "PATH=" leaf the serial is the
		/// file name without prefix or extension. For an "Error" node it is the part after ';' (for
		/// example "Error2;XYZ" gives "XYZ"). Roots and product nodes add no serial.
		/// </summary>
		private void treeLicenses_AfterSelect(object sender, SelectEventArgs e)
		{
			//
			// Selection
			//
			if (this.treeLicenses.SelectedNodes.Count == 0)
			{
				// With nothing selected, only the title line is shown. With a selection, the title
				// ends in a line break so the serial appears on a second line.
				this.lblInstructions.Text = "Welnoren DRM - License Manager";
			}
			else
			{
				//
				// Default Message To Display
				//
				this.lblInstructions.Text = "Welnoren DRM - License Manager\r\n";
				//
				// Process The Key Value
				//
				String selected_serial = this.treeLicenses.SelectedNodes[0].Key;
				if (AppHelpers.TakeLeft(selected_serial, 5).ToUpper() == "PATH=")
				{
					selected_serial = AppHelpers.TakeRight(selected_serial, selected_serial.Length - 5);
					selected_serial = AppHelpers.RemoveExtension(selected_serial);
				}
				else if (AppHelpers.TakeLeft(selected_serial, 5).ToUpper() == "ERROR")
				{
					// A key that does not split into exactly two parts gives an empty serial, so
					// nothing is appended.
					String[] arr_key = selected_serial.Split(";".ToCharArray());
					if (arr_key.Length == 2)
						selected_serial = arr_key[1];
					else
						selected_serial = "";
				}
				else
					selected_serial = "";
				//
				// Process Display Message
				//
				if (selected_serial.Trim().Length > 0)
				{
					this.lblInstructions.Text += "Selected Serial Number: " + selected_serial;      
				}
			}
		}

		/// <summary>
		/// Runs the activation dialog with no serial or code. The tree is rebuilt only when the
		/// dialog reports success.
		/// </summary>
		private void btnActivateLicense_Click(object sender, System.EventArgs e)
		//
		// Activate License
		//
		{
			//
			// UI 
			//
			LicenseManager.SaveMachineKey();
			//
			// Proceed With Activation
			//
			if (FLicenseActivation.ShowLicenseActivation(LicenseAction.Activate, "", ""))
				RebuildLicenseTree();
		}
		
		/// <summary>
		/// Handles two kinds of records. An Error node names a license file in the license folder
		/// that failed to load; it is renewed by backing that file up to ".old", running a fresh
		/// Activate and restoring the backup if activation fails. A "PATH=" leaf is renewed with
		/// Reactivate, using its serial and the activation code from the node Tag. Both paths first
		/// require the license file to exist.
		/// </summary>
		private void btnRenewLicense_Click(object sender, System.EventArgs e)
		//
		// Renew License
		//
		{
			//
			// UI 
			//
			LicenseManager.SaveMachineKey();
			//
			// Find Selected Item
			//
			if (this.treeLicenses.SelectedNodes.Count == 0)
			{
				MessageBox.Show("Please Select An Existing License For Renewal", "Renew License", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				//
				// Confirm
				//
				if (MessageBox.Show("Perform Renewal For The Selected License?", "Renew Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				//
				// Renew
				//
				String key = this.treeLicenses.SelectedNodes[0].Key;
				// The Tag is empty for Error nodes, but the cached path does not use it.
				String act_code = AppHelpers.ToStringOrEmpty(this.treeLicenses.SelectedNodes[0].Tag);
				bool from_cache = false;
				//
				// Get Selected Serial Number
				//
				if (AppHelpers.TakeLeft(key, 5) != "PATH=")
				{
					// Any non-"PATH=" key with exactly two ';' parts and a non-blank second part
					// counts as a cached license. Product and root keys have no ';', so they end
					// in the "Not A License" message.
					String[] arr_key = key.Split(";".ToCharArray());
					//
					// Refer To Cached License
					//
					if (arr_key.Length == 2)
					{
						key = arr_key[1].Trim();
						if (key.Length > 0)
						{
							from_cache = true;
						}
					}
					//
					// No License Selected
					//
					if (!from_cache)
					{
						MessageBox.Show("Please Select An Existing License For Renewal\r\n\r\nCurrently Selected Record is Not A License", "Renew License Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					else
					{
						// The cached serial becomes a file name by adding ".lic". For example,
						// "Error1;XYZ" gives "XYZ.lic".
						key += ".lic";
					}
				}
				else
				{
					// Keeps the file name stored in the leaf key, extension included.
					key = AppHelpers.TakeRight(key, key.Length - 5);
				}
				//
				// Figure Serial Physical Location
				//
				String license_file = Path.Combine(AppHelpers.ApplicationLicenseFolder, key);
				//
				// License File Not Found
				//
				if (!AppHelpers.FileExists(license_file))
				{
					MessageBox.Show("Cannot Renew Selected License\r\n\r\nLicense File Does Not Exist On Physical Media", "Renew License Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// Drops the last four characters, which assumes a four-character extension
					// such as ".lic". For example, "ABC123.lic" gives "ABC123".
					String serial_number = AppHelpers.TakeLeft(key, key.Length - 4);
					//
					// Renew Cached File
					//
					if (from_cache)
					{
						//
						// Backup
						//
						try
						{
							// Any failure to move the file is ignored, so activation still runs
							// with the original file in place.
							File.Move(license_file, license_file + ".old");
						}
						catch
						{
						}
						//
						// Re-Activate
						//
						if (!FLicenseActivation.ShowLicenseActivation(LicenseAction.Activate, serial_number, ""))
						{
							//
							// Restore Previous Copy
							//
							try
							{
								// The file is restored only when activation reports failure.
								// Errors here are swallowed as well.
								File.Move(license_file + ".old", license_file);
							}
							catch
							{
							}
						}
						else
						{
							//
							// Delete Backup
							//
							try
							{
								// The backup is deleted only if a license file exists again at the
								// original path after a successful activation. Otherwise the
								// ".old" copy is kept.
								if (AppHelpers.FileExists(license_file))
								{
									AppHelpers.TryDeleteFile(license_file + ".old");
								}
							}
							catch
							{
							}
						}
						//
						// Refresh
						//
						RebuildLicenseTree();
					}
					else
					{
						//
						// Activation Code Not Present
						//
						if (act_code.Trim().Length == 0)
						{
							// A "PATH=" leaf whose license carries no activation code cannot be
							// reactivated, so no dialog opens.
							MessageBox.Show("Cannot Renew Selected License\r\n\r\nLicense File Does Not Contain Activation Code", "Renew License Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else
						{
							//
							// Extend
							//
							FLicenseActivation.ShowLicenseActivation(LicenseAction.Reactivate, serial_number, act_code);
							//
							// Refresh
							//
							RebuildLicenseTree();
						}
					}
				}
			}
		}

		/// <summary>
		/// With no selection, the user types a serial and an optional computer name, and the
		/// request goes straight to LicenseGateway.DeActivateLicense. With a selection, an Error
		/// node has its failed license file deleted, and a "PATH=" leaf opens the Deactivate dialog
		/// with its serial and activation code. Every other node is rejected.
		/// </summary>
		private void btnDeActivateLicense_Click(object sender, System.EventArgs e)
		//
		// De-Activate License
		//
		{
			//
			// UI 
			//
			LicenseManager.SaveMachineKey();			
			//
			// Serial Name
			//
			String manual_serial = "";

			//
			// Find Selected Item
			//
			if (this.treeLicenses.SelectedNodes.Count == 0)
			{
				//
				// Manual De-Activation
				//
				manual_serial = AppHelpers.PromptForText("Enter Serial Number To Manually De-Activate","De-Activate Serial Number", "").Trim();
				//
				// No Input
				//
				if (manual_serial.Length == 0)
				{
					// Cancelling or leaving the serial prompt blank ends the action before the
					// confirmation question is asked.
					MessageBox.Show("Please Select An Existing License For De-Activation", "De-Activate License", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				//
				// Check For Computer Name
				//
				String comp_name = AppHelpers.PromptForText("Enter Computer Name You Wish To De-Activate\r\n\r\nLeave Blank To De-Activate All Computers Under This Serial Number", "Choose Computer To De-Activate", "").Trim().Replace(" ", "");
				// Spaces are removed from the computer name, and it is joined as
				// "<serial>=<name>". Only the serial part is later cut to its first 20 characters
				// before it is sent.
				if (comp_name.Trim().Length > 0)
					manual_serial += "=" + comp_name;
			}
			//
			// De-Activate
			//
			if (MessageBox.Show("Perform De-Activation For The Selected License?", "De-Activation Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
			{
				//
				// Normal List Control
				//
				if (manual_serial.Length == 0)
				{
					// This branch runs only when a tree node was selected, because manual_serial
					// stays empty only in that case.
					String key = this.treeLicenses.SelectedNodes[0].Key;
					String act_code = AppHelpers.ToStringOrEmpty(this.treeLicenses.SelectedNodes[0].Tag);
					//
					// Get Selected Serial Number
					//
					String license_file = null;
					String serial_number = null;
					if (AppHelpers.TakeLeft(key, 5) != "PATH=")
					{
						if (AppHelpers.TakeLeft(key, 5).ToUpper() == "ERROR")
						{
							String[] arr_key = key.Split(";".ToCharArray());
							//
							// Remove The Error License
							//
							if (arr_key.Length == 2)
							{
								// The serial from an Error key names the file to remove, for
								// example "Error1;XYZ" gives "<license folder>\XYZ.lic".
								String remv_serial = arr_key[1];
								if (remv_serial.Trim().Length > 0)
								{
									license_file = Path.Combine(AppHelpers.ApplicationLicenseFolder, remv_serial + ".lic");
									if (AppHelpers.FileExists(license_file))
									{
										// If the file is missing or cannot be deleted, control
										// falls through to the generic "Not A License" message
										// below.
										if (AppHelpers.TryDeleteFile(license_file))
										{
											MessageBox.Show("Selected License In Error Status Was Removed Successfully", "License Removed", MessageBoxButtons.OK, MessageBoxIcon.Information);
											// Clearing the cache makes RebuildLicenseTree reload
											// from disk, so the removed license and its error
											// message disappear.
											LicenseManager.LicenseList.Clear();
											RebuildLicenseTree();
											return;
										}
									}
								}
							}
						}
						MessageBox.Show("Please Select An Existing License For De-Activation\r\n\r\nCurrently Selected Record is Not A License", "De-Activate License Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					else
					{
						// For "PATH=" leaves the file name is kept with its extension and checked
						// in the license folder before anything is sent.
						key = AppHelpers.TakeRight(key, key.Length - 5);
					}
					//
					// Figure Serial Physical Location
					//
					license_file = Path.Combine(AppHelpers.ApplicationLicenseFolder, key);
					//
					// License File Not Found
					//
					if (!AppHelpers.FileExists(license_file))
					{
						MessageBox.Show("Cannot De-Activate Selected License\r\n\r\nLicense File Does Not Exist On Physical Media", "De-Activate License Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// As in renew, the last four characters are dropped to get the serial.
					serial_number = AppHelpers.TakeLeft(key, key.Length - 4);
					//
					// Activation Code Not Present
					//
					if (act_code.Trim().Length == 0)
					{
						MessageBox.Show("Cannot De-Activate Selected License\r\n\r\nLicense File Does Not Contain Activation Code", "De-Activate License Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					else
					{
						//
						// De-Activate
						//
						FLicenseActivation.ShowLicenseActivation(LicenseAction.Deactivate, serial_number, act_code);
					}
				}
				//
				// Manual De-Activation
				//
				else
				{
					//
					// Check Cache Folder First
					//
					String manual_serial_only = manual_serial.Split('=')[0];
					// A serial that still has a license file in the license folder must be
					// de-activated by selecting it in the tree. Manual entry is refused for it.
					String license_file = manual_serial_only + ".lic";
					license_file = Path.Combine(AppHelpers.ApplicationLicenseFolder, license_file);
					if (AppHelpers.FileExists(license_file))
					{
						MessageBox.Show("Cannot De-Activate Serial Manually\r\n\r\nPlease Select The Serial Number in the DRM List", "De-Activate License Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					//
					// Proceed To De-Activate
					//
					String serial_number = AppHelpers.TakeLeft(manual_serial_only, 20) + manual_serial.Substring(manual_serial_only.Length);
					//
					// User Does API Call To Clear Serial
					//
					this.btnDeActivateLicense.Text = "Please Wait...";
					this.btnDeActivateLicense.Enabled = false;
					// The gateway result is only reported in a message box, and the tree is
					// rebuilt afterwards either way.
					if (LicenseGateway.DeActivateLicense(serial_number))
						MessageBox.Show("De-Activate Submitted");
					else
						MessageBox.Show("De-Activate Not OK");
					this.btnDeActivateLicense.Text = "De-Activate";
					this.btnDeActivateLicense.Enabled = true;
				}
				//
				// Refresh
				//
				RebuildLicenseTree();
			}
		}

		/// <summary>
		/// Toggles the services panel. When opening it on Windows Vista or later without
		/// administrator rights, the method starts an elevated copy of the executable and exits
		/// this one if the launch succeeds. On older systems, or when already elevated, it
		/// refreshes the service buttons and shows the panel.
		/// </summary>
		private void btnManageServices_Click(object sender, System.EventArgs e)
		//
		// Toolbar
		//
		{
			//
			// UI 
			//
			LicenseManager.SaveMachineKey();
			//
			// Re-Position The Tool Bar
			//
			this.pnlManageServices.Location = new Point(5, this.treeLicenses.Location.Y);
			//
			// Should We Hide ?
			//
			if (this.pnlManageServices.Visible)
			{
				// A second click hides the panel without any elevation or status checks.
				this.pnlManageServices.Visible = false;
				return;
			}
			//
			// Check Administrative Rights
			//
			bool elevation_required = false;
			// Elevation is checked only on Vista or later. On earlier systems elevation_required
			// stays false.
			if (AppHelpers.IsWindowsVistaOrLater())
			{
				if (!AppHelpers.IsRunningAsAdministrator())
					elevation_required = true;
				else
					elevation_required = false;
			}

			// The elevated copy gets the current directory and executable path. This instance
			// exits only when the relaunch succeeds, so a refused elevation leaves the user here
			// with a warning.
			if (elevation_required)
			{
				//
				// Rerun As Administrative
				//
				if (AppHelpers.RunAsAdministrator(Environment.CurrentDirectory, Application.ExecutablePath))
				{
					//
					// Exit Existing Application
					//
					Application.Exit();
				}
				else
				{
					//
					// Explain Execution Restriction To User
					//
					MessageBox.Show("Elevate Security Rights For This Application Failed", "Elevate Security Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				//
				// Normalize All NT Services Buttons
				//
				NormalizeServiceButtons();
				//
				// Display
				//
				pnlManageServices.Visible = true;
			}
		}

		private void btnExitProgram_Click(object sender, System.EventArgs e)
		//
		// Exit Application
		//
		{
			// Close raises FormClosing, which saves the machine key.
			Close();
		}

		/// <summary>
		/// The first activation builds the tree. Later activations leave it alone, so the user must
		/// use Refresh to reload.
		/// </summary>
		private void FMain_Activated(object sender, System.EventArgs e)
		{
			if (!licensesLoaded)
			{
				this.licensesLoaded = true;
				this.RebuildLicenseTree();
			}
		}

		private void FMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Saves the machine key on every close, including closes started by btnExitProgram.
			LicenseManager.SaveMachineKey();
		}
		#endregion

		#region Http Namespace Reservation
		/// <summary>
		/// Removes an HTTP namespace reservation for a port. The prompt is prefilled with whatever
		/// port ReadServiceSettings returned, with no fallback, so an unset port shows as its
		/// default value. Input that ParseWholeNumber does not turn into a positive number ends the
		/// action silently.
		/// </summary>
		private void btnRemoveHttpReservation_Click(object sender, EventArgs e)
		//
		// Remove Http Reservation MIME
		//
		{
			//
			// Get Default
			//
			bool use_https = false;
			// Only the port is used from the stored settings here. The HTTPS flag is read but not
			// needed for the removal.
			int port = 0;
			LicenseManager.ReadServiceSettings(ref use_https, ref port);
			//
			// Input
			//
			String port_text = AppHelpers.PromptForText("Enter Port Number To Be Removed:", "Remove Http Namespace Reservation", port.ToString());
			//
			// Input Is Number
			//
			if (AppHelpers.ParseWholeNumber(port_text) > 0)
			{
				//
				// Update
				//
				LicenseManager.RemoveUrlAcl(AppHelpers.ParseWholeNumber(port_text));
				//
				// Report
				//
				MessageBox.Show("Http Namespace Reservation Removal Request for Port " + port_text + " Was Performed", "Remove Performed", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Adds an HTTP namespace reservation. It asks in turn for a port, a domain or computer
		/// name and a user name, and stops silently at the first prompt left blank or invalid. The
		/// three values are passed trimmed to LicenseManager.AddUrlAcl.
		/// </summary>
		private void btnAddHttpReservation_Click(object sender, EventArgs e)
		//
		// Add Http Reservation MIME
		//
		{
			//
			// Get Default
			//
			bool use_https = false;
			int port = 0;
			LicenseManager.ReadServiceSettings(ref use_https, ref port);
			// When no positive port is stored, the prompt offers 15010, the same default that
			// btnSettings_Click offers.
			if (!(port > 0)) port = 15010;
			//
			// Input
			//
			String port_text = AppHelpers.PromptForText("Enter Port Number To Be Added:", "Add Http Namespace Reservation", port.ToString());
			//
			// Input Is Number
			//
			if (AppHelpers.ParseWholeNumber(port_text) > 0)
			{
				// The name prompts are prefilled with the current user's domain and user name from
				// SystemInformation.
				String domain_name = AppHelpers.PromptForText("Enter Domain or Computer Name:", "Add Http Namespace Reservation", SystemInformation.UserDomainName);
				if (domain_name.Trim().Length > 0)
				{
					String user_name = AppHelpers.PromptForText("Enter Administrative User Name:", "Add Http Namespace Reservation", SystemInformation.UserName);
					if (user_name.Trim().Length > 0)
					{
						//
						// Update
						//
						LicenseManager.AddUrlAcl(AppHelpers.ParseWholeNumber(port_text), domain_name.Trim(), user_name.Trim());
						//
						// Report
						//
						MessageBox.Show("Http Namespace Reservation Addition Request for Port " + port_text + " Was Performed", "Addition Performed", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}
		#endregion 

		#region Miscllenaous
		/// <summary>
		/// Asks whether the service should use HTTPS and which port it should use, then saves both
		/// through LicenseManager.SaveServiceSettings. The stored values are read first but then
		/// overwritten by the user's answers. The port prompt always offers "15010", not the stored
		/// port.
		/// </summary>
		private void btnSettings_Click(object sender, EventArgs e)
		//
		// Define HTTPS / Server Port
		//
		{
			//
			// Defaults
			//
		 	bool use_https = false;
			int port = 0;
			LicenseManager.ReadServiceSettings(ref use_https, ref port);
			//
			// Use HTTP ?
			//
			if (MessageBox.Show("CYBETIA End Point Service Operate In HTTPS Mode?", "Confirm HTTPS", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				use_https = true;
			else
				use_https = false;
			//
			// Open Port
			//
			String port_text = AppHelpers.PromptForText("Enter CYBETIA End Point Service Port Number (1-65000)", "Enter Server Port", "15010");
			//
			// Validate Input
			//
			if (!AppHelpers.IsNumeric(port_text))
			{
				// IsNumeric rejects non-numeric text before range checking.
				MessageBox.Show("Port Number Entered Not Valid", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if ((port = AppHelpers.ParseWholeNumber(port_text)) <= 0 || port > 65000)
			{
				// The port is assigned inside the condition, so it holds the parsed value in the
				// else branch. For example, "0" and "70000" both end here, while "8080" goes on to
				// be saved.
				MessageBox.Show("Port Number Must Be 1 - 65000", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				//
				// Serial
				//
				String save_error = "";
				// On failure, SaveServiceSettings fills save_error, and that text is shown to the
				// user.
				if (!LicenseManager.SaveServiceSettings(use_https, port, ref save_error))
					MessageBox.Show("Cannot Save Settings: " + save_error, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					MessageBox.Show("Save Settings Successful", "Save Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void btnInstallService_Click(object sender, EventArgs e)
		//
		// Install Service
		//
		{
			//
			// UI
			//
			LicenseManager.SaveMachineKey();

			// The service name is used as both the service name and its display name. The
			// executable is looked up under the application's Services subfolder.
			InstallService("CYBETIA.EndPoint.Service.exe", "Welnoren DRM Services");
		}

		private void btnUninstallService_Click(object sender, System.EventArgs e)
		//
		// Un-Install Service
		//
		{
			//
			// Confirm
			//
			if (MessageBox.Show("Uninstall 'Welnoren DRM Services' from Windows Services?", "Confirm Service Uninstall", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
			{
				//
				// Uninstall
				//
				if (UninstallService("Welnoren DRM Services"))
				{
					//
					// Normalize UI
					//
					this.btnInstallService.Enabled = false;
					// UninstallService has already called NormalizeServiceButtons before
					// serviceUninstalled is set, which can re-enable Install when the status query
					// fails. These lines override that, and the flag below keeps later calls from
					// changing the buttons.
					this.btnStartService.Enabled = false;
					this.btnStopService.Enabled = false;
					this.btnUninstallService.Enabled = false;
					//
					// No Manage
					//
					serviceUninstalled = true;
					//
					// Report
					//
					MessageBox.Show("Service Uninstalled - Please Restart Application", "Service Uninstalled", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		private void btnStartService_Click(object sender, System.EventArgs e)
		//
		// Start Service
		//
		{
			//
			// UI 
			//
			LicenseManager.SaveMachineKey();
			//
			// Start
			//
			StartService("Welnoren DRM Services");
		}

		private void btnStopService_Click(object sender, System.EventArgs e)
		//
		// Stop Service
		//
		{
			// Unlike start, stop does not save the machine key first. StopService refreshes the
			// buttons on success.
			StopService("Welnoren DRM Services");
		}

		/// <summary>
		/// Writes a machine profile for diagnostics. It loads a license object through
		/// LicenseManager.LoadLicense, builds "Name=Value" lines from its MachineProfile (headed by
		/// the profile hash and locale, and ending with a local timestamp), encrypts the text with
		/// AppHelpers.EncryptText and writes it to the backup folder. The folder is then opened so
		/// the user can find the file.
		/// </summary>
		private void linkMachineProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		//
		// Machine Profile
		//
		{
			//
			// UI
			//
			LicenseManager.SaveMachineKey();
			//
			// Grab Any License Object
			//
			CYBETIA.License.License license = LicenseManager.LoadLicense();
			// Without a license object there is no MachineProfile to read, so nothing is written.
			if (license == null)
			{
				MessageBox.Show("Cannot Load Profile Query Object","Error",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			//
			// Get Profile
			//
			String content = "";
			// The first two lines hold the computed profile hash and the locale name, followed by
			// a blank line before the hardware sections.
			content += "Machine_Signature=" + license.MachineProfile.ComputeProfileHash() + "\r\n";
			content += "Machine_Country=" + license.GetLocaleDisplayName() + "\r\n";
			//
			content += "\r\n";
			//
			// Bios
			//
			content = content + "*Bios_Name=" + license.MachineProfile.Bios_Name + "\r\n";
			content = content + "*Bios_Manufacturer=" + license.MachineProfile.Bios_Manufacturer + "\r\n";
			content = content + "*Bios_ReleaseDate=" + license.MachineProfile.Bios_ReleaseDate + "\r\n";
			content = content + "*Bios_SerialNumber=" + license.MachineProfile.Bios_SerialNumber + "\r\n";
			content = content + "*Bios_Version=" + license.MachineProfile.Bios_Version + "\r\n";
			//
			// BaseBoard
			//
			content = content + "*Baseboard_Manufacturer=" + license.MachineProfile.Baseboard_Manufacturer + "\r\n";
			content = content + "*Baseboard_Product=" + license.MachineProfile.Baseboard_Product + "\r\n";
			//
			// CPU
			//
			content = content + "*Processor_Name=" + license.MachineProfile.Processor_Name + "\r\n";
			content = content + "*Processor_Description=" + license.MachineProfile.Processor_Description + "\r\n";
			content = content + "*Processor_Manufacturer=" + license.MachineProfile.Processor_Manufacturer + "\r\n";
			content = content + "*Processor_Architecture=" + license.MachineProfile.Processor_Architecture + "\r\n";
			content = content + "*Processor_DeviceID=" + license.MachineProfile.Processor_DeviceID + "\r\n";
			content = content + "*Processor_ProcessorID=" + license.MachineProfile.Processor_ProcessorID + "\r\n";
			content = content + "*Processor_ProcessorType=" + license.MachineProfile.Processor_ProcessorType + "\r\n";
			content = content + "*Processor_UniqueID=" + license.MachineProfile.Processor_UniqueID + "\r\n";
			content = content + "*Processor_NumOfCores=" + license.MachineProfile.Processor_NumberOfCores + "\r\n";
			content = content + "*Processor_NumOfLogicalProc=" + license.MachineProfile.Processor_NumberOfLogicalProcessors + "\r\n";
			content = content + "*Processor_MaxClockSpeed=" + license.MachineProfile.Processor_MaxClockSpeed + "\r\n";
			//
			// DiskDrive
			//
			content = content + "*DiskDrive_Manufacturer=" + license.MachineProfile.DiskDrive_Manufacturer + "\r\n";
			content = content + "*DiskDrive_Model=" + license.MachineProfile.DiskDrive_Model + "\r\n";
			content = content + "*DiskDrive_InterfaceType=" + license.MachineProfile.DiskDrive_InterfaceType + "\r\n";
			content = content + "*DiskDrive_MediaType=" + license.MachineProfile.DiskDrive_MediaType + "\r\n";
			content = content + "*DiskDrive_DeviceID=" + license.MachineProfile.DiskDrive_DeviceID + "\r\n";
			content = content + "*DiskDrive_SerialNumber=" + license.MachineProfile.DiskDrive_SerialNumber + "\r\n";
			content = content + "*DiskDrive_BytesPerSector=" + license.MachineProfile.DiskDrive_BytesPerSector + "\r\n";
			content = content + "*DiskDrive_SectorsPerTrack=" + license.MachineProfile.DiskDrive_SectorsPerTrack + "\r\n";
			content = content + "*DiskDrive_Signature=" + license.MachineProfile.DiskDrive_Signature + "\r\n";
			content = content + "*DiskDrive_Size=" + license.MachineProfile.DiskDrive_Size + "\r\n";
			content = content + "*DiskDrive_TotalCylinders=" + license.MachineProfile.DiskDrive_TotalCylinders + "\r\n";
			content = content + "*DiskDrive_TotalHeads=" + license.MachineProfile.DiskDrive_TotalHeads + "\r\n";
			content = content + "*DiskDrive_TotalSectors=" + license.MachineProfile.DiskDrive_TotalSectors + "\r\n";
			content = content + "*DiskDrive_TotalTracks=" + license.MachineProfile.DiskDrive_TotalTracks + "\r\n";
			content = content + "*DiskDrive_TracksPerCylinder=" + license.MachineProfile.DiskDrive_TracksPerCylinder + "\r\n";
			//
			// LogicalDisk
			//
			content = content + "*LogicalDisk_Name=" + license.MachineProfile.LogicalDisk_Name + "\r\n";
			content = content + "*LogicalDisk_Description=" + license.MachineProfile.LogicalDisk_Description + "\r\n";
			content = content + "*LogicalDisk_DeviceID=" + license.MachineProfile.LogicalDisk_DeviceID + "\r\n";
			content = content + "*LogicalDisk_DriveType=" + license.MachineProfile.LogicalDisk_DriveType + "\r\n";
			content = content + "*LogicalDisk_FileSystem=" + license.MachineProfile.LogicalDisk_FileSystem + "\r\n";
			content = content + "*LogicalDisk_MediaType=" + license.MachineProfile.LogicalDisk_MediaType + "\r\n";
			content = content + "*LogicalDisk_VolumeSerialNumber=" + license.MachineProfile.LogicalDisk_VolumeSerialNumber + "\r\n";
			//
			// Network
			//
			content = content + "*NIC_Manufacturer=" + license.MachineProfile.NIC_Manufacturer + "\r\n";
			content = content + "NIC_AdapterType=" + license.MachineProfile.NIC_AdapterType + "\r\n";
			content = content + "NIC_AdapterTypeID=" + license.MachineProfile.NIC_AdapterTypeID + "\r\n";
			content = content + "*NIC_DeviceID=" + license.MachineProfile.NIC_DeviceID + "\r\n";
			content = content + "*NIC_MACAddress=" + license.MachineProfile.NIC_MACAddress + "\r\n";
			content = content + "NIC_PhysicalAdapter=" + license.MachineProfile.NIC_PhysicalAdapter + "\r\n";
			content = content + "*NIC_ProductName=" + license.MachineProfile.NIC_ProductName + "\r\n";
			content = content + "NIC_ServiceName=" + license.MachineProfile.NIC_ServiceName + "\r\n";
			//
			// OS
			//
			content = content + "OS_Name=" + license.MachineProfile.OS_Name + "\r\n";
			content = content + "OS_Manufacturer=" + license.MachineProfile.OS_Manufacturer + "\r\n";
			content = content + "OS_CountryCode=" + license.MachineProfile.OS_CountryCode + "\r\n";
			content = content + "OS_Locale=" + license.MachineProfile.OS_Locale + "\r\n";
			content = content + "OS_OSArchitecture=" + license.MachineProfile.OS_OSArchitecture + "\r\n";
			content = content + "OS_OSLanguage=" + license.MachineProfile.OS_OSLanguage + "\r\n";
			content = content + "OS_OSProductSuite=" + license.MachineProfile.OS_OSProductSuite + "\r\n";
			content = content + "OS_OSType=" + license.MachineProfile.OS_OSType + "\r\n";
			content = content + "OS_RegisteredUser=" + license.MachineProfile.OS_RegisteredUser + "\r\n";
			content = content + "OS_SerialNumber=" + license.MachineProfile.OS_SerialNumber + "\r\n";
			content = content + "OS_SystemDrive=" + license.MachineProfile.OS_SystemDrive + "\r\n";
			content = content + "OS_InstallDate=" + license.MachineProfile.OS_InstallDate + "\r\n";
			//
			// Computer
			//
			content = content + "CS_CurrentTimeZone=" + license.MachineProfile.CS_CurrentTimeZone + "\r\n";
			content = content + "CS_Description=" + license.MachineProfile.CS_Description + "\r\n";
			content = content + "CS_DNSHostName=" + license.MachineProfile.CS_DNSHostName + "\r\n";
			content = content + "CS_Domain=" + license.MachineProfile.CS_Domain + "\r\n";
			content = content + "CS_Manufacturer=" + license.MachineProfile.CS_Manufacturer + "\r\n";
			content = content + "CS_Model=" + license.MachineProfile.CS_Model + "\r\n";
			content = content + "CS_Name=" + license.MachineProfile.CS_Name + "\r\n";
			content = content + "CS_NumOfProcessors=" + license.MachineProfile.CS_NumberOfProcessors + "\r\n";
			content = content + "CS_NumOfLogicalProc=" + license.MachineProfile.CS_NumberOfLogicalProcessors + "\r\n";
			content = content + "CS_PrimaryOwnerContact=" + license.MachineProfile.CS_PrimaryOwnerContact + "\r\n";
			content = content + "CS_PrimaryOwnerName=" + license.MachineProfile.CS_PrimaryOwnerName + "\r\n";
			content = content + "CS_SystemType=" + license.MachineProfile.CS_SystemType + "\r\n";
			content = content + "CS_TotalPhysicalMemory=" + license.MachineProfile.CS_TotalPhysicalMemory + "\r\n";
			content = content + "CS_UserName=" + license.MachineProfile.CS_UserName + "\r\n";
			content = content + "CS_Workgroup=" + license.MachineProfile.CS_Workgroup + "\r\n";
			//
			// More
			//
			content += "\r\n";
			// The timestamp uses local time and is the last line, with no trailing line break.
			content = content + "Timestamp=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			//
			// Encrypt
			//
			content = AppHelpers.EncryptText("<PROFILE_PASSPHRASE>", "<PROFILE_SALT>", content);
			//
			// Folder
			//
			String srv_folder = AppHelpers.ApplicationBackupFolder;
			// The result of TryCreateFolder is not checked. If the folder still does not exist,
			// the write below fails and reports the error.
			if (!AppHelpers.FolderExists(srv_folder))
				AppHelpers.TryCreateFolder(srv_folder);
			// The file name comes from the computer name in the profile, so each export from the
			// same machine goes to the same file name.
			String file_name = "Profile_" + license.MachineProfile.CS_Name + ".dat";
			//
			// Write
			//
			String error = "";
			// Any error text from WriteTextFile is collected but not shown. The message box
			// reports only a generic failure.
			if (!AppHelpers.WriteTextFile(Path.Combine(srv_folder, file_name), content, false, ref error))
			{
				MessageBox.Show("Save Machine Profile To Disk Failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				//
				// Open Folder
				//
				System.Diagnostics.Process.Start(srv_folder);
			}
		}

		/// <summary>
		/// Hides the services panel so the tree is visible, then clears the license cache so
		/// RebuildLicenseTree reloads every license from storage instead of redrawing cached data.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			//
			// Hide Manage Services
			//
			if (pnlManageServices.Visible)
				pnlManageServices.Visible = false;
			//
			// Eliminate Cached
			//
			if (LicenseManager.LicenseList != null)
				LicenseManager.LicenseList.Clear();
			//
			// Refresh
			//
			RebuildLicenseTree();
		}
		#endregion

		#region Nt Services
		/// <summary>
		/// Sets the four service buttons from the service's current state. If the status query
		/// fails, the service is treated as not installed and only Install is enabled. If it
		/// succeeds, Uninstall is enabled and exactly one of Start or Stop is, depending on whether
		/// the service is running. After an uninstall in this session, the buttons are left as they
		/// are.
		/// </summary>
		private void NormalizeServiceButtons()
		//
		// Normalize NT Services Buttons
		//
		{
			//
			// Check Status
			//
			bool is_running = false;
			// The nested if has no braces, so the whole if/else below runs only while
			// serviceUninstalled is false.
			if (!this.serviceUninstalled)
				if (!GetServiceStatus("Welnoren DRM Services", ref is_running))
				{
					this.btnInstallService.Enabled = true;
					this.btnUninstallService.Enabled = false;
					this.btnStartService.Enabled = false;
					this.btnStopService.Enabled = false;
				}
				else
				{
					this.btnInstallService.Enabled = false;
					this.btnUninstallService.Enabled = true;
					// Start and Stop are complements, so a running service offers only Stop and a
					// stopped one offers only Start.
					this.btnStartService.Enabled = !is_running;
					this.btnStopService.Enabled = is_running;
				}
		}

		/// <summary>
		/// Returns false when ServiceInstaller cannot query the service, and then also forces
		/// is_running to false. On success it copies the running state into the ref parameter.
		/// </summary>
		private bool GetServiceStatus(String service_name, ref bool is_running)
		//
		// Request Service Status
		//
		{
			//
			// Info
			//
			ServiceInstaller installer = new ServiceInstaller();
			bool running = false;
			if (!installer.IsServiceRunning(service_name, ref running))
			{
				is_running = false;
				return false;
			}
			else
			{
				is_running = running;
				return true;
			}
		}

		/// <summary>
		/// Installs the service from "&lt;executable folder&gt;Services\&lt;executable_name&gt;".
		/// The string is joined directly, so GetExecutableFolder(true) must return a folder ending
		/// in a separator; for example "C:\App\" gives "C:\App\Services\X.exe". On failure the
		/// message shows the installer's LastError and the path tried. On success the buttons are
		/// refreshed.
		/// </summary>
		private bool InstallService(String executable_name, String service_name)
		//
		// Install
		//
		{
			//
			// Install Service
			//
			ServiceInstaller installer = new ServiceInstaller();
			String custom_path = AppHelpers.GetExecutableFolder(true) + @"Services\" + executable_name;
			if (!installer.InstallService(custom_path, service_name, service_name))
			{
				MessageBox.Show(installer.LastError + "\r\n\r\n(Fault Location: '" + service_name + "' from Executable '" + custom_path + "')", "Install Service Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				NormalizeServiceButtons();
				return true;
			}
		}

		/// <summary>
		/// Each of these four service helpers creates a new ServiceInstaller, calls one operation,
		/// shows its LastError together with the service name on failure, and refreshes the buttons
		/// through NormalizeServiceButtons on success.
		/// </summary>
		private bool UninstallService(String service_name)
		//
		// Un-install Service
		//
		{
			//
			// Uninstall Service
			//
			ServiceInstaller installer = new ServiceInstaller();
			if (!installer.UninstallService(service_name))
			{
				MessageBox.Show(installer.LastError + "\r\n\r\n(Fault Source: '" + service_name + "')", "Uninstall Services Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				NormalizeServiceButtons();
				return true;
			}
		}

		/// <summary>
		/// Only a successful start refreshes the buttons. After a failure they keep their previous
		/// state.
		/// </summary>
		private bool StartService(String service_name)
		//
		// Start Service
		//
		{
			//
			// Start Service
			//
			ServiceInstaller installer = new ServiceInstaller();
			if (!installer.StartNamedService(service_name))
			{
				MessageBox.Show(installer.LastError + "\r\n\r\n(Fault Source: '" + service_name + "')", "Start Service Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				NormalizeServiceButtons();
				return true;
			}
		}

		private bool StopService(String service_name)
		//
		// Stop Service
		//
		{
			// The same pattern as StartService, using ServiceInstaller.StopService.
			ServiceInstaller installer = new ServiceInstaller();
			if (!installer.StopService(service_name))
			{
				MessageBox.Show(installer.LastError + "\r\n\r\n(Fault Source: '" + service_name + "')", "Stop Service Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				NormalizeServiceButtons();
				return true;
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the ImageList, so disposing the form also releases the tree images.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			this.treeLicenses = new Infragistics.Win.UltraWinTree.UltraTree();
			this.btnActivateLicense = new Infragistics.Win.Misc.UltraButton();
			this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
			this.btnRenewLicense = new Infragistics.Win.Misc.UltraButton();
			this.btnDeActivateLicense = new Infragistics.Win.Misc.UltraButton();
			this.btnManageServices = new Infragistics.Win.Misc.UltraButton();
			this.btnExitProgram = new Infragistics.Win.Misc.UltraButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.lblProgress = new Infragistics.Win.Misc.UltraLabel();
			this.btnSettings = new System.Windows.Forms.PictureBox();
			this.pnlManageServices = new System.Windows.Forms.Panel();
			this.linkMachineProfile = new System.Windows.Forms.LinkLabel();
			this.btnRemoveHttpReservation = new System.Windows.Forms.Button();
			this.btnAddHttpReservation = new System.Windows.Forms.Button();
			this.logo = new System.Windows.Forms.PictureBox();
			this.btnUninstallService = new System.Windows.Forms.Button();
			this.btnStopService = new System.Windows.Forms.Button();
			this.btnStartService = new System.Windows.Forms.Button();
			this.btnInstallService = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.btnRefresh = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.treeLicenses)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSettings)).BeginInit();
			this.pnlManageServices.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).BeginInit();
			this.SuspendLayout();
			// 
			// treeLicenses
			// 
			this.treeLicenses.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsVista;
			this.treeLicenses.Location = new System.Drawing.Point(5, 67);
			this.treeLicenses.Name = "treeLicenses";
			this.treeLicenses.Size = new System.Drawing.Size(783, 442);
			this.treeLicenses.TabIndex = 0;
			this.treeLicenses.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			// 
			// btnActivateLicense
			// 
			appearance1.FontData.BoldAsString = "True";
			appearance1.FontData.Name = "Arial";
			appearance1.FontData.SizeInPoints = 8F;
			this.btnActivateLicense.Appearance = appearance1;
			this.btnActivateLicense.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
			this.btnActivateLicense.Location = new System.Drawing.Point(6, 523);
			this.btnActivateLicense.Name = "btnActivateLicense";
			this.btnActivateLicense.Size = new System.Drawing.Size(151, 37);
			this.btnActivateLicense.TabIndex = 2;
			this.btnActivateLicense.Text = "Activate License";
			// 
			// lblInstructions
			// 
			appearance2.BackColor = System.Drawing.Color.Chocolate;
			appearance2.FontData.BoldAsString = "True";
			appearance2.FontData.Name = "Arial";
			appearance2.FontData.SizeInPoints = 10F;
			appearance2.ForeColor = System.Drawing.Color.White;
			appearance2.TextHAlignAsString = "Center";
			appearance2.TextVAlignAsString = "Middle";
			this.lblInstructions.Appearance = appearance2;
			this.lblInstructions.Location = new System.Drawing.Point(0, -1);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(795, 62);
			this.lblInstructions.TabIndex = 0;
			this.lblInstructions.Text = "Welnoren DRM 6.1 - License Manager";
			// 
			// btnRenewLicense
			// 
			appearance3.FontData.BoldAsString = "True";
			appearance3.FontData.Name = "Arial";
			appearance3.FontData.SizeInPoints = 8F;
			this.btnRenewLicense.Appearance = appearance3;
			this.btnRenewLicense.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
			this.btnRenewLicense.Location = new System.Drawing.Point(163, 523);
			this.btnRenewLicense.Name = "btnRenewLicense";
			this.btnRenewLicense.Size = new System.Drawing.Size(151, 37);
			this.btnRenewLicense.TabIndex = 3;
			this.btnRenewLicense.Text = "Renew License";
			// 
			// btnDeActivateLicense
			// 
			appearance4.FontData.BoldAsString = "True";
			appearance4.FontData.Name = "Arial";
			appearance4.FontData.SizeInPoints = 8F;
			this.btnDeActivateLicense.Appearance = appearance4;
			this.btnDeActivateLicense.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
			this.btnDeActivateLicense.Location = new System.Drawing.Point(320, 523);
			this.btnDeActivateLicense.Name = "btnDeActivateLicense";
			this.btnDeActivateLicense.Size = new System.Drawing.Size(151, 37);
			this.btnDeActivateLicense.TabIndex = 4;
			this.btnDeActivateLicense.Text = "De-Activate License";
			// 
			// btnManageServices
			// 
			appearance5.FontData.BoldAsString = "True";
			appearance5.FontData.Name = "Arial";
			appearance5.FontData.SizeInPoints = 8F;
			this.btnManageServices.Appearance = appearance5;
			this.btnManageServices.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
			this.btnManageServices.Location = new System.Drawing.Point(477, 523);
			this.btnManageServices.Name = "btnManageServices";
			this.btnManageServices.Size = new System.Drawing.Size(151, 37);
			this.btnManageServices.TabIndex = 6;
			this.btnManageServices.Text = "Manage Services";
			// 
			// btnExitProgram
			// 
			appearance6.FontData.BoldAsString = "True";
			appearance6.FontData.Name = "Arial";
			appearance6.FontData.SizeInPoints = 8F;
			this.btnExitProgram.Appearance = appearance6;
			this.btnExitProgram.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
			this.btnExitProgram.Location = new System.Drawing.Point(635, 523);
			this.btnExitProgram.Name = "btnExitProgram";
			this.btnExitProgram.Size = new System.Drawing.Size(151, 37);
			this.btnExitProgram.TabIndex = 7;
			this.btnExitProgram.Text = "Exit Program";
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("img.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "Security_Lock.png");
			this.imageList.Images.SetKeyName(1, "Chat.png");
			this.imageList.Images.SetKeyName(2, "Analyze.png");
			this.imageList.Images.SetKeyName(3, "Symbol Error.png");
			this.imageList.Images.SetKeyName(4, "Stock Certificate.png");
			// 
			// lblProgress
			// 
			appearance7.FontData.BoldAsString = "True";
			appearance7.FontData.Name = "Arial";
			appearance7.FontData.SizeInPoints = 18F;
			appearance7.TextHAlignAsString = "Center";
			appearance7.TextVAlignAsString = "Middle";
			this.lblProgress.Appearance = appearance7;
			this.lblProgress.Location = new System.Drawing.Point(9, 69);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(774, 436);
			this.lblProgress.TabIndex = 1;
			this.lblProgress.Text = "Loading Licenses ... Please Wait";
			this.lblProgress.Visible = false;
			// 
			// btnSettings
			// 
			this.btnSettings.BackColor = System.Drawing.Color.Chocolate;
			this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
			this.btnSettings.Location = new System.Drawing.Point(749, 12);
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Size = new System.Drawing.Size(39, 38);
			this.btnSettings.TabIndex = 8;
			this.btnSettings.TabStop = false;
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			// 
			// pnlManageServices
			// 
			this.pnlManageServices.Controls.Add(this.linkMachineProfile);
			this.pnlManageServices.Controls.Add(this.btnRemoveHttpReservation);
			this.pnlManageServices.Controls.Add(this.btnAddHttpReservation);
			this.pnlManageServices.Controls.Add(this.logo);
			this.pnlManageServices.Controls.Add(this.btnUninstallService);
			this.pnlManageServices.Controls.Add(this.btnStopService);
			this.pnlManageServices.Controls.Add(this.btnStartService);
			this.pnlManageServices.Controls.Add(this.btnInstallService);
			this.pnlManageServices.Location = new System.Drawing.Point(5, 67);
			this.pnlManageServices.Name = "pnlManageServices";
			this.pnlManageServices.Size = new System.Drawing.Size(783, 442);
			this.pnlManageServices.TabIndex = 9;
			this.pnlManageServices.Visible = false;
			// 
			// linkMachineProfile
			// 
			this.linkMachineProfile.AutoSize = true;
			this.linkMachineProfile.Location = new System.Drawing.Point(653, 413);
			this.linkMachineProfile.Name = "linkMachineProfile";
			this.linkMachineProfile.Size = new System.Drawing.Size(124, 16);
			this.linkMachineProfile.TabIndex = 7;
			this.linkMachineProfile.TabStop = true;
			this.linkMachineProfile.Text = "Machine Profile Diagnostics";
			this.linkMachineProfile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.linkMachineProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMachineProfile_LinkClicked);
			// 
			// btnRemoveHttpReservation
			// 
			this.btnRemoveHttpReservation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRemoveHttpReservation.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRemoveHttpReservation.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveHttpReservation.Image")));
			this.btnRemoveHttpReservation.Location = new System.Drawing.Point(544, 262);
			this.btnRemoveHttpReservation.Name = "btnRemoveHttpReservation";
			this.btnRemoveHttpReservation.Size = new System.Drawing.Size(180, 92);
			this.btnRemoveHttpReservation.TabIndex = 6;
			this.btnRemoveHttpReservation.Text = "Remove Http Reservation";
			this.btnRemoveHttpReservation.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRemoveHttpReservation.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnRemoveHttpReservation.UseVisualStyleBackColor = true;
			// 
			// btnAddHttpReservation
			// 
			this.btnAddHttpReservation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddHttpReservation.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAddHttpReservation.Image = ((System.Drawing.Image)(resources.GetObject("btnAddHttpReservation.Image")));
			this.btnAddHttpReservation.Location = new System.Drawing.Point(358, 262);
			this.btnAddHttpReservation.Name = "btnAddHttpReservation";
			this.btnAddHttpReservation.Size = new System.Drawing.Size(180, 92);
			this.btnAddHttpReservation.TabIndex = 5;
			this.btnAddHttpReservation.Text = "Add Http Reservation";
			this.btnAddHttpReservation.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnAddHttpReservation.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnAddHttpReservation.UseVisualStyleBackColor = true;
			// 
			// logo
			// 
			this.logo.Image = ((System.Drawing.Image)(resources.GetObject("logo.Image")));
			this.logo.Location = new System.Drawing.Point(59, 68);
			this.logo.Name = "logo";
			this.logo.Size = new System.Drawing.Size(266, 285);
			this.logo.TabIndex = 4;
			this.logo.TabStop = false;
			// 
			// btnUninstallService
			// 
			this.btnUninstallService.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUninstallService.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnUninstallService.Image = ((System.Drawing.Image)(resources.GetObject("btnUninstallService.Image")));
			this.btnUninstallService.Location = new System.Drawing.Point(544, 164);
			this.btnUninstallService.Name = "btnUninstallService";
			this.btnUninstallService.Size = new System.Drawing.Size(180, 92);
			this.btnUninstallService.TabIndex = 3;
			this.btnUninstallService.Text = "Uninstall Service";
			this.btnUninstallService.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnUninstallService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnUninstallService.UseVisualStyleBackColor = true;
			// 
			// btnStopService
			// 
			this.btnStopService.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnStopService.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnStopService.Image = ((System.Drawing.Image)(resources.GetObject("btnStopService.Image")));
			this.btnStopService.Location = new System.Drawing.Point(544, 66);
			this.btnStopService.Name = "btnStopService";
			this.btnStopService.Size = new System.Drawing.Size(180, 92);
			this.btnStopService.TabIndex = 2;
			this.btnStopService.Text = "Stop Service";
			this.btnStopService.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnStopService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnStopService.UseVisualStyleBackColor = true;
			// 
			// btnStartService
			// 
			this.btnStartService.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnStartService.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnStartService.Image = ((System.Drawing.Image)(resources.GetObject("btnStartService.Image")));
			this.btnStartService.Location = new System.Drawing.Point(358, 66);
			this.btnStartService.Name = "btnStartService";
			this.btnStartService.Size = new System.Drawing.Size(180, 92);
			this.btnStartService.TabIndex = 1;
			this.btnStartService.Text = "Start Service";
			this.btnStartService.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnStartService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnStartService.UseVisualStyleBackColor = true;
			// 
			// btnInstallService
			// 
			this.btnInstallService.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnInstallService.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnInstallService.Image = ((System.Drawing.Image)(resources.GetObject("btnInstallService.Image")));
			this.btnInstallService.Location = new System.Drawing.Point(358, 164);
			this.btnInstallService.Name = "btnInstallService";
			this.btnInstallService.Size = new System.Drawing.Size(180, 92);
			this.btnInstallService.TabIndex = 0;
			this.btnInstallService.Text = "Install Service";
			this.btnInstallService.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnInstallService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnInstallService.UseVisualStyleBackColor = true;
			// 
			// btnRefresh
			// 
			this.btnRefresh.BackColor = System.Drawing.Color.Chocolate;
			this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
			this.btnRefresh.Location = new System.Drawing.Point(704, 12);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(39, 38);
			this.btnRefresh.TabIndex = 10;
			this.btnRefresh.TabStop = false;
			// 
			// FMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(794, 572);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.btnSettings);
			this.Controls.Add(this.btnExitProgram);
			this.Controls.Add(this.btnManageServices);
			this.Controls.Add(this.btnDeActivateLicense);
			this.Controls.Add(this.btnRenewLicense);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.btnActivateLicense);
			this.Controls.Add(this.pnlManageServices);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.treeLicenses);
			this.Font = new System.Drawing.Font("Arial Narrow", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.MaximizeBox = false;
			this.Name = "FMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Welnoren DRM Client (v6.1)";
			((System.ComponentModel.ISupportInitialize)(this.treeLicenses)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSettings)).EndInit();
			this.pnlManageServices.ResumeLayout(false);
			this.pnlManageServices.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
