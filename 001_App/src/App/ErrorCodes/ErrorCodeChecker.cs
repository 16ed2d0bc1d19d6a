using System;

namespace App.ErrorCodes
{
	internal static class ErrorCodeChecker
	{
		/// <summary>
		/// Returns true when the message contains any of fourteen bracketed code markers anywhere
		/// in its text; a null message throws at the first IndexOf call.
		/// </summary>
		public static bool ContainsKnownErrorCode(string message)
		{
			// IndexOf with a string argument compares using the current culture, not ordinally.
			if (message.IndexOf("[Code 19001]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 19002]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 19003]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 19004]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 19005]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 19006]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 20001]") >= 0)
			{
				return true;
			}
			// For "Failed [Code 20002]", the six 190xx checks and 20001 miss, so this one matches.
			if (message.IndexOf("[Code 20002]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 21001]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 21002]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 21003]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 21004]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 21005]") >= 0)
			{
				return true;
			}
			if (message.IndexOf("[Code 21006]") >= 0)
			{
				return true;
			}
			// Reached only when no marker matched, including for an empty message.
			return false;
		}
	}
}
