namespace App.ErrorCodes
{
	public enum FeatureState
	{
		None,
		Enabled
	}
}
