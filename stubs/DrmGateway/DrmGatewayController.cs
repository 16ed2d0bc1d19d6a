// Stand-in for the maker's activation gateway (a licence server), for runs and tests on this
// machine. It answers the handshake as the project's end points do and refuses every request:
// it holds no licences and signs nothing.
using App.CardBrands;
using App.Diagnostics;
using App.Helpers;
using App.Lookup;
using System;
using System.Web.Http;

namespace DrmGateway
{
	public sealed class DrmGatewayController : ApiController
	{
		public const string Refusal = "Activation Gateway Stand-In: Request Refused (No Licence Server On This Machine)";

		[HttpGet]
		public ServerSession Hello()
		{
			DateTime now = DateTime.Now.ToUniversalTime();
			string key = AppHelpers.DecodeWithKey(AppHelpers.FormatDateTimeIso(now), now.Ticks.ToString());
			string salt = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(now.Ticks.ToString()), AppHelpers.DecodeWithDefaultKey("Hello"));
			return new ServerSession() { CurrentUniversalDateTime = now, EndPointToken = AppHelpers.EncryptText(key, salt, "drmgateway") };
		}

		[HttpPost]
		public ServerResponse Execute(ServerResponse payload)
		{
			return new ServerResponse() { ResponseSuccess = false, ResponseErrorMessage = Refusal, EncryptedStream = "" };
		}

		[HttpPost]
		public object CleanUp([FromBody] string payload)
		{
			return new OperationResult() { OK = false };
		}
	}
}
