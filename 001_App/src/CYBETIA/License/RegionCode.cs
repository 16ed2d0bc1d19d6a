using Common;
using System.Diagnostics;

namespace CYBETIA.License
{
	public sealed class RegionCode
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Country country;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool grantAccess;

		public Country CountryCode
		{
			get => this.country;
			set => this.country = value;
		}

		public bool GrantAccess
		{
			get => this.grantAccess;
			set => this.grantAccess = value;
		}

		/// <summary>
		/// Starts with Country.None and access denied, so a record whose fields are never set
		/// grants nothing.
		/// </summary>
		public RegionCode()
		{
			this.CountryCode = Country.None;
			this.GrantAccess = false;
		}
	}
}
