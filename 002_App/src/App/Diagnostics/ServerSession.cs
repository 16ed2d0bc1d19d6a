/*
 * Plain holder pairing a DateTime with an endpoint token string.
 */
using System;

namespace App.Diagnostics
{
	public sealed class ServerSession
	{
		public DateTime CurrentUniversalDateTime { get; set; }

		public string EndPointToken { get; set; }
	}
}
