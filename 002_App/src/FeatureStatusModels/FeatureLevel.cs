namespace FeatureStatusModels
{
	/// <summary>
	/// The CYBETIA_ names are the controller's spelling of the same levels.
	/// </summary>
	public enum FeatureLevel
	{
		Enabled,
		Active,
		DisabledButAdvertised,
		DisabledOnly,
		Hidden,
		NotPermitted,
		CYBETIA_FeatureActive = Active,
		CYBETIA_FeatureDisabledButAdvertised = DisabledButAdvertised,
		CYBETIA_FeatureDisabledOnly = DisabledOnly,
		CYBETIA_FeatureStatusNA = NotPermitted
	}
}
