// STAND-IN: the desktop file-sharing client is a host program that cannot be had here. This small
// replacement holds a catalog of the network's files (catalog.txt) and the drop-down lists
// (lists.txt), searches them, runs downloads that progress with elapsed time and writes each
// finished file into the shared folder it was started with.
namespace P2PClient
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.IO;
	using KazaaControl;

	public class CClient : MarshalByRefObject, IP2PClient
	{
		private static readonly string[] MEDIA = {"Audio", "Video", "Images", "Documents", "Software", "Playlists"};
		// Drop-downs whose option holds two positions, a range.
		private static readonly string[] RANGES = {"Quality", "Size", "Resolution"};

		private ArrayList _alCatalog = new ArrayList();
		private Hashtable _htLists = new Hashtable();
		private ArrayList _alTransfers = new ArrayList();
		private string _sSharedFolder;

		/// <summary>Raised by Quit; the program ends on it.</summary>
		public event EventHandler QuitRequested;

		/// <summary>Reads catalog.txt and lists.txt from sDataFolder; finished files go to sSharedFolder.</summary>
		public CClient(string sDataFolder, string sSharedFolder)
		{
			_sSharedFolder = sSharedFolder;
			string[] asColumns = null;
			foreach (string sLine in File.ReadAllLines(Path.Combine(sDataFolder, "catalog.txt")))
			{
				if (sLine.StartsWith("#")) continue;
				string[] asValues = sLine.Split('\t');
				if (asColumns == null) { asColumns = asValues; continue; }
				Hashtable row = new Hashtable();
				row["Handle"] = (uint)(_alCatalog.Count + 1);
				for (int i = 0; i < asColumns.Length; i++) row[asColumns[i]] = asValues[i];
				_alCatalog.Add(row);
			}
			foreach (string sLine in File.ReadAllLines(Path.Combine(sDataFolder, "lists.txt")))
			{
				if (sLine.StartsWith("#") || sLine.IndexOf('=') < 0) continue;
				_htLists[sLine.Substring(0, sLine.IndexOf('='))] = new ArrayList(sLine.Substring(sLine.IndexOf('=') + 1).Split('|'));
			}
		}

		public bool IsRunning()
		{
			return true;
		}

		public Hashtable[] Search(string sText, int nType, string[][] aOptions)
		{
			ArrayList found = new ArrayList();
			string sLowerText = (sText ?? "").Trim().ToLower();
			foreach (Hashtable row in _alCatalog)
			{
				bool bMatch = nType <= 0 || (string)row["Media"] == MEDIA[nType - 1];
				bMatch &= sLowerText.Length == 0 || ((string)row["Title"] + "\t" + row["Artist"] + "\t" + row["Album"] + "\t" + row["Developer"] + "\t" + row["Filename"]).ToLower().IndexOf(sLowerText) >= 0;
				foreach (string[] option in aOptions)
				{
					bMatch &= OptionMatches(row, option[0], option[1], option[2]);
				}
				if (bMatch) found.Add(row.Clone());
			}
			return (Hashtable[])found.ToArray(typeof(Hashtable));
		}

		/// <summary>Text fields match as substrings, Year as a range, drop-downs by list position.</summary>
		private bool OptionMatches(Hashtable row, string sField, string sInput1, string sInput2)
		{
			string sValue = (string)row[sField] ?? "";
			if (sField == "Year")
			{
				int nYear;
				if (!Int32.TryParse(sValue, out nYear)) return false;
				return (sInput1.Length == 0 || nYear >= Int32.Parse(sInput1)) && (sInput2.Length == 0 || nYear <= Int32.Parse(sInput2));
			}
			ArrayList list = (ArrayList)_htLists[sField];
			if (list == null) list = (ArrayList)_htLists[sField + "." + ((string)row["Media"] == "Playlists" ? "Audio" : row["Media"])];
			if (list == null)
			{
				return sValue.ToLower().IndexOf(sInput1.Trim().ToLower()) >= 0;
			}

			int nPosition = list.IndexOf(sValue);
			if (sField == "Size")
			{
				// The row's size falls in the last step it reaches.
				long nKB = Int64.Parse(sValue);
				for (int i = 0; i < list.Count; i++)
				{
					if (ToKB((string)list[i]) <= nKB) nPosition = i;
				}
			}
			if (nPosition < 0) return false;
			if (Array.IndexOf(RANGES, sField) >= 0)
			{
				return (sInput1.Length == 0 || nPosition >= Int32.Parse(sInput1)) && (sInput2.Length == 0 || nPosition <= Int32.Parse(sInput2));
			}
			return sInput1.Length == 0 || nPosition == Int32.Parse(sInput1);
		}

		private static long ToKB(string sSize)
		{
			string[] parts = sSize.Split(' ');
			long n = Int64.Parse(parts[0]);
			return parts[1] == "GB" ? n * 1024 * 1024 : parts[1] == "MB" ? n * 1024 : n;
		}

		public bool Download(uint nHandle)
		{
			lock (_alTransfers)
			{
				if (nHandle == 0 || nHandle > _alCatalog.Count || Find(nHandle) != null) return false;
				CTransfer transfer = new CTransfer();
				transfer.Row = (Hashtable)_alCatalog[(int)nHandle - 1];
				transfer.Started = DateTime.Now;
				_alTransfers.Add(transfer);
				return true;
			}
		}

		public Hashtable[] GetTransfers()
		{
			lock (_alTransfers)
			{
				ArrayList rows = new ArrayList();
				foreach (CTransfer transfer in _alTransfers) rows.Add(transfer.Report(_sSharedFolder));
				return (Hashtable[])rows.ToArray(typeof(Hashtable));
			}
		}

		public bool Cancel(uint nHandle)
		{
			lock (_alTransfers)
			{
				CTransfer transfer = Find(nHandle);
				if (transfer == null) return false;
				_alTransfers.Remove(transfer);
				return true;
			}
		}

		public bool CancelAll()
		{
			return Remove(false);
		}

		public bool ClearCompleted()
		{
			return Remove(true);
		}

		/// <summary>Removes the finished transfers, or the unfinished ones.</summary>
		private bool Remove(bool bFinished)
		{
			lock (_alTransfers)
			{
				foreach (CTransfer transfer in (ArrayList)_alTransfers.Clone())
				{
					if ((string)transfer.Report(_sSharedFolder)["Status"] == "Completed" == bFinished) _alTransfers.Remove(transfer);
				}
				return true;
			}
		}

		private CTransfer Find(uint nHandle)
		{
			foreach (CTransfer transfer in _alTransfers)
			{
				if ((uint)transfer.Row["Handle"] == nHandle) return transfer;
			}
			return null;
		}

		public void Quit()
		{
			if (QuitRequested != null) QuitRequested(this, EventArgs.Empty);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>One download: it progresses at the row's bandwidth from the time it started.</summary>
		private class CTransfer
		{
			public Hashtable Row;
			public DateTime Started;
			private bool _bWritten;

			public Hashtable Report(string sSharedFolder)
			{
				long nTotal = Int64.Parse((string)Row["Size"]);
				long nSpeed = Int64.Parse((string)Row["Bandwidth"]);
				double dSeconds = (DateTime.Now - Started).TotalSeconds;
				long nDone = Math.Min(nTotal, (long)(dSeconds * nSpeed));
				string sStatus = "Downloading";
				if ((string)Row["Users"] == "0") { sStatus = "More sources needed"; nDone = 0; nSpeed = 0; }
				else if (dSeconds < 0.2) { sStatus = "Connecting"; nDone = 0; }
				else if (nDone >= nTotal) sStatus = "Completed";

				if (sStatus == "Completed" && !_bWritten)
				{
					Directory.CreateDirectory(sSharedFolder);
					File.WriteAllText(Path.Combine(sSharedFolder, (string)Row["Filename"]), Row["Title"] + " (" + nTotal + " KB)\n");
					_bWritten = true;
				}

				Hashtable report = new Hashtable();
				report["Handle"] = Row["Handle"];
				report["Title"] = Row["Title"];
				report["Filename"] = Row["Filename"];
				report["Size"] = sStatus == "Completed" ? KB(nTotal) : KB(nDone) + " / " + KB(nTotal);
				report["Speed"] = sStatus == "Completed" ? "" : nSpeed + " KB/s";
				report["Time"] = nSpeed > 0 && sStatus != "Completed" ? TimeSpan.FromSeconds((nTotal - nDone) / nSpeed).ToString() : "";
				report["Status"] = sStatus;
				return report;
			}

			private static string KB(long n)
			{
				return String.Format(CultureInfo.InvariantCulture, "{0:N0} KB", n);
			}
		}
	}
}
