/*
 * Drives a multi-screen ASP.NET mobile page where a phone user signs in, runs searches, sets
 * advanced search options per file type, and views, cancels or clears transfers, using a shared
 * configuration object and a shared back-end object taken from Application state. Each request
 * first passes Page_Load's online and user-limit checks. RaisePostBackEvent then drops every
 * postback except the login command until PASSWORD_GIVEN is in Session. Screens pass data through
 * Session (search options, results, download and completed lists) and ViewState (active file type,
 * return form, cancel position, shutdown style). Most Activate handlers prune both stores with
 * EmptySessionExceptFor and EmptyViewStateExceptFor, so only the keys the next screen needs
 * survive. Option editors find their SelectionList and TextBox controls by visibility and pair
 * them with the CKItemOption whose sID names the form.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.MobileControls;

using KazaaControl;
using KWConfig;

namespace KMobile
{
	/// <summary>
	/// One MobilePage holds many Form screens, and only one is rendered per response. Handlers
	/// choose it by assigning ActiveForm, and links choose it with a '#Form_...' target.
	/// </summary>
	public class MobileWebForm : System.Web.UI.MobileControls.MobilePage
	{
		/// <summary>
		/// Application-state keys: CONFIG holds the shared CConfig, KAZAA_APP the shared CKazaaApp,
		/// and SESSION_COUNT an int that Page_Load compares with the configured user limit.
		/// </summary>
		public const string			CONFIG					= "KW_CONFIG";
		public const string			KAZAA_APP				= "KAZAA_CONTROL";
		public const string			SESSION_COUNT			= "SESSION_COUNT";
        /// <summary>
        /// Session key for the CKWrapper_SearchOptions built per session by
        /// InitializeSessionForOptions. Every EmptySessionExceptFor call in this class names it, so
        /// advanced options survive moving between screens.
        /// </summary>
        private const string		SEARCH_OPTIONS			= "SEARCH_OPTIONS";
        /// <summary>
        /// ViewState key holding the chosen file type as "Audio", "Video", "Images", "Documents",
        /// "Software" or "Playlists". GetActiveTypeIndexes and the category and type box switches
        /// compare against these exact strings.
        /// </summary>
        private const string		ACTIVE_OPTIONS_TYPE		= "ACTIVE_OPTIONS_TYPE";
        /// <summary>
        /// ViewState key for the '#'-prefixed menu the option editors return to. The value goes
        /// straight into a Link NavigateUrl and, after Substring(1), into GetForm.
        /// </summary>
        private const string		CAME_FROM_OPTIONS		= "CAME_FROM_OPTIONS";
        /// <summary>
        /// Form links carry a leading '#' to mark a form of this page as the target. Code that
        /// needs the bare form ID strips that first character.
        /// </summary>
        private const string		FORM_ADDMENU			= "#Form_AddMenu";
        private const string		FORM_REVIEWMENU			= "#Form_ReviewMenu";
        private const string		FORM_RESULTS			= "#Form_Results";
        private const string		FORM_LOGOUT				= "#Form_Logout";
        /// <summary>
        /// ViewState key for which download list is shown, stored as "#Form_All", "#Form_Active" or
        /// "#Form_Waiting" and read by GetDownloads.
        /// </summary>
        private const string        ACTIVE_DOWNLOADS_TYPE   = "ACTIVE_DOWNLOADS_TYPE";
        /// <summary>
        /// Session key for the ArrayList of CKWrapper_DownloadingFile bound to olDownloadsList. An
        /// item's index in the list and its position in this ArrayList are treated as the same
        /// number.
        /// </summary>
        private const string        DOWNLOADS               = "DOWNLOADS";
        /// <summary>
        /// ViewState key holding the int position, within the DOWNLOADS list, of the file waiting
        /// for cancel confirmation.
        /// </summary>
        private const string        CANCEL_FILE             = "CANCEL_FILE";
        /// <summary>
        /// Session key for the ArrayList of CKWrapper_CompletedFile bound on Form_Completed.
        /// </summary>
        private const string        COMPLETED               = "COMPLETED";
        /// <summary>
        /// Session key for the ArrayList of CKWrapper_SearchMatch from the last search. olResults
        /// item indexes are used as positions in it.
        /// </summary>
        private const string		SEARCH_RESULTS			= "SEARCH_RESULTS";
        /// <summary>
        /// ViewState key holding the CConfig.ShutdownStyle picked on the shutdown menu, carried
        /// over to the confirmation form.
        /// </summary>
        private const string        SHUTDOWN                = "SHUTDOWN";
        /// <summary>
        /// Session flag set after a correct password. EmptySessionExceptFor always keeps it, while
        /// Session.Clear in cmdPass_Click, OnError and OnViewStateExpire drops it.
        /// </summary>
        private const string        PASSWORD_GIVEN          = "PASSWORD_GIVEN";

		/// <summary>
		/// Per-request references to the Application objects. Page_Load assigns them only after the
		/// online check passes; when that check fails they stay null for the request.
		/// </summary>
		private CConfig				Config;
		private CKazaaApp			KazaaApp;

		/// <summary>
		/// Controls declared here are matched by ID to the page markup. Each Form_ field is one
		/// screen.
		/// </summary>
		protected System.Web.UI.MobileControls.TextBox TextBox2;
		protected System.Web.UI.MobileControls.SelectionList SelectionList2;
		protected System.Web.UI.MobileControls.SelectionList SelectionList4;
		protected System.Web.UI.MobileControls.SelectionList SelectionList5;
		protected System.Web.UI.MobileControls.SelectionList SelectionList6;
		protected System.Web.UI.MobileControls.SelectionList SelectionList7;
		protected System.Web.UI.MobileControls.SelectionList SelectionList8;
		protected System.Web.UI.MobileControls.SelectionList SelectionList9;
		protected System.Web.UI.MobileControls.SelectionList SelectionList10;
		protected System.Web.UI.MobileControls.SelectionList SelectionList40;
		protected System.Web.UI.MobileControls.SelectionList SelectionList3;
		protected System.Web.UI.MobileControls.SelectionList SelectionList11;
		protected System.Web.UI.MobileControls.Link Link2;
		protected System.Web.UI.MobileControls.Link Link3;
		protected System.Web.UI.MobileControls.Link Link4;
		protected System.Web.UI.MobileControls.Link Link11;
		protected System.Web.UI.MobileControls.Link Link27;
		protected System.Web.UI.MobileControls.Link Link28;
		protected System.Web.UI.MobileControls.Label lblMatchCount;
		protected System.Web.UI.MobileControls.Label Label4;
		protected System.Web.UI.MobileControls.Label lblFileDload;
		protected System.Web.UI.MobileControls.Label Label6;
		protected System.Web.UI.MobileControls.Command cmdAcceptArtist;
		protected System.Web.UI.MobileControls.Command cmdAcceptTitle;
		protected System.Web.UI.MobileControls.Command cmdAcceptCategory;
		protected System.Web.UI.MobileControls.Label Label8;
		protected System.Web.UI.MobileControls.Command cmdAcceptType;
		protected System.Web.UI.MobileControls.Label Label9;
		protected System.Web.UI.MobileControls.Command cmdAcceptLanguage;
		protected System.Web.UI.MobileControls.Label Label10;
		protected System.Web.UI.MobileControls.Command cmdAcceptRes;
		protected System.Web.UI.MobileControls.Label Label11;
		protected System.Web.UI.MobileControls.Label Label12;
		protected System.Web.UI.MobileControls.Label Label13;
		protected System.Web.UI.MobileControls.Command cmdAcceptSize;
		protected System.Web.UI.MobileControls.Label Label15;
		protected System.Web.UI.MobileControls.Label Label21;
		protected System.Web.UI.MobileControls.Label Label22;
		protected System.Web.UI.MobileControls.Link Link5;
		protected System.Web.UI.MobileControls.Link Link15;
		protected System.Web.UI.MobileControls.Link Link21;
		protected System.Web.UI.MobileControls.Link Link23;
		protected System.Web.UI.MobileControls.Label lblDloadCnt;
		protected System.Web.UI.MobileControls.Link Link32;
		protected System.Web.UI.MobileControls.Link Link34;
		protected System.Web.UI.MobileControls.Link Link35;
		protected System.Web.UI.MobileControls.Link Link36;
		protected System.Web.UI.MobileControls.Link Link24;
		protected System.Web.UI.MobileControls.ObjectList olResults;
		protected System.Web.UI.MobileControls.Label lblError;
		protected System.Web.UI.MobileControls.Label Label5;
		protected System.Web.UI.MobileControls.Link lnkError2;
		protected System.Web.UI.MobileControls.Link lnkError1;
		protected System.Web.UI.MobileControls.Form Form_Main;
		protected System.Web.UI.MobileControls.Form Form_Results;
		protected System.Web.UI.MobileControls.Form Form_Downloading;
		protected System.Web.UI.MobileControls.Form Form_DownloadsMenu;
		protected System.Web.UI.MobileControls.Form Form_CompletedMenu;
		protected System.Web.UI.MobileControls.Form Form_Downloads;
		protected System.Web.UI.MobileControls.Form Form_CancelDownloads;
		protected System.Web.UI.MobileControls.Form Form_CancelDownload;
		protected System.Web.UI.MobileControls.Form Form_Completed;
		protected System.Web.UI.MobileControls.Form Form_ClearCompleted;
		protected System.Web.UI.MobileControls.Form Form_Error;
		protected System.Web.UI.MobileControls.Form Form_TransfersMenu;
		protected System.Web.UI.MobileControls.Form Form_MyFilesMenu;
		protected System.Web.UI.MobileControls.Link lblBackTitle;
		protected System.Web.UI.MobileControls.Link lblBackArtist;
		protected System.Web.UI.MobileControls.Link lblBackCategory;
		protected System.Web.UI.MobileControls.Link lblBackType;
		protected System.Web.UI.MobileControls.Link lblBackLanguage;
		protected System.Web.UI.MobileControls.Link lblBackResolution;
		protected System.Web.UI.MobileControls.Link lblBackIntegrity;
		protected System.Web.UI.MobileControls.Link lblBackSize;
		protected System.Web.UI.MobileControls.Link Link12;
		protected System.Web.UI.MobileControls.ObjectList olDownloadsList;
		protected System.Web.UI.MobileControls.Label lblCompCnt;
		protected System.Web.UI.MobileControls.ObjectList olCompletedList;
		protected System.Web.UI.MobileControls.Label Label14;
		protected System.Web.UI.MobileControls.Label Label3;
		protected System.Web.UI.MobileControls.Form Form_Password;
		protected System.Web.UI.MobileControls.Command cmdPass;
		protected System.Web.UI.MobileControls.Label Label16;
		protected System.Web.UI.MobileControls.TextBox tbPassword;
		protected System.Web.UI.MobileControls.Command Command1;
		protected System.Web.UI.MobileControls.Label lblPassError;
		protected System.Web.UI.MobileControls.Link Link14;
		protected System.Web.UI.MobileControls.Link Link20;
		protected System.Web.UI.MobileControls.Link Link39;
		protected System.Web.UI.MobileControls.Form Form_SearchOptionsTypeMenu;
		protected System.Web.UI.MobileControls.Form Form_OptionsMenu;
		protected System.Web.UI.MobileControls.Form Form_ReviewMenu;
		protected System.Web.UI.MobileControls.Form Form_AddMenu;
		protected System.Web.UI.MobileControls.List lstReview;
		protected System.Web.UI.MobileControls.List lstOptionsType;
		protected System.Web.UI.MobileControls.List lstOptions;
		protected System.Web.UI.MobileControls.Form Form_RemoveMenu;
		protected System.Web.UI.MobileControls.Form Form_Reset;
		protected System.Web.UI.MobileControls.Link lnkReviewBack;
		protected System.Web.UI.MobileControls.Link lnkAddBack;
		protected System.Web.UI.MobileControls.Link lnkRemoveBack;
		protected System.Web.UI.MobileControls.List lstAdd;
		protected System.Web.UI.MobileControls.SelectionList slRemove;
		protected System.Web.UI.MobileControls.Command cmdRemove;
		protected System.Web.UI.MobileControls.Label lblReset;
		protected System.Web.UI.MobileControls.Command cmdReset;
		protected System.Web.UI.MobileControls.Form Form_Title;
		protected System.Web.UI.MobileControls.Form Form_Artist;
		protected System.Web.UI.MobileControls.Form Form_Category;
		protected System.Web.UI.MobileControls.Form Form_Type;
		protected System.Web.UI.MobileControls.Form Form_Language;
		protected System.Web.UI.MobileControls.Form Form_Resolution;
		protected System.Web.UI.MobileControls.Form Form_Integrity;
		protected System.Web.UI.MobileControls.Form Form_Size;
		protected System.Web.UI.MobileControls.Label Label2;
		protected System.Web.UI.MobileControls.Command cmdAcceptIntegrity;
		protected System.Web.UI.MobileControls.Link lnkBackAlbum;
		protected System.Web.UI.MobileControls.Command cmdAcceptAlbum;
		protected System.Web.UI.MobileControls.Form Form_Album;
		protected System.Web.UI.MobileControls.TextBox tbAlbum;
		protected System.Web.UI.MobileControls.List lstMainMenu;
		protected System.Web.UI.MobileControls.Command cmdSearchNow;
		protected System.Web.UI.MobileControls.SelectionList slSearchType;
		protected System.Web.UI.MobileControls.SelectionList slSearchStyle;
		protected System.Web.UI.MobileControls.TextBox tbSearchFor;
		protected System.Web.UI.MobileControls.Label lblTitle;
		protected System.Web.UI.MobileControls.Label Label7;
		protected System.Web.UI.MobileControls.Label Label17;
		protected System.Web.UI.MobileControls.Form Form_Year;
		protected System.Web.UI.MobileControls.Label Label18;
		protected System.Web.UI.MobileControls.Link lnkBackYear;
		protected System.Web.UI.MobileControls.Command cmdAcceptYear;
		protected System.Web.UI.MobileControls.Link lnkBackQuality;
		protected System.Web.UI.MobileControls.Label label;
		protected System.Web.UI.MobileControls.Form Form_Quality;
		protected System.Web.UI.MobileControls.Command cmdAcceptQuality;
		protected System.Web.UI.MobileControls.Link lnkBackVersion;
		protected System.Web.UI.MobileControls.Command cmdAcceptVersion;
		protected System.Web.UI.MobileControls.TextBox tbVersion;
		protected System.Web.UI.MobileControls.Label Label19;
		protected System.Web.UI.MobileControls.Form Form_Version;
		protected System.Web.UI.MobileControls.TextBox tbArtist;
		protected System.Web.UI.MobileControls.SelectionList slLanguage;
		/// <summary>
		/// Paired lists and text boxes on one option form, such as slRes1/slRes2, slSize1/slSize2
		/// and tbYear1/tbYear2, feed sUserInput1 and sUserInput2 in the order they sit in the
		/// form's Controls.
		/// </summary>
		protected System.Web.UI.MobileControls.SelectionList slRes1;
		protected System.Web.UI.MobileControls.SelectionList slRes2;
		protected System.Web.UI.MobileControls.SelectionList slIntegrity;
		protected System.Web.UI.MobileControls.SelectionList slSize1;
		protected System.Web.UI.MobileControls.SelectionList slSize2;
		protected System.Web.UI.MobileControls.TextBox tbTitle;
		protected System.Web.UI.MobileControls.TextBox tbYear1;
		protected System.Web.UI.MobileControls.TextBox tbYear2;
		protected System.Web.UI.MobileControls.SelectionList slQuality2;
		protected System.Web.UI.MobileControls.SelectionList slQuality1;
		protected System.Web.UI.MobileControls.Link lnkBackDeveloper;
		protected System.Web.UI.MobileControls.Command cmdAcceptDeveloper;
		protected System.Web.UI.MobileControls.TextBox tbDeveloper;
		protected System.Web.UI.MobileControls.Label Label20;
		protected System.Web.UI.MobileControls.Form Form_Developer;
		protected System.Web.UI.MobileControls.Link lnkBackOS;
		protected System.Web.UI.MobileControls.Command cmdAcceptOS;
		protected System.Web.UI.MobileControls.SelectionList slOS;
		protected System.Web.UI.MobileControls.Label Label23;
		protected System.Web.UI.MobileControls.Form Form_OS;
		/// <summary>
		/// The per-type category and type lists share Form_Category and Form_Type. Only the list
		/// for the active file type is made visible, and the editors find lists by visibility.
		/// </summary>
		protected System.Web.UI.MobileControls.SelectionList slCategoryVideo;
		protected System.Web.UI.MobileControls.SelectionList slTypeVideo;
		protected System.Web.UI.MobileControls.SelectionList slCategoryAudio;
		protected System.Web.UI.MobileControls.SelectionList slCategoryImages;
		protected System.Web.UI.MobileControls.SelectionList slCategoryDocuments;
		protected System.Web.UI.MobileControls.SelectionList slCategorySoftware;
		protected System.Web.UI.MobileControls.SelectionList slTypeImages;
		protected System.Web.UI.MobileControls.SelectionList slTypeDocuments;
		protected System.Web.UI.MobileControls.List lstTransfersType;
		protected System.Web.UI.MobileControls.Command cmdCancelDownloads;
		protected System.Web.UI.MobileControls.Command cmdCancelDownload;
		protected System.Web.UI.MobileControls.Command cmdClearCompleted;
		protected System.Web.UI.MobileControls.Label Label24;
		protected System.Web.UI.MobileControls.Label Label25;
		protected System.Web.UI.MobileControls.List lstDownloadsMenu;
		protected System.Web.UI.MobileControls.List lstCompletedMenu;
		protected System.Web.UI.MobileControls.List lstShutdownMenu;
		protected System.Web.UI.MobileControls.Form Form_ShutdownMenu;
		protected System.Web.UI.MobileControls.Link Link99;
		protected System.Web.UI.MobileControls.Form Form_Shutdown;
		protected System.Web.UI.MobileControls.Link Link1;
		protected System.Web.UI.MobileControls.Command cmdShutdown;
		protected System.Web.UI.MobileControls.Label lblShutdown;
		protected System.Web.UI.MobileControls.Form Form_Goodbye;
		protected System.Web.UI.MobileControls.Label Label26;
		protected System.Web.UI.MobileControls.Label Label27;
		protected System.Web.UI.MobileControls.Form Form_NotOnline;
		protected System.Web.UI.MobileControls.Label Label28;
		protected System.Web.UI.MobileControls.Label Label29;
		protected System.Web.UI.MobileControls.Label Label30;
		protected System.Web.UI.MobileControls.Label Label31;
		protected System.Web.UI.MobileControls.Form Form1;
		protected System.Web.UI.MobileControls.Form Form_MaxReached;
		protected System.Web.UI.MobileControls.Form Form_Audio;
		protected System.Web.UI.MobileControls.Form Form_Video;
		protected System.Web.UI.MobileControls.Form Form_Docs;
		protected System.Web.UI.MobileControls.Form Form_Images;
		protected System.Web.UI.MobileControls.Form Form_Soft;
		protected System.Web.UI.MobileControls.Form Form_Play;
		protected System.Web.UI.MobileControls.Form Form_All;
		protected System.Web.UI.MobileControls.Form Form_Active;
		protected System.Web.UI.MobileControls.Form Form_Waiting;
		protected System.Web.UI.MobileControls.Form Form_CanAll;
		protected System.Web.UI.MobileControls.Form Form_ShutKW;
		protected System.Web.UI.MobileControls.Form Form_ShutKaz;
		protected System.Web.UI.MobileControls.Form Form_ShutSys;
		protected System.Web.UI.MobileControls.Form Form_ShowComp;
		protected System.Web.UI.MobileControls.Link Link30;
		protected System.Web.UI.MobileControls.Panel Panel1;
		protected System.Web.UI.MobileControls.DeviceSpecific ds1;
		protected System.Web.UI.MobileControls.DeviceSpecific ds2;
		protected System.Web.UI.MobileControls.DeviceSpecific ds3;
		protected System.Web.UI.MobileControls.Form Form_Preview;
		protected System.Web.UI.MobileControls.Link Link6;
		protected System.Web.UI.MobileControls.Label Label32;
		protected System.Web.UI.MobileControls.Label Label33;
		protected System.Web.UI.MobileControls.Form Form_PlayView;
		protected System.Web.UI.MobileControls.Label lblRemove;
		protected System.Web.UI.MobileControls.Label lblReview;
		protected System.Web.UI.MobileControls.Label lblSearchFor;
		protected System.Web.UI.MobileControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.MobileControls.Label Label1;
		protected System.Web.UI.MobileControls.Form Form_Logout;
		protected System.Web.UI.MobileControls.Link Link7;
		protected System.Web.UI.MobileControls.Link Link8;
		protected System.Web.UI.MobileControls.Link Link9;
		protected System.Web.UI.MobileControls.Link Link10;
		protected System.Web.UI.MobileControls.Link Link13;
		protected System.Web.UI.MobileControls.Link Link16;
		protected System.Web.UI.MobileControls.Link Link17;
		protected System.Web.UI.MobileControls.Link Link18;
		protected System.Web.UI.MobileControls.Link Link19;
		protected System.Web.UI.MobileControls.Link Link22;
		protected System.Web.UI.MobileControls.Link Link25;
		protected System.Web.UI.MobileControls.Link Link26;
		protected System.Web.UI.MobileControls.Link Link31;
		protected System.Web.UI.MobileControls.Link Link33;
		protected System.Web.UI.MobileControls.Link Link37;
		protected System.Web.UI.MobileControls.Link Link38;
		protected System.Web.UI.MobileControls.Link Link40;
		protected System.Web.UI.MobileControls.Link Link41;
		protected System.Web.UI.MobileControls.Link Link42;
		protected System.Web.UI.MobileControls.Link Link43;
		protected System.Web.UI.MobileControls.Link Link44;
		protected System.Web.UI.MobileControls.Link Link45;
		protected System.Web.UI.MobileControls.Link Link46;
		protected System.Web.UI.MobileControls.Link Link47;
		protected System.Web.UI.MobileControls.Link Link48;
		protected System.Web.UI.MobileControls.Link Link49;
		protected System.Web.UI.MobileControls.Link Link50;
		protected System.Web.UI.MobileControls.Command cmdSearchMore;
        protected System.Web.UI.MobileControls.Link lnkBackView;

		#region Web Form Designer generated code
		/// <summary>
		/// Attaches the form, command and ObjectList handlers before base.OnInit runs, so the Load
		/// handler and form events are in place before the page raises them.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
             // Form_Password Activate Event
            this.cmdPass.Click += new System.EventHandler(this.cmdPass_Click);
            this.Form_Password.Activate += new System.EventHandler(this.Form_Password_Activate);
             // Form_Main Activate Event
            this.cmdSearchNow.Click += new System.EventHandler(this.cmdSearchNow_Click);
			this.Form_Main.Activate += new EventHandler(Form_Main_Activate);
            // Form_MyFilesMenu Controls
            this.Form_MyFilesMenu.Activate += new System.EventHandler(this.Form_MyFilesMenu_Activate);
             // Form_Results Activate Event
            this.olResults.ShowItemCommands += new System.Web.UI.MobileControls.ObjectListShowCommandsEventHandler(this.olResults_ShowItemCommands);
            this.olResults.ItemCommand += new System.Web.UI.MobileControls.ObjectListCommandEventHandler(this.olResults_ItemCommand);
            this.Form_Results.Activate += new System.EventHandler(this.Form_Results_Activate);
             // Form_SearchOptionsTypeMenu Controls
            this.Form_SearchOptionsTypeMenu.Activate += new EventHandler(Form_SearchOptionsTypeMenu_Activate);
            this.Form_OptionsMenu.Activate += new EventHandler(Form_OptionsMenu_Activate);
            this.Form_ReviewMenu.Activate += new EventHandler(Form_ReviewMenu_Activate);
            this.Form_AddMenu.Activate += new EventHandler(Form_AddMenu_Activate);
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            this.Form_RemoveMenu.Activate += new System.EventHandler(this.Form_RemoveMenu_Activate);
            this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
            this.Form_Reset.Activate += new EventHandler(Form_Reset_Activate);
            this.cmdAcceptTitle.Click += new System.EventHandler(this.cmdAcceptTitle_Click);
            this.Form_Title.Activate += new System.EventHandler(this.Form_Title_Activate);
            this.cmdAcceptArtist.Click += new System.EventHandler(this.cmdAcceptArtist_Click);
            this.Form_Artist.Activate += new System.EventHandler(this.Form_Artist_Activate);
            this.cmdAcceptCategory.Click += new System.EventHandler(this.cmdAcceptCategory_Click);
            this.Form_Category.Activate += new System.EventHandler(this.Form_Category_Activate);
            this.cmdAcceptType.Click += new System.EventHandler(this.cmdAcceptType_Click);
            this.Form_Type.Activate += new System.EventHandler(this.Form_Type_Activate);
            this.cmdAcceptLanguage.Click += new System.EventHandler(this.cmdAcceptLanguage_Click);
            this.Form_Language.Activate += new System.EventHandler(this.Form_Language_Activate);
            this.cmdAcceptRes.Click += new System.EventHandler(this.cmdAcceptRes_Click);
            this.Form_Resolution.Activate += new System.EventHandler(this.Form_Resolution_Activate);
            this.cmdAcceptIntegrity.Click += new System.EventHandler(this.cmdAcceptIntegrity_Click);
            this.Form_Integrity.Activate += new System.EventHandler(this.Form_Integrity_Activate);
            this.cmdAcceptSize.Click += new System.EventHandler(this.cmdAcceptSize_Click);
            this.Form_Size.Activate += new System.EventHandler(this.Form_Size_Activate);
            this.cmdAcceptAlbum.Click += new System.EventHandler(this.cmdAcceptAlbum_Click);
            this.Form_Album.Activate += new System.EventHandler(this.Form_Album_Activate);
            this.cmdAcceptYear.Click += new System.EventHandler(this.cmdAcceptYear_Click);
            this.Form_Year.Activate += new System.EventHandler(this.Form_Year_Activate);
            this.cmdAcceptQuality.Click += new System.EventHandler(this.cmdAcceptQuality_Click);
            this.Form_Quality.Activate += new System.EventHandler(this.Form_Quality_Activate);
            this.cmdAcceptVersion.Click += new System.EventHandler(this.cmdAcceptVersion_Click);
            this.Form_Version.Activate += new System.EventHandler(this.Form_Version_Activate);
            this.cmdAcceptDeveloper.Click += new System.EventHandler(this.cmdAcceptDeveloper_Click);
            this.Form_Developer.Activate += new System.EventHandler(this.Form_Developer_Activate);
            this.cmdAcceptOS.Click += new System.EventHandler(this.cmdAcceptOS_Click);
            this.Form_OS.Activate += new System.EventHandler(this.Form_OS_Activate);
            // Form_TransfersMenu Controls
            this.Form_TransfersMenu.Activate += new System.EventHandler(this.Form_TransfersMenu_Activate);
            // Form_DownloadsMenu Controls
            this.Form_DownloadsMenu.Activate += new System.EventHandler(this.Form_DownloadsMenu_Activate);
             // Form_Downloads Activate Event
            this.olDownloadsList.ShowItemCommands += new System.Web.UI.MobileControls.ObjectListShowCommandsEventHandler(this.olDownloadsList_ShowItemCommands);
            this.olDownloadsList.ItemCommand += new System.Web.UI.MobileControls.ObjectListCommandEventHandler(this.olDownloadsList_ItemCommand);
            this.Form_Downloads.Activate += new System.EventHandler(this.Form_Downloads_Activate);
             // Form_CancelDownloads Activate Event
            this.cmdCancelDownloads.Click += new System.EventHandler(this.cmdCancelDownloads_Click);
            this.Form_CancelDownloads.Activate += new EventHandler(Form_CancelDownloads_Activate);
             // Form_CancelDownload Activate Event
            this.cmdCancelDownload.Click += new System.EventHandler(this.cmdCancelDownload_Click);
            this.Form_CancelDownload.Activate += new EventHandler(Form_CancelDownload_Activate);
            // Form_CompletedMenu Controls
            this.Form_CompletedMenu.Activate += new System.EventHandler(this.Form_CompletedMenu_Activate);
            // Form_Completed Controls
            this.olCompletedList.ShowItemCommands += new System.Web.UI.MobileControls.ObjectListShowCommandsEventHandler(this.olCompletedList_ShowItemCommands);
            this.olCompletedList.ItemCommand += new System.Web.UI.MobileControls.ObjectListCommandEventHandler(this.olCompletedList_ItemCommand);
            this.Form_Completed.Activate += new System.EventHandler(this.Form_Completed_Activate);
            // Form_ClearCompleted Controls
            this.cmdClearCompleted.Click += new System.EventHandler(this.cmdClearCompleted_Click);
            this.Form_ClearCompleted.Activate += new EventHandler(Form_ClearCompleted_Activate);
            // Form_ShutdownMenu Controls
            this.Form_ShutdownMenu.Activate += new EventHandler(Form_ShutdownMenu_Activate);
            // Form_Shutdown Controls
            this.cmdShutdown.Click += new System.EventHandler(this.cmdShutdown_Click);
            this.Form_Shutdown.Activate += new System.EventHandler(this.Form_Shutdown_Activate);
             // Form_Logout Activate Event
            this.Form_Logout.Activate += new System.EventHandler(this.KazaaWireless_NotReady);
             // Form_NotOnline Activate Event
            this.Form_NotOnline.Activate += new EventHandler(KazaaWireless_NotReady);
             // Form_MaxReached Activate Event
            this.Form_MaxReached.Activate += new EventHandler(KazaaWireless_NotReady);
             // Form_Audio Activate Event
            this.Form_Audio.Activate += new System.EventHandler(this.Form_Audio_Activate);
             // Form_Video Activate Event
            this.Form_Video.Activate += new System.EventHandler(this.Form_Video_Activate);
             // Form_Images Activate Event
            this.Form_Images.Activate += new System.EventHandler(this.Form_Images_Activate);
             // Form_Docs Activate Event
            this.Form_Docs.Activate += new System.EventHandler(this.Form_Docs_Activate);
             // Form_Soft Activate Event
            this.Form_Soft.Activate += new System.EventHandler(this.Form_Soft_Activate);
             // Form_Play Activate Event
            this.Form_Play.Activate += new System.EventHandler(this.Form_Play_Activate);
             // Form_All Activate Event
            this.Form_All.Activate += new System.EventHandler(this.Form_All_Activate);
             // Form_Active Activate Event
            this.Form_Active.Activate += new System.EventHandler(this.Form_Active_Activate);
             // Form_Waiting Activate Event
            this.Form_Waiting.Activate += new System.EventHandler(this.Form_Waiting_Activate);
             // Form_CanAll Activate Event
            this.Form_CanAll.Activate += new EventHandler(Form_CanAll_Activate);
             // Form_ShutKW Activate Event
            this.Form_ShutKW.Activate += new EventHandler(Form_ShutKW_Activate);
             // Form_ShutKaz Activate Event
            this.Form_ShutKaz.Activate += new EventHandler(Form_ShutKaz_Activate);
             // Form_ShutSys Activate Event
            this.Form_ShutSys.Activate += new EventHandler(Form_ShutSys_Activate);
             // Form_ShowComp Activate Event
            this.Form_ShowComp.Activate += new EventHandler(Form_ShowComp_Activate);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on every request. A missing or offline configuration shows Form_NotOnline,
		/// non-mobile browsers get a static HTML page, and first requests beyond the user limit get
		/// Form_MaxReached.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Any exception while reading or casting the configuration, such as a different type
			// stored under CONFIG, is treated the same as being offline.
			try
			{
				if (Application[CONFIG] == null || !((CConfig)Application[CONFIG]).bOnline)//===================Determines whether or not the gateway is online.
				{
					this.ActiveForm = Form_NotOnline;
					return;
				}
			}
			catch
			{
				this.ActiveForm = Form_NotOnline;
				return;
			}

			//Needed to Prevent Users From Going Directly to the Mobile Kazaa Page
			if (!Device.IsMobileDevice)
			{
				// Response.End ends the response here, so a desktop browser never reaches the
				// global variables below or the mobile forms.
				OutputMobileKazaaOnlinePage();
			}
			
			//"Load" Global Variables
			Config = (CConfig)Application[CONFIG];
			KazaaApp = (CKazaaApp)Application[KAZAA_APP];

			// The limit is checked only on a first GET, so users already moving between screens
			// are not cut off. With nMaxUsers 3 and SESSION_COUNT 4, a newcomer gets
			// Form_MaxReached, whose Activate handler abandons that session.
			if (!IsPostBack && ((int)Application[SESSION_COUNT]) > Config.Details.Login.nMaxUsers)
			{
				this.ActiveForm = Form_MaxReached;
				return;
			}
		}
		
		private void OutputMobileKazaaOnlinePage()
		{
			// Builds the static desktop notice as one string and writes it raw, without the mobile
			// renderer.
			string sHTML = "<html>";
			sHTML += "<head><title>Kazaa Wireless is Online!</title></head>";
			sHTML += "<body bgcolor=#000000 topmargin=0 leftmargin=0 marginheight=0 marginwidth=0>";
			sHTML += "<table height=100% width=100%><tr><td valign=center align=center><img alt=\"Using your mobile device(s) right now you can get direct access to Kazaa Wireless!\" src=\"kw.jpg\"></td></tr></table>";
			sHTML += "</body></html>";
			Response.Write(sHTML);
			Response.End();
		}

		/// <summary>
		/// Runs when the posted view state can no longer be restored. It wipes Session, including
		/// PASSWORD_GIVEN, and sends the user to the password form, whose Activate handler skips on
		/// to Form_Main when no password is configured.
		/// </summary>
		protected override void OnViewStateExpire(EventArgs e)
		{
			Session.Clear();
			EmptyViewStateExceptFor();

            this.ActiveForm = Form_Password;
		}

		/// <summary>
		/// On a page error, Session and ViewState are wiped, so the next request starts empty and
		/// must sign in again when a password is required.
		/// </summary>
		protected override void OnError(EventArgs e)
		{
			Session.Clear();
			EmptyViewStateExceptFor();
		}

		/// <summary>
		/// Shows Form_Error with the given message. sErr1Link is a '#Form_...' target, such as
		/// FORM_RESULTS, that the error link leads back to.
		/// </summary>
		private void DisplayErrorScreen(string sDescription, string sErr1Link)
		{
            this.lblError.Text = sDescription;
            this.lnkError1.NavigateUrl = sErr1Link;
            this.ActiveForm = Form_Error;
		}

		/// <summary>
		/// The password screen is skipped entirely when the configuration does not require a
		/// password.
		/// </summary>
		private void Form_Password_Activate(object sender, System.EventArgs e)
		{
			if (!Config.Details.Login.Authentication.bPasswordRequired)
			{
                this.ActiveForm = Form_Main;
			}
		}

		//Until the password is given, no postback but the Login command is raised, so no other form can be reached.
		protected override void RaisePostBackEvent(IPostBackEventHandler sourceControl, string eventArgument)
		{
			// A postback is dispatched when it comes from the login command, when PASSWORD_GIVEN
			// is set, or when a loaded configuration requires no password. When Config is null
			// because Page_Load stopped early, only the first two apply, and other postbacks are
			// dropped without raising their events.
			if (sourceControl == cmdPass || Session[PASSWORD_GIVEN] != null || (Config != null && !Config.Details.Login.Authentication.bPasswordRequired))
			{
				base.RaisePostBackEvent(sourceControl, eventArgument);
			}
		}

		/// <summary>
		/// Compares the typed text with the configured password using string equality, which is
		/// exact and case-sensitive.
		/// </summary>
		private void cmdPass_Click(object sender, System.EventArgs e)
		{
			if (Config.Details.Login.Authentication.sPassword == tbPassword.Text)
			{
				// On success, Session and ViewState are wiped before the flag is set, so nothing
				// stored before login carries over and the flag is the only Session entry.
				Session.Clear();
				EmptyViewStateExceptFor();//===========Empty anything that set up from if hit the backspace button before submitting to Pass Screen.
				Session[PASSWORD_GIVEN] = true;

                this.ActiveForm = Form_Main;
				return;
			}

            // A wrong password leaves the password form active with the error label shown; nothing
            // is counted or logged.
            this.lblPassError.Visible = true;
		}

		/// <summary>
		/// Returning to the main screen keeps only the search options and the password flag in
		/// Session and empties ViewState. It then rebuilds the title, boxes and menu from
		/// configuration.
		/// </summary>
		private void Form_Main_Activate(object sender, System.EventArgs e)
		{
            EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();//=================Empty anything that set up from if hit the backspace button before going back to Main Screen.

			if (Session.IsNewSession)//========Log only if different session. Same session could mean browser was outside and brought to foreground.
			{
				Config.AddLogEntry("." + Request.UserHostName, "Successfully logged in", true);
			}
			Setup_Form_Main();
		}

		/// <summary>
		/// Each step reads only configuration and its own control, so the four calls do not depend
		/// on one another's results.
		/// </summary>
		private void Setup_Form_Main()
		{
			ShowTitle();
			SetupSearchStyleBox();
			SetupSearchTypeBox();
			SetupMainMenu();
		}

		private void ShowTitle()
		{
            if (!this.Config.Details.Login.Title.bShowTitle)
                return;

            this.lblTitle.Text = this.Config.Details.Login.Title.sTitle;
            this.lblTitle.Visible = true;
		}

		/// <summary>
		/// Shows or hides the search style list according to configuration and fills it with the
		/// configured entries whose bDisplayed is set.
		/// </summary>
		private void SetupSearchStyleBox()
		{
			this.slSearchStyle.Visible = this.Config.Details.Performance.SearchStyleBox.bShowStyleBox;
			// When the type list is also shown, no line break follows the style list, so both
			// render on one line. When the type list is hidden, the style list ends its line.
			this.slSearchStyle.BreakAfter = !this.Config.Details.Performance.SearchTypeBox.bShowTypeBox;

			if (this.slSearchStyle.Visible)
			{
				// The list is refilled only when nothing or the first entry is selected. A user's
				// later choice restored from view state therefore survives a return to this form,
				// and a refill resets the choice to index 0.
				if (this.slSearchStyle.SelectedIndex <= 0)
				{
					// Entries with bDisplayed false are skipped, so SelectedIndex counts only the
					// shown entries. That index is what GetSearchResults passes to the search.
					CItemDisplayed[] cItems = (CItemDisplayed[])this.Config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.SEARCH_STYLE_BOX_INDEX];
					if (cItems != null)
					{
						this.slSearchStyle.Items.Clear();
						foreach (CItemDisplayed cItem in cItems)
						{
							if (cItem.bDisplayed)
							{
								this.slSearchStyle.Items.Add(cItem.sName);
							}
						}
						this.slSearchStyle.SelectedIndex = 0;
					}
				}
			}
			else
			{
				// A hidden list is emptied, so no entries from an earlier configuration stay in
				// it.
				this.slSearchStyle.Items.Clear();
			}
		}

		/// <summary>
		/// Same pattern as the style box. The selected index is also compared with
		/// CKSearch.SearchType values in DisplayableSearchTypeField, and the two line up only while
		/// no entry before the chosen one is hidden.
		/// </summary>
		private void SetupSearchTypeBox()
		{
			this.slSearchType.Visible = this.Config.Details.Performance.SearchTypeBox.bShowTypeBox;

			if (this.slSearchType.Visible)
			{
				if (this.slSearchType.SelectedIndex <= 0)
				{
					CItemDisplayed[] cItems = (CItemDisplayed[])this.Config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.SEARCH_TYPE_BOX_INDEX];
					if (cItems != null)
					{
						this.slSearchType.Items.Clear();
						foreach (CItemDisplayed cItem in cItems)
						{
							if (cItem.bDisplayed)
							{
								this.slSearchType.Items.Add(cItem.sName);
							}
						}
						this.slSearchType.SelectedIndex = 0;
					}
				}
			}
			else
			{
				this.slSearchType.Items.Clear();
			}
		}

		/// <summary>
		/// Builds the main menu from the configured entries, using each sID as the item value, and
		/// appends Logout last. If configuration holds no menu array, the list is left as it was
		/// and no Logout item is added.
		/// </summary>
		private void SetupMainMenu()
		{
			CItemDisplayed[] cItems = (CItemDisplayed[])this.Config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.MAIN_MENU];
			if (cItems != null)
			{
				this.lstMainMenu.Items.Clear();
				MobileListItem li;
				foreach (CItemDisplayed cItem in cItems)
				{
					if (cItem.bDisplayed)
					{
						li = new MobileListItem(cItem.sName, cItem.sID);
						this.lstMainMenu.Items.Add(li);
					}
				}
				AddLogoutToMainMenu();
			}
		}

		private void AddLogoutToMainMenu()
		{
			// FORM_LOGOUT targets Form_Logout, whose Activate handler abandons the session.
			MobileListItem li = new MobileListItem("Logout", FORM_LOGOUT);
			this.lstMainMenu.Items.Add(li);
		}

		/// <summary>
		/// Runs a search only when page validation passes. The label's BreakAfter is switched on
		/// before validating and switched back off when validation fails.
		/// </summary>
		private void cmdSearchNow_Click(object sender, System.EventArgs e)
		{
            this.lblSearchFor.BreakAfter = true;

			if (this.Page.IsValid)
			{
                // Old results and view state are dropped before the new search, so a failed search
                // cannot show the previous results.
                EmptySessionExceptFor(SEARCH_OPTIONS);
				EmptyViewStateExceptFor();

				// Results go into Session before the form switch because Form_Results_Activate
				// binds from Session, not from this call.
				Session[SEARCH_RESULTS] = GetSearchResults(false);
                this.ActiveForm = Form_Results;
				return;
			}

            this.lblSearchFor.BreakAfter = false;
		}

		/// <summary>
		/// Entering the advanced options menu prunes state, lists the configured option types and
		/// makes sure this session has its own search options object.
		/// </summary>
		private void Form_SearchOptionsTypeMenu_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			this.Setup_Form_SearchOptionsTypeMenu();
			this.InitializeSessionForOptions();
		}

		private void Setup_Form_SearchOptionsTypeMenu()
		{
			CItemDisplayed[] cItems = (CItemDisplayed[])this.Config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.ADVANCED_OPTIONS_MENU];
			if (cItems != null)
			{
				this.lstOptionsType.Items.Clear();
				MobileListItem li;
				foreach (CItemDisplayed cItem in cItems)
				{
					if (cItem.bDisplayed)
					{
						li = new MobileListItem(cItem.sName, cItem.sID);
						this.lstOptionsType.Items.Add(li);
					}
				}
			}
		}

		private void InitializeSessionForOptions()
		{
			// Created once per session and reused on later visits. Options the user set stay until
			// Session is cleared by login, an error or expired view state.
			if (Session[SEARCH_OPTIONS] == null)
			{
				Session[SEARCH_OPTIONS] = KazaaApp.GetSessionSearchOptions(Session.SessionID);
			}
		}

		/// <summary>
		/// Form_Audio and its sibling forms are pass-through routes. Each records a file-type
		/// string in ViewState and jumps to Form_OptionsMenu, which keeps only that key.
		/// </summary>
		private void Form_Audio_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			// This string must match the cases in GetActiveTypeIndexes and the box-selection
			// switches; otherwise the option arrays are read at index 0.
			ViewState[ACTIVE_OPTIONS_TYPE] = "Audio";
            this.ActiveForm = Form_OptionsMenu;
		}

		private void Form_Video_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[ACTIVE_OPTIONS_TYPE] = "Video";
            this.ActiveForm = Form_OptionsMenu;
		}

		private void Form_Images_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[ACTIVE_OPTIONS_TYPE] = "Images";
            this.ActiveForm = Form_OptionsMenu;
		}

		private void Form_Docs_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[ACTIVE_OPTIONS_TYPE] = "Documents";
            this.ActiveForm =Form_OptionsMenu;
		}

		private void Form_Soft_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[ACTIVE_OPTIONS_TYPE] = "Software";
            this.ActiveForm = Form_OptionsMenu;
		}

		private void Form_Play_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			// Playlists shares the audio category list in ShowCategoryBoxForActiveOptionsType and
			// has no type list.
			ViewState[ACTIVE_OPTIONS_TYPE] = "Playlists";
            this.ActiveForm = Form_OptionsMenu;
		}

		/// <summary>
		/// Keeping only the active type drops any CAME_FROM_OPTIONS left from an earlier editor
		/// visit. The title becomes, for example, "Video Options".
		/// </summary>
		private void Form_OptionsMenu_Activate(object sender, System.EventArgs e)
		{
			EmptyViewStateExceptFor(ACTIVE_OPTIONS_TYPE);
            Form_OptionsMenu.Title = (string)ViewState[ACTIVE_OPTIONS_TYPE] + " Options";
		}
		
		/// <summary>
		/// Records this menu as the return target for the field editors, then lists the options
		/// that are set.
		/// </summary>
		private void Form_ReviewMenu_Activate(object sender, System.EventArgs e)
		{
			ViewState[CAME_FROM_OPTIONS] = FORM_REVIEWMENU;//==========Form_AddMenu, Form_Results, etc
			DisplayReviewItems();
		}

		/// <summary>
		/// Walks the session options and the configured presets of the active type side by side by
		/// position. An option is listed when either it or its preset is in use, with text such as
		/// "Year: 1990 1999".
		/// </summary>
		private void DisplayReviewItems()
		{
			byte byOptionsIndex = 0;
			byte byKOptionsIndex = 0;
			GetActiveTypeIndexes(ref byKOptionsIndex, ref byOptionsIndex);
			CKItemOption[] CurrentOptions = GetCurrentOptions(byKOptionsIndex);
			CItemOption[] CurrentPresets = GetCurrentPresets(byOptionsIndex);

			int nIndex = 0;//==========matches each option to its preset
			this.lstReview.Items.Clear();//============any hit on review button should clear out beforehand
			if (CurrentOptions != null && CurrentPresets != null)
			{
				CItemOption preOpt;
				MobileListItem li;
				foreach (CKItemOption curOpt in CurrentOptions)
				{
					// The preset is read at the same position as the option, so both arrays must
					// be in the same order and the preset array at least as long.
					preOpt = CurrentPresets[nIndex];
					if (curOpt.bBeingUsed || preOpt.bBeingUsed)
					{
						li = new MobileListItem();
						li.Text = curOpt.sDisplayName + ": " + GetConcatOptionsContentToDisplay(curOpt, preOpt);
						li.Value = curOpt.sID;
						this.lstReview.Items.Add(li);
					}
					nIndex++;
				}

				// The empty-state label appears only when both arrays exist and nothing was
				// listed. If either array is null, the list is simply left empty.
				if (this.lstReview.Items.Count == 0)
				{
                    this.lblReview.Visible = true;
				}
			}
		}

		/// <summary>
		/// Builds the display text for one option. The preset value is written first and the
		/// session value, when in use, replaces it. Text inputs are shown as typed, while dropdown
		/// inputs hold item indexes that are turned into item text.
		/// </summary>
		private string GetConcatOptionsContentToDisplay(CKItemOption curOpt, CItemOption presetOpt)
		{
			string sOutput = "";

            if (curOpt != null)
            {
                if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_1 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_2 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_BOTH)
                {
                    if (presetOpt != null && presetOpt.bBeingUsed)
                    {
                        // Example: sUserInput1 "1990" and an empty sUserInput2 give "1990 ", which
                        // the trim below turns into "1990".
                        sOutput = presetOpt.sUserInput1 + " " + presetOpt.sUserInput2;
                    }

                    if (curOpt.bBeingUsed)
                    {
                        sOutput = curOpt.sUserInput1 + " " + curOpt.sUserInput2;
                    }
                }
                else
                {
                    // Looks up the editor form from the option's sID and collects its visible
                    // lists. For Form_Category and Form_Type this also switches which list is
                    // visible.
                    SelectionList[] mySelections = FindMatchingSelectListControls(curOpt.sID);
                    if (mySelections != null)
                    {
                        if (presetOpt != null && presetOpt.bBeingUsed)
                        {
                            // A stored input of "2" shows the text of item 2 in the first list. An
                            // empty input contributes nothing but leaves the separating space.
                            sOutput = (presetOpt.sUserInput1.Length > 0 ? mySelections[0].Items[Int32.Parse(presetOpt.sUserInput1)].Text : "") + " " + (presetOpt.sUserInput2.Length > 0 ? mySelections[1].Items[Int32.Parse(presetOpt.sUserInput2)].Text : "");
                        }

                        if (curOpt.bBeingUsed)
                        {
                            sOutput = (curOpt.sUserInput1.Length > 0 ? mySelections[0].Items[Int32.Parse(curOpt.sUserInput1)].Text : "") + " " + (curOpt.sUserInput2.Length > 0 ? mySelections[1].Items[Int32.Parse(curOpt.sUserInput2)].Text : "");
                        }
                    }
                }
            }

			// Trim removes the separating space left when one or both inputs are empty.
			sOutput = sOutput.Trim();

			return sOutput;
		}

		/// <summary>
		/// Records the add menu as the return target for the editors and lists the options of the
		/// active type.
		/// </summary>
		private void Form_AddMenu_Activate(object sender, System.EventArgs e)
		{
			ViewState[CAME_FROM_OPTIONS] = FORM_ADDMENU;
			DisplayAddItems();
		}

		/// <summary>
		/// Lists each option of the active type whether it is set or not. The item value is sID,
		/// which is '#' plus the form ID of that option's editor.
		/// </summary>
		private void DisplayAddItems()
		{
			byte byOptionsIndex = 0;
			byte byKOptionsIndex = 0;
			GetActiveTypeIndexes(ref byKOptionsIndex, ref byOptionsIndex);
			MobileListItem li;
			CKItemOption[] cKOptions = GetCurrentOptions(byKOptionsIndex);

			this.lstAdd.Items.Clear();
			foreach (CKItemOption tmpCur in cKOptions)
			{
				li = new MobileListItem();
				li.Text = tmpCur.sDisplayName;
				li.Value = tmpCur.sID;
				this.lstAdd.Items.Add(li);
			}
		}

		/// <summary>
		/// Keeping only the active type also discards any CAME_FROM_OPTIONS left from the review or
		/// add menus.
		/// </summary>
		private void Form_RemoveMenu_Activate(object sender, System.EventArgs e)
		{
			EmptyViewStateExceptFor(ACTIVE_OPTIONS_TYPE);
			DisplayRemoveItems();
		}

		/// <summary>
		/// Lists only options in use. Each is valued by its position in the option array rather
		/// than by sID, so RemoveItems can index straight back; used options at positions 0 and 3
		/// give values "0" and "3".
		/// </summary>
		private void DisplayRemoveItems()
		{
			byte byOptionsIndex = 0;
			byte byKOptionsIndex = 0;
			GetActiveTypeIndexes(ref byKOptionsIndex, ref byOptionsIndex);
			CKItemOption[] cKOptions = GetCurrentOptions(byKOptionsIndex);

			MobileListItem li;
			this.slRemove.Items.Clear();
			int index = 0;
			foreach (CKItemOption tmpCur in cKOptions)
			{
				if (tmpCur.bBeingUsed)
				{
					li = new MobileListItem();
					li.Text = tmpCur.sDisplayName + ": " + GetConcatOptionsContentToDisplay(tmpCur, null);//===========Since preset w/be used active lock's on anyhow presetOption = null;
					li.Value = index.ToString();
					this.slRemove.Items.Add(li);
				}
				index++;
			}

            // Both controls are hidden first, then exactly one is shown: the empty message when
            // nothing is set, otherwise the remove command.
            this.lblRemove.Visible = false;
            this.cmdRemove.Visible = false;
			if (this.slRemove.Items.Count == 0)
			{
                this.lblRemove.Visible = true;
			}
			else
			{
                this.cmdRemove.Visible = true;
			}
		}

		/// <summary>
		/// Clears the ticked options and returns to the options menu.
		/// </summary>
		private void cmdRemove_Click(object sender, System.EventArgs e)
		{
			RemoveItems();
            this.ActiveForm = Form_OptionsMenu;
		}

		/// <summary>
		/// For each selected item, clears the use flag and both inputs on the objects returned by
		/// GetCurrentOptions. Presets are untouched, so a preset can still appear in review and
		/// prefill the editors.
		/// </summary>
		private void RemoveItems()
		{
			byte byOptionsIndex = 0;
			byte byKOptionsIndex = 0;
			GetActiveTypeIndexes(ref byKOptionsIndex, ref byOptionsIndex);
			CKItemOption[] cKOptions = GetCurrentOptions(byKOptionsIndex);

			foreach (MobileListItem li in this.slRemove.Items)
			{
				if (li.Selected)
				{
					// Values come from index.ToString() in DisplayRemoveItems, so they parse back
					// to the original positions. Byte.Parse accepts positions up to 255.
					cKOptions[Byte.Parse(li.Value)].bBeingUsed = false;
					cKOptions[Byte.Parse(li.Value)].sUserInput1 = "";
					cKOptions[Byte.Parse(li.Value)].sUserInput2 = "";
				}
			}
		}

		/// <summary>
		/// Keeps only the active type and asks for confirmation, for example "Reset Audio option
		/// fields?".
		/// </summary>
		private void Form_Reset_Activate(object sender, System.EventArgs e)
		{
			EmptyViewStateExceptFor(ACTIVE_OPTIONS_TYPE);
			this.lblReset.Text = "Reset " + this.ViewState[ACTIVE_OPTIONS_TYPE] + " option fields?";
		}

		private void cmdReset_Click(object sender, System.EventArgs e)
		{
			ResetItems();
            this.ActiveForm = Form_OptionsMenu;
		}

		/// <summary>
		/// Clears each session option of the active type. Presets from configuration are not
		/// changed.
		/// </summary>
		private void ResetItems()
		{
			byte byOptionsIndex = 0;
			byte byKOptionsIndex = 0;
			GetActiveTypeIndexes(ref byKOptionsIndex, ref byOptionsIndex);
			CKItemOption[] cKOptions = GetCurrentOptions(byKOptionsIndex);

			foreach (CKItemOption tmpCur in cKOptions)
			{
				tmpCur.bBeingUsed = false;
				tmpCur.sUserInput1 = "";
				tmpCur.sUserInput2 = "";
			}
		}

		/// <summary>
		/// Each field editor follows this pattern. On activation its back link points at the menu
		/// that opened it, and its controls are prefilled from the preset and session values.
		/// </summary>
		private void Form_Title_Activate(object sender, System.EventArgs e)
		{
			this.lblBackTitle.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Title);
		}

		private void cmdAcceptTitle_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Title);
            // Input is stored before the switch. Substring(1) drops the '#', so "#Form_AddMenu"
            // becomes "Form_AddMenu" for GetForm.
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Artist_Activate(object sender, System.EventArgs e)
		{
			this.lblBackArtist.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Artist);
		}

		private void cmdAcceptArtist_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Artist);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Category_Activate(object sender, System.EventArgs e)
		{
			this.lblBackCategory.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			// The right list is made visible before prefilling, because DisplayContentInControls
			// only finds visible lists.
			ShowCategoryBoxForActiveOptionsType();
			DisplayContentInControls(Form_Category);
		}

		private void ShowCategoryBoxForActiveOptionsType()
		{
			// A type string not listed here leaves the lists' visibility as it already was.
			switch ((string)ViewState[ACTIVE_OPTIONS_TYPE])
			{
				case "Audio":
				case "Playlists":
					DisplaySelectionList(Form_Category, slCategoryAudio);
					break;
				case "Video":
					DisplaySelectionList(Form_Category, slCategoryVideo);
					break;
				case "Images":
					DisplaySelectionList(Form_Category, slCategoryImages);
					break;
				case "Documents":
					DisplaySelectionList(Form_Category, slCategoryDocuments);
					break;
				case "Software":
					DisplaySelectionList(Form_Category, slCategorySoftware);
					break;
			}
		}

		private void cmdAcceptCategory_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Category);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Type_Activate(object sender, System.EventArgs e)
		{
			this.lblBackType.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			// Only Video, Images and Documents have a type list. For other types the form's lists
			// keep their current visibility.
			ShowTypeBoxForActiveOptionsType();
			DisplayContentInControls(Form_Type);
		}

		private void ShowTypeBoxForActiveOptionsType()
		{
			switch ((string)ViewState[ACTIVE_OPTIONS_TYPE])
			{
				case "Video":
					DisplaySelectionList(Form_Type, slTypeVideo);
					break;
				case "Images":
					DisplaySelectionList(Form_Type, slTypeImages);
					break;
				case "Documents":
					DisplaySelectionList(Form_Type, slTypeDocuments);
					break;
			}
		}

		private void cmdAcceptType_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Type);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Language_Activate(object sender, System.EventArgs e)
		{
			this.lblBackLanguage.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Language);
		}

		private void cmdAcceptLanguage_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Language);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Resolution_Activate(object sender, System.EventArgs e)
		{
			this.lblBackResolution.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Resolution);
		}

		/// <summary>
		/// The resolution form has two lists, whose selections become sUserInput1 and sUserInput2.
		/// </summary>
		private void cmdAcceptRes_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Resolution);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Integrity_Activate(object sender, System.EventArgs e)
		{
			this.lblBackIntegrity.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Integrity);
		}

		private void cmdAcceptIntegrity_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Integrity);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Size_Activate(object sender, System.EventArgs e)
		{
			this.lblBackSize.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Size);
		}

		private void cmdAcceptSize_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Size);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Album_Activate(object sender, System.EventArgs e)
		{
			this.lnkBackAlbum.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Album);
		}

		private void cmdAcceptAlbum_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Album);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		/// <summary>
		/// tbYear1 and tbYear2 feed sUserInput1 and sUserInput2 when the option's entry type uses
		/// both boxes.
		/// </summary>
		private void Form_Year_Activate(object sender, System.EventArgs e)
		{
			this.lnkBackYear.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Year);
		}

		private void cmdAcceptYear_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Year);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Quality_Activate(object sender, System.EventArgs e)
		{
			this.lnkBackQuality.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Quality);
		}

		private void cmdAcceptQuality_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Quality);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Version_Activate(object sender, System.EventArgs e)
		{
			this.lnkBackVersion.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Version);
		}

		private void cmdAcceptVersion_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Version);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_Developer_Activate(object sender, System.EventArgs e)
		{
			this.lnkBackDeveloper.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_Developer);
		}

		private void cmdAcceptDeveloper_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_Developer);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		private void Form_OS_Activate(object sender, System.EventArgs e)
		{
			this.lnkBackOS.NavigateUrl = (string)ViewState[CAME_FROM_OPTIONS];
			DisplayContentInControls(Form_OS);
		}

		private void cmdAcceptOS_Click(object sender, System.EventArgs e)
		{
			StoreUserInput(Form_OS);
            this.ActiveForm = GetForm(((string)ViewState[CAME_FROM_OPTIONS]).Substring(1));
		}

		/// <summary>
		/// Only prunes state: Session keeps the search options and the password flag, and ViewState
		/// is emptied.
		/// </summary>
		private void Form_MyFilesMenu_Activate(object sender, System.EventArgs e)
		{
			// Empty Everything Except What You Might Come Back To.
			// Example used if back button hit, don't want to lose stuff only when "done" with session.
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();
		}
		
		/// <summary>
		/// Rebuilds the results list from Session on each activation, including arrival by the back
		/// button.
		/// </summary>
		private void Form_Results_Activate(object sender, System.EventArgs e)
		{
			// Empty Everything Except What You Might Come Back To.
			// Example used if back button hit, don't want to lose stuff only when "done" with session.
			EmptyViewStateExceptFor();

			// The count is reset to zero and the list unbound first, so a missing result set shows
			// "00 Matches" and no rows from the previous search.
			this.lblMatchCount.Text = "00 Matches";
			olResults.Items.Clear();//==========Stick to default (basically results of ab in the past - just before first series of calls.
			olResults.DataSource = null;
			olResults.DataBind();//============Get rid of previous stuff first, so that if you do nothing on search request you don't view the stuff from last time.
			if (Session[SEARCH_RESULTS] != null)
			{
				// {0:00} pads to at least two digits, so 7 results give "07 Matches" and 120 give
				// "120 Matches".
				this.lblMatchCount.Text = String.Format("{0:00}", ((ArrayList)Session[SEARCH_RESULTS]).Count) + " Matches";//========Before Bindings so that field name doesn't have to be displayed.
				DisplayVisibleSummaryFields();
				// An empty result list keeps the count line but binds nothing.
				if (((ArrayList)Session[SEARCH_RESULTS]).Count > 0)
				{
					this.olResults.DataSource = (ArrayList)Session[SEARCH_RESULTS];
					this.olResults.DataBind();
				}
			}
		}

		/// <summary>
		/// Chooses the summary columns. Each configured field that is displayed and valid for the
		/// current search type is appended to TableFields with ';', and the first such field also
		/// becomes the label. With Title and Size qualifying, LabelField is "Title" and TableFields
		/// "Title;Size".
		/// </summary>
		private void DisplayVisibleSummaryFields()
		{
			olResults.LabelField = "";
			olResults.TableFields = "";

			CItemDisplayed[] cItems = (CItemDisplayed[])this.Config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.SUMMARY_DISPLAY];
			if (cItems != null)
			{
				foreach (CItemDisplayed cItem in cItems)
				{
					if (cItem.bDisplayed && DisplayableSearchTypeField(cItem.sName))
					{
						if (olResults.LabelField.Length == 0)
						{
							olResults.LabelField = cItem.sName;
						}

						if (olResults.TableFields.Length > 0)
						{
							olResults.TableFields += ";";
						}
					
						olResults.TableFields += cItem.sName;
					}
				}

				//==========If no fields can be matched for label then there must not be any matching search type fields displayed in the table
				//==========so just use title, because all filetypes have titles
				if (olResults.LabelField.Length == 0)
				{
					// When no field qualified, the entry at TITLE_INDEX becomes the label and
					// TableFields stays empty.
					olResults.LabelField = cItems[(int)DETAILS_CONST.TITLE_INDEX].sName;
				}
			}
		}

		/// <summary>
		/// Handles a command on a result; only "Download" acts. e.ListItem.Index is used as a
		/// position in SEARCH_RESULTS, so the bound list and the Session list must still match.
		/// </summary>
		private void olResults_ItemCommand(object sender, System.Web.UI.MobileControls.ObjectListCommandEventArgs e)
		{
			// Empty Everything Except What You Might Come Back To.
			// Example used if back button hit, don't want to lose stuff only when "done" with session.
			EmptyViewStateExceptFor();

			// Could be multiple commands, only one "Getting" file right now
			if (e.CommandName == "Download")
			{
				CKWrapper_SearchMatch cSearchItem;
				ArrayList sSearchResult = ((ArrayList)Session[SEARCH_RESULTS]);
				cSearchItem = (CKWrapper_SearchMatch)sSearchResult[e.ListItem.Index];
				DownloadFile(cSearchItem);
			}
		}

		/// <summary>
		/// Starts a download by the match's handle for this session and logs the attempt and the
		/// outcome. Success shows Form_Downloading with the title; failure shows Form_Error linking
		/// back to the results.
		/// </summary>
		private void DownloadFile(CKWrapper_SearchMatch cSearchItem)
		{
			uint nFileHandle = cSearchItem.GetKazaaFileHandle();

			Config.AddLogEntry(Request.UserHostName, "Start downloading " + cSearchItem.Filename, true);

			if (KazaaApp.Download(Session.SessionID, nFileHandle))
			{
				Config.AddLogEntry(Request.UserHostName, "Downloading " + cSearchItem.Filename, false);
				DisplayDownloadAckScreen(cSearchItem.Title);
			}
			else
			{
				Config.AddLogEntry(Request.UserHostName, "Problem downloading " + cSearchItem.Filename, false);
				DisplayErrorScreen("Problem downloading file.", FORM_RESULTS);
			}
		}

		/// <summary>
		/// Runs when a result's detail view opens, hiding fields that should not appear there.
		/// </summary>
		private void olResults_ShowItemCommands(object sender, System.Web.UI.MobileControls.ObjectListShowCommandsEventArgs e)
		{
			// Empty Everything Except What You Might Come Back To.
			// Example used if back button hit, don't want to lose stuff only when "done" with session.
			EmptyViewStateExceptFor();

			DisplayVisibleDetailedFields();
		}

		/// <summary>
		/// Hides a detail field when configuration turns it off or it does not belong to the
		/// current search type. It only sets Visible to false, never back to true, and skips
		/// configured names with no matching field.
		/// </summary>
		private void DisplayVisibleDetailedFields()
		{
			CItemDisplayed[] cItems = (CItemDisplayed[])this.Config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.DETAILED_DISPLAY];
			foreach (CItemDisplayed cItem in cItems)
			{
				if (!cItem.bDisplayed)//=========Not Displayed then don't Display
				{
					foreach (ObjectListField olf in this.olResults.AllFields)
					{
						if (olf.DataField == cItem.sName)
						{
							olf.Visible = false;
							break;
						}
					}
				}
				else
				{
					if (!DisplayableSearchTypeField(cItem.sName))//======Even if Displayed don't display if doesn't match search type
					{
						foreach (ObjectListField olf in this.olResults.AllFields)
						{
							if (olf.DataField == cItem.sName)
							{
								olf.Visible = false;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Decides whether a result field fits the current search type, using
		/// CKWrapper_SearchMatch's per-type checks. An index with no matching case leaves the field
		/// allowed.
		/// </summary>
		private bool DisplayableSearchTypeField(string sFieldName)
		{
			bool bCanDisplay = true;//=========The field can be displayed until proven otherwise in switch
			int nSearchType = slSearchType.SelectedIndex;

			// When configuration hides the type list the user had no choice, so the configured
			// nAssumeIndex is used instead.
			if (!this.slSearchType.Visible && !this.Config.Details.Performance.SearchTypeBox.bShowTypeBox)//=========User didn't get a choice, so assume what was configured.
			{
				nSearchType = this.Config.Details.Performance.SearchTypeBox.nAssumeIndex;
			}
			switch (nSearchType)
			{
				case (int)CKSearch.SearchType.SEARCH_EVERYTHING:
					bCanDisplay = CKWrapper_SearchMatch.IsEverythingResultField(sFieldName);
					break;
				case (int)CKSearch.SearchType.SEARCH_AUDIO:
					bCanDisplay = CKWrapper_SearchMatch.IsAudioResultField(sFieldName);
					break;
				case (int)CKSearch.SearchType.SEARCH_VIDEO:
					bCanDisplay = CKWrapper_SearchMatch.IsVideoResultField(sFieldName);
					break;
				case (int)CKSearch.SearchType.SEARCH_IMAGES:
					bCanDisplay = CKWrapper_SearchMatch.IsImageResultField(sFieldName);
					break;
				case (int)CKSearch.SearchType.SEARCH_DOCUMENTS:
					bCanDisplay = CKWrapper_SearchMatch.IsDocumentResultField(sFieldName);
					break;
				case (int)CKSearch.SearchType.SEARCH_SOFTWARE:
					bCanDisplay = CKWrapper_SearchMatch.IsSoftwareResultField(sFieldName);
					break;
				case (int)CKSearch.SearchType.SEARCH_PLAYLISTS:
					bCanDisplay = CKWrapper_SearchMatch.IsPlaylistResultField(sFieldName);
					break;
			}
			return bCanDisplay;
		}

		/// <summary>
		/// Shows Form_Results again from the stored results without running a new search.
		/// </summary>
		private void cmdSearchMore_Click(object sender, System.EventArgs e)
		{
			EmptyViewStateExceptFor();
            this.ActiveForm = Form_Results;
		}

		/// <summary>
		/// Runs the search for this session with the typed text and the style and type indexes,
		/// logging the request and the outcome. A null result is returned as is, and Form_Results
		/// then shows "00 Matches".
		/// </summary>
		private ArrayList GetSearchResults(bool bContinueSearch)//====bContinueSearch flag is not used
		{
			ArrayList cSearchResults = null;
			// Pruning here drops any earlier SEARCH_RESULTS before the new search starts.
			EmptySessionExceptFor(SEARCH_OPTIONS);

			Config.AddLogEntry(Request.UserHostName, "Initiate search request", true);

			cSearchResults = KazaaApp.Search(Session.SessionID, tbSearchFor.Text, slSearchStyle.SelectedIndex, slSearchType.SelectedIndex);
			if (cSearchResults != null)
			{
				Config.AddLogEntry(Request.UserHostName, "Returned a list of " + cSearchResults.Count + " search matches", false);
			}
			else
			{
				Config.AddLogEntry(Request.UserHostName, "Problem retrieving search results", false);
			}

			return cSearchResults;
		}

		private void Form_TransfersMenu_Activate(object sender, System.EventArgs e)
		{
			// Empty Everything Except What You Might Come Back To.
			// Example used if back button hit, don't want to lose stuff only when "done" with session.
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();
		}
		
		/// <summary>
		/// Prunes state and rebuilds the downloads menu from configuration.
		/// </summary>
		private void Form_DownloadsMenu_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			Setup_Form_DownloadsMenu();
		}

		/// <summary>
		/// Same pattern as the main menu, but without a Logout entry.
		/// </summary>
		private void Setup_Form_DownloadsMenu()
		{
			CItemDisplayed[] cItems = (CItemDisplayed[])this.Config.Details.Performance.ContentDisplayed[(int)DETAILS_CONST.DOWNLOADS_MENU];
			if (cItems != null)
			{
				this.lstDownloadsMenu.Items.Clear();
				MobileListItem li;
				foreach (CItemDisplayed cItem in cItems)
				{
					if (cItem.bDisplayed)
					{
						li = new MobileListItem(cItem.sName, cItem.sID);
						this.lstDownloadsMenu.Items.Add(li);
					}
				}
			}
		}

		/// <summary>
		/// The type must be in ViewState before GetDownloads runs, because GetDownloads switches on
		/// it. Later download screens keep this key when they prune ViewState.
		/// </summary>
		private void Form_All_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[ACTIVE_DOWNLOADS_TYPE] = "#Form_All";
			Session[DOWNLOADS] = GetDownloads();
            this.ActiveForm = Form_Downloads;
		}

		private void Form_Active_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[ACTIVE_DOWNLOADS_TYPE] = "#Form_Active";
			Session[DOWNLOADS] = GetDownloads();
            this.ActiveForm = Form_Downloads;
		}

		private void Form_Waiting_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[ACTIVE_DOWNLOADS_TYPE] = "#Form_Waiting";
			Session[DOWNLOADS] = GetDownloads();
            this.ActiveForm = Form_Downloads;
		}

		/// <summary>
		/// Routes to the cancel-all confirmation with state pruned.
		/// </summary>
		private void Form_CanAll_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

            this.ActiveForm = Form_CancelDownloads;
		}

		private void Form_Downloads_Activate(object sender, System.EventArgs e)
		{
			// Clearing and empting data only after getting comes in at Downloading, means
			// you have to depend on the screen function2(init() or show()) setting most variables to prepare, other
			// than getData, because you get there by going back. Also viewState is not totally empty then.
			// ........This is not a caching problem, caching is on by navigation, with same data, not new data. 
			// so clear out your object (changes to View screen affect source) and then set datasource to other object, 
			// then databind.

			// FORMAT:
			// first clear out stuff before getting new data, since old won't come back even if set to hold state
			// this is also important since you don't always do something new before coming back, like is 
			// common with back buttons
			EmptyViewStateExceptFor(ACTIVE_DOWNLOADS_TYPE);

			// Same reset-then-bind order as the results form; the count reads, for example, "03
			// Files".
			this.lblDloadCnt.Text = "00 Files";
			olDownloadsList.Items.Clear();//==========Stick to default - first entry, which is just HTML.
			olDownloadsList.DataSource = null;
			olDownloadsList.DataBind();//============Get rid of previous stuff first, so that if you do nothing on search request you don't view the stuff from last time.
			if (Session[DOWNLOADS] != null)
			{
				this.lblDloadCnt.Text = String.Format("{0:00}", ((ArrayList)Session[DOWNLOADS]).Count) + " Files";
				if (((ArrayList)Session[DOWNLOADS]).Count > 0)
				{
					this.olDownloadsList.DataSource = (ArrayList)Session[DOWNLOADS];
					this.olDownloadsList.DataBind();
				}
			}
		}

		/// <summary>
		/// Reads the chosen file and its handle from the Session list before pruning. "Refresh" and
		/// "Preview" are handled by name, and any other command is taken as a cancel.
		/// </summary>
		private void olDownloadsList_ItemCommand(object sender, System.Web.UI.MobileControls.ObjectListCommandEventArgs e)
		{
			CKWrapper_DownloadingFile cDownload;
			ArrayList sDownloads = ((ArrayList)Session[DOWNLOADS]);
			cDownload = (CKWrapper_DownloadingFile)sDownloads[e.ListItem.Index];
			uint nDownloadHandle = cDownload.GetKazaaFileHandle();

			EmptyViewStateExceptFor(ACTIVE_DOWNLOADS_TYPE);//==========Entire Downloads in case of refresh, prev type needed in case of another cancel

			if (e.CommandName == "Refresh")
			{
				RefreshDownload(cDownload, e.ListItem);
			}
			else if (e.CommandName == "Preview")
			{
				PreviewFile(nDownloadHandle);
			}
			else//====CancelCommand
			{
				// The position is kept in ViewState so the confirmation form can find the same
				// entry in DOWNLOADS.
				ViewState[CANCEL_FILE] = e.ListItem.Index;
                this.ActiveForm = Form_CancelDownload;
			}
		}

		/// <summary>
		/// Asks the back end for fresh details on the same file by its handle. Only a single result
		/// replaces the stored entry; otherwise the old entry is written back unchanged.
		/// </summary>
		private void RefreshDownload(CKWrapper_DownloadingFile cDownload, ObjectListItem item)
		{
			ArrayList sResults = null;
			ArrayList sDownloads = ((ArrayList)Session[DOWNLOADS]);

			Config.AddLogEntry(Request.UserHostName, "Get details on " + cDownload.Filename, true);

			sResults = KazaaApp.GetWhatsDownloading(Session.SessionID, CKazaaApp.enumTransfersSet.TRANSFERS_SAME_FILE, cDownload.GetKazaaFileHandle());
			if (sResults != null && sResults.Count == 1)
			{
				cDownload = (CKWrapper_DownloadingFile)sResults[0];
				Config.AddLogEntry(Request.UserHostName, "Returned details on " + cDownload.Filename, false);
			}
			else
			{
				Config.AddLogEntry(Request.UserHostName, "Problem refreshing details on " + cDownload.Filename, false);
			}
			sDownloads[item.Index] = cDownload;//=============set this index's file to cDownload's (latest results from server)

			// The shown item's fields are updated in place, so the detail view shows the new
			// values without rebinding. These names must match the ObjectList field names.
			item["Title"] = cDownload.Title;
			item["Filename"] = cDownload.Filename;
			item["Size"] = cDownload.Size;
			item["Speed"] = cDownload.Speed;
			item["Time"] = cDownload.Time;
			item["Status"] = cDownload.Status;
		}

		/// <summary>
		/// The Title field is hidden in a download's detail view.
		/// </summary>
		private void olDownloadsList_ShowItemCommands(object sender, System.Web.UI.MobileControls.ObjectListShowCommandsEventArgs e)
		{
			EmptyViewStateExceptFor(ACTIVE_DOWNLOADS_TYPE);

			foreach (ObjectListField olf in this.olDownloadsList.AllFields)
			{
				if (olf.DataField == "Title")
				{
					olf.Visible = false;
				}
			}
		}

		/// <summary>
		/// Maps the stored '#Form_...' type to a transfer set. A missing or unknown type yields
		/// null, which Form_Downloads shows as "00 Files".
		/// </summary>
		private ArrayList GetDownloads()
		{
			ArrayList cDownloadResults = null;

			switch ((string)ViewState[ACTIVE_DOWNLOADS_TYPE])
			{
				case "#Form_All":
					cDownloadResults = GetDownloadsList(CKazaaApp.enumTransfersSet.TRANSFERS_ALL, "Retrieve entire downloads list", "files downloading");
					break;
				case "#Form_Active":
					cDownloadResults = GetDownloadsList(CKazaaApp.enumTransfersSet.TRANSFERS_ACTIVE, "Retrieve active downloading files", "active files");
					break;
				case "#Form_Waiting":
					cDownloadResults = GetDownloadsList(CKazaaApp.enumTransfersSet.TRANSFERS_WAITING, "Retrieving the waiting files", "files waiting");
					break;
			}
			return cDownloadResults;
		}

		/// <summary>
		/// Fetches one transfer set for this session and logs the outcome. Handle 0 is passed
		/// because no single file is targeted.
		/// </summary>
		private ArrayList GetDownloadsList(CKazaaApp.enumTransfersSet enumSet, string sLogRequest, string sLogResponse)
		{
			ArrayList cResults = null;

			Config.AddLogEntry(Request.UserHostName, sLogRequest, true);

			cResults = KazaaApp.GetWhatsDownloading(Session.SessionID, enumSet, 0);
			if (cResults != null)
			{
				Config.AddLogEntry(Request.UserHostName, "Returned a list of " + cResults.Count + " " + sLogResponse, false);
			}
			else
			{
				Config.AddLogEntry(Request.UserHostName, "Problem returning what's downloading results", false);
			}

			return cResults;
		}

		/// <summary>
		/// Switches to Form_Preview when the handle is non-zero; a zero handle leaves the current
		/// form active.
		/// </summary>
		private bool PreviewFile(uint nKazaaFileHandle)
		{
			bool bResults = false;
			if (nKazaaFileHandle > 0)
			{
                this.ActiveForm = Form_Preview;
			}
			return bResults;
		}

		/// <summary>
		/// Switches to Form_PlayView when the handle is non-zero; a zero handle leaves the current
		/// form active.
		/// </summary>
		private bool PlayViewFile(uint nKazaaFileHandle)
		{
			bool bResults = false;
			if (nKazaaFileHandle > 0)
			{
                this.ActiveForm = Form_PlayView;
			}
			return bResults;
		}

		/// <summary>
		/// Only the download type survives, which later screens still use.
		/// </summary>
		private void Form_CancelDownloads_Activate(object sender, System.EventArgs e)
		{
			EmptyViewStateExceptFor(ACTIVE_DOWNLOADS_TYPE);
		}

		/// <summary>
		/// Cancels the session's downloads, then returns to the downloads menu whether or not the
		/// cancel succeeded.
		/// </summary>
		private void cmdCancelDownloads_Click(object sender, System.EventArgs e)
		{
			CancelDownloads();
            this.ActiveForm = Form_DownloadsMenu;
		}

		/// <summary>
		/// Logs the request and the outcome reported by CancelAllDownloads. No screen reports a
		/// failure to the user.
		/// </summary>
		private void CancelDownloads()
		{
			Config.AddLogEntry(Request.UserHostName, "Cancel all downloads", true);

			if (!KazaaApp.CancelAllDownloads(Session.SessionID))
			{
				Config.AddLogEntry(Request.UserHostName, "Problem canceling all downloads", false);
			}
			else
			{
				Config.AddLogEntry(Request.UserHostName, "All downloads cancelled", false);
			}
		}

		/// <summary>
		/// Keeps both the download type and the chosen position for the confirmation click.
		/// </summary>
		private void Form_CancelDownload_Activate(object sender, System.EventArgs e)
		{
			EmptyViewStateExceptFor(ACTIVE_DOWNLOADS_TYPE, CANCEL_FILE);
		}

		private void cmdCancelDownload_Click(object sender, System.EventArgs e)
		{
			CancelSelectedDownload();
		}

		/// <summary>
		/// Cancels the file at the stored position, removes it from the Session list and shows the
		/// list again. Example: with three files, cancelling position 1 leaves two and shows "02
		/// Files".
		/// </summary>
		private void CancelSelectedDownload()
		{
			if (ViewState[CANCEL_FILE] != null && Session[DOWNLOADS] != null)
			{
				ArrayList sDownloads = ((ArrayList)Session[DOWNLOADS]);
				int nInd = (int)ViewState[CANCEL_FILE];
				CKWrapper_DownloadingFile cDownload = (CKWrapper_DownloadingFile)sDownloads[nInd];

				CancelDownloadUsingIndex(cDownload);
				// The entry is removed whether or not the back-end cancel succeeded, and later
				// positions shift down by one.
				sDownloads.RemoveAt(nInd);

				this.lblDloadCnt.Text = String.Format("{0:00}", ((ArrayList)Session[DOWNLOADS]).Count) + " Files";
				
				// An empty list is dropped from Session, so Form_Downloads shows "00 Files".
				if (sDownloads.Count == 0)//==============No Need to keep if, this is probably last time before End of Session
				{
					EmptySessionExceptFor(SEARCH_OPTIONS);
				}
				
				// Dropping CANCEL_FILE here means an old position cannot be used again.
				EmptyViewStateExceptFor(ACTIVE_DOWNLOADS_TYPE);
                this.ActiveForm = Form_Downloads;
			}
			else//==================Probably Safe This will Never Happen
			{
                // Without a stored position or list, the user goes back to the downloads menu.
                this.ActiveForm = Form_DownloadsMenu;
			}
		}

		/// <summary>
		/// Cancels one file by its handle for this session and logs the result.
		/// </summary>
		private void CancelDownloadUsingIndex(CKWrapper_DownloadingFile cDownload)
		{
			uint nKazaaFileHandle = cDownload.GetKazaaFileHandle();
			Config.AddLogEntry(Request.UserHostName, "Cancel " + cDownload.Filename, true);

			if (!KazaaApp.CancelThisDownload(Session.SessionID, nKazaaFileHandle))
			{
				Config.AddLogEntry(Request.UserHostName, "Problem canceling " + cDownload.Filename, false);
			}
			else
			{
				Config.AddLogEntry(Request.UserHostName, "Canceled " + cDownload.Filename, false);
			}
		}

		/// <summary>
		/// Keeps the download type and shows the acknowledgement form with the file's title.
		/// </summary>
		private void DisplayDownloadAckScreen(string sFileTitle)
		{
			EmptyViewStateExceptFor(ACTIVE_DOWNLOADS_TYPE);
            this.lblFileDload.Text = sFileTitle;
            this.ActiveForm = Form_Downloading;
		}

		private void Form_CompletedMenu_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();
		}

		private void Form_ShowComp_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

            Session[COMPLETED] = GetCompleted();//===========Go Ahead and create object to be used if this form needs to be retrieved through postback
            this.ActiveForm = Form_Completed;
		}

		/// <summary>
		/// Same reset-then-bind sequence as Form_Downloads, applied to the completed list.
		/// </summary>
		private void Form_Completed_Activate(object sender, System.EventArgs e)
		{
			EmptyViewStateExceptFor();

			this.lblCompCnt.Text = "00 Files";
			olCompletedList.Items.Clear();//==========Stick to default - first entry, which is just HTML.
			olCompletedList.DataSource = null;
			olCompletedList.DataBind();//============Get rid of previous stuff first, so that if you do nothing on search request you don't view the stuff from last time.
			if (Session[COMPLETED] != null)
			{
				this.lblCompCnt.Text = String.Format("{0:00}", ((ArrayList)Session[COMPLETED]).Count) + " Files";
				if (((ArrayList)Session[COMPLETED]).Count > 0)
				{
					this.olCompletedList.DataSource = (ArrayList)Session[COMPLETED];
					this.olCompletedList.DataBind();
				}
			}
		}

		/// <summary>
		/// Fetches the completed set for this session with handle 0 and logs the outcome; null is
		/// returned when the back end returns none.
		/// </summary>
		private ArrayList GetCompleted()
		{
			ArrayList cCompletedResults = null;

			Config.AddLogEntry(Request.UserHostName, "Get a list of completed files", true);

			cCompletedResults = KazaaApp.GetWhatsDownloading(Session.SessionID, CKazaaApp.enumTransfersSet.TRANSFERS_COMPLETED, 0);
			if (cCompletedResults != null)
			{
				Config.AddLogEntry(Request.UserHostName, "Returned a list of " + cCompletedResults.Count + " files completed", false);
			}
			else
			{
				Config.AddLogEntry(Request.UserHostName, "Problem returning completed list", false);
			}

			return cCompletedResults;
		}

		/// <summary>
		/// Reads the chosen file's handle before pruning. Only "PlayView" acts, and it switches
		/// forms only when the handle is non-zero.
		/// </summary>
		private void olCompletedList_ItemCommand(object sender, System.Web.UI.MobileControls.ObjectListCommandEventArgs e)
		{
			CKWrapper_CompletedFile cCompleted;
			ArrayList sCompleted = ((ArrayList)Session[COMPLETED]);
			cCompleted = (CKWrapper_CompletedFile)sCompleted[e.ListItem.Index];
			uint nCompletedHandle = cCompleted.GetKazaaFileHandle();

			// Empty Everything Except What You Might Come Back To.
			// Example used if back button hit, don't want to lose stuff only when "done" with session.
			EmptyViewStateExceptFor();

			if (e.CommandName == "PlayView")
			{
				PlayViewFile(nCompletedHandle);
			}
		}

		/// <summary>
		/// The Title field is hidden in a completed file's detail view.
		/// </summary>
		private void olCompletedList_ShowItemCommands(object sender, System.Web.UI.MobileControls.ObjectListShowCommandsEventArgs e)
		{
			EmptyViewStateExceptFor();

			foreach (ObjectListField olf in this.olCompletedList.AllFields)
			{
				if (olf.DataField == "Title")
				{
					olf.Visible = false;
				}
			}
		}

		private void Form_ClearCompleted_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();
		}

		/// <summary>
		/// Clears the completed list on the back end and returns to the completed menu whatever the
		/// outcome.
		/// </summary>
		private void cmdClearCompleted_Click(object sender, System.EventArgs e)
		{
			ClearCompleted();
            this.ActiveForm = Form_CompletedMenu;
		}

		private void ClearCompleted()
		{
			Config.AddLogEntry(Request.UserHostName, "Clear completed list", true);

			if (!KazaaApp.ClearCompleted(Session.SessionID))
			{
				Config.AddLogEntry(Request.UserHostName, "Problem clearing completed list", false);
			}
			else
			{
				Config.AddLogEntry(Request.UserHostName, "Cleared completed list", false);
			}
		}

		private void Form_ShutdownMenu_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();
		}

		/// <summary>
		/// The three shutdown routes each store a CConfig.ShutdownStyle and jump to the shared
		/// confirmation form.
		/// </summary>
		private void Form_ShutKW_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[SHUTDOWN] = CConfig.ShutdownStyle.CLOSE_KW;
            this.ActiveForm = Form_Shutdown;
		}

		private void Form_ShutKaz_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[SHUTDOWN] = CConfig.ShutdownStyle.CLOSE_KAZAA;
            this.ActiveForm = Form_Shutdown;
		}

		private void Form_ShutSys_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor();

			ViewState[SHUTDOWN] = CConfig.ShutdownStyle.CLOSE_SYSTEM;
            this.ActiveForm = Form_Shutdown;
		}

		/// <summary>
		/// Keeps only SHUTDOWN and shows a matching question. Without a stored style, for example
		/// when the form is reached directly, the user is sent back to the menu.
		/// </summary>
		private void Form_Shutdown_Activate(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor(SHUTDOWN);
			if (ViewState[SHUTDOWN] != null)
			{
				switch ((CConfig.ShutdownStyle)ViewState[SHUTDOWN])
				{
					case CConfig.ShutdownStyle.CLOSE_KW:
						this.lblShutdown.Text = "Shutdown KW?";
						break;
					case CConfig.ShutdownStyle.CLOSE_KAZAA:
						this.lblShutdown.Text = "Shutdown Kazaa & KW?";
						break;
					case CConfig.ShutdownStyle.CLOSE_SYSTEM:
						this.lblShutdown.Text = "Shutdown entire system?";
						break;
				}
			}
			else
			{
                this.ActiveForm = Form_ShutdownMenu;
			}
		}

		/// <summary>
		/// Logs what was asked, runs the stored shutdown style, logs again after ShutdownNow
		/// returns and shows Form_Goodbye. Without a stored style it returns to the menu.
		/// </summary>
		private void cmdShutdown_Click(object sender, System.EventArgs e)
		{
			EmptySessionExceptFor(SEARCH_OPTIONS);
			EmptyViewStateExceptFor(SHUTDOWN);
			if (ViewState[SHUTDOWN] != null)
			{
				// The nested conditional picks the log text: CLOSE_KW and CLOSE_KAZAA have their
				// own texts, and any other style is logged as a system shutdown.
				Config.AddLogEntry(Request.UserHostName, (CConfig.ShutdownStyle)ViewState[SHUTDOWN] == CConfig.ShutdownStyle.CLOSE_KW ? "Shutdown Kazaa Wireless" : (CConfig.ShutdownStyle)ViewState[SHUTDOWN] == CConfig.ShutdownStyle.CLOSE_KAZAA ? "Shutdown Kazaa and Kazaa Wireless" : "Shutdown System", true);

				Config.ShutdownNow((CConfig.ShutdownStyle)ViewState[SHUTDOWN]);
				Config.AddLogEntry(Request.UserHostName, (CConfig.ShutdownStyle)ViewState[SHUTDOWN] == CConfig.ShutdownStyle.CLOSE_KW ? "Shutting down Kazaa Wireless in 30 secs" : (CConfig.ShutdownStyle)ViewState[SHUTDOWN] == CConfig.ShutdownStyle.CLOSE_KAZAA ? "Shutting down Kazaa and Kazaa Wireless in 30 secs" : "Shutting down system in 30 secs", false);
                this.ActiveForm = Form_Goodbye;
			}
			else
			{
                this.ActiveForm = Form_ShutdownMenu;
			}
		}

		/// <summary>
		/// Shared Activate handler for Form_Logout, Form_NotOnline and Form_MaxReached. The next
		/// request gets a new session, so the password flag and the search options are gone.
		/// </summary>
		private void KazaaWireless_NotReady(object sender, System.EventArgs e)
		{
			this.Session.Abandon();//============Ends the Session at once, not the screen.
		}

		/// <summary>
		/// Clears ViewState except the named keys: they are copied out, everything is cleared, and
		/// they are added back. Called with no names it empties ViewState, and a named key whose
		/// value is null is not kept. Naming the same set key twice makes Hashtable.Add throw.
		/// </summary>
		private void EmptyViewStateExceptFor(params string[] Excludes)
		{
			Hashtable tmpStash = new Hashtable();//=========Store anything that you DON't want to erase first.
			if (Excludes.Length > 0)
			{
				foreach (string sExcludes in Excludes)
				{
					if (ViewState[sExcludes] != null)
					{
						tmpStash.Add(sExcludes, ViewState[sExcludes]);
					}
				}
			}

			ViewState.Clear();//===========Erase your ViewState... Server doesn't have to store.

			if (tmpStash.Count > 0)//=======Put back the ones you don't want to get erased.
			{
				IDictionaryEnumerator enumerator = tmpStash.GetEnumerator();
				while (enumerator.MoveNext())
				{
					ViewState.Add((string)enumerator.Key, enumerator.Value);
				}
			}
		}

		/// <summary>
		/// Removes each named ViewState key and leaves the other keys in place.
		/// </summary>
		private void RemoveFromViewState(params string[] Removes)
		{
			if (Removes.Length > 0)
			{
				foreach (string sRemoves in Removes)
				{
					ViewState.Remove(sRemoves);
				}
			}
		}

		/// <summary>
		/// Same copy, clear and restore sequence for Session, except that PASSWORD_GIVEN is always
		/// copied when set. Passing PASSWORD_GIVEN in Excludes while it is set, or any set key
		/// twice, makes Hashtable.Add throw.
		/// </summary>
		private void EmptySessionExceptFor(params string[] Excludes)
		{
			Hashtable tmpStash = new Hashtable();//=========Store anything that you DON't want to erase first.
			if (Session[PASSWORD_GIVEN] != null) tmpStash.Add(PASSWORD_GIVEN, true);//=========The password stays given for the session.
			if (Excludes.Length > 0)
			{
				foreach (string sExcludes in Excludes)
				{
					if (Session[sExcludes] != null)
					{
						tmpStash.Add(sExcludes, Session[sExcludes]);
					}
				}
			}

			Session.Clear();//===========Erase your Session... Server doesn't have to store.

			if (tmpStash.Count > 0)//=======Put back the ones you don't want to get erased.
			{
				IDictionaryEnumerator enumerator = tmpStash.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Session.Add((string)enumerator.Key, enumerator.Value);
				}
			}
		}

		/// <summary>
		/// Removes each named Session key and leaves the rest.
		/// </summary>
		private void RemoveFromSession(params string[] Removes)
		{
			if (Removes.Length > 0)
			{
				foreach (string sRemoves in Removes)
				{
					Session.Remove(sRemoves);
				}
			}
		}

		/// <summary>
		/// Copies an editor form's controls into the matching session option. Text entries are
		/// trimmed and saved, and a non-empty entry marks the option in use; dropdowns save the
		/// selected index as a string. Clearing an entry empties that input but leaves bBeingUsed
		/// as it was.
		/// </summary>
		private void StoreUserInput(Form thisForm)
		{
			byte byOptionsIndex = 0;
			byte byKOptionsIndex = 0;
			GetActiveTypeIndexes(ref byKOptionsIndex, ref byOptionsIndex);
			CKItemOption[] cKOptions = GetCurrentOptions(byKOptionsIndex);
			int nMatchedIndexes = FindMatchingOption(thisForm, cKOptions);
			// FindMatchingOption returns Options.Length when no sID matches, so each form that
			// calls this needs an option whose sID names it.
			CKItemOption curOpt = cKOptions[nMatchedIndexes];
			SelectionList[] mySelections = FindMatchingSelectListControls(thisForm);
			TextBox[] myTextBoxes = FindMatchingTextBoxControls(thisForm);
			if (curOpt != null)
			{
				if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_1 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_2 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_BOTH)
				{
					if (myTextBoxes != null)
					{
						if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_1 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_BOTH)
						{
							myTextBoxes[0].Text = myTextBoxes[0].Text.Trim();	//========Search Server throws error if space before or travels through quotes in XML GetRequest
							if (myTextBoxes[0].Text.Length > 0)
							{
								curOpt.bBeingUsed = true;
								curOpt.sUserInput1 = myTextBoxes[0].Text;
							}
							else
							{
								curOpt.sUserInput1 = "";
							}
						}

						// DateRange uses 1 and 2. Originally thought you needed to first check range_input like browser does but
						// after opening up to public if anyone enters range first then the next range up won't

						if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_2 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_BOTH)
						{
							myTextBoxes[1].Text = myTextBoxes[1].Text.Trim();	//========Search Server throws error if space before or travels through quotes in XML GetRequest
							if (myTextBoxes[1].Text.Length > 0)
							{
								curOpt.bBeingUsed = true;
								curOpt.sUserInput2 = myTextBoxes[1].Text;
							}
							else//=============if they went in and removed tyhe value then clear
							{
								curOpt.sUserInput2 = "";
							}
						}
					}
				}
				else
				{
					if (mySelections != null)
					{
						bool bAnySelected = false;
						if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_1 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_BOTH)
						{
							if (mySelections[0].SelectedIndex != -1)//===If "nothing" selected don't save.
							{
								// Need to check the first index or using Categories since the category above may have been selected
								// and maaking this one visible again,if submitted as selected would produce unexpected results
								// The isVisible is not true, simply becasue can't disguise softate yet for selected item
								// THIS IS BECAUSE IT'LL CLEAR THE FIELD NEXT TIME YOU DO CATEGORY ANYWAY!
								{
									curOpt.bBeingUsed = true;
									// Example: choosing the third item stores "2".
									// GetConcatOptionsContentToDisplay and
									// DisplayContentInControls later turn that back into item text
									// or a selection.
									curOpt.sUserInput1 = mySelections[0].SelectedIndex.ToString();//================just Keep Index not Value

									// Because && binds tighter than ||, this is true when item 0
									// is selected and reads "All", or when the selected item reads
									// "Any" at any position.
									if (mySelections[0].SelectedIndex == 0 && mySelections[0].Items[mySelections[0].SelectedIndex].Text == "All" || mySelections[0].Items[mySelections[0].SelectedIndex].Text == "Any")
									{
										bAnySelected = true;
									}
								}
							}
							else//=========Clear something if they went and changed "ANY" to not choose anything for same category
							{
								curOpt.sUserInput1 = "";
							}
						}

						if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_2 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_BOTH)
						{
							// An "All" or "Any" first choice clears the second input, so such a
							// pair is saved with only its first part.
							if (!bAnySelected && mySelections[1].SelectedIndex != -1)
							{
								curOpt.bBeingUsed = true;
								curOpt.sUserInput2 = mySelections[1].SelectedIndex.ToString();
							}
							else
							{
								curOpt.sUserInput2 = "";
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Makes the given list the only visible SelectionList among the form's direct child
		/// controls; text boxes and other controls are untouched.
		/// </summary>
		private void DisplaySelectionList(Form thisForm, SelectionList thisList)
		{
			if (thisForm != null && thisList != null)
			{
				foreach (Control thisControl in thisForm.Controls)
				{
					if (thisControl is SelectionList)
					{
						if (thisControl == thisList)
						{
							thisControl.Visible = true;
						}
						else
						{
							thisControl.Visible = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the position of the option whose sID, minus its first character, equals the form
		/// ID; sID "#Form_Year" matches Form_Year. With no match the loop ends at Options.Length.
		/// </summary>
		private int FindMatchingOption(Form thisForm, CKItemOption[] Options)
		{
			int nMatchedSelf = 0;//========Index to active show :)
			for (; nMatchedSelf < Options.Length; nMatchedSelf++)//========Match ID
			{
				if (thisForm.ID == Options[nMatchedSelf].sID.Substring(1))
				{
					break;//======Exit for loop when found index corresponding to this screen
				}
			}
			return nMatchedSelf;
		}

		/// <summary>
		/// Prefills an editor: the controls are blanked, then the preset value is applied, then the
		/// session value overrides it when in use. The preset is read at the same position as the
		/// option.
		/// </summary>
		private void DisplayContentInControls(Form thisForm)
		{
			byte byOptionsIndex = 0;
			byte byKOptionsIndex = 0;
			GetActiveTypeIndexes(ref byKOptionsIndex, ref byOptionsIndex);
			CKItemOption[] cKOptions = GetCurrentOptions(byKOptionsIndex);
			CItemOption[] cItemOptions = GetCurrentPresets(byOptionsIndex);

			int nMatchedIndexes = FindMatchingOption(thisForm, cKOptions);

			CKItemOption curOpt = cKOptions[nMatchedIndexes];//==========precompute these up here because need it in a few spots
			CItemOption preOpt = cItemOptions[nMatchedIndexes];

			SelectionList[] mySelections = FindMatchingSelectListControls(thisForm);
			TextBox[] myTextBoxes = FindMatchingTextBoxControls(thisForm);
			
			if (myTextBoxes != null)
			{
				// The first element is always set when the array is not null, because the finder
				// returns null when it found nothing.
				myTextBoxes[0].Text = "";
				if (myTextBoxes[1] != null)
				{
					myTextBoxes[1].Text = "";
				}
			}

			if (mySelections != null)
			{
				// SelectedIndex -1 means no item is selected, so a dropdown with nothing stored
				// shows no choice.
				mySelections[0].SelectedIndex = -1;
				if (mySelections[1] != null)
				{
					mySelections[1].SelectedIndex = -1;
				}
			}

			if (curOpt != null && preOpt != null)
			{
				if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_1 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_2 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_BOTH)
				{
					if (myTextBoxes != null)
					{
						if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_1 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_BOTH)
						{
							if (preOpt != null && preOpt.bBeingUsed)
							{
								myTextBoxes[0].Text = preOpt.sUserInput1;
							}

							if (curOpt.bBeingUsed)
							{
								myTextBoxes[0].Text = curOpt.sUserInput1;
							}
						}

						if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_2 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_INPUT_BOX_BOTH)
						{
							if (preOpt != null && preOpt.bBeingUsed)
							{
								myTextBoxes[1].Text = preOpt.sUserInput2;
							}
							
							if (curOpt.bBeingUsed)
							{
								myTextBoxes[1].Text = curOpt.sUserInput2;
							}
						}
					}
				}
				else
				{
					if (mySelections != null)
					{
						if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_1 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_BOTH)
						{
                            if (preOpt != null && preOpt.bBeingUsed && preOpt.sUserInput1.Length > 0)
							{
								// Stored indexes are parsed back to ints, and a value is applied
								// only when its string is non-empty.
								mySelections[0].SelectedIndex = Int32.Parse(preOpt.sUserInput1);
							}

							if (curOpt.bBeingUsed && curOpt.sUserInput1.Length > 0)
							{
								mySelections[0].SelectedIndex = Int32.Parse(curOpt.sUserInput1);
							}
						}

						if (curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_2 || curOpt.byEntryType == CKWrapper_SearchOptions.EntryType.OPTIONS_DROP_DOWN_BOTH)
						{
							if (preOpt != null && preOpt.bBeingUsed && preOpt.sUserInput2.Length > 0)
							{
								mySelections[1].SelectedIndex = Int32.Parse(preOpt.sUserInput2);
							}

							if (curOpt.bBeingUsed && curOpt.sUserInput2.Length > 0)
							{
								mySelections[1].SelectedIndex = Int32.Parse(curOpt.sUserInput2);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the active type string to option-array indexes, giving both outputs the same value
		/// in each case. With no type or an unknown one, the caller's starting values of 0 stay.
		/// </summary>
		private void GetActiveTypeIndexes(ref byte byKOptionType, ref byte byOptionType)
		{
			//======Options Indexes are actually used to determine more than just Option indexes.  Depending on type of file
			//=====selected you only want to display a subset of the search options still.
			if (ViewState[ACTIVE_OPTIONS_TYPE] != null)
			{
				switch ((string)ViewState[ACTIVE_OPTIONS_TYPE])
				{
					case "Audio":
						byKOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.AUDIO;
						byOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.AUDIO;
						break;
					case "Video":
						byKOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.VIDEO;
						byOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.VIDEO;
						break;
					case "Images":
						byKOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.IMAGES;
						byOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.IMAGES;
						break;
					case "Documents":
						byKOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.DOCUMENTS;
						byOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.DOCUMENTS;
						break;
					case "Software":
						byKOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.SOFTWARE;
						byOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.SOFTWARE;
						break;
					case "Playlists":
						byKOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.PLAYLISTS;
						byOptionType = (byte)CKWrapper_SearchOptions.OptionsIndexes.PLAYLISTS;
						break;
				}
			}
		}

		/// <summary>
		/// Strips the leading '#' from an option sID to find its form, then collects that form's
		/// visible lists.
		/// </summary>
		private SelectionList[] FindMatchingSelectListControls(string sID)
		{
			Form thisForm = GetForm(sID.Substring(1));
			return FindMatchingSelectListControls(thisForm);
		}

		/// <summary>
		/// Collects up to two visible SelectionLists in control order; the first feeds input 1 and
		/// the second input 2. For Form_Category and Form_Type the right list is made visible
		/// first, or none would be found. Returns null when none are visible, and leaves the second
		/// element null when only one is.
		/// </summary>
		private SelectionList[] FindMatchingSelectListControls(Form curOptForm)
		{
			byte byFindIndex = 0;
			SelectionList[] curSelects = new SelectionList[2];
			if (curOptForm == Form_Category)
			{
				ShowCategoryBoxForActiveOptionsType();//============Show the correct box first, or won't find
			}
			else if (curOptForm == Form_Type)
			{
				ShowTypeBoxForActiveOptionsType();//======only one box for visible for each Option type, so only do this if type
			}
			foreach (Control thisControl in curOptForm.Controls)
			{
				if (thisControl is SelectionList)
				{
					if (thisControl.Visible)
					{
						curSelects[byFindIndex] = (SelectionList)thisControl;
						byFindIndex++;
						if (byFindIndex == 2)//==================Only control a selection list and scroll.
						{
							break;
						}
					}
				}
			}

			if (byFindIndex == 0)//========return null instead of array of nulls
			{
				curSelects = null;
			}
			
			return curSelects;
		}

		/// <summary>
		/// Same collection for visible TextBoxes: up to two in control order, null when there are
		/// none, and the second element null when only one is found.
		/// </summary>
		private TextBox[] FindMatchingTextBoxControls(Form curOptForm)
		{
			byte byFindIndex = 0;
			TextBox[] curBoxes = new TextBox[2];
			
			foreach (Control thisControl in curOptForm.Controls)
			{
				if (thisControl is TextBox)
				{
					if (thisControl.Visible)
					{
						curBoxes[byFindIndex] = (TextBox)thisControl;
						byFindIndex++;
						if (byFindIndex == 2)//==================Only control two text boxes.
						{
							break;
						}
					}
				}
			}

			if (byFindIndex == 0)//========return null instead of array of nulls
			{
				curBoxes = null;
			}
			
			return curBoxes;
		}

		/// <summary>
		/// Returns the active type's option array from this session's search options, or null when
		/// Session holds none, for example after a login or an error cleared it.
		/// </summary>
		private CKItemOption[] GetCurrentOptions(byte byOptionsIndex)
		{
			if (Session[SEARCH_OPTIONS] != null)
			{
				return ((CKWrapper_SearchOptions)Session[SEARCH_OPTIONS])[byOptionsIndex];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Reads the configured presets for a type index from the shared configuration. This class
		/// only reads these arrays and never changes them.
		/// </summary>
		private CItemOption[] GetCurrentPresets(byte byOptionsIndex)
		{
			return (CItemOption[])Config.Details.Performance.PresetSearchOptions[byOptionsIndex];
		}
	}
}
