// STAND-IN: starts the replacement of the desktop file-sharing client (see CClient.cs).
// Usage: P2PClient.exe [sharedFolder] [port]; the port defaults to the Port setting.
namespace P2PClient
{
	using System;
	using System.Collections;
	using System.Configuration;
	using System.IO;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Channels;
	using System.Runtime.Remoting.Channels.Tcp;
	using System.Threading;

	public static class Program
	{
		public static void Main(string[] args)
		{
			string sHome = AppDomain.CurrentDomain.BaseDirectory;
			string sShared = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(sHome, "Shared"));
			int nPort = Int32.Parse(args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["Port"]);

			Hashtable props = new Hashtable();
			props["port"] = nPort;
			props["bindTo"] = "127.0.0.1";
			ChannelServices.RegisterChannel(new TcpChannel(props, null, null), false);

			ManualResetEvent quit = new ManualResetEvent(false);
			CClient client = new CClient(sHome, sShared);
			client.QuitRequested += delegate { quit.Set(); };
			RemotingServices.Marshal(client, "P2PClient");
			Console.WriteLine("P2PClient stand-in on port " + nPort + ", shared folder " + sShared);

			quit.WaitOne();
			// Lets the Quit call return before the process ends.
			Thread.Sleep(200);
			Console.WriteLine("P2PClient stand-in closed");
		}
	}
}
