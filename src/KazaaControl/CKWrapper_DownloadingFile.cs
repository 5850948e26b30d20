using System;
using System.IO;

namespace KazaaControl
{
	/// <summary>
	/// Summary description for CKWrapper_DownloadingFile.
	/// </summary>
	public class CKWrapper_DownloadingFile : MarshalByRefObject
	{
		// Provide some consistency when dealing with unset entries
		public const string NOT_SET = "<not set>";

		// Provide some consistency when dealing with unset entries
		public const string STATUS_FAILED 		 = "Failed";
		public const string STATUS_DOWNLOADING 	 = "Downloading";
		public const string STATUS_CONNECTING 	 = "Connecting";
		public const string STATUS_MORESOURCES	 = "More sources needed";
		public const string STATUS_PAUSED 		 = "Paused";
		public const string STATUS_QUEUED 		 = "Remotely queued";
		public const string STATUS_SEARCHING	 = "Searching";
		public const string STATUS_COMPLETED	 = "Completed";
	
		// the downloads data
		string _sTitle 		= NOT_SET;
		string _sFilename 	= NOT_SET;
		string _sSize		= NOT_SET;
		string _sSpeed		= NOT_SET;
		string _sTime		= NOT_SET;
		string _sStatus		= NOT_SET;
		
		// specific *this* download details
		uint _nID = 0;
	
		// -----------------------------------------------------------------------
		// NAME		: Constructor
		// IN		: nID -- uint (HTREEITEM internally)
		// RETURN	: 
		// PURPOSE	: To initialize this instance
		//-----------------------------------------------------------------------
		public CKWrapper_DownloadingFile (uint nID)
		{
			_nID = nID;
		} // Constructor

		// -----------------------------------------------------------------------
		// NAME		: Constructor
		// IN		: nID -- uint (HTREEITEM internally)
		//			  sTitle -- string
		//			  sFilename -- string
		//			  sSize -- string
		//			  sSpeed -- string
		//			  sTime -- string
		//			  sStatus -- string
		// RETURN	: 
		// PURPOSE	: To initialize this instance
		//-----------------------------------------------------------------------
		public CKWrapper_DownloadingFile (uint nID, string sTitle, string sFilename, string sSize, string sSpeed, string sTime, string sStatus)
		{
			_nID 		= nID;
			// Calling Trim on a null argument throws, so every argument must be non-null.
			// CheckEntries then replaces any value that trimmed to empty with NOT_SET.
			_sTitle 	= sTitle.Trim ();
			_sFilename 	= sFilename.Trim ();
			_sSize 		= sSize.Trim ();
			_sSpeed 	= sSpeed.Trim ();
			_sTime 		= sTime.Trim ();
			_sStatus 	= sStatus.Trim ();

			CheckEntries ();
		} // Constructor
		
		// -----------------------------------------------------------------------
		// NAME		: GetKazaaFileHandle
		// IN		: 
		// RETURN	: uint	-- internal ID (HTREEITEM wrapper)
		// PURPOSE	: Return the internal ID of this file
		//-----------------------------------------------------------------------
		public uint GetKazaaFileHandle ()
		{
			return _nID;
		} // GetKazaaFileHandle
		
		// -----------------------------------------------------------------------
		// NAME		: GetKazaaFileType
		// IN		: 
		// RETURN	: -- string
		// PURPOSE	: To determine what type of Kazaa file this is
		//-----------------------------------------------------------------------
		public string GetKazaaFileType ()
		{
			// This class keeps no type field, so the type is worked out from the current filename
			// on every call. A NOT_SET filename is no path and has no extension.
			return GetKazaaType ((Filename == NOT_SET) ? "" : System.IO.Path.GetExtension(Filename).ToUpper());
		} // GetKazaaFileType
		
		// -----------------------------------------------------------------------
		// NAME		: GetKazaaType
		// IN		: strExt -- string
		// RETURN	: string
		// PURPOSE	: To determine what type of Kazaa file this is
		//-----------------------------------------------------------------------
		private string GetKazaaType (string strExt)
		{
			string strKazaaType = "Other";
			
			if (strExt.Length > 0)
			{
				switch (strExt)
				{
					case ".AU":
					case ".KAR":
					case ".MP2":
					case ".MP3":
					case ".OGG":
					case ".MID":
					case ".MIDI":
					case ".MPC":
					case ".MPGA":
					case ".RA":
					case ".SND":
					case ".VQF":
					case ".WAV":
					case ".WMA":
						strKazaaType = "Audio";
						break;
					case ".ASF":
					case ".AVI":
					case ".B3D":
					case ".MOV":
					case ".MPE":
					case ".MPG":
					case ".MPEG":
					case ".QT":
					case ".WM":
					case ".WMD":
					case ".WMP":
					case ".WMV":
						strKazaaType = "Video";
						break;
					case ".AI":
					case ".BMP":
					case ".GIF":
					case ".JPG":
					case ".JPE":
					case ".JPEG":
					case ".PNG":
					case ".PSD":
					case ".SWF":
					case ".TGA":
					case ".TIF":
					case ".TIFF":
						strKazaaType = "Images";
						break;
					case ".DOC":
					case ".EPS":
					case ".PDF":
					case ".PPT":
					case ".RTF":
					case ".XLS":
						strKazaaType = "Documents";
						break;
					case ".EXE":
					case ".SCR":
						strKazaaType = "Software";
						break;
					case ".KPL":
						strKazaaType = "Playlists";
						break;
				} // switch
			}
			
			return strKazaaType;
		} // GetKazaaType

		// -----------------------------------------------------------------------
		// NAME		: default property (string)
		// ACCESS	: Get/Set
		// PURPOSE	: Provide property set-ter/get-ter
		//-----------------------------------------------------------------------
		public string this[string id]
		{
			// Can be use as:
			//
			// string strFilename = thisObject["Filename"];
			//
			get
			{
				if (id.Length > 0)
				{
					Type myType = typeof(CKWrapper_DownloadingFile);
					// The field is looked up as "_s" + id. Example: "Status" reads _sStatus. An
					// unknown or empty id returns null.
					System.Reflection.FieldInfo _field = myType.GetField ("_s" + id,
																				System.Reflection.BindingFlags.Instance |
																				System.Reflection.BindingFlags.NonPublic);
					if (_field != null)
					{
						return (string) (_field.GetValue (this));
					}
				}
				return null;
			} // get
			
			set
			{
				if (id.Length > 0)
				{
					// The list column headers are mapped to field names. Example: "Time Remaining"
					// sets _sTime.
					if (id == "Downloaded/Total Size") id = "Size";
					if (id == "Time Remaining") id = "Time";
					
					Type myType = typeof(CKWrapper_DownloadingFile);
					System.Reflection.FieldInfo _field = myType.GetField ("_s" + id,
																				System.Reflection.BindingFlags.Instance |
																				System.Reflection.BindingFlags.NonPublic);
					if (_field != null)
					{
						// A value that is blank after trimming is stored as NOT_SET. A null value
						// throws.
						_field.SetValue (this, ((value.Trim ().Length > 0) ? value.Trim () : NOT_SET));
					}
				}
			} // set
		} // this[string id]

		// -----------------------------------------------------------------------
		// NAME		: [Object.ToString]
		// IN		: 
		// RETURN	: string
		// PURPOSE	: Dump contents of object to a textual description
		//-----------------------------------------------------------------------
		public override string ToString ()
		{
			if (_nID > 0)
			{
				return "HTREEITEM: " + String.Format ("0x{0:X}", _nID) + "\t" +
				       "Title: " + Title + "\t" +
				       "Filename: " + Filename + "\t" +
				       "Size: " + Size + "\t" +
    				   "Speed: " + Speed + "\t" +
    				   "Time: " + Time + "\t" +
    				   "Status: " + Status;
			}
			else
			{
				return "[EMPTY]";
			}
		} // [Object.ToString]

		// -----------------------------------------------------------------------
		// NAME		: ToString_File
		// IN		: [path] & filename -- string
		//			  OPTIONAL strAttach[0] -- string
		// RETURN	: 
		// PURPOSE	: Dump contents of object to a textual file
		//-----------------------------------------------------------------------
		public void ToString_File (string sFilename, params string[] strAttach)
		{
			StreamWriter hFile   = new StreamWriter (sFilename, true);
			hFile.WriteLine (((strAttach.Length > 0) ? strAttach[0] + "\t" : "") + ToString ());
			hFile.Close ();
		} // ToString_File

		// -----------------------------------------------------------------------
		// NAME		: ToCompleted
		// IN		: 
		// RETURN	: CKWrapper_CompletedFile
		// PURPOSE	: To convert this type to a completed file type
		//-----------------------------------------------------------------------
		public CKWrapper_CompletedFile ToCompleted ()
		{
			// The completed entry keeps the same handle. Its type comes from the filename, and its
			// speed, time and status are dropped. A NOT_SET title passes through as the literal
			// marker text, because only empty strings are replaced.
			return new CKWrapper_CompletedFile (_nID, Title, Filename, Size);
		} // ToCompleted

		// -----------------------------------------------------------------------
		// NAME		: CheckEntries
		// IN		: 
		// RETURN	: 
		// PURPOSE	: To spot any odd data & flag accordingly
		//-----------------------------------------------------------------------
		private void CheckEntries ()
		{
			_sTitle 	= ((_sTitle.Length > 0)    ? _sTitle    : NOT_SET);
			_sFilename 	= ((_sFilename.Length > 0) ? _sFilename : NOT_SET);
			_sSize 		= ((_sSize.Length > 0)     ? _sSize     : NOT_SET);
			_sSpeed 	= ((_sSpeed.Length > 0)    ? _sSpeed    : NOT_SET);
			_sTime 		= ((_sTime.Length > 0)     ? _sTime     : NOT_SET);
			_sStatus 	= ((_sStatus.Length > 0)   ? _sStatus   : NOT_SET);
		} // Check Entries
	
		// -----------------------------------------------------------------------
		// NAME		: Title
		// ACCESS	: Get
		// PURPOSE	: Wrap up a string member with an accessor
		//-----------------------------------------------------------------------
		public string Title
		{
			get { return _sTitle; }
		} // Title
		public string Filename
		{
			get { return _sFilename; }
		} // Filename
		public string Size
		{
			get { return _sSize; }
		} // Size
		public string Speed
		{
			get { return _sSpeed; }
		} // Speed
		public string Time
		{
			get { return _sTime; }
		} // Time
		public string Status
		{
			get { return _sStatus; }
		} // Status
	
		// -----------------------------------------------------------------------
		// NAME		: InitializeLifetimeService
		// IN		: 
		// RETURN	: object
		// PURPOSE	: to give this remoted object an infinite lifetime
		//-----------------------------------------------------------------------
		public override object InitializeLifetimeService ()
		{
			// A null lease lets the remoted object live until its domain unloads.
			return null; // no lease, so the object never expires
		} // InitializeLifetimeService

	} // class CKWrapper_DownloadingFile
} // namespace {END-OF-FILE}
