/*
 * Checks that CConfig builds default settings, writes them to kw.cfg beside the running exe, reads
 * them back, falls back to the defaults on a file it refuses, and resets them. It also checks the
 * Log and Shutdown events. Every test shares that one file and the static CConfig.bModified, so
 * parallel runs are switched off and the file is deleted before and after each test.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using KWConfig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KW.Tests
{
	/// <summary>The settings file beside the running exe, the log and the shutdown request.</summary>
	public class ConfigTests : IDisposable
	{
		private static readonly string CfgPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "kw.cfg");

		/// <summary>
		/// With the file deleted first, each new CConfig in a test starts from the defaults.
		/// </summary>
		public ConfigTests() { File.Delete(CfgPath); }
		public void Dispose() { File.Delete(CfgPath); }

		[Fact]
		public void MissingFileGivesDefaultsAndWritesThem()
		{
			CConfig config = new CConfig();

			Assert.True(File.Exists(CfgPath));
			Assert.True(config.Details.Login.nMaxUsers > 0);
			Assert.False(config.Details.Login.Authentication.bPasswordRequired);
			Assert.Equal(7, config.Details.Performance.ContentDisplayed.Count);
			CItemDisplayed[] summary = (CItemDisplayed[])config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.SUMMARY_DISPLAY];
			Assert.Equal("Title", summary[(int)DETAILS_CONST.TITLE_INDEX].sName);
			// Checks that == and != both report the entry as set.
			Assert.True(summary[0] != null && !(summary[0] == null));
			CItemDisplayed[] menu = (CItemDisplayed[])config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.MAIN_MENU];
			Assert.Equal("#Form_TransfersMenu", menu[1].sID);
			int[] lengths = new int[6];
			for (int i = 0; i < 6; i++) lengths[i] = ((CItemOption[])config.Details.Performance.PresetSearchOptions[i]).Length;
			// Each of the six preset option lists has its own number of entries.
			Assert.Equal(new[] {9, 8, 8, 9, 6, 6}, lengths);
		}

		[Fact]
		public void WriteThenANewConfigReadsTheChangeBack()
		{
			CConfig config = new CConfig();
			config.Details.Login.nMaxUsers = 9;
			((CItemOption[])config.Details.Performance.PresetSearchOptions[0])[0].sUserInput1 = "blue";
			Assert.True(config.Write());

			// A second instance reads the file that Write produced, so the new values have made
			// the round trip.
			CConfig again = new CConfig();
			Assert.Equal(9, again.Details.Login.nMaxUsers);
			Assert.Equal("blue", ((CItemOption[])again.Details.Performance.PresetSearchOptions[0])[0].sUserInput1);
		}

		[Fact]
		public void AFileHoldingARefusedTypeFallsBackToTheDefaults()
		{
			CConfigFile file = new CConfigFile();
			file.Initialize();
			file.Login.nMaxUsers = 42;
			// Adding a List<int> puts a type into the file that the reader refuses, so the whole
			// file is dropped: neither the 42 nor the extra eighth entry comes back.
			file.Performance.ContentDisplayed.Add(new System.Collections.Generic.List<int>());
			using (FileStream fs = File.Create(CfgPath))
				new BinaryFormatter().Serialize(fs, file);

			CConfig config = new CConfig();
			Assert.NotEqual(42, config.Details.Login.nMaxUsers);
			Assert.Equal(7, config.Details.Performance.ContentDisplayed.Count);
		}

		[Fact]
		public void ResetRestoresTheDefaultsAndClearsModified()
		{
			CConfig config = new CConfig();
			config.Details.Login.nMaxUsers = 11;
			config.Write();
			// bModified is static and shared by every CConfig; it is set here so that Reset can be
			// seen to clear it.
			CConfig.bModified = true;

			config.Reset();

			Assert.False(CConfig.bModified);
			Assert.NotEqual(11, config.Details.Login.nMaxUsers);
			// A fresh instance reads the file, so Reset also rewrote the stored file, not just the
			// object in memory.
			Assert.NotEqual(11, new CConfig().Details.Login.nMaxUsers);
		}

		[Fact]
		public void LogDropsABlankActionAndNamesABlankLocationUnknown()
		{
			CConfig config = new CConfig();
			ArrayList entries = new ArrayList();
			config.Log += delegate(object sender, LogEventArgs e) { entries.Add(e); };

			// A blank action drops the entry and raises no event.
			config.AddLogEntry("phone", "   ", true);
			// The blank location is reported as "[Unknown]" and the action is trimmed of its
			// spaces.
			config.AddLogEntry("  ", "  Searched  ", false);

			LogEventArgs entry = (LogEventArgs)Assert.Single(entries);
			Assert.Equal("[Unknown]", entry.sUserLocation);
			Assert.Equal("Searched", entry.sAction);
			Assert.False(entry.bRequest);
		}

		[Fact]
		public void ShutdownNowRaisesShutdownWithItsStyle()
		{
			CConfig config = new CConfig();
			// Starts from a style other than the one requested, so a change shows that the handler
			// ran.
			CConfig.ShutdownStyle seen = CConfig.ShutdownStyle.CLOSE_KW;
			config.Shutdown += delegate(object sender, ShutdownArgs e) { seen = e.WhatToClose; };

			config.ShutdownNow(CConfig.ShutdownStyle.CLOSE_SYSTEM);

			Assert.Equal(CConfig.ShutdownStyle.CLOSE_SYSTEM, seen);
		}
	}
}
