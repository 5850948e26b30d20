namespace KWConfig
{
	using System;
	using System.Collections;

	/// <summary>Positions of the lists held in CPerformance.ContentDisplayed.</summary>
	public enum DETAILS_CONST : int
	{
		SEARCH_STYLE_BOX_INDEX = 0,
		SEARCH_TYPE_BOX_INDEX = 1,
		MAIN_MENU = 2,
		ADVANCED_OPTIONS_MENU = 3,
		SUMMARY_DISPLAY = 4,
		DETAILED_DISPLAY = 5,
		DOWNLOADS_MENU = 6,
		/// <summary>Position of Title in the SUMMARY_DISPLAY list.</summary>
		TITLE_INDEX = 0
	}

	/// <summary>Contains every setting of the application; this is the object kept in kw.cfg.</summary>
	[Serializable]
	public sealed class CConfigFile : MarshalByRefObject
	{
		/// <summary>Contains the login details.</summary>
		public CLogin Login;
		/// <summary>Contains the performance options.</summary>
		public CPerformance Performance;

		/// <summary>Fills every setting with its default value.</summary>
		public void Initialize()
		{
			Login = new CLogin();
			Login.nMaxUsers = 5;
			Login.Authentication = new CSiteAuthenticating();
			Login.Authentication.sPassword = "";
			Login.Authentication.bPasswordRequired = false;
			Login.Title = new CSiteTitle();
			Login.Title.sTitle = "Mobile Transfers";
			Login.Title.bShowTitle = true;

			Performance = new CPerformance();
			Performance.nResultsDisplayStyle = 0;
			Performance.SearchStyleBox = new CSearchStyleBox();
			Performance.SearchStyleBox.bShowStyleBox = true;
			Performance.SearchTypeBox = new CSearchTypeBox();
			Performance.SearchTypeBox.bShowTypeBox = true;
			Performance.SendResults = new CSendResults();

			// Indexed by DETAILS_CONST.
			Performance.ContentDisplayed = new ArrayList();
			Performance.ContentDisplayed.Add(Items("Best Integrity", "", "Title Ascending", "", "Title Descending", "", "Highest Bandwidth", "", "Largest Size", "", "Highest Availability", ""));
			Performance.ContentDisplayed.Add(Items("Everything", "", "Audio", "", "Video", "", "Images", "", "Documents", "", "Software", "", "Playlists", ""));
			Performance.ContentDisplayed.Add(Items("Search Options", "#Form_SearchOptionsTypeMenu", "Transfers", "#Form_TransfersMenu", "My Files", "#Form_MyFilesMenu", "Shutdown", "#Form_ShutdownMenu"));
			Performance.ContentDisplayed.Add(Items("Audio", "#Form_Audio", "Video", "#Form_Video", "Images", "#Form_Images", "Documents", "#Form_Docs", "Software", "#Form_Soft", "Playlists", "#Form_Play"));
			Performance.ContentDisplayed.Add(Items("Title", "", "Artist", "", "Size", "", "User", ""));
			Performance.ContentDisplayed.Add(Items("Title", "", "Integrity", "", "Artist", "", "Size", "", "User", "", "ETA", "", "Bandwidth", "", "Type", "", "Category", "", "Filename", "", "Language", "",
				"Length", "", "Resolution", "", "Album", "", "Media", "", "Quality", "", "Colors", "", "Date", "", "Version", "", "Developer", "", "OS", "", "Author", ""));
			Performance.ContentDisplayed.Add(Items("All", "#Form_All", "Active", "#Form_Active", "Waiting", "#Form_Waiting", "Cancel All", "#Form_CanAll"));

			// One array per search options category (audio, video, images, documents, software,
			// playlists), as long as that category's option table.
			Performance.PresetSearchOptions = new ArrayList();
			foreach (int nLength in new int[] {9, 8, 8, 9, 6, 6})
			{
				CItemOption[] aOptions = new CItemOption[nLength];
				for (int i = 0; i < nLength; i++)
				{
					aOptions[i] = new CItemOption();
					aOptions[i].sUserInput1 = "";
					aOptions[i].sUserInput2 = "";
					aOptions[i].bBeingUsed = false;
				}
				Performance.PresetSearchOptions.Add(aOptions);
			}
		}

		/// <summary>Builds a displayed list from name and ID pairs.</summary>
		private static CItemDisplayed[] Items(params string[] asNameAndID)
		{
			CItemDisplayed[] aItems = new CItemDisplayed[asNameAndID.Length / 2];
			for (int i = 0; i < aItems.Length; i++)
			{
				aItems[i] = new CItemDisplayed();
				aItems[i].sName = asNameAndID[2 * i];
				aItems[i].sID = asNameAndID[2 * i + 1];
				aItems[i].bDisplayed = true;
			}
			return aItems;
		}

		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			return(null);
		}
	}
}
