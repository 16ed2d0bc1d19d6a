/*
 * Pairs a serial number with an error message, both starting as empty strings.
 */
namespace FeatureStatusModels
{
	internal sealed class ValidationResult
	{
		public string SerialNumber { get; set; }

		public string ErrorMessage { get; set; }

		public ValidationResult()
		{
			this.SerialNumber = "";
			this.ErrorMessage = "";
		}
	}
}
