namespace CYBETIA.License
{
	/// <summary>
	/// Both completion names acknowledge an authentication, so they share its number.
	/// </summary>
	public enum AcknowledgeType
	{
		Activation,
		DeActivation,
		Authentication,
		AuthenticationCompletion = Authentication,
		CYBETIA_Acknowledge = Authentication
	}
}
