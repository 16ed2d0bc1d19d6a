/*
 * Mutable record of a product license: registration flag, product and build codes, serial and
 * group numbers, license kind, optional expiry, activation and exchange keys, and the licensee's
 * contact details. It holds no logic, and whatever fills it sets each property directly.
 */
using System;
using App.Diagnostics;

namespace ActivationServices
{
	public sealed class LicenseInfo
	{
		public bool Registered { get; set; }

		public string ProductCode { get; set; }

		public string EditionCode { get; set; }

		public string VersionCode { get; set; }

		public string BuildCode { get; set; }

		public string DealerCode { get; set; }

		public string SerialNumber { get; set; }

		public string GroupNumber { get; set; }

		public LicenseKind LicenseType { get; set; }

		/// <summary>
		/// Nullable, so a record with no expiry date stays distinct from any real date; the
		/// constructor leaves it null.
		/// </summary>
		public DateTime? LicenseExpireDate { get; set; }

		public string ActivationCode { get; set; }

		public string LicenseeCompanyName { get; set; }

		public string LicenseeUserName { get; set; }

		public string LicenseeUserTitle { get; set; }

		public string LicenseeAddress1 { get; set; }

		public string LicenseeAddress2 { get; set; }

		public string LicenseeCity { get; set; }

		public string LicenseeState { get; set; }

		public string LicenseePostalCode { get; set; }

		public string LicenseeCountry { get; set; }

		public string LicenseeTelephone { get; set; }

		public string ExchangeKey { get; set; }

		/// <summary>
		/// Starts every string as empty rather than null, so readers can call string members
		/// without null checks. Registered starts false and LicenseType starts as the const_0 kind.
		/// </summary>
		public LicenseInfo()
		{
			this.Registered = false;
			this.ProductCode = "";
			this.EditionCode = "";
			this.VersionCode = "";
			this.BuildCode = "";
			this.DealerCode = "";
			this.SerialNumber = "";
			this.GroupNumber = "";
			this.LicenseType = LicenseKind.const_0;
			this.LicenseExpireDate = null;
			this.ActivationCode = "";
			this.LicenseeCompanyName = "";
			this.LicenseeUserName = "";
			this.LicenseeUserTitle = "";
			this.LicenseeAddress1 = "";
			this.LicenseeAddress2 = "";
			this.LicenseeCity = "";
			this.LicenseeState = "";
			this.LicenseePostalCode = "";
			this.LicenseeCountry = "";
			this.LicenseeTelephone = "";
			this.ExchangeKey = "";
		}
	}
}
