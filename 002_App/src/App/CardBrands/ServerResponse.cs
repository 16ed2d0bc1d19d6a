/*
 * Plain reply holder with a success flag, an error message and an encrypted payload string.
 */
namespace App.CardBrands
{
	public sealed class ServerResponse
	{
		public bool ResponseSuccess { get; set; }

		public string ResponseErrorMessage { get; set; }

		public string EncryptedStream { get; set; }
	}
}
