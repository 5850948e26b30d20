/*
 * Checks the search option tables and the match and transfer records on their own, without a
 * running program. The tests cover the table sizes and constants, and how the records trim values,
 * put NOT_SET in place of blanks, map display field names to properties and derive a type from a
 * file extension. They also check how a record appends itself to a text file.
 */
using System.IO;
using KazaaControl;
using Xunit;

namespace KW.Tests
{
	/// <summary>The search option tables and the result records.</summary>
	public class RecordTests
	{
		[Fact]
		public void OptionTablesFollowTheCategoryConstants()
		{
			CKWrapper_SearchOptions options = new CKWrapper_SearchOptions();

			int[] lengths = new int[6];
			for (int i = 0; i < 6; i++) lengths[i] = options[i].Length;
			// Categories 0 to 5 hold 9, 8, 8, 9, 6 and 6 options, in that order.
			Assert.Equal(new[] {9, 8, 8, 9, 6, 6}, lengths);
			Assert.Equal(CKWrapper_SearchOptions.OPTIONS_SOFTWARE, (byte)CKWrapper_SearchOptions.OptionsIndexes.SOFTWARE);

			CKItemOption year = options[CKWrapper_SearchOptions.OPTIONS_AUDIO][CKWrapper_SearchOptions.ITEM_OA_YEAR];
			Assert.Equal(CKWrapper_SearchOptions.FORM_YEAR, year.sID);
			Assert.Equal(CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_BOTH, year.byEntryType);
			Assert.Equal(CKWrapper_SearchOptions.SUBCAT_OS, options[CKWrapper_SearchOptions.OPTIONS_SOFTWARE][CKWrapper_SearchOptions.ITEM_OS_OS].sDisplayName);
			Assert.Equal(CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_BOTH, options[CKWrapper_SearchOptions.OPTIONS_VIDEO][CKWrapper_SearchOptions.ITEM_OV_RESOLUTION].byEntryType);

			// The indexer hands out the stored table, so a change stays in the object.
			options[CKWrapper_SearchOptions.OPTIONS_PLAYLISTS][0].bBeingUsed = true;
			Assert.True(options[CKWrapper_SearchOptions.OPTIONS_PLAYLISTS][0].bBeingUsed);
		}

		[Fact]
		public void SearchMatchTrimsFillsNotSetAndMapsFieldNames()
		{
			// The handle 26 appears as 0x1A in the ToString output checked below.
			CKWrapper_SearchMatch match = new CKWrapper_SearchMatch(26);
			// Leading and trailing spaces are trimmed, and blank fields read back as NOT_SET.
			match.AudioMatch(" Song ", "Excellent", "", "1,234 KB", "3 Users", "00:10", "50", "song.mp3", "Rock", "Album", "128 kbps", "3:00");

			Assert.Equal("Song", match.Title);
			Assert.Equal(CKWrapper_SearchMatch.NOT_SET, match.Artist);
			Assert.Equal(CKWrapper_SearchMatch.NOT_SET, match.Media);

			match["Media Type"] = " Audio ";
			match["Colours"] = "256";
			// A value that trims to empty reads back as NOT_SET, and the "Colours" spelling
			// reaches the Colors property.
			match["Album"] = "   ";
			Assert.Equal("Audio", match["Media Type"]);
			Assert.Equal("256", match.Colors);
			Assert.Equal(CKWrapper_SearchMatch.NOT_SET, match["Album"]);
			// An unknown field name reads as null rather than throwing.
			Assert.Null(match["NoSuchField"]);
			Assert.StartsWith("HTREEITEM: 0x1A\tTitle: Song", match.ToString());
			// A record with handle 0 prints only "[EMPTY]".
			Assert.Equal("[EMPTY]", new CKWrapper_SearchMatch(0).ToString());
		}

		[Fact]
		public void ToStringFileAppendsALinePerCallWithItsPrefix()
		{
			string path = Path.GetTempFileName();
			CKWrapper_DownloadingFile file = new CKWrapper_DownloadingFile(1, "T", "t.avi", "1 KB", "2 KB/s", "00:01", "Downloading");

			// Each call appends one line, with the optional prefix and a tab ahead of the record's
			// text. The temp file starts empty, so two calls give exactly two lines.
			file.ToString_File(path, "first");
			file.ToString_File(path);

			string[] lines = File.ReadAllLines(path);
			File.Delete(path);
			Assert.Equal(2, lines.Length);
			Assert.Equal("first\t" + file.ToString(), lines[0]);
			Assert.Equal(file.ToString(), lines[1]);
		}

		[Fact]
		public void DownloadingFileBecomesACompletedFileTypedByItsExtension()
		{
			// The upper-case extension still maps to Video, and the empty speed reads as NOT_SET.
			CKWrapper_DownloadingFile file = new CKWrapper_DownloadingFile(7, " Clip ", "clip.AVI", "10 KB", "", "", "Completed");
			file["Time Remaining"] = "00:00";
			file["Downloaded/Total Size"] = "20 KB";

			Assert.Equal("00:00", file.Time);
			Assert.Equal(CKWrapper_DownloadingFile.NOT_SET, file.Speed);
			Assert.Equal("Video", file.GetKazaaFileType());

			// The completed record keeps the handle and takes the trimmed title. Its size is the
			// last value set for Downloaded/Total Size, here 20 KB rather than the constructor's
			// 10 KB.
			CKWrapper_CompletedFile done = file.ToCompleted();
			Assert.Equal(7u, done.GetKazaaFileHandle());
			Assert.Equal("Clip", done.Title);
			Assert.Equal("20 KB", done.Size);
			Assert.Equal("Video", done.Type);

			// Setting the file name recomputes the type: .pdf gives Documents, and a name with no
			// extension gives Other.
			done["Filename"] = "notes.pdf";
			Assert.Equal("Documents", done.Type);
			done["Filename"] = "noextension";
			Assert.Equal("Other", done.Type);
		}
	}
}
