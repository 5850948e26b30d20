/*
 * Tests the desktop programs by running copies of their build output as separate Mono processes
 * and collecting what they print. CopyFolder gives each run a fresh folder so its .config can be
 * edited, Run starts the program with its output captured, and WaitFor polls that output for an
 * expected line. One test drives this test exe's client-entry editing in two runs, one checks the
 * waiting window's stop button in process, and one starts the desktop program, reaches its
 * published CConfig over Remoting and shuts it down.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConfigurationsWindow;
using KWConfig;
using Xunit;

namespace KW.Tests
{
	/// <summary>The desktop program's start, its client entries and its waiting window.</summary>
	public class DesktopTests
	{
		/// <summary>Copies a build output folder into a new temporary folder.</summary>
		internal static string CopyFolder(string sFrom)
		{
			// A new GUID folder per copy, so runs never share files.
			string sTo = Path.Combine(Path.GetTempPath(), "kw-" + Guid.NewGuid().ToString("N"));
			foreach (string sFile in Directory.GetFiles(sFrom, "*", SearchOption.AllDirectories))
			{
				// The relative part is taken by cutting off the source prefix and its leading '/',
				// so this relies on '/' as the path separator.
				string sTarget = Path.Combine(sTo, sFile.Substring(sFrom.Length).TrimStart('/'));
				Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
				File.Copy(sFile, sTarget);
			}
			return sTo;
		}

		/// <summary>Runs a Mono program in its folder and collects what it prints.</summary>
		internal static Process Run(string sFolder, string sExe, string sArgs, StringWriter output)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", sExe + " " + sArgs);
			info.WorkingDirectory = sFolder;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			// Tells Mono to map paths without regard to case or backslashes when the program opens
			// its files.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			Process process = Process.Start(info);
			// Output and error events come in on other threads, so writes to the shared writer are
			// locked.
			process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { lock (output) output.WriteLine(e.Data); };
			process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e) { lock (output) output.WriteLine(e.Data); };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			return process;
		}

		internal static void WaitFor(StringWriter output, string sText, int nSeconds)
		{
			// Polls every 100 ms for up to nSeconds seconds, then fails with the whole output if
			// the text never showed up.
			for (int i = 0; i < nSeconds * 10 && !output.ToString().Contains(sText); i++) Thread.Sleep(100);
			Assert.True(output.ToString().Contains(sText), "no " + sText + " in: " + output);
		}

		private static string Entries(string sRest)
		{
			// Declares the appKazaaWireless section as a DictionarySectionHandler and adds three
			// appSettings, which must survive the write-back.
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n<configSections><section name=\"appKazaaWireless\" type=\"System.Configuration.DictionarySectionHandler\" /></configSections>\n"
				+ "<appSettings><add key=\"a\" value=\"1\" /><add key=\"b\" value=\"2\" /><add key=\"c\" value=\"3\" /></appSettings>\n<appKazaaWireless>\n" + sRest + "</appKazaaWireless>\n</configuration>\n";
		}

		[Fact]
		public void ClientEntriesLoadAddRefuseRollBackCommitAndWriteBack()
		{
			string sFolder = CopyFolder(AppDomain.CurrentDomain.BaseDirectory);
			string sConfig = Path.Combine(sFolder, "KW.Tests.exe.config");
			// Only keys of the form number.Kazaa are loaded; "Other" is skipped, and "displayname
			// = Three " still reads as Three, so field names ignore case and spaces are trimmed.
			string sOriginal = Entries("<add key=\"1.Kazaa\" value=\"DisplayName=One|ExePath=one.exe|SharedPath=S1|Comment=x\" />\n"
				+ "<add key=\"3.Kazaa\" value=\"displayname = Three | ExePath=three.exe|SharedPath=S3\" />\n<add key=\"Other\" value=\"DisplayName=No|ExePath=n|SharedPath=n\" />\n");
			File.WriteAllText(sConfig, sOriginal);

			StringWriter output = new StringWriter();
			Run(sFolder, "KW.Tests.exe", "edit", output).WaitForExit();
			string sText = output.ToString();
			Assert.Contains("loaded=1.Kazaa:One;3.Kazaa:Three;", sText);
			// The new entry takes 2.Kazaa, the lowest number not in use between 1 and 3.
			Assert.Contains("add=True 2.Kazaa", sText);
			Assert.Contains("incomplete=False", sText);
			// The rollback drops the uncommitted addition and leaves the loaded entries.
			Assert.Contains("rolledback=1.Kazaa:One;3.Kazaa:Three;", sText);
			// After the commit and the removal of 1.Kazaa, the new entry "Again" has taken 2.Kazaa
			// and the list is marked modified.
			Assert.Contains("modified=True 3.Kazaa:Three;2.Kazaa:Again;", sText);
			Assert.Contains("written=True", sText);
			// Before it rewrites the .config, Write keeps the original text in a .org copy.
			Assert.Equal(sOriginal, File.ReadAllText(sConfig + ".org"));

			output = new StringWriter();
			Run(sFolder, "KW.Tests.exe", "", output).WaitForExit();
			// A second run with no argument reads back what the first run wrote.
			Assert.Contains("loaded=2.Kazaa:Again;3.Kazaa:Three;", output.ToString());
			Assert.Contains("<add key=\"c\" value=\"3\"", File.ReadAllText(sConfig));
			Directory.Delete(sFolder, true);
		}

		[Fact]
		public void StopOnTheWaitingWindowRaisesStopListeningAndClosesIt()
		{
			Form_WaitingForKazaa waiting = new Form_WaitingForKazaa(new System.Drawing.Point(0, 0), new System.Drawing.Size(800, 600));
			bool bStopped = false;
			waiting.StopListening += delegate { bStopped = true; };
			waiting.Show();
			// The progress bar is moved by a timer; the loop below pumps messages for about 600 ms
			// so it can tick.
			ProgressBar bar = (ProgressBar)waiting.Controls.Find("pbWebIP", false)[0];
			for (int i = 0; i < 30; i++) { Application.DoEvents(); Thread.Sleep(20); }
			Assert.True(bar.Value > 1);

			((Button)waiting.Controls.Find("butStop", false)[0]).PerformClick();

			Assert.True(bStopped);
			Assert.True(waiting.IsDisposed);
			// Reads the private timer1 by reflection to check that stopping also halted the timer.
			Assert.False(((System.Timers.Timer)typeof(Form_WaitingForKazaa).GetField("timer1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(waiting)).Enabled);
		}

		/// <summary>A copy of the desktop program on its own ports, with a short shutdown delay.</summary>
		internal static string DesktopCopy(int nPort)
		{
			// Climbs five folders from the test output to the repository root, then down into the
			// desktop program's build output.
			string sFolder = CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "src", "ConfigurationsWindow", "bin", "Debug", "net48"));
			string sConfig = Path.Combine(sFolder, "ConfigurationsWindow.exe.config");
			// Ports 8085 and 8086 become nPort and nPort + 1, and the value "30" becomes "1",
			// which is the shutdown delay named in the summary.
			File.WriteAllText(sConfig, File.ReadAllText(sConfig).Replace("8085", nPort.ToString()).Replace("8086", (nPort + 1).ToString()).Replace("\"30\"", "\"1\""));
			string sClientConfig = Path.Combine(sFolder, "P2PClient.exe.config");
			// The client's port is changed to match, so the desktop program still reaches its
			// client.
			File.WriteAllText(sClientConfig, File.ReadAllText(sClientConfig).Replace("8086", (nPort + 1).ToString()));
			return sFolder;
		}

		[Fact]
		public void TheStartPublishesTheSettingsAndEndsOnShutdown()
		{
			// The desktop program publishes CConfig on 18185 and its client listens on 18186.
			string sFolder = DesktopCopy(18185);
			StringWriter output = new StringWriter();
			Process desktop = Run(sFolder, "ConfigurationsWindow.exe", "", output);
			try
			{
				WaitFor(output, "Online", 30);
				// A registered channel is needed before Activator.GetObject can return a working
				// proxy.
				ControllerTests.EnsureChannel();
				CConfig config = (CConfig)Activator.GetObject(typeof(CConfig), "tcp://localhost:18185/CConfig");
				Assert.True(config.bOnline);
				Assert.Equal("Mobile Transfers", config.Details.Login.Title.sTitle);
				config.AddLogEntry("phone", "Searched", false);
				// The desktop program prints each log entry as "location: action".
				WaitFor(output, "phone: Searched", 5);

				// CLOSE_KAZAA ends the desktop process and its client; the client's closing line
				// confirms that both stopped.
				config.ShutdownNow(CConfig.ShutdownStyle.CLOSE_KAZAA);
				Assert.True(desktop.WaitForExit(15000));
				WaitFor(output, "P2PClient stand-in closed", 5);
			}
			finally
			{
				// Runs even when an assertion fails, so no desktop process outlives the test.
				if (!desktop.HasExited) desktop.Kill();
				Directory.Delete(sFolder, true);
			}
		}
	}
}
