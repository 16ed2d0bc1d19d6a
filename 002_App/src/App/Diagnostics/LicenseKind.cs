namespace App.Diagnostics
{
	public enum LicenseKind
	{
		None,
		Perpetual,
		Subscription,
		Trial,
		const_0
	}
}
