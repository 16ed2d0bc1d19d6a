// Stand-in for the activation gateway: hosts DrmGatewayController on 127.0.0.1 until stopped.
using Hosting;
using System;
using System.Threading;

namespace DrmGateway
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port = (args.Length > 0) ? int.Parse(args[0]) : 15020;
			LocalHttpHost host = new LocalHttpHost(false, port);
			if (!host.Start())
			{
				Console.Error.WriteLine(host.LastError);
				return 1;
			}
			Console.WriteLine("Activation gateway stand-in listening on port " + port + " (refuses every request)");
			Thread.Sleep(Timeout.Infinite);
			// The host's finalizer would close it once the host is no longer referenced.
			GC.KeepAlive(host);
			return 0;
		}
	}
}
