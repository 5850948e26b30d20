<%@ Page Language="C#" Inherits="KMobile.MobileWebForm" AutoEventWireup="false" EnableSessionState="true" %>
<mobile:Form id="Form_Password" runat="server">
	Password:
	<mobile:TextBox id="tbPassword" runat="server" Password="true" />
	<mobile:Command id="cmdPass" runat="server" Text="Login" />
	<mobile:Label id="lblPassError" runat="server" Visible="false" Text="Wrong password, try again." />
</mobile:Form>
<mobile:Form id="Form_Main" runat="server">
	<mobile:Label id="lblTitle" runat="server" Visible="false" />
	<mobile:Label id="lblSearchFor" runat="server" Text="Search for:" />
	<mobile:TextBox id="tbSearchFor" runat="server" />
	<mobile:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="tbSearchFor" ErrorMessage="Enter the text to search for." />
	<mobile:SelectionList id="slSearchStyle" runat="server" />
	<mobile:SelectionList id="slSearchType" runat="server" />
	<mobile:Command id="cmdSearchNow" runat="server" Text="Search" />
	<mobile:List id="lstMainMenu" runat="server" />
</mobile:Form>
<mobile:Form id="Form_Results" runat="server" Title="Results">
	<mobile:Label id="lblMatchCount" runat="server" />
	<mobile:ObjectList id="olResults" runat="server"><Field DataField="Title" /><Field DataField="Integrity" /><Field DataField="Artist" /><Field DataField="Size" /><Field DataField="User" /><Field DataField="ETA" /><Field DataField="Bandwidth" /><Field DataField="Type" /><Field DataField="Category" /><Field DataField="Filename" /><Field DataField="Language" /><Field DataField="Length" /><Field DataField="Resolution" /><Field DataField="Album" /><Field DataField="Media" /><Field DataField="Quality" /><Field DataField="Colors" /><Field DataField="Date" /><Field DataField="Version" /><Field DataField="Developer" /><Field DataField="OS" /><Field DataField="Author" /><Command Name="Download" Text="Download" /></mobile:ObjectList>
	<mobile:Link runat="server" NavigateUrl="#Form_Main" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Downloading" runat="server">
	Downloading:
	<mobile:Label id="lblFileDload" runat="server" />
	<mobile:Link runat="server" NavigateUrl="#Form_TransfersMenu" Text="Transfers" />
	<mobile:Link runat="server" NavigateUrl="#Form_Main" Text="Main" />
</mobile:Form>
<mobile:Form id="Form_Error" runat="server">
	<mobile:Label id="lblError" runat="server" />
	<mobile:Link id="lnkError1" runat="server" Text="Back" />
	<mobile:Link id="lnkError2" runat="server" NavigateUrl="#Form_Main" Text="Main" />
</mobile:Form>
<mobile:Form id="Form_SearchOptionsTypeMenu" runat="server" Title="Search Options">
	<mobile:List id="lstOptionsType" runat="server" />
	<mobile:Link runat="server" NavigateUrl="#Form_Main" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Audio" runat="server">

</mobile:Form>
<mobile:Form id="Form_Video" runat="server">

</mobile:Form>
<mobile:Form id="Form_Images" runat="server">

</mobile:Form>
<mobile:Form id="Form_Docs" runat="server">

</mobile:Form>
<mobile:Form id="Form_Soft" runat="server">

</mobile:Form>
<mobile:Form id="Form_Play" runat="server">

</mobile:Form>
<mobile:Form id="Form_OptionsMenu" runat="server">
	<mobile:List id="lstOptions" runat="server"><Item Text="Add" Value="#Form_AddMenu" /><Item Text="Review" Value="#Form_ReviewMenu" /><Item Text="Remove" Value="#Form_RemoveMenu" /><Item Text="Reset" Value="#Form_Reset" /></mobile:List>
	<mobile:Link runat="server" NavigateUrl="#Form_SearchOptionsTypeMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_AddMenu" runat="server" Title="Add">
	<mobile:List id="lstAdd" runat="server" />
	<mobile:Link id="lnkAddBack" runat="server" NavigateUrl="#Form_OptionsMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_ReviewMenu" runat="server" Title="Review">
	<mobile:Label id="lblReview" runat="server" Visible="false" Text="No options in use." />
	<mobile:List id="lstReview" runat="server" />
	<mobile:Link id="lnkReviewBack" runat="server" NavigateUrl="#Form_OptionsMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_RemoveMenu" runat="server" Title="Remove">
	<mobile:Label id="lblRemove" runat="server" Visible="false" Text="No options to remove." />
	<mobile:SelectionList id="slRemove" runat="server" SelectType="MultiSelectListBox" />
	<mobile:Command id="cmdRemove" runat="server" Text="Remove" />
	<mobile:Link id="lnkRemoveBack" runat="server" NavigateUrl="#Form_OptionsMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Reset" runat="server">
	<mobile:Label id="lblReset" runat="server" />
	<mobile:Command id="cmdReset" runat="server" Text="Reset" />
	<mobile:Link runat="server" NavigateUrl="#Form_OptionsMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Title" runat="server">
	Title:
	<mobile:TextBox id="tbTitle" runat="server" />
	<mobile:Command id="cmdAcceptTitle" runat="server" Text="Accept" />
	<mobile:Link id="lblBackTitle" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Artist" runat="server">
	Artist:
	<mobile:TextBox id="tbArtist" runat="server" />
	<mobile:Command id="cmdAcceptArtist" runat="server" Text="Accept" />
	<mobile:Link id="lblBackArtist" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Album" runat="server">
	Album:
	<mobile:TextBox id="tbAlbum" runat="server" />
	<mobile:Command id="cmdAcceptAlbum" runat="server" Text="Accept" />
	<mobile:Link id="lnkBackAlbum" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Category" runat="server">
	Category:
	<mobile:SelectionList id="slCategoryAudio" runat="server" SelectType="ListBox"><Item Text="Blues" /><Item Text="Classical" /><Item Text="Country" /><Item Text="Jazz" /><Item Text="Pop" /><Item Text="Rock" /></mobile:SelectionList>
	<mobile:SelectionList id="slCategoryVideo" runat="server" SelectType="ListBox"><Item Text="Action" /><Item Text="Comedy" /><Item Text="Documentary" /><Item Text="Drama" /><Item Text="Music" /></mobile:SelectionList>
	<mobile:SelectionList id="slCategoryImages" runat="server" SelectType="ListBox"><Item Text="Art" /><Item Text="Nature" /><Item Text="People" /><Item Text="Travel" /></mobile:SelectionList>
	<mobile:SelectionList id="slCategoryDocuments" runat="server" SelectType="ListBox"><Item Text="Books" /><Item Text="Manuals" /><Item Text="Papers" /><Item Text="Recipes" /></mobile:SelectionList>
	<mobile:SelectionList id="slCategorySoftware" runat="server" SelectType="ListBox"><Item Text="Games" /><Item Text="Tools" /><Item Text="Utilities" /></mobile:SelectionList>
	<mobile:Command id="cmdAcceptCategory" runat="server" Text="Accept" />
	<mobile:Link id="lblBackCategory" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Type" runat="server">
	Type:
	<mobile:SelectionList id="slTypeVideo" runat="server" SelectType="ListBox"><Item Text="Movie" /><Item Text="Clip" /><Item Text="Trailer" /></mobile:SelectionList>
	<mobile:SelectionList id="slTypeImages" runat="server" SelectType="ListBox"><Item Text="Photo" /><Item Text="Drawing" /><Item Text="Icon" /></mobile:SelectionList>
	<mobile:SelectionList id="slTypeDocuments" runat="server" SelectType="ListBox"><Item Text="Text" /><Item Text="Spreadsheet" /><Item Text="Presentation" /></mobile:SelectionList>
	<mobile:Command id="cmdAcceptType" runat="server" Text="Accept" />
	<mobile:Link id="lblBackType" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Language" runat="server">
	Language:
	<mobile:SelectionList id="slLanguage" runat="server" SelectType="ListBox"><Item Text="English" /><Item Text="French" /><Item Text="German" /><Item Text="Spanish" /><Item Text="Italian" /></mobile:SelectionList>
	<mobile:Command id="cmdAcceptLanguage" runat="server" Text="Accept" />
	<mobile:Link id="lblBackLanguage" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Integrity" runat="server">
	Integrity:
	<mobile:SelectionList id="slIntegrity" runat="server" SelectType="ListBox"><Item Text="Excellent" /><Item Text="Average" /><Item Text="Poor" /></mobile:SelectionList>
	<mobile:Command id="cmdAcceptIntegrity" runat="server" Text="Accept" />
	<mobile:Link id="lblBackIntegrity" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Year" runat="server">
	Year:
	From <mobile:TextBox id="tbYear1" runat="server" BreakAfter="false" />
	to <mobile:TextBox id="tbYear2" runat="server" />
	<mobile:Command id="cmdAcceptYear" runat="server" Text="Accept" />
	<mobile:Link id="lnkBackYear" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Quality" runat="server">
	Quality:
	From <mobile:SelectionList id="slQuality1" runat="server" SelectType="ListBox"><Item Text="64 kbps" /><Item Text="128 kbps" /><Item Text="192 kbps" /><Item Text="256 kbps" /><Item Text="320 kbps" /></mobile:SelectionList>
	to <mobile:SelectionList id="slQuality2" runat="server" SelectType="ListBox"><Item Text="64 kbps" /><Item Text="128 kbps" /><Item Text="192 kbps" /><Item Text="256 kbps" /><Item Text="320 kbps" /></mobile:SelectionList>
	<mobile:Command id="cmdAcceptQuality" runat="server" Text="Accept" />
	<mobile:Link id="lnkBackQuality" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Size" runat="server">
	Size:
	From <mobile:SelectionList id="slSize1" runat="server" SelectType="ListBox"><Item Text="0 KB" /><Item Text="100 KB" /><Item Text="1 MB" /><Item Text="10 MB" /><Item Text="100 MB" /><Item Text="1 GB" /></mobile:SelectionList>
	to <mobile:SelectionList id="slSize2" runat="server" SelectType="ListBox"><Item Text="0 KB" /><Item Text="100 KB" /><Item Text="1 MB" /><Item Text="10 MB" /><Item Text="100 MB" /><Item Text="1 GB" /></mobile:SelectionList>
	<mobile:Command id="cmdAcceptSize" runat="server" Text="Accept" />
	<mobile:Link id="lblBackSize" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Resolution" runat="server">
	Resolution:
	From <mobile:SelectionList id="slRes1" runat="server" SelectType="ListBox"><Item Text="160x120" /><Item Text="320x240" /><Item Text="640x480" /><Item Text="800x600" /><Item Text="1024x768" /><Item Text="1280x1024" /></mobile:SelectionList>
	to <mobile:SelectionList id="slRes2" runat="server" SelectType="ListBox"><Item Text="160x120" /><Item Text="320x240" /><Item Text="640x480" /><Item Text="800x600" /><Item Text="1024x768" /><Item Text="1280x1024" /></mobile:SelectionList>
	<mobile:Command id="cmdAcceptRes" runat="server" Text="Accept" />
	<mobile:Link id="lblBackResolution" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Version" runat="server">
	Version:
	<mobile:TextBox id="tbVersion" runat="server" />
	<mobile:Command id="cmdAcceptVersion" runat="server" Text="Accept" />
	<mobile:Link id="lnkBackVersion" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Developer" runat="server">
	Developer:
	<mobile:TextBox id="tbDeveloper" runat="server" />
	<mobile:Command id="cmdAcceptDeveloper" runat="server" Text="Accept" />
	<mobile:Link id="lnkBackDeveloper" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_OS" runat="server">
	OS:
	<mobile:SelectionList id="slOS" runat="server" SelectType="ListBox"><Item Text="Windows" /><Item Text="Linux" /><Item Text="Mac" /></mobile:SelectionList>
	<mobile:Command id="cmdAcceptOS" runat="server" Text="Accept" />
	<mobile:Link id="lnkBackOS" runat="server" NavigateUrl="#Form_AddMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_TransfersMenu" runat="server" Title="Transfers">
	<mobile:List id="lstTransfersType" runat="server"><Item Text="Downloads" Value="#Form_DownloadsMenu" /><Item Text="Completed" Value="#Form_CompletedMenu" /></mobile:List>
	<mobile:Link runat="server" NavigateUrl="#Form_Main" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_MyFilesMenu" runat="server" Title="My Files">
	<mobile:List runat="server"><Item Text="Completed files" Value="#Form_ShowComp" /></mobile:List>
	<mobile:Link runat="server" NavigateUrl="#Form_Main" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_DownloadsMenu" runat="server" Title="Downloads">
	<mobile:List id="lstDownloadsMenu" runat="server" />
	<mobile:Link runat="server" NavigateUrl="#Form_TransfersMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_All" runat="server">

</mobile:Form>
<mobile:Form id="Form_Active" runat="server">

</mobile:Form>
<mobile:Form id="Form_Waiting" runat="server">

</mobile:Form>
<mobile:Form id="Form_CanAll" runat="server">

</mobile:Form>
<mobile:Form id="Form_Downloads" runat="server" Title="Downloads">
	<mobile:Label id="lblDloadCnt" runat="server" />
	<mobile:ObjectList id="olDownloadsList" runat="server"><Field DataField="Title" /><Field DataField="Filename" /><Field DataField="Size" /><Field DataField="Speed" /><Field DataField="Time" /><Field DataField="Status" /><Command Name="Refresh" Text="Refresh" /><Command Name="Preview" Text="Preview" /><Command Name="Cancel" Text="Cancel" /></mobile:ObjectList>
	<mobile:Link runat="server" NavigateUrl="#Form_DownloadsMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_CancelDownloads" runat="server">
	Cancel all downloads?
	<mobile:Command id="cmdCancelDownloads" runat="server" Text="Cancel all" />
	<mobile:Link runat="server" NavigateUrl="#Form_DownloadsMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_CancelDownload" runat="server">
	Cancel this download?
	<mobile:Command id="cmdCancelDownload" runat="server" Text="Cancel it" />
	<mobile:Link runat="server" NavigateUrl="#Form_Downloads" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_Preview" runat="server">
	No preview on this device.
	<mobile:Link runat="server" NavigateUrl="#Form_Downloads" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_CompletedMenu" runat="server" Title="Completed">
	<mobile:List id="lstCompletedMenu" runat="server"><Item Text="Show completed" Value="#Form_ShowComp" /><Item Text="Clear completed" Value="#Form_ClearCompleted" /></mobile:List>
	<mobile:Link runat="server" NavigateUrl="#Form_TransfersMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_ShowComp" runat="server">

</mobile:Form>
<mobile:Form id="Form_Completed" runat="server" Title="Completed">
	<mobile:Label id="lblCompCnt" runat="server" />
	<mobile:ObjectList id="olCompletedList" runat="server"><Field DataField="Title" /><Field DataField="Filename" /><Field DataField="Size" /><Field DataField="Type" /><Command Name="PlayView" Text="Play/View" /></mobile:ObjectList>
	<mobile:Link runat="server" NavigateUrl="#Form_CompletedMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_PlayView" runat="server">
	This device cannot play or view the file.
	<mobile:Link id="lnkBackView" runat="server" NavigateUrl="#Form_Completed" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_ClearCompleted" runat="server">
	Clear the completed list?
	<mobile:Command id="cmdClearCompleted" runat="server" Text="Clear" />
	<mobile:Link runat="server" NavigateUrl="#Form_CompletedMenu" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_ShutdownMenu" runat="server" Title="Shutdown">
	<mobile:List id="lstShutdownMenu" runat="server"><Item Text="Shutdown program" Value="#Form_ShutKW" /><Item Text="Shutdown client and program" Value="#Form_ShutKaz" /><Item Text="Shutdown system" Value="#Form_ShutSys" /></mobile:List>
	<mobile:Link runat="server" NavigateUrl="#Form_Main" Text="Back" />
</mobile:Form>
<mobile:Form id="Form_ShutKW" runat="server">

</mobile:Form>
<mobile:Form id="Form_ShutKaz" runat="server">

</mobile:Form>
<mobile:Form id="Form_ShutSys" runat="server">

</mobile:Form>
<mobile:Form id="Form_Shutdown" runat="server">
	<mobile:Label id="lblShutdown" runat="server" />
	<mobile:Command id="cmdShutdown" runat="server" Text="Yes" />
	<mobile:Link runat="server" NavigateUrl="#Form_ShutdownMenu" Text="No" />
</mobile:Form>
<mobile:Form id="Form_Goodbye" runat="server">
	Goodbye.
</mobile:Form>
<mobile:Form id="Form_Logout" runat="server">
	You are logged out.
</mobile:Form>
<mobile:Form id="Form_NotOnline" runat="server">
	The service is not online.
</mobile:Form>
<mobile:Form id="Form_MaxReached" runat="server">
	Too many users are connected; try again later.
</mobile:Form>
