using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using KazaaControl;
using KWConfig;

namespace ConfigurationsWindow
{
	/// <summary>
	/// The designer half of the preset search options dialog: one tab page per search category, a
	/// text box or combo box per option (two for a range), and the item arrays it edits in place.
	/// </summary>
	public partial class Form_PresetSearchOptions
	{
		/// <summary>The placeholder text of an unset text box, and the first entry of each combo box.</summary>
		private const string NOT_SET = "<not set>";

		// The drop-down lists of the file-sharing client, in its order (stubs/P2PClient/lists.txt).
		private static readonly string[] CategoryAudio = {"Blues", "Classical", "Country", "Jazz", "Pop", "Rock"};
		private static readonly string[] CategoryVideo = {"Action", "Comedy", "Documentary", "Drama", "Music"};
		private static readonly string[] CategoryImages = {"Art", "Nature", "People", "Travel"};
		private static readonly string[] CategoryDocuments = {"Books", "Manuals", "Papers", "Recipes"};
		private static readonly string[] CategorySoftware = {"Games", "Tools", "Utilities"};
		private static readonly string[] TypeVideo = {"Movie", "Clip", "Trailer"};
		private static readonly string[] TypeImages = {"Photo", "Drawing", "Icon"};
		private static readonly string[] TypeDocuments = {"Text", "Spreadsheet", "Presentation"};
		private static readonly string[] Languages = {"English", "French", "German", "Spanish", "Italian"};
		private static readonly string[] Integrities = {"Excellent", "Average", "Poor"};
		private static readonly string[] Qualities = {"64 kbps", "128 kbps", "192 kbps", "256 kbps", "320 kbps"};
		private static readonly string[] Sizes = {"0 KB", "100 KB", "1 MB", "10 MB", "100 MB", "1 GB"};
		private static readonly string[] Resolutions = {"160x120", "320x240", "640x480", "800x600", "1024x768", "1280x1024"};
		private static readonly string[] OperatingSystems = {"Windows", "Linux", "Mac"};

		// The settings' PresetSearchOptions, one array per category in OPTIONS_ order.
		private CItemOption[] AudioItems;
		private CItemOption[] VideoItems;
		private CItemOption[] ImagesItems;
		private CItemOption[] DocumentsItems;
		private CItemOption[] SoftwareItems;
		private CItemOption[] PlaylistsItems;

		private System.Windows.Forms.TextBox tbAudioTitle;
		private System.Windows.Forms.TextBox tbAudioArtist;
		private System.Windows.Forms.TextBox tbAudioAlbum;
		private System.Windows.Forms.ComboBox cbAudioCategory;
		private System.Windows.Forms.ComboBox cbAudioLanguage;
		private System.Windows.Forms.ComboBox cbAudioIntegrity;
		private System.Windows.Forms.TextBox tbAudioYear1;
		private System.Windows.Forms.TextBox tbAudioYear2;
		private System.Windows.Forms.ComboBox cbAudioQuality1;
		private System.Windows.Forms.ComboBox cbAudioQuality2;
		private System.Windows.Forms.ComboBox cbAudioSize1;
		private System.Windows.Forms.ComboBox cbAudioSize2;
		private System.Windows.Forms.TextBox tbVideoTitle;
		private System.Windows.Forms.TextBox tbVideoArtist;
		private System.Windows.Forms.ComboBox cbVideoCategory;
		private System.Windows.Forms.ComboBox cbVideoIntegrity;
		private System.Windows.Forms.ComboBox cbVideoType;
		private System.Windows.Forms.ComboBox cbVideoLanguage;
		private System.Windows.Forms.ComboBox cbVideoRes1;
		private System.Windows.Forms.ComboBox cbVideoRes2;
		private System.Windows.Forms.ComboBox cbVideoSize1;
		private System.Windows.Forms.ComboBox cbVideoSize2;
		private System.Windows.Forms.TextBox tbImagesTitle;
		private System.Windows.Forms.TextBox tbImagesArtist;
		private System.Windows.Forms.TextBox tbImagesAlbum;
		private System.Windows.Forms.ComboBox cbImagesCategory;
		private System.Windows.Forms.ComboBox cbImagesType;
		private System.Windows.Forms.ComboBox cbImagesIntegrity;
		private System.Windows.Forms.ComboBox cbImagesRes1;
		private System.Windows.Forms.ComboBox cbImagesRes2;
		private System.Windows.Forms.ComboBox cbImagesSize1;
		private System.Windows.Forms.ComboBox cbImagesSize2;
		private System.Windows.Forms.TextBox tbDocumentsTitle;
		private System.Windows.Forms.TextBox tbDocumentsArtist;
		private System.Windows.Forms.ComboBox cbDocumentsCategory;
		private System.Windows.Forms.ComboBox cbDocumentsType;
		private System.Windows.Forms.ComboBox cbDocumentsLanguage;
		private System.Windows.Forms.ComboBox cbDocumentsIntegrity;
		private System.Windows.Forms.TextBox tbDocumentsYear1;
		private System.Windows.Forms.TextBox tbDocumentsYear2;
		private System.Windows.Forms.ComboBox cbDocumentsSize1;
		private System.Windows.Forms.ComboBox cbDocumentsSize2;
		private System.Windows.Forms.TextBox tbDocumentsVersion;
		private System.Windows.Forms.TextBox tbSoftwareTitle;
		private System.Windows.Forms.TextBox tbSoftwareDeveloper;
		private System.Windows.Forms.ComboBox cbSoftwareCategory;
		private System.Windows.Forms.ComboBox cbSoftwareOS;
		private System.Windows.Forms.ComboBox cbSoftwareIntegrity;
		private System.Windows.Forms.ComboBox cbSoftwareSize1;
		private System.Windows.Forms.ComboBox cbSoftwareSize2;
		private System.Windows.Forms.TextBox tbPlaylistsTitle;
		private System.Windows.Forms.TextBox tbPlaylistsArtist;
		private System.Windows.Forms.TextBox tbPlaylistsAlbum;
		private System.Windows.Forms.ComboBox cbPlaylistsCategory;
		private System.Windows.Forms.ComboBox cbPlaylistsLanguage;
		private System.Windows.Forms.TextBox tbPlaylistsYear1;
		private System.Windows.Forms.TextBox tbPlaylistsYear2;
		private System.Windows.Forms.TabControl tabOptions;
		private System.Windows.Forms.Button butAccept;
		private System.Windows.Forms.Button butCancel;

		public Form_PresetSearchOptions(ArrayList PresetSearchOptions)
		{
			AudioItems = (CItemOption[])PresetSearchOptions[CKWrapper_SearchOptions.OPTIONS_AUDIO];
			VideoItems = (CItemOption[])PresetSearchOptions[CKWrapper_SearchOptions.OPTIONS_VIDEO];
			ImagesItems = (CItemOption[])PresetSearchOptions[CKWrapper_SearchOptions.OPTIONS_IMAGES];
			DocumentsItems = (CItemOption[])PresetSearchOptions[CKWrapper_SearchOptions.OPTIONS_DOCUMENTS];
			SoftwareItems = (CItemOption[])PresetSearchOptions[CKWrapper_SearchOptions.OPTIONS_SOFTWARE];
			PlaylistsItems = (CItemOption[])PresetSearchOptions[CKWrapper_SearchOptions.OPTIONS_PLAYLISTS];

			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tbAudioTitle = new System.Windows.Forms.TextBox();
			this.tbAudioTitle.Name = "tbAudioTitle";
			this.tbAudioArtist = new System.Windows.Forms.TextBox();
			this.tbAudioArtist.Name = "tbAudioArtist";
			this.tbAudioAlbum = new System.Windows.Forms.TextBox();
			this.tbAudioAlbum.Name = "tbAudioAlbum";
			this.cbAudioCategory = new System.Windows.Forms.ComboBox();
			this.cbAudioCategory.Name = "cbAudioCategory";
			this.cbAudioLanguage = new System.Windows.Forms.ComboBox();
			this.cbAudioLanguage.Name = "cbAudioLanguage";
			this.cbAudioIntegrity = new System.Windows.Forms.ComboBox();
			this.cbAudioIntegrity.Name = "cbAudioIntegrity";
			this.tbAudioYear1 = new System.Windows.Forms.TextBox();
			this.tbAudioYear1.Name = "tbAudioYear1";
			this.tbAudioYear2 = new System.Windows.Forms.TextBox();
			this.tbAudioYear2.Name = "tbAudioYear2";
			this.cbAudioQuality1 = new System.Windows.Forms.ComboBox();
			this.cbAudioQuality1.Name = "cbAudioQuality1";
			this.cbAudioQuality2 = new System.Windows.Forms.ComboBox();
			this.cbAudioQuality2.Name = "cbAudioQuality2";
			this.cbAudioSize1 = new System.Windows.Forms.ComboBox();
			this.cbAudioSize1.Name = "cbAudioSize1";
			this.cbAudioSize2 = new System.Windows.Forms.ComboBox();
			this.cbAudioSize2.Name = "cbAudioSize2";
			this.tbVideoTitle = new System.Windows.Forms.TextBox();
			this.tbVideoTitle.Name = "tbVideoTitle";
			this.tbVideoArtist = new System.Windows.Forms.TextBox();
			this.tbVideoArtist.Name = "tbVideoArtist";
			this.cbVideoCategory = new System.Windows.Forms.ComboBox();
			this.cbVideoCategory.Name = "cbVideoCategory";
			this.cbVideoIntegrity = new System.Windows.Forms.ComboBox();
			this.cbVideoIntegrity.Name = "cbVideoIntegrity";
			this.cbVideoType = new System.Windows.Forms.ComboBox();
			this.cbVideoType.Name = "cbVideoType";
			this.cbVideoLanguage = new System.Windows.Forms.ComboBox();
			this.cbVideoLanguage.Name = "cbVideoLanguage";
			this.cbVideoRes1 = new System.Windows.Forms.ComboBox();
			this.cbVideoRes1.Name = "cbVideoRes1";
			this.cbVideoRes2 = new System.Windows.Forms.ComboBox();
			this.cbVideoRes2.Name = "cbVideoRes2";
			this.cbVideoSize1 = new System.Windows.Forms.ComboBox();
			this.cbVideoSize1.Name = "cbVideoSize1";
			this.cbVideoSize2 = new System.Windows.Forms.ComboBox();
			this.cbVideoSize2.Name = "cbVideoSize2";
			this.tbImagesTitle = new System.Windows.Forms.TextBox();
			this.tbImagesTitle.Name = "tbImagesTitle";
			this.tbImagesArtist = new System.Windows.Forms.TextBox();
			this.tbImagesArtist.Name = "tbImagesArtist";
			this.tbImagesAlbum = new System.Windows.Forms.TextBox();
			this.tbImagesAlbum.Name = "tbImagesAlbum";
			this.cbImagesCategory = new System.Windows.Forms.ComboBox();
			this.cbImagesCategory.Name = "cbImagesCategory";
			this.cbImagesType = new System.Windows.Forms.ComboBox();
			this.cbImagesType.Name = "cbImagesType";
			this.cbImagesIntegrity = new System.Windows.Forms.ComboBox();
			this.cbImagesIntegrity.Name = "cbImagesIntegrity";
			this.cbImagesRes1 = new System.Windows.Forms.ComboBox();
			this.cbImagesRes1.Name = "cbImagesRes1";
			this.cbImagesRes2 = new System.Windows.Forms.ComboBox();
			this.cbImagesRes2.Name = "cbImagesRes2";
			this.cbImagesSize1 = new System.Windows.Forms.ComboBox();
			this.cbImagesSize1.Name = "cbImagesSize1";
			this.cbImagesSize2 = new System.Windows.Forms.ComboBox();
			this.cbImagesSize2.Name = "cbImagesSize2";
			this.tbDocumentsTitle = new System.Windows.Forms.TextBox();
			this.tbDocumentsTitle.Name = "tbDocumentsTitle";
			this.tbDocumentsArtist = new System.Windows.Forms.TextBox();
			this.tbDocumentsArtist.Name = "tbDocumentsArtist";
			this.cbDocumentsCategory = new System.Windows.Forms.ComboBox();
			this.cbDocumentsCategory.Name = "cbDocumentsCategory";
			this.cbDocumentsType = new System.Windows.Forms.ComboBox();
			this.cbDocumentsType.Name = "cbDocumentsType";
			this.cbDocumentsLanguage = new System.Windows.Forms.ComboBox();
			this.cbDocumentsLanguage.Name = "cbDocumentsLanguage";
			this.cbDocumentsIntegrity = new System.Windows.Forms.ComboBox();
			this.cbDocumentsIntegrity.Name = "cbDocumentsIntegrity";
			this.tbDocumentsYear1 = new System.Windows.Forms.TextBox();
			this.tbDocumentsYear1.Name = "tbDocumentsYear1";
			this.tbDocumentsYear2 = new System.Windows.Forms.TextBox();
			this.tbDocumentsYear2.Name = "tbDocumentsYear2";
			this.cbDocumentsSize1 = new System.Windows.Forms.ComboBox();
			this.cbDocumentsSize1.Name = "cbDocumentsSize1";
			this.cbDocumentsSize2 = new System.Windows.Forms.ComboBox();
			this.cbDocumentsSize2.Name = "cbDocumentsSize2";
			this.tbDocumentsVersion = new System.Windows.Forms.TextBox();
			this.tbDocumentsVersion.Name = "tbDocumentsVersion";
			this.tbSoftwareTitle = new System.Windows.Forms.TextBox();
			this.tbSoftwareTitle.Name = "tbSoftwareTitle";
			this.tbSoftwareDeveloper = new System.Windows.Forms.TextBox();
			this.tbSoftwareDeveloper.Name = "tbSoftwareDeveloper";
			this.cbSoftwareCategory = new System.Windows.Forms.ComboBox();
			this.cbSoftwareCategory.Name = "cbSoftwareCategory";
			this.cbSoftwareOS = new System.Windows.Forms.ComboBox();
			this.cbSoftwareOS.Name = "cbSoftwareOS";
			this.cbSoftwareIntegrity = new System.Windows.Forms.ComboBox();
			this.cbSoftwareIntegrity.Name = "cbSoftwareIntegrity";
			this.cbSoftwareSize1 = new System.Windows.Forms.ComboBox();
			this.cbSoftwareSize1.Name = "cbSoftwareSize1";
			this.cbSoftwareSize2 = new System.Windows.Forms.ComboBox();
			this.cbSoftwareSize2.Name = "cbSoftwareSize2";
			this.tbPlaylistsTitle = new System.Windows.Forms.TextBox();
			this.tbPlaylistsTitle.Name = "tbPlaylistsTitle";
			this.tbPlaylistsArtist = new System.Windows.Forms.TextBox();
			this.tbPlaylistsArtist.Name = "tbPlaylistsArtist";
			this.tbPlaylistsAlbum = new System.Windows.Forms.TextBox();
			this.tbPlaylistsAlbum.Name = "tbPlaylistsAlbum";
			this.cbPlaylistsCategory = new System.Windows.Forms.ComboBox();
			this.cbPlaylistsCategory.Name = "cbPlaylistsCategory";
			this.cbPlaylistsLanguage = new System.Windows.Forms.ComboBox();
			this.cbPlaylistsLanguage.Name = "cbPlaylistsLanguage";
			this.tbPlaylistsYear1 = new System.Windows.Forms.TextBox();
			this.tbPlaylistsYear1.Name = "tbPlaylistsYear1";
			this.tbPlaylistsYear2 = new System.Windows.Forms.TextBox();
			this.tbPlaylistsYear2.Name = "tbPlaylistsYear2";
			this.tabOptions = new System.Windows.Forms.TabControl();
			this.butAccept = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();

			// Audio
			TabPage tabAudio = AddTab("Audio");
			AddTextBox(tabAudio, 0, 0, "Title", this.tbAudioTitle);
			AddTextBox(tabAudio, 1, 0, "Artist", this.tbAudioArtist);
			AddTextBox(tabAudio, 2, 0, "Album", this.tbAudioAlbum);
			AddComboBox(tabAudio, 3, 0, "Category", this.cbAudioCategory, CategoryAudio);
			AddComboBox(tabAudio, 4, 0, "Language", this.cbAudioLanguage, Languages);
			AddComboBox(tabAudio, 5, 0, "Integrity", this.cbAudioIntegrity, Integrities);
			AddTextBox(tabAudio, 6, 0, "Year", this.tbAudioYear1);
			AddTextBox(tabAudio, 6, 1, "Year", this.tbAudioYear2);
			AddComboBox(tabAudio, 7, 0, "Quality", this.cbAudioQuality1, Qualities);
			AddComboBox(tabAudio, 7, 1, "Quality", this.cbAudioQuality2, Qualities);
			AddComboBox(tabAudio, 8, 0, "Size", this.cbAudioSize1, Sizes);
			AddComboBox(tabAudio, 8, 1, "Size", this.cbAudioSize2, Sizes);
			// Video
			TabPage tabVideo = AddTab("Video");
			AddTextBox(tabVideo, 0, 0, "Title", this.tbVideoTitle);
			AddTextBox(tabVideo, 1, 0, "Artist", this.tbVideoArtist);
			AddComboBox(tabVideo, 2, 0, "Category", this.cbVideoCategory, CategoryVideo);
			AddComboBox(tabVideo, 3, 0, "Integrity", this.cbVideoIntegrity, Integrities);
			AddComboBox(tabVideo, 4, 0, "Type", this.cbVideoType, TypeVideo);
			AddComboBox(tabVideo, 5, 0, "Language", this.cbVideoLanguage, Languages);
			AddComboBox(tabVideo, 6, 0, "Resolution", this.cbVideoRes1, Resolutions);
			AddComboBox(tabVideo, 6, 1, "Resolution", this.cbVideoRes2, Resolutions);
			AddComboBox(tabVideo, 7, 0, "Size", this.cbVideoSize1, Sizes);
			AddComboBox(tabVideo, 7, 1, "Size", this.cbVideoSize2, Sizes);
			// Images
			TabPage tabImages = AddTab("Images");
			AddTextBox(tabImages, 0, 0, "Title", this.tbImagesTitle);
			AddTextBox(tabImages, 1, 0, "Artist", this.tbImagesArtist);
			AddTextBox(tabImages, 2, 0, "Album", this.tbImagesAlbum);
			AddComboBox(tabImages, 3, 0, "Category", this.cbImagesCategory, CategoryImages);
			AddComboBox(tabImages, 4, 0, "Type", this.cbImagesType, TypeImages);
			AddComboBox(tabImages, 5, 0, "Integrity", this.cbImagesIntegrity, Integrities);
			AddComboBox(tabImages, 6, 0, "Resolution", this.cbImagesRes1, Resolutions);
			AddComboBox(tabImages, 6, 1, "Resolution", this.cbImagesRes2, Resolutions);
			AddComboBox(tabImages, 7, 0, "Size", this.cbImagesSize1, Sizes);
			AddComboBox(tabImages, 7, 1, "Size", this.cbImagesSize2, Sizes);
			// Documents
			TabPage tabDocuments = AddTab("Documents");
			AddTextBox(tabDocuments, 0, 0, "Title", this.tbDocumentsTitle);
			AddTextBox(tabDocuments, 1, 0, "Artist", this.tbDocumentsArtist);
			AddComboBox(tabDocuments, 2, 0, "Category", this.cbDocumentsCategory, CategoryDocuments);
			AddComboBox(tabDocuments, 3, 0, "Type", this.cbDocumentsType, TypeDocuments);
			AddComboBox(tabDocuments, 4, 0, "Language", this.cbDocumentsLanguage, Languages);
			AddComboBox(tabDocuments, 5, 0, "Integrity", this.cbDocumentsIntegrity, Integrities);
			AddTextBox(tabDocuments, 6, 0, "Year", this.tbDocumentsYear1);
			AddTextBox(tabDocuments, 6, 1, "Year", this.tbDocumentsYear2);
			AddComboBox(tabDocuments, 7, 0, "Size", this.cbDocumentsSize1, Sizes);
			AddComboBox(tabDocuments, 7, 1, "Size", this.cbDocumentsSize2, Sizes);
			AddTextBox(tabDocuments, 8, 0, "Version", this.tbDocumentsVersion);
			// Software
			TabPage tabSoftware = AddTab("Software");
			AddTextBox(tabSoftware, 0, 0, "Title", this.tbSoftwareTitle);
			AddTextBox(tabSoftware, 1, 0, "Developer", this.tbSoftwareDeveloper);
			AddComboBox(tabSoftware, 2, 0, "Category", this.cbSoftwareCategory, CategorySoftware);
			AddComboBox(tabSoftware, 3, 0, "OS", this.cbSoftwareOS, OperatingSystems);
			AddComboBox(tabSoftware, 4, 0, "Integrity", this.cbSoftwareIntegrity, Integrities);
			AddComboBox(tabSoftware, 5, 0, "Size", this.cbSoftwareSize1, Sizes);
			AddComboBox(tabSoftware, 5, 1, "Size", this.cbSoftwareSize2, Sizes);
			// Playlists
			TabPage tabPlaylists = AddTab("Playlists");
			AddTextBox(tabPlaylists, 0, 0, "Title", this.tbPlaylistsTitle);
			AddTextBox(tabPlaylists, 1, 0, "Artist", this.tbPlaylistsArtist);
			AddTextBox(tabPlaylists, 2, 0, "Album", this.tbPlaylistsAlbum);
			AddComboBox(tabPlaylists, 3, 0, "Category", this.cbPlaylistsCategory, CategoryAudio);
			AddComboBox(tabPlaylists, 4, 0, "Language", this.cbPlaylistsLanguage, Languages);
			AddTextBox(tabPlaylists, 5, 0, "Year", this.tbPlaylistsYear1);
			AddTextBox(tabPlaylists, 5, 1, "Year", this.tbPlaylistsYear2);

			this.tabOptions.Location = new System.Drawing.Point(8, 8);
			this.tabOptions.Size = new System.Drawing.Size(440, 290);
			this.butAccept.Location = new System.Drawing.Point(280, 306);
			this.butAccept.Name = "butAccept";
			this.butAccept.Text = "&Accept";
			this.butAccept.Click += new System.EventHandler(this.butAccept_Click);
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(370, 306);
			this.butCancel.Name = "butCancel";
			this.butCancel.Text = "&Cancel";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);

			this.AcceptButton = this.butAccept;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(456, 338);
			this.Controls.Add(this.tabOptions);
			this.Controls.Add(this.butAccept);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_PresetSearchOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Preset Search Options";
			this.Load += new System.EventHandler(this.Form_PresetSearchOptions_Load);
			this.ResumeLayout(false);
		}

		private TabPage AddTab(string sName)
		{
			TabPage tab = new TabPage(sName);
			tab.Name = "tab" + sName;
			this.tabOptions.Controls.Add(tab);
			return tab;
		}

		/// <summary>Places an option's control on its row; the second of a range goes beside the first.</summary>
		private void Place(TabPage tab, int nRow, int nColumn, string sLabel, Control control)
		{
			if (nColumn == 0)
			{
				Label label = new Label();
				label.Location = new System.Drawing.Point(8, 10 + 28 * nRow);
				label.Size = new System.Drawing.Size(90, 20);
				label.Text = sLabel;
				tab.Controls.Add(label);
			}
			control.Location = new System.Drawing.Point(100 + 160 * nColumn, 8 + 28 * nRow);
			control.Size = new System.Drawing.Size(150, 21);
			tab.Controls.Add(control);
		}

		private void AddTextBox(TabPage tab, int nRow, int nColumn, string sLabel, TextBox textBox)
		{
			Place(tab, nRow, nColumn, sLabel, textBox);
			textBox.Enter += new System.EventHandler(this.TextBoxEvent_Enter);
			textBox.LostFocus += new System.EventHandler(this.TextBoxEvent_LostFocus);
			textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckForEnterKeyPress);
		}

		private void AddComboBox(TabPage tab, int nRow, int nColumn, string sLabel, ComboBox comboBox, string[] asItems)
		{
			Place(tab, nRow, nColumn, sLabel, comboBox);
			comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBox.Items.Add(NOT_SET);
			comboBox.Items.AddRange(asItems);
			comboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBoxEvent_SelectedIndexChanged);
			comboBox.DropDown += new System.EventHandler(this.ComboBoxEvent_DropDown);
		}
		#endregion
	}
}
