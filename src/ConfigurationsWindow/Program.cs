/*
 * Runs in one of two modes. With "/presets" it shows the preset search options dialog over the
 * settings' preset arrays and writes the settings only when the static modified flag is set.
 * Otherwise it reads the first client entry and opens a TCP remoting channel bound to the loopback
 * address. It starts the client if it does not answer, then publishes the settings and the
 * controller under configured URIs. Main then blocks on Done until a shutdown thread sets it.
 */
namespace ConfigurationsWindow
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Configuration;
	using System.Diagnostics;
	using System.IO;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Channels;
	using System.Runtime.Remoting.Channels.Tcp;
	using System.Runtime.Serialization.Formatters;
	using System.Threading;
	using System.Windows.Forms;
	using KazaaControl;
	using KWConfig;

	/// <summary>
	/// The desktop program: loads the settings and the client entries, waits for the file-sharing
	/// client, publishes the settings and the controller for the mobile site, and runs until one of
	/// the site's shutdown requests.
	/// </summary>
	public static class Program
	{
		private static CKazaaApp KazaaApp;
		private static NameValueCollection Settings = ConfigurationManager.AppSettings;
		/// <summary>
		/// Set only by the shutdown thread; Main waits on it once online.
		/// </summary>
		private static ManualResetEvent Done = new ManualResetEvent(false);

		[STAThread]
		public static int Main(string[] args)
		{
			CConfig config = new CConfig();
			config.Log += new LogEventHandler(Config_Log);

			if (Array.IndexOf(args, "/presets") >= 0)
			{
				Application.Run(new Form_PresetSearchOptions(config.Details.Performance.PresetSearchOptions));
				if (CConfig.bModified)
				{
					config.Write();
					Console.WriteLine("Preset search options saved");
				}
				return 0;
			}

			CKazaaCollector collector = new CKazaaCollector();
			string sError = collector.RetrieveConfigKazaaSettings();
			CKazaaInfo client = collector[CKazaaCollector.FIRST_KAZAA];
			// A collector error and a missing first entry both end with exit code 1; the error
			// text is printed when both occur.
			if (sError.Length > 0 || client == null)
			{
				Console.WriteLine(sError.Length > 0 ? sError : "No file-sharing client entry in the .config");
				return 1;
			}

			// Serves the site and reaches the client.
			IDictionary props = new Hashtable();
			// Int32.Parse throws if RemotingPort is absent or not a number, before anything is
			// published.
			props["port"] = Int32.Parse(Settings["RemotingPort"]);
			props["bindTo"] = "127.0.0.1";
			BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
			provider.TypeFilterLevel = TypeFilterLevel.Full;
			ChannelServices.RegisterChannel(new TcpChannel(props, null, provider), false);

			KazaaApp = new CKazaaApp(config, Settings["ClientUrl"]);
			// The client is started only when it does not already answer.
			if (!KazaaApp.IsClientRunning() && !WaitForClient(client))
			{
				Console.WriteLine("Stopped waiting for " + client.sDisplayName);
				return 1;
			}

			// Publishing comes after the client answers or the wait ends without a stop, so the
			// site cannot reach these objects earlier.
			RemotingServices.Marshal(config, Settings["ConfigUri"]);
			RemotingServices.Marshal(KazaaApp, Settings["ControllerUri"]);
			config.Shutdown += new ShutdownHandler(Config_Shutdown);
			config.bOnline = true;
			Console.WriteLine("Online: " + client.sDisplayName + " answers; the site reaches this program on port " + Settings["RemotingPort"]);

			Done.WaitOne();
			config.bOnline = false;
			return 0;
		}

		/// <summary>Starts the client and shows the waiting window until it answers; false when stopped.</summary>
		private static bool WaitForClient(CKazaaInfo client)
		{
			string sHome = Path.GetDirectoryName(Application.ExecutablePath);
			// Both entry paths are relative to the executable's folder; the shared path is quoted
			// so a path with spaces stays one argument.
			Process.Start(Path.Combine(sHome, client.sExePath), "\"" + Path.Combine(sHome, client.sSharedPath) + "\"");

			bool bStopped = false;
			Form_WaitingForKazaa waiting = new Form_WaitingForKazaa(Screen.PrimaryScreen.WorkingArea.Location, Screen.PrimaryScreen.WorkingArea.Size);
			waiting.StopListening += delegate { bStopped = true; };
			// A Windows Forms timer ticks on the thread running the waiting form, so closing the
			// form from the tick ends Application.Run there.
			System.Windows.Forms.Timer poll = new System.Windows.Forms.Timer();
			poll.Interval = 500;
			poll.Tick += delegate { if (KazaaApp.IsClientRunning()) waiting.Close(); };
			poll.Start();
			Application.Run(waiting);
			poll.Stop();
			// False only when StopListening fired, whatever the client's state by then.
			return !bStopped;
		}

		private static void Config_Log(object sender, LogEventArgs e)
		{
			// Only request entries carry a time prefix.
			Console.WriteLine((e.bRequest ? e.oTime.ToString("HH:mm:ss") + " " : "") + e.sUserLocation + ": " + e.sAction);
		}

		/// <summary>Carries out a shutdown request after the delay the site announces.</summary>
		private static void Config_Shutdown(object sender, ShutdownArgs e)
		{
			int nDelay = Int32.Parse(Settings["ShutdownDelaySeconds"]);
			Console.WriteLine("Shutdown requested: " + e.WhatToClose + ", in " + nDelay + " seconds");
			// The delay runs on its own thread so the handler returns at once; for example, "30"
			// sleeps 30000 ms.
			new Thread(delegate()
			{
				Thread.Sleep(nDelay * 1000);
				// A style other than these two closes nothing but still ends the program.
				if (e.WhatToClose == CConfig.ShutdownStyle.CLOSE_KAZAA)
				{
					KazaaApp.QuitClient();
				}
				else if (e.WhatToClose == CConfig.ShutdownStyle.CLOSE_SYSTEM)
				{
					ProcessStartInfo info = new ProcessStartInfo(Settings["ShutdownCommand"], Settings["ShutdownArguments"]);
					info.UseShellExecute = false;
					info.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
					// Done is set only after the shutdown command exits.
					Process.Start(info).WaitForExit();
				}
				Console.WriteLine("Shut down: " + e.WhatToClose);
				// Releases Main, which marks the settings offline and returns 0.
				Done.Set();
			}).Start();
		}
	}
}
