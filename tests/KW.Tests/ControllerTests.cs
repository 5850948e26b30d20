/*
 * Tests CKazaaApp against a CClient that each test creates and publishes over .NET Remoting under
 * "P2PClient" on port 18086, which is the address in URL. The constructor starts every test from
 * the same point: a deleted shared folder, a fresh client, the config reset, and session "s1"
 * created. Dispose disconnects that client so the next test can publish its own under the same
 * name. Searches go through app.Search with the session, text, display style and search type.
 * Downloads, cancels and completed-file clean-up go to the client through the file handles that a
 * search returns.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using KazaaControl;
using KWConfig;
using Xunit;

namespace KW.Tests
{
	/// <summary>CKazaaApp driving the client stand-in, hosted here over .NET Remoting.</summary>
	public class ControllerTests : IDisposable
	{
		/// <summary>
		/// The app reaches the client through this address; the port matches the channel that
		/// EnsureChannel registers.
		/// </summary>
		private const string URL = "tcp://localhost:18086/P2PClient";
		/// <summary>
		/// The client writes finished downloads into this folder.
		/// </summary>
		private static readonly string Shared = Path.Combine(Path.GetTempPath(), "kw-shared-tests");
		private readonly CKazaaApp app;
		private readonly CConfig config;
		private readonly P2PClient.CClient client;

		public ControllerTests()
		{
			EnsureChannel();
			// Deleting the folder removes files finished by earlier tests, so the completed list
			// starts empty.
			if (Directory.Exists(Shared)) Directory.Delete(Shared, true);
			// A fresh client for each test.
			client = new P2PClient.CClient(AppDomain.CurrentDomain.BaseDirectory, Shared);
			// Publishes the object under the same URI that URL names, so the app's calls reach
			// this test's client.
			RemotingServices.Marshal(client, "P2PClient");
			config = new CConfig();
			// Reset clears preset search options that another test may have set in kw.cfg; presets
			// narrow searches, as the options test shows.
			config.Reset();
			app = new CKazaaApp(config, URL);
			// Searches and transfers are made for session "s1".
			app.CreateSessionSearchOptions("s1");
		}

		/// <summary>The tests' one channel: it serves the client stand-in hosted here and reaches the others.</summary>
		internal static void EnsureChannel()
		{
			// A second TcpChannel on the same port would fail to register, so the first
			// registration is kept for the whole process; DesktopTests calls this too.
			if (ChannelServices.RegisteredChannels.Length > 0) return;
			Hashtable props = new Hashtable();
			props["port"] = 18086;
			ChannelServices.RegisterChannel(new TcpChannel(props, null, null), false);
		}

		public void Dispose()
		{
			// Frees the "P2PClient" name for the next test's client.
			RemotingServices.Disconnect(client);
			File.Delete(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "kw.cfg"));
		}

		private static string[] Titles(ArrayList matches)
		{
			string[] titles = new string[matches.Count];
			for (int i = 0; i < titles.Length; i++) titles[i] = ((CKWrapper_SearchMatch)matches[i]).Title;
			return titles;
		}

		private ArrayList Search(int nStyle, int nType)
		{
			// Empty search text, so the result depends only on the style, the type and the options
			// in force.
			return app.Search("s1", "", nStyle, nType);
		}

		[Fact]
		public void SessionSearchOptionsAreCreatedHandedOutAndRemoved()
		{
			CKWrapper_SearchOptions options = app.GetSessionSearchOptions("s1");
			Assert.NotNull(options);
			options[CKWrapper_SearchOptions.OPTIONS_AUDIO][0].bBeingUsed = true;
			// The change made through the earlier call is seen on a new call, so the app hands out
			// the session's own option objects.
			Assert.True(app.GetSessionSearchOptions("s1")[CKWrapper_SearchOptions.OPTIONS_AUDIO][0].bBeingUsed);
			Assert.Null(app.GetSessionSearchOptions("s2"));

			app.RemoveSessionSearchOptions("s1");
			Assert.Null(app.GetSessionSearchOptions("s1"));
		}

		[Fact]
		public void SearchFillsMatchesOfTheTypeSortedInTheStyle()
		{
			// The search for "a" with the audio type returns four audio titles, sorted by title.
			ArrayList matches = app.Search("s1", "a", (int)KazaaResults.ResultDisplayStyle.TitleAscending, (int)CKSearch.SearchType.SEARCH_AUDIO);

			Assert.Equal(new[] {"Blue Train", "Chanson Douce", "Quick Tune", "Rock Anthem"}, Titles(matches));
			CKWrapper_SearchMatch first = (CKWrapper_SearchMatch)matches[0];
			Assert.Equal("4,200 KB", first.Size);
			Assert.Equal("12 Users", first.User);
			Assert.Equal("192 kbps", first.Quality);
			Assert.Equal("Night Songs", first.Album);
			// Audio matches leave the video-only field at NOT_SET.
			Assert.Equal(CKWrapper_SearchMatch.NOT_SET, first.Resolution);

			// The uppercase text still finds the title, so matching ignores case; style 0 with
			// type 0 searches every kind of file.
			Assert.Equal("Mountain Chase", Titles(app.Search("s1", "MOUNTAIN", 0, 0))[0]);
			Assert.Equal("Video", ((CKWrapper_SearchMatch)app.Search("s1", "mountain", 0, 0)[0]).Media);
			// With the video type and LargestSize, the three videos come back largest first.
			Assert.Equal(new[] {"Mountain Chase", "Ocean Life", "Funny Cats"}, Titles(Search((int)KazaaResults.ResultDisplayStyle.LargestSize, (int)CKSearch.SearchType.SEARCH_VIDEO)));
			Assert.Equal("Star Studio", ((CKWrapper_SearchMatch)Search(0, (int)CKSearch.SearchType.SEARCH_SOFTWARE)[0]).Developer);
		}

		[Fact]
		public void OptionsNarrowTheSearchAndAPresetYieldsToTheSessionOption()
		{
			CKItemOption[] audio = app.GetSessionSearchOptions("s1")[CKWrapper_SearchOptions.OPTIONS_AUDIO];
			audio[CKWrapper_SearchOptions.ITEM_OA_YEAR].bBeingUsed = true;
			audio[CKWrapper_SearchOptions.ITEM_OA_YEAR].sUserInput1 = "1990";
			audio[CKWrapper_SearchOptions.ITEM_OA_YEAR].sUserInput2 = "2005";
			// Only the session's year option is in use here, and it keeps two of the four audio
			// titles.
			Assert.Equal(new[] {"Blue Train", "Rock Anthem"}, Titles(Search(1, 1)));

			audio[CKWrapper_SearchOptions.ITEM_OA_YEAR].bBeingUsed = false;
			audio[CKWrapper_SearchOptions.ITEM_OA_QUALITY].bBeingUsed = true;
			audio[CKWrapper_SearchOptions.ITEM_OA_QUALITY].sUserInput1 = "2";
			audio[CKWrapper_SearchOptions.ITEM_OA_QUALITY].sUserInput2 = "4";
			Assert.Equal(new[] {"Blue Train", "Quick Tune"}, Titles(Search(1, 1)));
			// The quality option is switched off before the preset test, so only the category
			// decides the next two searches.
			audio[CKWrapper_SearchOptions.ITEM_OA_QUALITY].bBeingUsed = false;

			// Category position 3 is Jazz in the client's list.
			CItemOption preset = ((CItemOption[])config.Details.Performance.PresetSearchOptions[CKWrapper_SearchOptions.OPTIONS_AUDIO])[CKWrapper_SearchOptions.ITEM_OA_CATEGORY];
			preset.bBeingUsed = true;
			preset.sUserInput1 = "3";
			// The preset category narrows the search while the session's own category option is
			// not in use.
			Assert.Equal(new[] {"Blue Train"}, Titles(Search(1, 1)));

			audio[CKWrapper_SearchOptions.ITEM_OA_CATEGORY].bBeingUsed = true;
			audio[CKWrapper_SearchOptions.ITEM_OA_CATEGORY].sUserInput1 = "5";
			// Once the session's category is in use, its value 5 replaces the preset's 3 and gives
			// a different title.
			Assert.Equal(new[] {"Rock Anthem"}, Titles(Search(1, 1)));

			// Everything applies no option.
			Assert.Equal(18, Search(0, 0).Count);
		}

		/// <summary>
		/// Finds a file handle by searching everything for an exact title; it throws when no match
		/// has that title.
		/// </summary>
		private uint Handle(string sTitle)
		{
			foreach (CKWrapper_SearchMatch match in Search(0, 0))
				if (match.Title == sTitle) return match.GetKazaaFileHandle();
			throw new InvalidOperationException(sTitle);
		}

		[Fact]
		public void DownloadHandsTheHandleToTheClientAndRefusesAnUnknownOne()
		{
			Assert.True(app.Download("s1", Handle("Funny Cats")));
			// 999 is not a handle from any search, so the client refuses it.
			Assert.False(app.Download("s1", 999));

			CKWrapper_DownloadingFile file = (CKWrapper_DownloadingFile)Assert.Single(app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_ALL, 0));
			Assert.Equal("funny_cats.mpg", file.Filename);
		}

		[Fact]
		public void TransferListsSplitByStatusAndAFinishedDownloadIsCompleted()
		{
			app.Download("s1", Handle("Mountain Chase"));
			app.Download("s1", Handle("Chanson Douce"));
			app.Download("s1", Handle("Quick Tune"));
			// The wait lets the client's transfers progress: afterwards one download is active,
			// one is waiting and one has finished.
			Thread.Sleep(700);

			Assert.Equal(3, app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_ALL, 0).Count);
			CKWrapper_DownloadingFile active = (CKWrapper_DownloadingFile)Assert.Single(app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_ACTIVE, 0));
			Assert.Equal("Mountain Chase", active.Title);
			Assert.Equal(CKWrapper_DownloadingFile.STATUS_DOWNLOADING, active.Status);
			CKWrapper_DownloadingFile waiting = (CKWrapper_DownloadingFile)Assert.Single(app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_WAITING, 0));
			Assert.Equal(CKWrapper_DownloadingFile.STATUS_MORESOURCES, waiting.Status);
			// TRANSFERS_SAME_FILE uses the handle argument to return only transfers of that file.
			CKWrapper_DownloadingFile same = (CKWrapper_DownloadingFile)Assert.Single(app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_SAME_FILE, active.GetKazaaFileHandle()));
			Assert.Equal("Mountain Chase", same.Title);

			CKWrapper_CompletedFile done = (CKWrapper_CompletedFile)Assert.Single(app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_COMPLETED, 0));
			Assert.Equal("Quick Tune", done.Title);
			Assert.Equal("Audio", done.Type);
			Assert.Equal("90 KB", done.Size);
			// A finished download is written into the shared folder under its file name.
			Assert.True(File.Exists(Path.Combine(Shared, "quick_tune.mp3")));
		}

		[Fact]
		public void CancelOneCancelAllAndClearCompleted()
		{
			uint nMountain = Handle("Mountain Chase");
			app.Download("s1", nMountain);
			app.Download("s1", Handle("Chanson Douce"));
			app.Download("s1", Handle("Quick Tune"));
			Thread.Sleep(500);

			// Cancelling an unknown handle fails and leaves the transfer lists as they were.
			Assert.False(app.CancelThisDownload("s1", 999));
			Assert.True(app.CancelThisDownload("s1", nMountain));
			Assert.Equal(2, app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_ALL, 0).Count);

			// Cancelling everything empties the waiting list but keeps the completed file, which
			// only ClearCompleted removes.
			Assert.True(app.CancelAllDownloads("s1"));
			Assert.Empty(app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_WAITING, 0));
			Assert.Single(app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_COMPLETED, 0));

			Assert.True(app.ClearCompleted("s1"));
			Assert.Empty(app.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_ALL, 0));
		}

		[Fact]
		public void AClientThatDoesNotAnswerGivesNullAndFalse()
		{
			// Nothing listens on port 18087; every call on this app returns null or false instead
			// of throwing.
			CKazaaApp lost = new CKazaaApp(config, "tcp://localhost:18087/P2PClient");

			Assert.False(lost.IsClientRunning());
			Assert.True(app.IsClientRunning());
			Assert.Null(lost.Search("s1", "a", 0, 0));
			Assert.Null(lost.GetWhatsDownloading("s1", CKazaaApp.enumTransfersSet.TRANSFERS_ALL, 0));
			Assert.False(lost.Download("s1", 1));
			Assert.False(lost.CancelAllDownloads("s1"));
			Assert.False(lost.ClearCompleted("s1"));
		}
	}
}
