using System.Diagnostics;
using App.Security;

namespace CYBETIA.License
{
	/// <summary>
	/// A new instance names Country.China with access denied until GrantAccess is set true.
	/// </summary>
	public sealed class RegionCode
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Country countryCode = Country.China;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool grantAccess;

		public Country CountryCode
		{
			get => countryCode;
			set => countryCode = value;
		}

		public bool GrantAccess
		{
			get => grantAccess;
			set => grantAccess = value;
		}

		/// <summary>
		/// Access starts denied, so a record whose fields are never set grants nothing.
		/// </summary>
		public RegionCode()
		{
			this.GrantAccess = false;
		}
	}
}
