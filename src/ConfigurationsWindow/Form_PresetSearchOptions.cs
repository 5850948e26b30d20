/*
 * Loads the preset search criteria of six media tabs into the form's text boxes and combo boxes,
 * and writes edited values back to the same item arrays when the user accepts. Each item holds a
 * being-used flag and up to two stored strings. Range fields such as year, size, quality or
 * resolution use both strings through a pair of controls. Unused fields show a placeholder style,
 * which the focus and selection handlers switch on and off during editing. Nothing is written back
 * until Accept, which marks the shared configuration as modified only if some stored value
 * actually changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using KWConfig;

namespace ConfigurationsWindow
{
	public partial class Form_PresetSearchOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Display states shared by text boxes and combo boxes: NOT_SET gives the bold placeholder
		/// look, NORMAL the look of a user value.
		/// </summary>
		private enum enumDisplayStyle
		{
			NOT_SET = 0,
			NORMAL = 1
		}

		/// <summary>
		/// Filling the controls at load time makes them reflect the item arrays as they stand when
		/// the form is shown.
		/// </summary>
		private void Form_PresetSearchOptions_Load(object sender, System.EventArgs e)
		{
			InitializeFields();
		}

		/// <summary>
		/// Each tab method maps controls to fixed item indices. The matching StoreModified tab
		/// method uses the same control-to-index pairs, so the two must change together.
		/// </summary>
		private void InitializeFields()
		{
			InitializeAudioTab();
			InitializeVideoTab();
			InitializeImagesTab();
			InitializeDocumentsTab();
			InitializeSoftwareTab();
			InitializePlaylistsTab();
		}

		/// <summary>
		/// Indices 6 to 8 are ranges. The first control of each pair shows sUserInput1 and the
		/// second shows sUserInput2, and both depend on the one shared bBeingUsed flag.
		/// </summary>
		private void InitializeAudioTab()
		{
			SetControlDisplay(this.tbAudioTitle, AudioItems[0].bBeingUsed, AudioItems[0].sUserInput1);
			SetControlDisplay(this.tbAudioArtist, AudioItems[1].bBeingUsed, AudioItems[1].sUserInput1);
			SetControlDisplay(this.tbAudioAlbum, AudioItems[2].bBeingUsed, AudioItems[2].sUserInput1);
			SetControlDisplay(this.cbAudioCategory, AudioItems[3].bBeingUsed, AudioItems[3].sUserInput1);
			SetControlDisplay(this.cbAudioLanguage, AudioItems[4].bBeingUsed, AudioItems[4].sUserInput1);
			SetControlDisplay(this.cbAudioIntegrity, AudioItems[5].bBeingUsed, AudioItems[5].sUserInput1);
			SetControlDisplay(this.tbAudioYear1, AudioItems[6].bBeingUsed, AudioItems[6].sUserInput1);
			SetControlDisplay(this.tbAudioYear2, AudioItems[6].bBeingUsed, AudioItems[6].sUserInput2);
			SetControlDisplay(this.cbAudioQuality1, AudioItems[7].bBeingUsed, AudioItems[7].sUserInput1);
			SetControlDisplay(this.cbAudioQuality2, AudioItems[7].bBeingUsed, AudioItems[7].sUserInput2);
			SetControlDisplay(this.cbAudioSize1, AudioItems[8].bBeingUsed, AudioItems[8].sUserInput1);
			SetControlDisplay(this.cbAudioSize2, AudioItems[8].bBeingUsed, AudioItems[8].sUserInput2);
		}

		private void InitializeVideoTab()
		{
			SetControlDisplay(this.tbVideoTitle, VideoItems[0].bBeingUsed, VideoItems[0].sUserInput1);
			SetControlDisplay(this.tbVideoArtist, VideoItems[1].bBeingUsed, VideoItems[1].sUserInput1);
			SetControlDisplay(this.cbVideoCategory, VideoItems[2].bBeingUsed, VideoItems[2].sUserInput1);
			SetControlDisplay(this.cbVideoIntegrity, VideoItems[3].bBeingUsed, VideoItems[3].sUserInput1);
			SetControlDisplay(this.cbVideoType, VideoItems[4].bBeingUsed, VideoItems[4].sUserInput1);
			SetControlDisplay(this.cbVideoLanguage, VideoItems[5].bBeingUsed, VideoItems[5].sUserInput1);
			SetControlDisplay(this.cbVideoRes1, VideoItems[6].bBeingUsed, VideoItems[6].sUserInput1);
			SetControlDisplay(this.cbVideoRes2, VideoItems[6].bBeingUsed, VideoItems[6].sUserInput2);
			SetControlDisplay(this.cbVideoSize1, VideoItems[7].bBeingUsed, VideoItems[7].sUserInput1);
			SetControlDisplay(this.cbVideoSize2, VideoItems[7].bBeingUsed, VideoItems[7].sUserInput2);
		}

		private void InitializeImagesTab()
		{
			SetControlDisplay(this.tbImagesTitle, ImagesItems[0].bBeingUsed, ImagesItems[0].sUserInput1);
			SetControlDisplay(this.tbImagesArtist, ImagesItems[1].bBeingUsed, ImagesItems[1].sUserInput1);
			SetControlDisplay(this.tbImagesAlbum, ImagesItems[2].bBeingUsed, ImagesItems[2].sUserInput1);
			SetControlDisplay(this.cbImagesCategory, ImagesItems[3].bBeingUsed, ImagesItems[3].sUserInput1);
			SetControlDisplay(this.cbImagesType, ImagesItems[4].bBeingUsed, ImagesItems[4].sUserInput1);
			SetControlDisplay(this.cbImagesIntegrity, ImagesItems[5].bBeingUsed, ImagesItems[5].sUserInput1);
			SetControlDisplay(this.cbImagesRes1, ImagesItems[6].bBeingUsed, ImagesItems[6].sUserInput1);
			SetControlDisplay(this.cbImagesRes2, ImagesItems[6].bBeingUsed, ImagesItems[6].sUserInput2);
			SetControlDisplay(this.cbImagesSize1, ImagesItems[7].bBeingUsed, ImagesItems[7].sUserInput1);
			SetControlDisplay(this.cbImagesSize2, ImagesItems[7].bBeingUsed, ImagesItems[7].sUserInput2);
		}

		private void InitializeDocumentsTab()
		{
			SetControlDisplay(this.tbDocumentsTitle, DocumentsItems[0].bBeingUsed, DocumentsItems[0].sUserInput1);
			SetControlDisplay(this.tbDocumentsArtist, DocumentsItems[1].bBeingUsed, DocumentsItems[1].sUserInput1);
			SetControlDisplay(this.cbDocumentsCategory, DocumentsItems[2].bBeingUsed, DocumentsItems[2].sUserInput1);
			SetControlDisplay(this.cbDocumentsType, DocumentsItems[3].bBeingUsed, DocumentsItems[3].sUserInput1);
			SetControlDisplay(this.cbDocumentsLanguage, DocumentsItems[4].bBeingUsed, DocumentsItems[4].sUserInput1);
			SetControlDisplay(this.cbDocumentsIntegrity, DocumentsItems[5].bBeingUsed, DocumentsItems[5].sUserInput1);
			SetControlDisplay(this.tbDocumentsYear1, DocumentsItems[6].bBeingUsed, DocumentsItems[6].sUserInput1);
			SetControlDisplay(this.tbDocumentsYear2, DocumentsItems[6].bBeingUsed, DocumentsItems[6].sUserInput2);
			SetControlDisplay(this.cbDocumentsSize1, DocumentsItems[7].bBeingUsed, DocumentsItems[7].sUserInput1);
			SetControlDisplay(this.cbDocumentsSize2, DocumentsItems[7].bBeingUsed, DocumentsItems[7].sUserInput2);
			SetControlDisplay(this.tbDocumentsVersion, DocumentsItems[8].bBeingUsed, DocumentsItems[8].sUserInput1);
		}

		private void InitializeSoftwareTab()
		{
			SetControlDisplay(this.tbSoftwareTitle, SoftwareItems[0].bBeingUsed, SoftwareItems[0].sUserInput1);
			SetControlDisplay(this.tbSoftwareDeveloper, SoftwareItems[1].bBeingUsed, SoftwareItems[1].sUserInput1);
			SetControlDisplay(this.cbSoftwareCategory, SoftwareItems[2].bBeingUsed, SoftwareItems[2].sUserInput1);
			SetControlDisplay(this.cbSoftwareOS, SoftwareItems[3].bBeingUsed, SoftwareItems[3].sUserInput1);
			SetControlDisplay(this.cbSoftwareIntegrity, SoftwareItems[4].bBeingUsed, SoftwareItems[4].sUserInput1);
			SetControlDisplay(this.cbSoftwareSize1, SoftwareItems[5].bBeingUsed, SoftwareItems[5].sUserInput1);
			SetControlDisplay(this.cbSoftwareSize2, SoftwareItems[5].bBeingUsed, SoftwareItems[5].sUserInput2);
		}

		private void InitializePlaylistsTab()
		{
			SetControlDisplay(this.tbPlaylistsTitle, PlaylistsItems[0].bBeingUsed, PlaylistsItems[0].sUserInput1);
			SetControlDisplay(this.tbPlaylistsArtist, PlaylistsItems[1].bBeingUsed, PlaylistsItems[1].sUserInput1);
			SetControlDisplay(this.tbPlaylistsAlbum, PlaylistsItems[2].bBeingUsed, PlaylistsItems[2].sUserInput1);
			SetControlDisplay(this.cbPlaylistsCategory, PlaylistsItems[3].bBeingUsed, PlaylistsItems[3].sUserInput1);
			SetControlDisplay(this.cbPlaylistsLanguage, PlaylistsItems[4].bBeingUsed, PlaylistsItems[4].sUserInput1);
			SetControlDisplay(this.tbPlaylistsYear1, PlaylistsItems[5].bBeingUsed, PlaylistsItems[5].sUserInput1);
			SetControlDisplay(this.tbPlaylistsYear2, PlaylistsItems[5].bBeingUsed, PlaylistsItems[5].sUserInput2);
		}

		/// <summary>
		/// Any control that is not a TextBox is cast to ComboBox, so only those two control types
		/// may be passed. For a combo box the stored string is an index offset by one, because
		/// entry 0 is the not-set entry: stored "2" selects index 3, and an empty string selects
		/// index 0. Content that int.Parse cannot read throws a FormatException.
		/// </summary>
		private void SetControlDisplay(object ControlToUpdate, bool bBeingUsed, string sContent)
		{
			if (ControlToUpdate is System.Windows.Forms.TextBox)
			{
				if (bBeingUsed)
				{
					// The style is reset before the text is written. The NOT_SET style overwrites
					// the text with the placeholder, while the NORMAL style leaves the text alone.
					ResetControlDisplay(ControlToUpdate, enumDisplayStyle.NORMAL);
					((TextBox)ControlToUpdate).Text = sContent;
				}
				else
				{
					// An unused item shows the placeholder whatever text is stored for it.
					ResetControlDisplay(ControlToUpdate, enumDisplayStyle.NOT_SET);
				}
			}
			else
			{
				if (bBeingUsed)
				{
					ResetControlDisplay(ControlToUpdate, enumDisplayStyle.NORMAL);
					((ComboBox)ControlToUpdate).SelectedIndex = (sContent.Length > 0) ? (int.Parse(sContent) + 1) : 0;
				}
				else
				{
					ResetControlDisplay(ControlToUpdate, enumDisplayStyle.NOT_SET);
				}
			}
		}

		/// <summary>
		/// Centered alignment is what marks a text box as holding the placeholder, and
		/// IsTextBoxNotSet and TextBoxEvent_Enter both test it. A user who types the placeholder
		/// word into a left-aligned box therefore keeps it as a real value. A new Font is built on
		/// each call.
		/// </summary>
		private void ResetControlDisplay(object ControlToReset, enumDisplayStyle enumStyle)
		{
			if (ControlToReset is System.Windows.Forms.TextBox)
			{
				if (enumStyle == enumDisplayStyle.NORMAL)
				{
					System.Drawing.Font cFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);

					((TextBox)ControlToReset).Font = cFont;
					((TextBox)ControlToReset).TextAlign = HorizontalAlignment.Left;
				}
				else
				{
					System.Drawing.Font cFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);

					((TextBox)ControlToReset).Font = cFont;
					((TextBox)ControlToReset).TextAlign = HorizontalAlignment.Center;
					((TextBox)ControlToReset).Text = NOT_SET;
				}
			}
			else
			{
				if (enumStyle == enumDisplayStyle.NORMAL)
				{
					System.Drawing.Font cFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);

					((ComboBox)ControlToReset).Font = cFont;
				}
				else
				{
					// For a combo box the NOT_SET style also selects entry 0, the not-set entry.
					System.Drawing.Font cFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);

					((ComboBox)ControlToReset).Font = cFont;
					((ComboBox)ControlToReset).SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||. A box is therefore not set when it is blank after
		/// trimming, or when it shows the placeholder text in centered alignment, and a
		/// whitespace-only box counts as not set.
		/// </summary>
		private bool IsTextBoxNotSet(System.Object sender)
		{
			return ((TextBox)sender).Text.Trim().Length == 0 || ((TextBox)sender).Text == NOT_SET && ((TextBox)sender).TextAlign == HorizontalAlignment.Center;
		}

		/// <summary>
		/// Entry 0 of every combo box is the not-set entry.
		/// </summary>
		private bool IsComboBoxNotSet(System.Object sender)
		{
			return ((ComboBox)sender).SelectedIndex == 0;
		}

		/// <summary>
		/// Compares the box with the stored string chosen by byStorageArea, where 1 selects
		/// sUserInput1 and any other value selects sUserInput2. It writes only on a difference and
		/// returns whether it wrote. The comparison ignores case, so a change in letter case alone
		/// is neither stored nor reported. A cleared box clears bBeingUsed and stores an empty
		/// string; otherwise the text is stored untrimmed.
		/// </summary>
		private bool StoreModifiedTextBox(System.Object sender, KWConfig.CItemOption[] ItemCollection, byte Tag, byte byStorageArea)
		{
			bool bChanged = false;
			string sCurrentInput = (byStorageArea == 1) ? ItemCollection[Tag].sUserInput1 : ItemCollection[Tag].sUserInput2;

			// A blank or placeholder box reads as the empty string it stores.
			if ((IsTextBoxNotSet(sender) ? "" : ((TextBox)sender).Text).ToLower() != sCurrentInput.ToLower())
			{
				bChanged = true;

				// For a range item both boxes write this one flag, so when both have changed the
				// second call decides it. For example, filling Year1 while clearing a previously
				// filled Year2 leaves the item marked unused.
				ItemCollection[Tag].bBeingUsed = !IsTextBoxNotSet(sender);

				if (byStorageArea == 1)
				{
					ItemCollection[Tag].sUserInput1 = (ItemCollection[Tag].bBeingUsed) ? ((TextBox)sender).Text : "";
				}
				else
				{
					ItemCollection[Tag].sUserInput2 = (ItemCollection[Tag].bBeingUsed) ? ((TextBox)sender).Text : "";
				}
			}

			return bChanged;
		}

		/// <summary>
		/// Stored strings are combo indices minus one. A change is seen when a value is stored and
		/// the selection differs from that value plus one, or when nothing is stored and an entry
		/// above 0 is chosen. Example: stored "4" with index 5 selected counts as unchanged. Moving
		/// to index 0 clears bBeingUsed and stores an empty string, and moving to index 2 stores
		/// "1".
		/// </summary>
		private bool StoreModifiedComboBox(System.Object sender, KWConfig.CItemOption[] ItemCollection, byte Tag, byte byStorageArea)
		{
			bool bChanged = false;
			string sCurrentInput = (byStorageArea == 1) ? ItemCollection[Tag].sUserInput1 : ItemCollection[Tag].sUserInput2;

			if (((sCurrentInput.Length != 0) && ((System.Windows.Forms.ComboBox)sender).SelectedIndex != int.Parse(sCurrentInput) + 1) || ((sCurrentInput.Length == 0) && ((System.Windows.Forms.ComboBox)sender).SelectedIndex > 0))
			{
				bChanged = true;

				ItemCollection[Tag].bBeingUsed = !IsComboBoxNotSet(sender);
				if (byStorageArea == 1)
				{
					ItemCollection[Tag].sUserInput1 = (ItemCollection[Tag].bBeingUsed) ? (((ComboBox)sender).SelectedIndex - 1).ToString() : "";
				}
				else
				{
					ItemCollection[Tag].sUserInput2 = (ItemCollection[Tag].bBeingUsed) ? (((ComboBox)sender).SelectedIndex - 1).ToString() : "";
				}
			}

			return bChanged;
		}

		/// <summary>
		/// Unlike ||, the |= operator evaluates every call, so each control is compared and stored
		/// even after an earlier one has reported a change. The indices and storage areas here must
		/// match those in InitializeAudioTab.
		/// </summary>
		private bool StoreModifiedAudioTab()
		{
			bool bChanged = false;

			bChanged |= StoreModifiedTextBox(this.tbAudioTitle, AudioItems, 0, 1);
			bChanged |= StoreModifiedTextBox(this.tbAudioArtist, AudioItems, 1, 1);
			bChanged |= StoreModifiedTextBox(this.tbAudioAlbum, AudioItems, 2, 1);
			bChanged |= StoreModifiedComboBox(this.cbAudioCategory, AudioItems, 3, 1);
			bChanged |= StoreModifiedComboBox(this.cbAudioLanguage, AudioItems, 4, 1);
			bChanged |= StoreModifiedComboBox(this.cbAudioIntegrity, AudioItems, 5, 1);
			bChanged |= StoreModifiedTextBox(this.tbAudioYear1, AudioItems, 6, 1);
			bChanged |= StoreModifiedTextBox(this.tbAudioYear2, AudioItems, 6, 2);
			bChanged |= StoreModifiedComboBox(this.cbAudioQuality1, AudioItems, 7, 1);
			bChanged |= StoreModifiedComboBox(this.cbAudioQuality2, AudioItems, 7, 2);
			bChanged |= StoreModifiedComboBox(this.cbAudioSize1, AudioItems, 8, 1);
			bChanged |= StoreModifiedComboBox(this.cbAudioSize2, AudioItems, 8, 2);

			return bChanged;
		}

		private bool StoreModifiedVideoTab()
		{
			bool bChanged = false;

			bChanged |= StoreModifiedTextBox(this.tbVideoTitle, VideoItems, 0, 1);
			bChanged |= StoreModifiedTextBox(this.tbVideoArtist, VideoItems, 1, 1);
			bChanged |= StoreModifiedComboBox(this.cbVideoCategory, VideoItems, 2, 1);
			bChanged |= StoreModifiedComboBox(this.cbVideoIntegrity, VideoItems, 3, 1);
			bChanged |= StoreModifiedComboBox(this.cbVideoType, VideoItems, 4, 1);
			bChanged |= StoreModifiedComboBox(this.cbVideoLanguage, VideoItems, 5, 1);
			bChanged |= StoreModifiedComboBox(this.cbVideoRes1, VideoItems, 6, 1);
			bChanged |= StoreModifiedComboBox(this.cbVideoRes2, VideoItems, 6, 2);
			bChanged |= StoreModifiedComboBox(this.cbVideoSize1, VideoItems, 7, 1);
			bChanged |= StoreModifiedComboBox(this.cbVideoSize2, VideoItems, 7, 2);

			return bChanged;
		}

		private bool StoreModifiedImagesTab()
		{
			bool bChanged = false;

			bChanged |= StoreModifiedTextBox(this.tbImagesTitle, ImagesItems, 0, 1);
			bChanged |= StoreModifiedTextBox(this.tbImagesArtist, ImagesItems, 1, 1);
			bChanged |= StoreModifiedTextBox(this.tbImagesAlbum, ImagesItems, 2, 1);
			bChanged |= StoreModifiedComboBox(this.cbImagesCategory, ImagesItems, 3, 1);
			bChanged |= StoreModifiedComboBox(this.cbImagesType, ImagesItems, 4, 1);
			bChanged |= StoreModifiedComboBox(this.cbImagesIntegrity, ImagesItems, 5, 1);
			bChanged |= StoreModifiedComboBox(this.cbImagesRes1, ImagesItems, 6, 1);
			bChanged |= StoreModifiedComboBox(this.cbImagesRes2, ImagesItems, 6, 2);
			bChanged |= StoreModifiedComboBox(this.cbImagesSize1, ImagesItems, 7, 1);
			bChanged |= StoreModifiedComboBox(this.cbImagesSize2, ImagesItems, 7, 2);

			return bChanged;
		}

		private bool StoreModifiedDocumentsTab()
		{
			bool bChanged = false;

			bChanged |= StoreModifiedTextBox(this.tbDocumentsTitle, DocumentsItems, 0, 1);
			bChanged |= StoreModifiedTextBox(this.tbDocumentsArtist, DocumentsItems, 1, 1);
			bChanged |= StoreModifiedComboBox(this.cbDocumentsCategory, DocumentsItems, 2, 1);
			bChanged |= StoreModifiedComboBox(this.cbDocumentsType, DocumentsItems, 3, 1);
			bChanged |= StoreModifiedComboBox(this.cbDocumentsLanguage, DocumentsItems, 4, 1);
			bChanged |= StoreModifiedComboBox(this.cbDocumentsIntegrity, DocumentsItems, 5, 1);
			bChanged |= StoreModifiedTextBox(this.tbDocumentsYear1, DocumentsItems, 6, 1);
			bChanged |= StoreModifiedTextBox(this.tbDocumentsYear2, DocumentsItems, 6, 2);
			bChanged |= StoreModifiedComboBox(this.cbDocumentsSize1, DocumentsItems, 7, 1);
			bChanged |= StoreModifiedComboBox(this.cbDocumentsSize2, DocumentsItems, 7, 2);
			bChanged |= StoreModifiedTextBox(this.tbDocumentsVersion, DocumentsItems, 8, 1);

			return bChanged;
		}

		private bool StoreModifiedSoftwareTab()
		{
			bool bChanged = false;

			bChanged |= StoreModifiedTextBox(this.tbSoftwareTitle, SoftwareItems, 0, 1);
			bChanged |= StoreModifiedTextBox(this.tbSoftwareDeveloper, SoftwareItems, 1, 1);
			bChanged |= StoreModifiedComboBox(this.cbSoftwareCategory, SoftwareItems, 2, 1);
			bChanged |= StoreModifiedComboBox(this.cbSoftwareOS, SoftwareItems, 3, 1);
			bChanged |= StoreModifiedComboBox(this.cbSoftwareIntegrity, SoftwareItems, 4, 1);
			bChanged |= StoreModifiedComboBox(this.cbSoftwareSize1, SoftwareItems, 5, 1);
			bChanged |= StoreModifiedComboBox(this.cbSoftwareSize2, SoftwareItems, 5, 2);

			return bChanged;
		}

		private bool StoreModifiedPlaylistsTab()
		{
			bool bChanged = false;

			bChanged |= StoreModifiedTextBox(this.tbPlaylistsTitle, PlaylistsItems, 0, 1);
			bChanged |= StoreModifiedTextBox(this.tbPlaylistsArtist, PlaylistsItems, 1, 1);
			bChanged |= StoreModifiedTextBox(this.tbPlaylistsAlbum, PlaylistsItems, 2, 1);
			bChanged |= StoreModifiedComboBox(this.cbPlaylistsCategory, PlaylistsItems, 3, 1);
			bChanged |= StoreModifiedComboBox(this.cbPlaylistsLanguage, PlaylistsItems, 4, 1);
			bChanged |= StoreModifiedTextBox(this.tbPlaylistsYear1, PlaylistsItems, 5, 1);
			bChanged |= StoreModifiedTextBox(this.tbPlaylistsYear2, PlaylistsItems, 5, 2);

			return bChanged;
		}

		/// <summary>
		/// Stores every tab first, then disposes the form, which closes it. This form only ever
		/// sets CConfig.bModified and never clears it, so an earlier modification stays flagged.
		/// </summary>
		private void butAccept_Click(System.Object sender, System.EventArgs e)
		{
			bool bModified = false;

			bModified |= StoreModifiedAudioTab();
			bModified |= StoreModifiedVideoTab();
			bModified |= StoreModifiedImagesTab();
			bModified |= StoreModifiedDocumentsTab();
			bModified |= StoreModifiedSoftwareTab();
			bModified |= StoreModifiedPlaylistsTab();

			if (bModified)
			{
				KWConfig.CConfig.bModified = true;
			}

			this.Dispose();
		}

		/// <summary>
		/// Closing without storing leaves the item arrays untouched, because edits live only in the
		/// controls until Accept.
		/// </summary>
		private void butCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		/// <summary>
		/// A centered box still holds the placeholder. Entering it switches to the normal style and
		/// clears the placeholder text before the user types.
		/// </summary>
		private void TextBoxEvent_Enter(System.Object sender, System.EventArgs e)
		{
			if (((TextBox)sender).TextAlign == HorizontalAlignment.Center)
			{
				ResetControlDisplay(sender, enumDisplayStyle.NORMAL);
				((TextBox)sender).Clear();
			}
		}

		/// <summary>
		/// Leaving a blank or whitespace-only box puts the placeholder back.
		/// </summary>
		private void TextBoxEvent_LostFocus(System.Object sender, System.EventArgs e)
		{
			if (this.IsTextBoxNotSet(sender))
			{
				ResetControlDisplay(sender, enumDisplayStyle.NOT_SET);
			}
		}

		/// <summary>
		/// Restyles the combo box from its selection: entry 0 gets the placeholder style and any
		/// other entry the normal one.
		/// </summary>
		private void ComboBoxEvent_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (IsComboBoxNotSet(sender))
			{
				ResetControlDisplay(sender, enumDisplayStyle.NOT_SET);
			}
			else
			{
				ResetControlDisplay(sender, enumDisplayStyle.NORMAL);
			}
		}

		/// <summary>
		/// Opening the list always switches to the normal font, even while entry 0 is still
		/// selected.
		/// </summary>
		private void ComboBoxEvent_DropDown(System.Object sender, System.EventArgs e)
		{
			ResetControlDisplay(sender, enumDisplayStyle.NORMAL);
		}

		/// <summary>
		/// '\r' is the Enter key. It moves focus to the Accept button rather than accepting, so the
		/// user still has to press the button.
		/// </summary>
		private void CheckForEnterKeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				this.butAccept.Focus();
			}
		}
	}
}
