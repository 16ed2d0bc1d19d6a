namespace ns3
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
