using System;
using System.Security.Cryptography;
using System.Text;

namespace App.Security
{
	/// <summary>
	/// The symmetric cipher behind AppHelpers.EncryptText and DecryptText: AES
	/// with a key drawn from the passphrase and salt, a fresh IV for every value and an HMAC-SHA256
	/// tag, written as URL-safe Base64 without padding, so the text holds no "=" and travels in
	/// XML and JSON. Encrypt encrypts; Decrypt decrypts, or gives "?" with LastError set.
	/// </summary>
	internal sealed class LookupClient
	{
		private const int TagLength = 16;

		private byte[] cipherKey;

		private byte[] macKey;

		private Encoding encoding;

		private string lastError = "";

		public LookupClient(string passphrase, string salt, bool useUnicode)
		{
			byte[] saltBytes;
			using (SHA256 sha = SHA256.Create())
			{
				saltBytes = sha.ComputeHash(Encoding.UTF8.GetBytes(salt ?? ""));
			}
			using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(passphrase ?? ""), saltBytes, 1000))
			{
				this.cipherKey = derive.GetBytes(32);
				this.macKey = derive.GetBytes(32);
			}
			this.encoding = useUnicode ? Encoding.UTF8 : Encoding.ASCII;
		}

		public string LastError
		{
			get
			{
				return this.lastError;
			}
		}

		public string Encrypt(string text)
		{
			this.lastError = "";
			try
			{
				using (Aes aes = Aes.Create())
				{
					aes.Key = this.cipherKey;
					aes.GenerateIV();
					byte[] plain = this.encoding.GetBytes(text);
					byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
					byte[] body = new byte[aes.IV.Length + cipher.Length];
					Buffer.BlockCopy(aes.IV, 0, body, 0, aes.IV.Length);
					Buffer.BlockCopy(cipher, 0, body, aes.IV.Length, cipher.Length);
					byte[] result = new byte[body.Length + TagLength];
					Buffer.BlockCopy(body, 0, result, 0, body.Length);
					Buffer.BlockCopy(this.ComputeTag(body), 0, result, body.Length, TagLength);
					return Convert.ToBase64String(result).TrimEnd('=').Replace('+', '-').Replace('/', '_');
				}
			}
			catch (Exception ex)
			{
				this.lastError = ex.Message;
				return "?";
			}
		}

		public string Decrypt(string text)
		{
			this.lastError = "";
			try
			{
				string base64 = text.Trim().Replace('-', '+').Replace('_', '/');
				byte[] data = Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
				if (data.Length < 16 + 16 + TagLength)
				{
					this.lastError = "Encrypted Text Too Short";
					return "?";
				}
				byte[] body = new byte[data.Length - TagLength];
				Buffer.BlockCopy(data, 0, body, 0, body.Length);
				byte[] tag = this.ComputeTag(body);
				int difference = 0;
				for (int i = 0; i < TagLength; i++)
				{
					difference |= tag[i] ^ data[body.Length + i];
				}
				if (difference != 0)
				{
					this.lastError = "Encrypted Text Does Not Match Key";
					return "?";
				}
				using (Aes aes = Aes.Create())
				{
					aes.Key = this.cipherKey;
					byte[] iv = new byte[16];
					Buffer.BlockCopy(body, 0, iv, 0, iv.Length);
					aes.IV = iv;
					byte[] plain = aes.CreateDecryptor().TransformFinalBlock(body, iv.Length, body.Length - iv.Length);
					return this.encoding.GetString(plain);
				}
			}
			catch (Exception ex)
			{
				this.lastError = ex.Message;
				return "?";
			}
		}

		private byte[] ComputeTag(byte[] body)
		{
			using (HMACSHA256 hmac = new HMACSHA256(this.macKey))
			{
				return hmac.ComputeHash(body);
			}
		}

		/// <summary>
		/// Releases the keys; the client is not used after this.
		/// </summary>
		public void Clear()
		{
			if (this.cipherKey != null)
			{
				Array.Clear(this.cipherKey, 0, this.cipherKey.Length);
				Array.Clear(this.macKey, 0, this.macKey.Length);
			}
			this.cipherKey = null;
			this.macKey = null;
		}
	}
}
