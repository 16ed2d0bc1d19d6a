using App.CardBrands;
using App.Helpers;
using App.Lookup;
using CultureLookup;
using System;
using System.Configuration;

namespace App.Diagnostics
{
    internal static class LicenseGateway
    {
        private static readonly string EncryptionKey = "<gateway-encryption-key>";

        private static readonly string EncryptionSalt = "<gateway-encryption-salt>";

        private static readonly string EndPointName = "drmgateway";

        // The program's .config may point the gateway elsewhere (appSettings GatewayUrl, GatewayPort).
        private static readonly string GatewayUrl = ConfigurationManager.AppSettings["GatewayUrl"] ?? "http://activation.drm-gateway.example";

        private static readonly int GatewayPort = AppHelpers.ParseWholeNumber(ConfigurationManager.AppSettings["GatewayPort"] ?? "443");

        private static readonly string PayloadVersion = "V101";

        private static string lastError = "";

        public static string LastError
        {
            get
            {
                return lastError;
            }
        }

        private static void ClearLastError()
        {
            lastError = "";
        }

        private static ServerSession OpenSession(string url, int port, string endPoint, ref ApiClient client, ref string error)
        {
            if (client != null)
            {
                client.Dispose();
            }
            var useHTTPS = AppHelpers.TakeLeft(url, 5).ToUpper() == "HTTPS";
            url = url.ToLower().Replace("http://", "").Replace("https://", "");
            client = new ApiClient(useHTTPS, url, port);
            var session = client.GetResource<ServerSession>(endPoint, "hello", 0);
            if (session == null)
            {
                error = client.LastError;
                client.Dispose();
                client = null;
                return null;
            }
            error = "";
            return session;
        }

        private static ServerResponse ExecutePayload(ApiClient client, string endPoint, string encryptedPayload, ref string error)
        {
            if (client == null)
            {
                error = "Cannot Perform Execute Because API Web Client was Not Defined";
                return null;
            }
            var request = new ServerResponse
            {
                EncryptedStream = encryptedPayload
            };
            var response = client.PostResource<ServerResponse, ServerResponse>(endPoint, "execute", request);
            if (response == null)
            {
                error = client.LastError;
                return null;
            }
            error = "";
            return response;
        }

        private static string BuildPayload(GatewayAction action, string encryptedData)
        {
            ClearLastError();
            var document = new LicenseDocument();
            document.StartDocument();
            document.StartElement("Payload");
            document.WriteElement("GatewayAction", ((int)action).ToString());
            document.WriteElement("EncryptedData", encryptedData);
            document.WriteElement("PayloadVersion", PayloadVersion);
            document.EndElement();
            document.EndDocument();
            var result = document.GetXml();
            document.Release();
            document = null;
            return result;
        }

        private static bool SendPayload(string payload, ref LicenseDocument responseDocument, ref string error)
        {
            var endPoint = EndPointName;
            var url = GatewayUrl;
            var port = GatewayPort;
            ApiClient client = null;
            var session = OpenSession(url, port, endPoint, ref client, ref error);
            if (session == null)
            {
                return false;
            }
            if (AppHelpers.AbsoluteInt(AppHelpers.ToIntValue((DateTime.Now.ToUniversalTime() - session.CurrentUniversalDateTime).TotalMinutes)) > 15)
            {
                error = "Handshake Time Not Valid";
                client.Dispose();
                return false;
            }
            var currentUniversalDateTime = session.CurrentUniversalDateTime;
            var timeText = AppHelpers.FormatDateTimeIso(currentUniversalDateTime);
            var ticks = currentUniversalDateTime.Ticks;
            var handshakeKey = AppHelpers.DecodeWithKey(timeText, ticks.ToString());
            var key = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(ticks.ToString()), AppHelpers.DecodeWithDefaultKey("Hello"));
            var handshakeName = AppHelpers.DecryptText(handshakeKey, key, session.EndPointToken);
            if (handshakeName == "?" || handshakeName.Trim().Length == 0)
            {
                error = "Handshake Token Not Valid";
                client.Dispose();
                return false;
            }
            if (handshakeName.ToUpper() != endPoint.ToUpper())
            {
                error = "Handshake End Point Name Not Valid";
                client.Dispose();
                return false;
            }
            key = EncryptionKey;
            var derivedKey = AppHelpers.DecodeWithKey(key, EncryptionSalt);
            var content = AppHelpers.EncryptText(key, derivedKey, payload);
            if (content.Trim().Length == 0 || content.Trim() == "?")
            {
                error = "End Point Payload Encryption Failed";
                client.Dispose();
                return false;
            }
            var response = ExecutePayload(client, endPoint, content, ref error);
            if (response == null)
            {
                client.Dispose();
                return false;
            }
            if (!response.ResponseSuccess)
            {
                error = response.ResponseErrorMessage;
                client.Dispose();
                return false;
            }
            content = "";
            content = AppHelpers.DecryptText(key, derivedKey, response.EncryptedStream);
            if (content.Trim().Length == 0 || content == "?")
            {
                error = "End Point Response Decryption Failed";
                client.Dispose();
                return false;
            }
            client.Dispose();
            client = null;
            var parsedDocument = new LicenseDocument();
            if (parsedDocument.LoadXml(content))
            {
                error = "";
                responseDocument = parsedDocument;
                return true;
            }
            var wrapperDocument = new LicenseDocument();
            wrapperDocument.StartDocument();
            wrapperDocument.StartElement("Response");
            wrapperDocument.WriteElement("Result", content);
            wrapperDocument.EndElement();
            wrapperDocument.EndDocument();
            responseDocument = new LicenseDocument();
            responseDocument.LoadXml(wrapperDocument.GetXml());
            error = "";
            return true;
        }

        private static bool SendDeActivation(string payload, ref bool executed, ref string error)
        {
            var endPoint = EndPointName;
            var url = GatewayUrl;
            var port = GatewayPort;
            ApiClient client = null;
            var session = OpenSession(url, port, endPoint, ref client, ref error);
            if (session == null)
            {
                return false;
            }
            if (client == null)
            {
                return false;
            }
            if (AppHelpers.AbsoluteInt(AppHelpers.ToIntValue((DateTime.Now.ToUniversalTime() - session.CurrentUniversalDateTime).TotalMinutes)) > 15)
            {
                error = "Handshake Time Not Valid";
                client.Dispose();
                return false;
            }
            var currentUniversalDateTime = session.CurrentUniversalDateTime;
            var timeText = AppHelpers.FormatDateTimeIso(currentUniversalDateTime);
            var ticks = currentUniversalDateTime.Ticks;
            var handshakeKey = AppHelpers.DecodeWithKey(timeText, ticks.ToString());
            var key = AppHelpers.DecodeWithKey(AppHelpers.ReverseString(ticks.ToString()), AppHelpers.DecodeWithDefaultKey("Hello"));
            var handshakeName = AppHelpers.DecryptText(handshakeKey, key, session.EndPointToken);
            if (handshakeName == "?" || handshakeName.Trim().Length == 0)
            {
                error = "Handshake Token Not Valid";
                client.Dispose();
                return false;
            }
            if (handshakeName.ToUpper() != endPoint.ToUpper())
            {
                error = "Handshake End Point Name Not Valid";
                client.Dispose();
                return false;
            }
            var content = "D:" + AppHelpers.EncryptText("DeActivate", "License", payload);
            client.PostResource<OperationResult, string>(endPoint, "CleanUp", content);
            executed = true;
            if (!executed)
            {
                error = "Execute De-Activate Direct Failed";
                client.Dispose();
                return false;
            }
            client.Dispose();
            return true;
        }

        public static LicenseResponse ActivateLicense(string encryptedData)
        {
            ClearLastError();
            var payload = BuildPayload(GatewayAction.Activate, encryptedData);
            LicenseDocument responseDocument = null;
            var success = SendPayload(payload, ref responseDocument, ref lastError);
            var result = new LicenseResponse
            {
                Success = success,
                LastError = lastError,
                EncryptedLicenseResponse = (responseDocument != null) ? responseDocument.ReadElement("Result") : ""
            };
            return result;
        }

        public static LicenseResponse RenewLicense(string encryptedData)
        {
            ClearLastError();
            var payload = BuildPayload(GatewayAction.Renew, encryptedData);
            LicenseDocument responseDocument = null;
            var success = SendPayload(payload, ref responseDocument, ref lastError);
            var result = new LicenseResponse
            {
                Success = success,
                LastError = lastError,
                EncryptedLicenseResponse = (responseDocument != null) ? responseDocument.ReadElement("Result") : ""
            };
            return result;
        }

        public static LicenseResponse ValidateLicense(string encryptedData)
        {
            ClearLastError();
            var payload = BuildPayload(GatewayAction.Validate, encryptedData);
            LicenseDocument responseDocument = null;
            var success = SendPayload(payload, ref responseDocument, ref lastError);
            var result = new LicenseResponse
            {
                Success = success,
                LastError = lastError,
                EncryptedLicenseResponse = (responseDocument != null) ? responseDocument.ReadElement("Result") : ""
            };
            return result;
        }

        public static bool DeActivateLicense(string encryptedData)
        {
            ClearLastError();
            var error = "";
            var executed = false;
            SendDeActivation(encryptedData, ref executed, ref error);
            return executed;
        }

        public static LicenseResponse RequestLicenseUpdate(string encryptedData)
        {
            ClearLastError();
            var payload = BuildPayload(GatewayAction.Update, encryptedData);
            LicenseDocument responseDocument = null;
            var success = SendPayload(payload, ref responseDocument, ref lastError);
            var result = new LicenseResponse
            {
                Success = success,
                LastError = lastError,
                EncryptedLicenseResponse = (responseDocument != null) ? responseDocument.ReadElement("Result") : ""
            };
            return result;
        }

        public static bool AcknowledgeAuthentication(string encryptedData)
        {
            ClearLastError();
            var payload = BuildPayload(GatewayAction.Acknowledge, encryptedData);
            LicenseDocument responseDocument = null;
            var success = SendPayload(payload, ref responseDocument, ref lastError);
            var response = new LicenseResponse
            {
                Success = success,
                LastError = lastError
            };
            response.EncryptedLicenseResponse = ((responseDocument != null) ? responseDocument.ReadElement("Result") : "");
            return success;
        }
    }
}
