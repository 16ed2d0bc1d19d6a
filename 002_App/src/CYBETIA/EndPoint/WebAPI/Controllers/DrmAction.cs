namespace CYBETIA.EndPoint.WebAPI.Controllers
{
	public enum DrmAction
	{
		CYBETIA_NA,
		CYBETIA_Launch,
		CYBETIA_AuthenticateLicense,
		CYBETIA_ValidateFeature,
		CYBETIA_EncryptData,
		CYBETIA_DecryptData,
		CYBETIA_PersistData,
		CYBETIA_RetrieveData,
		CYBETIA_RefreshPersistedStates
	}
}
