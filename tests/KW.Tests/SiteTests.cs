/*
 * Drives the mobile site end to end as a phone would and checks the running desktop program behind
 * it. Phone is an HTTP client with its own cookie jar; it keeps the last page it got, follows
 * links by their text and posts the form with its view state. SiteFixture starts and stops the
 * site through run-site.sh in a private run directory. It also starts a copy of the desktop
 * program with written settings and hands out remote proxies to that program's CConfig and
 * CKazaaApp objects. One fixture serves every test in the class, so tests that lower the user
 * limit or require a password put the value back in a finally block, and StartSite drops old
 * sessions where a test needs an empty site.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using KazaaControl;
using KWConfig;
using Xunit;

namespace KW.Tests
{
	/// <summary>A phone's browser: keeps its session cookie, follows links and posts the shown form.</summary>
	public class Phone
	{
		/// <summary>
		/// Every post goes to this one page, and Get resolves relative links against it.
		/// </summary>
		public const string Url = "http://127.0.0.1:8080/MobileWebForm.aspx";
		/// <summary>
		/// Holds the ASP.NET session cookie, so each Phone is one session and its requests stay in
		/// it.
		/// </summary>
		private readonly CookieContainer cookies = new CookieContainer();
		private readonly string userAgent;
		/// <summary>
		/// The body of the last response; Follow, Post and Shows all act on the page that the
		/// previous call fetched.
		/// </summary>
		public string Html = "";

		public Phone(string sUserAgent = "Mozilla/5.0 (Linux; Android 10; Phone) Mobile Safari")
		{
			userAgent = sUserAgent;
		}

		public string SessionID
		{
			// Reads the session cookie, so it needs a response that has set that cookie first.
			get { return cookies.GetCookies(new Uri(Url))["ASP.NET_SessionId"].Value; }
		}

		public Phone Get(string sUrl = Url)
		{
			return Send((HttpWebRequest)WebRequest.Create(new Uri(new Uri(Url), sUrl)), null);
		}

		/// <summary>Follows the link with this text.</summary>
		public Phone Follow(string sText)
		{
			// The link text is HTML-encoded before matching because the page renders it encoded;
			// only a bare anchor of the form <a href="...">text</a> matches, and the first one
			// wins.
			Match link = Regex.Match(Html, "<a href=\"([^\"]*)\">" + Regex.Escape(HttpUtility.HtmlEncode(sText)) + "</a>");
			Assert.True(link.Success, "no link " + sText + " in " + Html);
			// The href is decoded because an ampersand in its query string is rendered as &amp;.
			return Get(HttpUtility.HtmlDecode(link.Groups[1].Value));
		}

		/// <summary>Posts the shown form with these name=value pairs (a button's name and text among them).</summary>
		public Phone Post(params string[] asFields)
		{
			// Sends back the page's view state first, or an empty value if the page has none. Each
			// field must contain '='; splitting into at most two parts lets the value itself
			// contain '='.
			StringBuilder body = new StringBuilder("__VIEWSTATE=" + Regex.Match(Html, "name=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value);
			foreach (string sField in asFields)
			{
				string[] pair = sField.Split(new char[] {'='}, 2);
				body.Append("&" + HttpUtility.UrlEncode(pair[0]) + "=" + HttpUtility.UrlEncode(pair[1]));
			}
			// Posts always go to Url, whatever the page's form action says.
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			return Send(request, Encoding.UTF8.GetBytes(body.ToString()));
		}

		private Phone Send(HttpWebRequest request, byte[] body)
		{
			request.UserAgent = userAgent;
			request.CookieContainer = cookies;
			request.Timeout = 60000;
			request.KeepAlive = false;
			if (body != null)
			{
				using (Stream stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
			}
			// An error status makes GetResponse throw WebException rather than fill Html, which
			// StartSite catches while it waits.
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				Html = reader.ReadToEnd();
			}
			return this;
		}

		public bool Shows(string sText)
		{
			// Encodes the text as the page shows it, so a question containing '&' matches its
			// '&amp;' form.
			return Html.Contains(HttpUtility.HtmlEncode(sText));
		}
	}

	/// <summary>Serves the site (run-site.sh) for the site's tests and runs the desktop program it reaches.</summary>
	public class SiteFixture : IDisposable
	{
		/// <summary>
		/// Five levels up from the test output folder, where run-site.sh lives.
		/// </summary>
		internal static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));
		/// <summary>
		/// A unique folder for each fixture, passed to the script as RUN_DIR.
		/// </summary>
		private readonly string runDir = Path.Combine(Path.GetTempPath(), "kw-site-" + Guid.NewGuid().ToString("N"));
		public Process Desktop;
		public StringWriter DesktopOutput;
		public string DesktopFolder;

		public SiteFixture()
		{
			ControllerTests.EnsureChannel();
			StartSite();
		}

		/// <summary>Starts the site afresh, with no sessions, and waits until its page answers.</summary>
		public void StartSite()
		{
			RunScript("stop");
			// Stopping before starting means a test gets a site with no sessions left from earlier
			// tests.
			RunScript("");
			// The first request compiles the page; its phone logs out again where it gets in.
			for (int i = 0; i < 60; i++)
			{
				try
				{
					Phone phone = new Phone().Get();
					if (phone.Shows("Search for:")) phone.Follow("Logout");
					return;
				}
				catch (WebException e)
				{
					// An error response holds its connection until closed.
					if (e.Response != null) e.Response.Close();
					Thread.Sleep(1000);
				}
			}
		}

		private void RunScript(string sArgs)
		{
			ProcessStartInfo info = new ProcessStartInfo("sh", Path.Combine(Root, "run-site.sh") + " " + sArgs);
			info.UseShellExecute = false;
			// Sets the run folder for both the start and the stop call, so stop finds the site
			// that start made.
			info.EnvironmentVariables["RUN_DIR"] = runDir;
			Process.Start(info).WaitForExit();
		}

		public CConfig Config
		{
			// Each read makes a new remote proxy on port 8085, the port the desktop copy is given;
			// the tests expect changes made through it to reach the running program.
			get { return (CConfig)Activator.GetObject(typeof(CConfig), "tcp://localhost:8085/CConfig"); }
		}

		public CKazaaApp App
		{
			get { return (CKazaaApp)Activator.GetObject(typeof(CKazaaApp), "tcp://localhost:8085/CKazaaApp"); }
		}

		/// <summary>Starts the desktop program on the site's ports, unless it runs, with room for many sessions.</summary>
		public void EnsureDesktop()
		{
			// The program is reused across tests and started again only once it has exited, as the
			// shutdown tests make it do.
			if (Desktop != null && !Desktop.HasExited) return;
			DesktopFolder = DesktopTests.DesktopCopy(8085);
			CConfigFile settings = new CConfigFile();
			settings.Initialize();
			// A high limit keeps the many logins across the tests from being refused; the tests
			// that lower it put 1000 back.
			settings.Login.nMaxUsers = 1000;
			// The settings file is written before the program is started.
			using (FileStream fs = File.Create(Path.Combine(DesktopFolder, "kw.cfg"))) new BinaryFormatter().Serialize(fs, settings);
			DesktopOutput = new StringWriter();
			Desktop = DesktopTests.Run(DesktopFolder, "ConfigurationsWindow.exe", "", DesktopOutput);
			// Returns only once the program's output shows "Online".
			DesktopTests.WaitFor(DesktopOutput, "Online", 30);
		}

		public void StopDesktop()
		{
			// The client holds the program's output open, so only a wait with a limit returns.
			Process.Start("pkill", "-f P2PClient.exe").WaitForExit();
			// Kills the program only if it still runs; after a shutdown test it has already
			// exited.
			if (Desktop != null && !Desktop.HasExited)
			{
				Desktop.Kill();
				Desktop.WaitForExit(10000);
			}
		}

		public void Dispose()
		{
			// Stops the desktop program before the site.
			StopDesktop();
			RunScript("stop");
		}
	}

	/// <summary>The mobile site end to end, over HTTP with a phone's user agent.</summary>
	public class SiteTests : IClassFixture<SiteFixture>
	{
		private readonly SiteFixture site;

		public SiteTests(SiteFixture fixture)
		{
			site = fixture;
			// Restarts the desktop program if an earlier test shut it down or stopped it.
			site.EnsureDesktop();
		}

		private Phone LoggedIn()
		{
			// With no password required, a new phone's first GET lands on the search page; the
			// page is shown if the check fails.
			Phone phone = new Phone().Get();
			Assert.True(phone.Shows("Search for:"), phone.Html);
			return phone;
		}

		[Fact]
		public void GatesNotOnlineNotMobileTooManyUsersAndPassword()
		{
			// With nMaxUsers at 2 on a site with no sessions, the second phone gets in and the third is refused.
			site.StartSite();
			site.Config.Details.Login.nMaxUsers = 2;
			try
			{
				LoggedIn();
				LoggedIn();
				Assert.True(new Phone().Get().Shows("Too many users"));
			}
			finally
			{
				site.Config.Details.Login.nMaxUsers = 1000;
			}

			// A desktop browser's user agent gets a page with kw.jpg instead of the search page.
			Assert.Contains("kw.jpg", new Phone("Mozilla/5.0 (X11; Linux x86_64) Firefox/120.0").Get().Html);

			CSiteAuthenticating authentication = site.Config.Details.Login.Authentication;
			authentication.sPassword = "secret";
			authentication.bPasswordRequired = true;
			try
			{
				// Only bPasswordRequired is set back afterwards; sPassword stays "secret" for
				// later tests.
				Phone phone = new Phone().Get();
				Assert.Contains("tbPassword", phone.Html);
				Assert.False(phone.Shows("Wrong password"));
				// A switch to another form, as the menus' links post it, is not raised before the password is given.
				phone.Post("__EVENTTARGET=Form_Password", "__EVENTARGUMENT=Form_ShutdownMenu");
				Assert.Contains("tbPassword", phone.Html);
				// A button click is posted as the button's name with its text.
				phone.Post("tbPassword=guess", "cmdPass=Login");
				Assert.True(phone.Shows("Wrong password, try again."));
				phone.Post("tbPassword=secret", "cmdPass=Login");
				Assert.True(phone.Shows("Search for:"));
			}
			finally
			{
				authentication.bPasswordRequired = false;
			}

			// With the program stopped, the site reports that it is not online; the next test's
			// constructor starts the program again.
			site.StopDesktop();
			Assert.True(new Phone().Get().Shows("The service is not online."));
		}

		[Fact]
		public void SearchRefusesEmptyTextListsMatchesAndDownloadsOne()
		{
			Phone phone = LoggedIn();
			Assert.True(phone.Shows("Mobile Transfers"));
			// A search text of a single space counts as empty.
			phone.Post("tbSearchFor= ", "slSearchStyle=0", "slSearchType=0", "cmdSearchNow=Search");
			Assert.True(phone.Shows("Enter the text to search for."));

			phone.Post("tbSearchFor=a", "slSearchStyle=1", "slSearchType=1", "cmdSearchNow=Search");
			// The count is shown with two digits, and the matches are listed with Blue Train
			// before Rock Anthem.
			Assert.True(phone.Shows("04 Matches"));
			Assert.True(phone.Html.IndexOf("Blue Train") < phone.Html.IndexOf("Rock Anthem"));

			phone.Follow("Blue Train");
			Assert.True(phone.Shows("Album: Night Songs"));
			// An audio match's details have no Resolution line.
			Assert.False(phone.Shows("Resolution:"));
			phone.Follow("Download");
			Assert.True(phone.Shows("Downloading:"));
			Assert.Contains("Blue Train", phone.Html);

			// Checks through the program that the download started, then cancels all downloads so
			// that the later tests start with no downloads.
			Assert.Contains(site.App.GetWhatsDownloading("", CKazaaApp.enumTransfersSet.TRANSFERS_ALL, 0).ToArray(), f => ((CKWrapper_DownloadingFile)f).Title == "Blue Train");
			site.App.CancelAllDownloads("");
		}
			/// <summary>
			/// Opens Search Options and then the given type from the current page, and checks that
			/// the heading names that type.
			/// </summary>
			private Phone OptionsMenu(Phone phone, string sType)
		{
			phone.Follow("Search Options").Follow(sType);
			Assert.True(phone.Shows(sType + " Options"), phone.Html);
			return phone;
		}

		[Fact]
		public void SearchOptionsAddReviewRemoveResetAndApply()
		{
			// A Year preset is set in the program's config before login; a new session's audio
			// options then show it, and Reset brings it back.
			CItemOption yearPreset = ((CItemOption[])site.Config.Details.Performance.PresetSearchOptions[CKWrapper_SearchOptions.OPTIONS_AUDIO])[CKWrapper_SearchOptions.ITEM_OA_YEAR];
			yearPreset.sUserInput1 = "1990";
			yearPreset.sUserInput2 = "2005";
			yearPreset.bBeingUsed = true;
			try
			{
				Phone phone = OptionsMenu(LoggedIn(), "Audio");
				phone.Follow("Add").Follow("Category");
				Assert.Contains("slCategoryAudio", phone.Html);
				Assert.DoesNotContain("slCategoryVideo", phone.Html);
				// Category value 3 is shown as Jazz in the review.
				phone.Post("slCategoryAudio=3", "cmdAcceptCategory=Accept");
				// The artist is stored trimmed, so it reviews as "quartet".
				phone.Follow("Artist").Post("tbArtist= quartet ", "cmdAcceptArtist=Accept");
				phone.Follow("Back").Follow("Review");
				Assert.True(phone.Shows("Category: Jazz"), phone.Html);
				Assert.True(phone.Shows("Artist: quartet"));
				Assert.True(phone.Shows("Year: 1990 2005"));

				// Three Backs lead back to the search page.
				phone.Follow("Back").Follow("Back").Follow("Back");
				phone.Post("tbSearchFor=a", "slSearchStyle=0", "slSearchType=1", "cmdSearchNow=Search");
				// With the Jazz category and the artist filter set, the search gives a single
				// match.
				Assert.True(phone.Shows("01 Matches"), phone.Html);
				Assert.Contains("Blue Train", phone.Html);

				phone.Follow("Back");
				OptionsMenu(phone, "Audio").Follow("Remove");
				Assert.True(phone.Shows("Category: Jazz"));
				// The list shows the options in use in table order: Artist, then Category.
				phone.Post("slRemove=1", "cmdRemove=Remove");
				// Removing position 1 removes Category and leaves Artist.
				phone.Follow("Review");
				Assert.False(phone.Shows("Category: Jazz"));
				Assert.True(phone.Shows("Artist: quartet"));

				phone.Follow("Back").Follow("Reset");
				Assert.True(phone.Shows("Reset Audio option fields?"));
				// Reset drops the options added in the session but keeps the Year taken from the
				// preset.
				phone.Post("cmdReset=Reset").Follow("Review");
				Assert.False(phone.Shows("Artist: quartet"));
				Assert.True(phone.Shows("Year: 1990 2005"));
			}
			finally
			{
				// Only bBeingUsed is set back; the year inputs stay in the preset.
				yearPreset.bBeingUsed = false;
			}
		}

		private uint Handle(string sTitle)
		{
			// Returns the handle of the first match for the title, and throws with the title if
			// the search finds none.
			foreach (CKWrapper_SearchMatch match in site.App.Search("", sTitle, 0, 0)) return match.GetKazaaFileHandle();
			throw new InvalidOperationException(sTitle);
		}

		[Fact]
		public void TransferListsRefreshCancelCompletedAndClear()
		{
			site.App.Download("", Handle("Mountain Chase"));
			site.App.Download("", Handle("Chanson Douce"));
			site.App.Download("", Handle("Quick Tune"));
			// Gives the program a moment to register the three downloads before the lists are
			// read.
			Thread.Sleep(500);

			Phone phone = LoggedIn().Follow("Transfers").Follow("Downloads");
			Assert.True(phone.Follow("All").Shows("03 Files"));
			phone.Follow("Back");
			// Of the three, Mountain Chase is active, Chanson Douce waits and Quick Tune shows
			// under Completed.
			Assert.True(phone.Follow("Active").Shows("01 Files"));
			Assert.Contains("Mountain Chase", phone.Html);
			phone.Follow("Back").Follow("Waiting");
			Assert.True(phone.Shows("01 Files"));
			Assert.Contains("Chanson Douce", phone.Html);

			phone.Follow("Back").Follow("All").Follow("Mountain Chase");
			// The details page lacks the title until Refresh is followed, which then shows the
			// status.
			Assert.False(phone.Shows("Title: Mountain Chase"));
			phone.Follow("Refresh");
			Assert.True(phone.Shows("Status: Downloading"), phone.Html);
			phone.Follow("Preview");
			Assert.True(phone.Shows("No preview on this device."));
			phone.Follow("Back").Follow("Mountain Chase").Follow("Cancel");
			// Cancelling one download leaves 02 files in the list.
			phone.Post("cmdCancelDownload=Cancel it");
			Assert.True(phone.Shows("02 Files"), phone.Html);

			phone.Follow("Back").Follow("Cancel All").Post("cmdCancelDownloads=Cancel all");
			// After Cancel All, the program has no waiting downloads left.
			Assert.Empty(site.App.GetWhatsDownloading("", CKazaaApp.enumTransfersSet.TRANSFERS_WAITING, 0));

			phone.Follow("Back").Follow("Completed").Follow("Show completed");
			Assert.True(phone.Shows("01 Files"));
			phone.Follow("Quick Tune");
			// The completed file's type is Audio.
			Assert.True(phone.Shows("Type: Audio"));
			phone.Follow("Play/View");
			Assert.True(phone.Shows("This device cannot play or view the file."));

			phone.Follow("Back").Follow("Back").Follow("Clear completed").Post("cmdClearCompleted=Clear");
			Assert.True(phone.Shows("Show completed"));
			// Clearing completed files leaves the program's list of all transfers empty.
			Assert.Empty(site.App.GetWhatsDownloading("", CKazaaApp.enumTransfersSet.TRANSFERS_ALL, 0));
		}

		[Theory]
		[InlineData("Shutdown program", "Shutdown KW?", "CLOSE_KW")]
		[InlineData("Shutdown client and program", "Shutdown Kazaa & KW?", "CLOSE_KAZAA")]
		[InlineData("Shutdown system", "Shutdown entire system?", "CLOSE_SYSTEM")]
		public void EachShutdownIsConfirmedReachesTheProgramAndSaysGoodbye(string sChoice, string sQuestion, string sStyle)
		{
			Phone phone = LoggedIn().Follow("Shutdown").Follow(sChoice);
			Assert.True(phone.Shows(sQuestion), phone.Html);
			phone.Post("cmdShutdown=Yes");
			Assert.True(phone.Shows("Goodbye."));

			// The program prints the requested style and then has to exit within 15 seconds.
			DesktopTests.WaitFor(site.DesktopOutput, "Shutdown requested: " + sStyle, 10);
			Assert.True(site.Desktop.WaitForExit(15000));
			if (sStyle == "CLOSE_KAZAA") DesktopTests.WaitFor(site.DesktopOutput, "P2PClient stand-in closed", 10);
			// A system shutdown leaves its request in a log file in the program's folder.
			if (sStyle == "CLOSE_SYSTEM") Assert.True(File.Exists(Path.Combine(site.DesktopFolder, "shutdown-requests.log")));
			// Stops what is left, such as the client, so that the next test starts the program
			// afresh.
			site.StopDesktop();
		}

		[Fact]
		public void EachSessionGetsItsOwnSearchOptionsUntilItLogsOut()
		{
			// Two phones fill a fresh site; a logout ends its session, so its place and its options go.
			site.StartSite();
			site.Config.Details.Login.nMaxUsers = 2;
			try
			{
				Phone first = LoggedIn();
				Phone second = LoggedIn();
				string sFirstID = first.SessionID;
				Assert.NotEqual(sFirstID, second.SessionID);

				// Options are kept per session ID, so a change to the first phone's options leaves
				// the second phone's options unchanged.
				CKWrapper_SearchOptions options = site.App.GetSessionSearchOptions(sFirstID);
				Assert.NotNull(options);
				options[CKWrapper_SearchOptions.OPTIONS_VIDEO][0].bBeingUsed = true;
				Assert.False(site.App.GetSessionSearchOptions(second.SessionID)[CKWrapper_SearchOptions.OPTIONS_VIDEO][0].bBeingUsed);

				first.Follow("Logout");
				Assert.True(first.Shows("You are logged out."));
				// After logout, the first session has no options left.
				Assert.Null(site.App.GetSessionSearchOptions(sFirstID));
				// The place freed by the logout lets a third phone in under the limit of 2.
				LoggedIn();
			}
			finally
			{
				site.Config.Details.Login.nMaxUsers = 1000;
			}
		}
	}
}
