namespace CYBETIA.Client
{
	/// <summary>
	/// Reactivate (renewal) runs the wizard's Verify path.
	/// </summary>
	public enum LicenseAction
	{
		None,
		Activate,
		Deactivate,
		Verify,
		Reactivate = Verify
	}
}
