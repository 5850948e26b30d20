namespace KazaaControl
{
	using System;
	using System.Collections;
	using System.Globalization;
	using KWConfig;

	/// <summary>
	/// Drives the desktop file-sharing client for the mobile site: per-session search options,
	/// searches, downloads and the transfer lists. The desktop program creates it and publishes it
	/// over .NET Remoting.
	/// </summary>
	public class CKazaaApp : MarshalByRefObject
	{
		/// <summary>The transfer lists that GetWhatsDownloading returns.</summary>
		public enum enumTransfersSet { TRANSFERS_ALL, TRANSFERS_ACTIVE, TRANSFERS_WAITING, TRANSFERS_SAME_FILE, TRANSFERS_COMPLETED };

		// The settings whose presets apply to every search; null when there are none.
		private CConfig _oConfig;
		// Where the client publishes its object.
		private string _sClientUrl;
		// One CKWrapper_SearchOptions per session ID.
		private Hashtable _htSessionOptions = Hashtable.Synchronized(new Hashtable());

		public CKazaaApp() : this(null, null)
		{
		}

		public CKazaaApp(CConfig oConfig, string sClientUrl)
		{
			_oConfig = oConfig;
			_sClientUrl = sClientUrl;
		}

		private IP2PClient Client
		{
			get { return (IP2PClient)Activator.GetObject(typeof(IP2PClient), _sClientUrl); }
		}

		public void CreateSessionSearchOptions(string sSessionID)
		{
			_htSessionOptions[sSessionID] = new CKWrapper_SearchOptions();
		}

		public void RemoveSessionSearchOptions(string sSessionID)
		{
			_htSessionOptions.Remove(sSessionID);
		}

		public CKWrapper_SearchOptions GetSessionSearchOptions(string sSessionID)
		{
			return (CKWrapper_SearchOptions)_htSessionOptions[sSessionID];
		}

		/// <summary>True when the client answers.</summary>
		public bool IsClientRunning()
		{
			try
			{
				return Client.IsRunning();
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Tells the client to close.</summary>
		public bool QuitClient()
		{
			try
			{
				Client.Quit();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Searches with the options in use for the type (a CKSearch.SearchType position) and sorts
		/// the matches in the style (a ResultDisplayStyle position). Null when the client fails.
		/// </summary>
		public ArrayList Search(string sSessionID, string sText, int nStyleIndex, int nTypeIndex)
		{
			try
			{
				ArrayList list = new ArrayList();
				foreach (Hashtable row in Client.Search(sText, nTypeIndex, GetOptionsInUse(sSessionID, nTypeIndex)))
				{
					list.Add(ToSearchMatch(row, nTypeIndex));
				}
				// The comparer reads its style from a static field.
				lock (typeof(KazaaResultComparer))
				{
					KazaaResultComparer.ResultsDisplayStyle = (byte)nStyleIndex;
					list.Sort(new KazaaResultComparer());
				}
				return list;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The session's options in use and, where a session option is not in use, the preset at
		/// the same position when that preset is in use. Everything uses none.
		/// </summary>
		private string[][] GetOptionsInUse(string sSessionID, int nTypeIndex)
		{
			ArrayList list = new ArrayList();
			if (nTypeIndex > (int)CKSearch.SearchType.SEARCH_EVERYTHING)
			{
				int nCategory = nTypeIndex - 1;
				CKWrapper_SearchOptions options = GetSessionSearchOptions(sSessionID);
				CKItemOption[] aSession = (options != null ? options : new CKWrapper_SearchOptions())[nCategory];
				CItemOption[] aPresets = _oConfig != null ? (CItemOption[])_oConfig.Details.Performance.PresetSearchOptions[nCategory] : null;

				for (int i = 0; i < aSession.Length; i++)
				{
					if (aSession[i].bBeingUsed)
					{
						list.Add(new string[] {aSession[i].sDisplayName, aSession[i].sUserInput1, aSession[i].sUserInput2});
					}
					else if (aPresets != null && aPresets[i].bBeingUsed)
					{
						list.Add(new string[] {aSession[i].sDisplayName, aPresets[i].sUserInput1, aPresets[i].sUserInput2});
					}
				}
			}
			return (string[][])list.ToArray(typeof(string[]));
		}

		/// <summary>Fills a match from a client row with the *Match method of the search type.</summary>
		private CKWrapper_SearchMatch ToSearchMatch(Hashtable row, int nTypeIndex)
		{
			CKWrapper_SearchMatch match = new CKWrapper_SearchMatch((uint)row["Handle"]);
			long nSize = Int64.Parse((string)row["Size"]);
			long nBandwidth = Int64.Parse((string)row["Bandwidth"]);
			string sSize = String.Format(CultureInfo.InvariantCulture, "{0:N0} KB", nSize);
			string sUser = row["Users"] + " Users";
			string sETA = nBandwidth > 0 ? TimeSpan.FromSeconds(nSize / nBandwidth).ToString() : "";
			string sBandwidth = nBandwidth.ToString();

			switch ((CKSearch.SearchType)nTypeIndex)
			{
				case CKSearch.SearchType.SEARCH_AUDIO:
					match.AudioMatch(Field(row, "Title"), Field(row, "Integrity"), Field(row, "Artist"), sSize, sUser, sETA, sBandwidth, Field(row, "Filename"), Field(row, "Category"), Field(row, "Album"), Field(row, "Quality"), Field(row, "Length"));
					break;
				case CKSearch.SearchType.SEARCH_VIDEO:
					match.VideoMatch(Field(row, "Title"), Field(row, "Integrity"), Field(row, "Artist"), sSize, sUser, sETA, sBandwidth, Field(row, "Type"), Field(row, "Category"), Field(row, "Filename"), Field(row, "Language"), Field(row, "Length"), Field(row, "Resolution"));
					break;
				case CKSearch.SearchType.SEARCH_IMAGES:
					match.ImageMatch(Field(row, "Title"), Field(row, "Integrity"), Field(row, "Artist"), sSize, sUser, sETA, sBandwidth, Field(row, "Type"), Field(row, "Category"), Field(row, "Filename"), Field(row, "Album"), Field(row, "Resolution"), Field(row, "Colors"));
					break;
				case CKSearch.SearchType.SEARCH_DOCUMENTS:
					match.DocumentMatch(Field(row, "Title"), Field(row, "Integrity"), Field(row, "Artist"), sSize, sUser, sETA, sBandwidth, Field(row, "Type"), Field(row, "Category"), Field(row, "Filename"), Field(row, "Language"), Field(row, "Year"), Field(row, "Version"));
					break;
				case CKSearch.SearchType.SEARCH_SOFTWARE:
					match.SoftwareMatch(Field(row, "Title"), Field(row, "Integrity"), Field(row, "Developer"), sSize, sUser, sETA, sBandwidth, Field(row, "Category"), Field(row, "Filename"), Field(row, "OS"), Field(row, "Year"), Field(row, "Version"));
					break;
				case CKSearch.SearchType.SEARCH_PLAYLISTS:
					match.PlaylistMatch(Field(row, "Title"), Field(row, "Integrity"), Field(row, "Artist"), sSize, sUser, Field(row, "Album"), sETA, sBandwidth, Field(row, "Category"), Field(row, "Filename"));
					break;
				default:
					match.EverythingMatch(Field(row, "Title"), Field(row, "Integrity"), Field(row, "Artist"), sSize, sUser, sETA, sBandwidth, Field(row, "Filename"), Field(row, "Category"), Field(row, "Media"));
					break;
			}
			return match;
		}

		/// <summary>A row's field, empty when the row lacks it.</summary>
		private static string Field(Hashtable row, string sField)
		{
			return row[sField] != null ? (string)row[sField] : "";
		}

		public bool Download(string sSessionID, uint nHandle)
		{
			try
			{
				return Client.Download(nHandle);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// ALL: every transfer; ACTIVE: downloading or connecting; WAITING: the other unfinished
		/// ones; SAME_FILE: the one with this handle; COMPLETED: the finished ones. Null when the
		/// client fails.
		/// </summary>
		public ArrayList GetWhatsDownloading(string sSessionID, enumTransfersSet enumSet, uint nHandle)
		{
			try
			{
				ArrayList list = new ArrayList();
				foreach (Hashtable row in Client.GetTransfers())
				{
					CKWrapper_DownloadingFile file = new CKWrapper_DownloadingFile((uint)row["Handle"], Field(row, "Title"), Field(row, "Filename"), Field(row, "Size"), Field(row, "Speed"), Field(row, "Time"), Field(row, "Status"));
					bool bCompleted = file.Status == CKWrapper_DownloadingFile.STATUS_COMPLETED;
					bool bActive = file.Status == CKWrapper_DownloadingFile.STATUS_DOWNLOADING || file.Status == CKWrapper_DownloadingFile.STATUS_CONNECTING;

					if (enumSet == enumTransfersSet.TRANSFERS_ALL
						|| (enumSet == enumTransfersSet.TRANSFERS_ACTIVE && bActive)
						|| (enumSet == enumTransfersSet.TRANSFERS_WAITING && !bActive && !bCompleted)
						|| (enumSet == enumTransfersSet.TRANSFERS_SAME_FILE && file.GetKazaaFileHandle() == nHandle))
					{
						list.Add(file);
					}
					else if (enumSet == enumTransfersSet.TRANSFERS_COMPLETED && bCompleted)
					{
						list.Add(file.ToCompleted());
					}
				}
				return list;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public bool CancelAllDownloads(string sSessionID)
		{
			try
			{
				return Client.CancelAll();
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool CancelThisDownload(string sSessionID, uint nHandle)
		{
			try
			{
				return Client.Cancel(nHandle);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool ClearCompleted(string sSessionID)
		{
			try
			{
				return Client.ClearCompleted();
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>A null lease keeps the published controller alive for the site.</summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
