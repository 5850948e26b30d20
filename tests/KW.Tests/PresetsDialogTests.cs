/*
 * Checks that the preset search options dialog writes its controls back into the settings' preset
 * tables only when Accept is clicked. Each test starts from fresh settings in which preset
 * category 1, index 2 is in use and holds "2", clears the shared static modified flag, and shows
 * the dialog. The test then edits controls found by name, clicks a button that must close the
 * dialog, and reads back the presets and the flag.
 */
using System.Windows.Forms;
using ConfigurationsWindow;
using KWConfig;
using Xunit;

namespace KW.Tests
{
	/// <summary>The preset search options dialog over the settings' presets (under Xvfb).</summary>
	public class PresetsDialogTests
	{
		private readonly CConfigFile settings = new CConfigFile();
		private readonly Form_PresetSearchOptions dialog;

		public PresetsDialogTests()
		{
			settings.Initialize();
			// Combos show a stored value one place further on, so this "2" puts cbVideoCategory at
			// index 3, as the first test checks.
			CItemOption category = Preset(1, 2);
			category.bBeingUsed = true;
			category.sUserInput1 = "2";
			// The flag is static and so shared across tests; it is cleared after the setup edits
			// so that only the dialog can set it.
			CConfig.bModified = false;
			dialog = new Form_PresetSearchOptions(settings.Performance.PresetSearchOptions);
			dialog.Show();
		}

		private CItemOption Preset(int nCategory, int nIndex)
		{
			// Each entry of PresetSearchOptions is one category's array of options, so the cast is
			// needed before indexing.
			return ((CItemOption[])settings.Performance.PresetSearchOptions[nCategory])[nIndex];
		}

		private T Control<T>(string sName) where T : Control
		{
			// Searches nested controls too and takes the first match; an unknown name throws here
			// instead of yielding null.
			return (T)dialog.Controls.Find(sName, true)[0];
		}

		private void Click(string sButton)
		{
			Control<Button>(sButton).PerformClick();
			// Both buttons must close and dispose the dialog, or the test fails at this point.
			Assert.True(dialog.IsDisposed);
		}

		[Fact]
		public void AcceptStoresTypedTextAndComboPositionsAndRanges()
		{
			Assert.Equal(3, Control<ComboBox>("cbVideoCategory").SelectedIndex);
			Assert.Equal("<not set>", Control<TextBox>("tbAudioTitle").Text);

			Control<TextBox>("tbAudioTitle").Text = "Blue";
			Control<ComboBox>("cbAudioCategory").SelectedIndex = 4;
			Control<TextBox>("tbAudioYear1").Text = "1990";
			Control<TextBox>("tbAudioYear2").Text = "2000";
			Control<ComboBox>("cbAudioSize1").SelectedIndex = 2;
			Control<ComboBox>("cbAudioSize2").SelectedIndex = 5;
			// Whitespace alone counts as empty, so the album preset ends up unused with an empty
			// input.
			Control<TextBox>("tbAudioAlbum").Text = "   ";
			Control<TextBox>("tbPlaylistsYear1").Text = "1980";
			Click("butAccept");

			Assert.True(CConfig.bModified);
			Assert.True(Preset(0, 0).bBeingUsed);
			Assert.Equal("Blue", Preset(0, 0).sUserInput1);
			Assert.Equal("3", Preset(0, 3).sUserInput1);
			Assert.Equal(new[] {"1990", "2000"}, new[] {Preset(0, 6).sUserInput1, Preset(0, 6).sUserInput2});
			// Size positions 2 and 5 are stored as "1" and "4", the same one-down shift that turns
			// category position 4 into "3".
			Assert.Equal(new[] {"1", "4"}, new[] {Preset(0, 8).sUserInput1, Preset(0, 8).sUserInput2});
			Assert.False(Preset(0, 1).bBeingUsed);
			Assert.False(Preset(0, 2).bBeingUsed);
			Assert.Equal("", Preset(0, 2).sUserInput1);
			Assert.Equal("2", Preset(1, 2).sUserInput1);
			Assert.True(Preset(5, 5).bBeingUsed);
			Assert.Equal("1980", Preset(5, 5).sUserInput1);
		}

		[Fact]
		public void ComboSetBackToNotSetStopsThePreset()
		{
			Control<ComboBox>("cbVideoCategory").SelectedIndex = 0;
			Click("butAccept");

			Assert.True(CConfig.bModified);
			Assert.False(Preset(1, 2).bBeingUsed);
			Assert.Equal("", Preset(1, 2).sUserInput1);
		}

		[Fact]
		public void CancelStoresNothing()
		{
			Control<TextBox>("tbAudioTitle").Text = "Blue";
			Control<ComboBox>("cbVideoCategory").SelectedIndex = 1;
			Click("butCancel");

			Assert.False(CConfig.bModified);
			Assert.False(Preset(0, 0).bBeingUsed);
			Assert.Equal("2", Preset(1, 2).sUserInput1);
		}
	}
}
