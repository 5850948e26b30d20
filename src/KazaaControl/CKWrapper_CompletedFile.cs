using System;
using System.IO;

namespace KazaaControl
{
	/// <summary>
	/// Summary description for CKWrapper_CompletedFile.
	/// </summary>
	public class CKWrapper_CompletedFile : MarshalByRefObject
	{
		// Provide some consistency when dealing with unset entries
		public const string NOT_SET = "<not set>";
	
		// the downloads data
		string _sTitle 		= NOT_SET;
		string _sFilename 	= NOT_SET;
		string _sSize		= NOT_SET;
		string _sType		= NOT_SET;	// Type of file; i.e.: Audio, Video, Image, etc.
		
		// specific *this* download details
		uint _nID = 0;
	
		// -----------------------------------------------------------------------
		// NAME		: Constructor
		// IN		: nID -- uint (HTREEITEM internally)
		// RETURN	: 
		// PURPOSE	: To initialize this instance
		//-----------------------------------------------------------------------
		public CKWrapper_CompletedFile (uint nID)
		{
			_nID = nID;
		} // Constructor
		
		// -----------------------------------------------------------------------
		// NAME		: Constructor
		// IN		: nID -- uint (HTREEITEM internally)
		//			  sTitle -- string
		//			  sFilename -- string
		//			  sSize -- string
		// RETURN	: 
		// PURPOSE	: To initialize this instance
		//-----------------------------------------------------------------------
		public CKWrapper_CompletedFile (uint nID, string sTitle, string sFilename, string sSize)
		{
			_nID 		= nID;
			// Calling Trim on a null argument throws, so every string passed in must be non-null.
			_sTitle 	= sTitle.Trim ();
			_sFilename 	= sFilename.Trim ();
			_sSize 		= sSize.Trim ();
			// This must run after _sFilename is assigned, because the type is worked out from the
			// filename's extension.
			_sType		= GetKazaaFileType ();
			
			// This runs after all assignments, so any field that trimmed to empty becomes NOT_SET.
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
			// A NOT_SET filename is no path and has no extension, so the type becomes "Other".
			// Upper-casing the extension makes the lookup ignore case, e.g. ".mp3" matches ".MP3".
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
			// An extension with no case below, or no extension at all, gives "Other".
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
					Type myType = typeof(CKWrapper_CompletedFile);
					// The field is looked up as "_s" + id. Example: id "Title" reads _sTitle. A
					// name with no matching field returns null, and so does an empty id.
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
					// The list column headers "Downloaded/Total Size" and "Time Remaining" are
					// mapped to field names. This class has no _sTime, so a "Time" id is silently
					// ignored.
					if (id == "Downloaded/Total Size") id = "Size";
					if (id == "Time Remaining") id = "Time";
					
					Type myType = typeof(CKWrapper_CompletedFile);
					System.Reflection.FieldInfo _field = myType.GetField ("_s" + id,
																				System.Reflection.BindingFlags.Instance |
																				System.Reflection.BindingFlags.NonPublic);
					if (_field != null)
					{
						// A value that is empty after trimming is stored as NOT_SET, which keeps
						// the non-empty rule. A null value throws.
						_field.SetValue (this, ((value.Trim ().Length > 0) ? value.Trim () : NOT_SET));
						
						// Keeps _sType in step with the filename. Setting "Type" directly writes
						// _sType without checking it against the filename.
						if (id == "Filename")
						{
							_sType = GetKazaaFileType ();
						}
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
			// An ID of 0 is treated as an empty entry.
			if (_nID > 0)
			{
				return "HTREEITEM: " + String.Format ("0x{0:X}", _nID) + "\t" +
				       "Title: " + Title + "\t" +
				       "Filename: " + Filename + "\t" +
				       "Size: " + Size;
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
			// Opens the file in append mode, so each call adds one line. If WriteLine throws, the
			// writer is not closed.
			StreamWriter hFile   = new StreamWriter (sFilename, true);
			hFile.WriteLine (((strAttach.Length > 0) ? strAttach[0] + "\t" : "") + ToString ());
			hFile.Close ();
		} // ToString_File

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
			_sType 		= ((_sType.Length > 0)     ? _sType     : NOT_SET);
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
		public string Type
		{
			get { return _sType; }
		} // Type

		// -----------------------------------------------------------------------
		// NAME		: InitializeLifetimeService
		// IN		: 
		// RETURN	: object
		// PURPOSE	: to give this remoted object an infinite lifetime
		//-----------------------------------------------------------------------
		public override object InitializeLifetimeService ()
		{
			return null; // no lease, so the object never expires
		} // InitializeLifetimeService

	} // class CKWrapper_CompletedFile
} // namespace {END-OF-FILE}
