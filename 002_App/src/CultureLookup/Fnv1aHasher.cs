/*
 * Computes a 32-bit FNV-1a hash over a string's chars. Null hashes to 0, and an empty string to
 * the offset basis 2166136261.
 */
namespace CultureLookup
{
	internal sealed class Fnv1aHasher
	{
		internal static uint ComputeHash(string value)
		{
			uint result = 0u;

			if (value != null)
			{
				result = 2166136261u;

				for (int i = 0; i < value.Length; i++)
				{
					result = ((uint)value[i] ^ result) * 16777619u;
				}
			}

			return result;
		}
	}
}
