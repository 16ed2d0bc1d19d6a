using System;
using System.Numerics;
using System.Security.Cryptography;

namespace App.Security
{
	/// <summary>
	/// RSA the other way round from RSACryptoServiceProvider.Encrypt/Decrypt: EncryptWithPrivateKey pads the
	/// data (PKCS#1 v1.5, block type 1) and raises it to the private exponent; DecryptWithPublicKey recovers
	/// such data with the public modulus and exponent alone.
	/// </summary>
	internal static class RsaCipher
	{
		public static byte[] EncryptWithPrivateKey(RSACryptoServiceProvider provider, byte[] data)
		{
			RSAParameters key = provider.ExportParameters(true);
			int length = key.Modulus.Length;
			if (data.Length > length - 11)
			{
				throw new CryptographicException("Data Too Long For Key Size");
			}
			byte[] block = new byte[length];
			block[1] = 1;
			for (int i = 2; i < length - data.Length - 1; i++)
			{
				block[i] = 0xFF;
			}
			Buffer.BlockCopy(data, 0, block, length - data.Length, data.Length);
			return ModPow(block, key.D, key.Modulus);
		}

		public static byte[] DecryptWithPublicKey(RSACryptoServiceProvider provider, byte[] data)
		{
			RSAParameters key = provider.ExportParameters(false);
			byte[] block = ModPow(data, key.Exponent, key.Modulus);
			if (block[0] != 0 || block[1] != 1)
			{
				throw new CryptographicException("Data Not Signed With This Key");
			}
			int index = 2;
			while (index < block.Length && block[index] == 0xFF)
			{
				index++;
			}
			if (index >= block.Length || block[index] != 0)
			{
				throw new CryptographicException("Data Not Signed With This Key");
			}
			byte[] result = new byte[block.Length - index - 1];
			Buffer.BlockCopy(block, index + 1, result, 0, result.Length);
			return result;
		}

		private static byte[] ModPow(byte[] value, byte[] exponent, byte[] modulus)
		{
			BigInteger result = BigInteger.ModPow(ToInteger(value), ToInteger(exponent), ToInteger(modulus));
			byte[] little = result.ToByteArray();
			byte[] big = new byte[modulus.Length];
			for (int i = 0; i < little.Length && i < big.Length; i++)
			{
				big[big.Length - 1 - i] = little[i];
			}
			return big;
		}

		private static BigInteger ToInteger(byte[] bigEndian)
		{
			byte[] little = new byte[bigEndian.Length + 1];
			for (int i = 0; i < bigEndian.Length; i++)
			{
				little[i] = bigEndian[bigEndian.Length - 1 - i];
			}
			return new BigInteger(little);
		}
	}
}
