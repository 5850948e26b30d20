using System;
using ConfigurationsWindow;

namespace KW.Tests
{
	/// <summary>
	/// The test assembly is also an exe: DesktopTests runs it in a folder of its own, so that the
	/// client entries are read from and written to a .config beside it, as the desktop program does.
	/// </summary>
	public static class EntryPoint
	{
		public static int Main(string[] args)
		{
			CKazaaCollector collector = new CKazaaCollector();
			Console.WriteLine("error=" + collector.RetrieveConfigKazaaSettings());
			Console.WriteLine("loaded=" + Keys(collector));
			if (args.Length > 0 && args[0] == "edit")
			{
				CKazaaInfo added = Entry("Added", "added.exe", "AddedShare");
				Console.WriteLine("add=" + collector.AddNewKazaaInfo(added) + " " + added.sKey);
				Console.WriteLine("incomplete=" + collector.AddNewKazaaInfo(Entry("NoExe", "", "Share")));
				collector.RollbackEntries();
				Console.WriteLine("rolledback=" + Keys(collector));
				collector.AddNewKazaaInfo(Entry("Again", "again.exe", "AgainShare"));
				collector.CommitEntries();
				collector.RemoveKazaaInfo("1.Kazaa");
				Console.WriteLine("modified=" + collector.IsModified() + " " + Keys(collector));
				collector.Write();
				Console.WriteLine("written=" + !collector.IsModified());
			}
			return 0;
		}

		private static CKazaaInfo Entry(string sName, string sExe, string sShared)
		{
			CKazaaInfo info = new CKazaaInfo();
			info.sDisplayName = sName;
			info.sExePath = sExe;
			info.sSharedPath = sShared;
			info.sComment = "c";
			return info;
		}

		private static string Keys(CKazaaCollector collector)
		{
			string s = "";
			foreach (CKazaaInfo info in collector.GetKazaaList()) s += info.sKey + ":" + info.sDisplayName + ";";
			return s;
		}
	}
}
