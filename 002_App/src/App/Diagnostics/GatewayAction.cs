namespace App.Diagnostics
{
	public enum GatewayAction
	{
		Activate,
		Renew,
		Validate,
		Update,
		Acknowledge
	}
}
