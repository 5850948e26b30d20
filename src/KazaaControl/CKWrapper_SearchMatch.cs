/*
 * Holds one search result as a set of string fields that start as NOT_SET and are exposed through
 * read-only properties. The constructors and the per-category *Match methods trim their arguments,
 * then CheckEntries turns any empty field into NOT_SET. The static Is*ResultField checks give the
 * field names that belong to each category, and the string indexer reads or writes a field by that
 * name through reflection. ToString flattens every field into one tab-separated line, and
 * ToString_File appends that line to a file.
 */
using System;
using System.Collections;


namespace KazaaControl
{
	public class CKWrapper_SearchMatch : MarshalByRefObject
	{
		// inner variables
		public const String NOT_SET = "<not set>";
		
		/// <summary>
		/// Each field name is "_s" plus the name the indexer accepts, so renaming a field breaks
		/// indexer lookups for it. A field that a category's method never writes keeps NOT_SET.
		/// </summary>
		private String 	_sTitle = NOT_SET;
		private String 	_sIntegrity= NOT_SET;
		private String 	_sArtist = NOT_SET;
		private String 	_sSize = NOT_SET;
		private String 	_sUser = NOT_SET;
		private String 	_sETA = NOT_SET;
		private String 	_sBandwidth = NOT_SET;
		private String 	_sType = NOT_SET;
		private String 	_sCategory = NOT_SET;
		private String 	_sFilename = NOT_SET;
		private String 	_sLanguage = NOT_SET;
		private String 	_sLength = NOT_SET;
		private String 	_sResolution = NOT_SET;
		private String 	_sAlbum = NOT_SET;
		private String 	_sMedia = NOT_SET;
		private String 	_sQuality = NOT_SET;
		private String 	_sColors = NOT_SET;
		private String 	_sDate = NOT_SET;
		private String 	_sVersion = NOT_SET;
		private String _sDeveloper = NOT_SET;
		private String _sOS = NOT_SET;
		private String _sAuthor = NOT_SET;
		
		/// <summary>
		/// A zero id makes ToString return "[EMPTY]" instead of the field dump.
		/// </summary>
		private uint _nID = 0;


		/// <summary>
		/// constructor
		/// </summary>
		public CKWrapper_SearchMatch(uint nID)
		{
			// With only an id given, every field stays NOT_SET until a *Match method or the
			// indexer fills it.
			_nID = nID;
		}

		
		/// <summary>
		/// Every string argument must be non-null because each is trimmed. A whitespace-only
		/// argument becomes empty and then NOT_SET through CheckEntries.
		/// </summary>
		public CKWrapper_SearchMatch(	uint nID,
											String sTitle,
											String sIntegrity,
											String sArtist,
											String sSize,
											String sUser,
											String sETA,
											String sBandwidth,
											String sType,
											String sCategory,
											String sFilename,
											String sLanguage,
											String sLength,
											String sResolution,
											String sAlbum,
											String sMediaType,
											String sQuality,
											String sColors,
											String sDate,
											String sVersion,
											String sDeveloper,
											String sOS,
											String sAuthor)
		{
			_nID = nID;
			_sTitle = sTitle.Trim();
			_sIntegrity = sIntegrity.Trim();
			_sArtist = sArtist.Trim();
			_sSize = sSize.Trim();
			_sUser = sUser.Trim();
			_sETA = sETA.Trim();
			_sBandwidth = sBandwidth.Trim();
			_sType = sType.Trim();
			_sCategory = sCategory.Trim();
			_sFilename = sFilename.Trim();
			_sLanguage = sLanguage.Trim();
			_sLength = sLength.Trim();
			_sResolution = sResolution.Trim();
			_sAlbum = sAlbum.Trim();
			_sMedia = sMediaType.Trim();
			_sQuality = sQuality.Trim();
			_sColors = sColors.Trim();
			_sDate = sDate.Trim();
			_sVersion = sVersion.Trim();
			_sDeveloper = sDeveloper.Trim();
			_sOS = sOS.Trim();
			_sAuthor = sAuthor.Trim();

			CheckEntries();
		}


		/// <summary>
		/// Overwrites exactly the fields named by IsEverythingResultField; all other fields keep
		/// whatever they held before. Parameter order differs between the *Match methods, for
		/// example Filename comes before Category here but after it in VideoMatch, so arguments
		/// must be passed by position with care.
		/// </summary>
		public void EverythingMatch(	
										String sTitle, 
										String sIntegrity,
										String sArtist,
										String sSize,
										String sUser,
										String sETA,
										String sBandwidth,
										String sFilename,
										String sCategory,
										String sMediaType)
		{
			_sTitle = sTitle.Trim();
			_sIntegrity = sIntegrity.Trim();
			_sArtist = sArtist.Trim();
			_sSize = sSize.Trim();
			_sUser = sUser.Trim();
			_sETA = sETA.Trim();
			_sBandwidth = sBandwidth.Trim();
			_sMedia = sMediaType.Trim();
			_sCategory = sCategory.Trim();
			_sFilename = sFilename.Trim();

			CheckEntries();
		}


		/// <summary>
		/// Sets the twelve fields listed by IsAudioResultField; Filename precedes Category and
		/// Album in the parameter list.
		/// </summary>
		public void AudioMatch( 		
										String sTitle, 
										String sIntegrity,
										String sArtist,
										String sSize,
										String sUser,
										String sETA,
										String sBandwidth,
										String sFilename,
										String sCategory,
										String sAlbum,
										String sQuality,
										String sLength)
		{
			_sTitle = sTitle.Trim();
			_sIntegrity = sIntegrity.Trim();
			_sArtist = sArtist.Trim();
			_sSize = sSize.Trim();
			_sUser = sUser.Trim();
			_sETA = sETA.Trim();
			_sBandwidth = sBandwidth.Trim();
			_sFilename = sFilename.Trim();
			_sCategory = sCategory.Trim();
			_sAlbum = sAlbum.Trim();
			_sQuality = sQuality.Trim();
			_sLength = sLength.Trim();
	
			CheckEntries();
		}



		/// <summary>
		/// Sets the thirteen fields listed by IsVideoResultField; all other fields are left
		/// untouched.
		/// </summary>
		public void VideoMatch( 		
									String sTitle, 
									String sIntegrity,
									String sArtist,
									String sSize,
									String sUser,
									String sETA,
									String sBandwidth,
									String sType,
									String sCategory,
									String sFilename,
									String sLanguage,
									String sLength,
									String sResolution)
		{
			_sTitle = sTitle.Trim();
			_sIntegrity = sIntegrity.Trim();
			_sArtist = sArtist.Trim();
			_sSize = sSize.Trim();
			_sUser = sUser.Trim();
			_sETA = sETA.Trim();
			_sBandwidth = sBandwidth.Trim();
			_sType = sType.Trim();
			_sCategory = sCategory.Trim();
			_sFilename = sFilename.Trim();
			_sLanguage = sLanguage.Trim();
			_sLength = sLength.Trim();
			_sResolution = sResolution.Trim();

			CheckEntries();
		}


		/// <summary>
		/// Sets the thirteen fields listed by IsImageResultField, including Album, Resolution and
		/// Colors.
		/// </summary>
		public void ImageMatch( 		
									String sTitle, 
									String sIntegrity,
									String sArtist,
									String sSize,
									String sUser,
									String sETA,
									String sBandwidth,
									String sType,
									String sCategory,
									String sFilename,
									String sAlbum,
									String sResolution,
									String sColors)
		{
			_sTitle = sTitle.Trim();
			_sIntegrity = sIntegrity.Trim();
			_sArtist = sArtist.Trim();
			_sSize = sSize.Trim();
			_sUser = sUser.Trim();
			_sETA = sETA.Trim();
			_sBandwidth = sBandwidth.Trim();
			_sType = sType.Trim();
			_sCategory = sCategory.Trim();
			_sFilename = sFilename.Trim();
			_sAlbum = sAlbum.Trim();
			_sResolution = sResolution.Trim();
			_sColors = sColors.Trim();

			CheckEntries();
		}

		
		/// <summary>
		/// Sets the fields listed by IsDocumentResultField; the third argument goes to Author
		/// rather than Artist.
		/// </summary>
		public void DocumentMatch( 		
								String sTitle, 
								String sIntegrity,
								String sAuthor,
								String sSize,
								String sUser,
								String sETA,
								String sBandwidth,
								String sType,
								String sCategory,
								String sFilename,
								String sLanguage,
								String sDate,
								String sVersion)
		{
			_sTitle = sTitle.Trim();
			_sIntegrity = sIntegrity.Trim();
			_sAuthor = sAuthor.Trim();
			_sSize = sSize.Trim();
			_sUser = sUser.Trim();
			_sETA = sETA.Trim();
			_sBandwidth = sBandwidth.Trim();
			_sType = sType.Trim();
			_sCategory = sCategory.Trim();
			_sFilename = sFilename.Trim();
			_sLanguage = sLanguage.Trim();
			_sDate = sDate.Trim();
			_sVersion = sVersion.Trim();

			CheckEntries();
		}

		
		/// <summary>
		/// Sets the fields listed by IsSoftwareResultField; the third argument goes to Developer,
		/// and there is no Type parameter.
		/// </summary>
		public void SoftwareMatch( 		
									String sTitle, 
									String sIntegrity,
									String sDeveloper,
									String sSize,
									String sUser,
									String sETA,
									String sBandwidth,
									String sCategory,
									String sFilename,
									String sOS,
									String sDate,
									String sVersion)
		{
			_sTitle = sTitle.Trim();
			_sIntegrity = sIntegrity.Trim();
			_sDeveloper = sDeveloper.Trim();
			_sSize = sSize.Trim();
			_sUser = sUser.Trim();
			_sETA = sETA.Trim();
			_sBandwidth = sBandwidth.Trim();
			_sCategory = sCategory.Trim();
			_sFilename = sFilename.Trim();
			_sOS = sOS.Trim();
			_sDate = sDate.Trim();
			_sVersion = sVersion.Trim();

			CheckEntries();
		}


		/// <summary>
		/// Sets the fields listed by IsPlaylistResultField; Album is the sixth parameter, between
		/// User and ETA.
		/// </summary>
		public void PlaylistMatch( 		
									String sTitle, 
									String sIntegrity,
									String sArtist,
									String sSize,
									String sUser,
									String sAlbum,
									String sETA,
									String sBandwidth,
									String sCategory,
									String sFilename)
		{
			_sTitle = sTitle.Trim();
			_sIntegrity = sIntegrity.Trim();
			_sArtist = sArtist.Trim();
			_sSize = sSize.Trim();
			_sUser = sUser.Trim();
			_sAlbum = sAlbum.Trim();
			_sETA = sETA.Trim();
			_sBandwidth = sBandwidth.Trim();
			_sCategory = sCategory.Trim();
			_sFilename = sFilename.Trim();

			CheckEntries();
		}


		/// <summary>
		/// The names in each list match field suffixes, so a name that passes this check also works
		/// with the indexer. The match is exact and case-sensitive: "Media" passes, while "Media
		/// Type" and "title" do not.
		/// </summary>
		public static bool IsEverythingResultField(String sField)
		{
			String[] aKnown = new String[] {"Title", "Integrity", "Artist", "Size", "User", "ETA", "Bandwidth", "Media", "Category", "Filename"};
			// A new list is built on every call; the lookup is a linear scan over the names.
			ArrayList list = new ArrayList(aKnown);

			return (list.Contains(sField));
		}

		public static bool IsAudioResultField(String sField)
		{
			String[] aKnown = new String[] {"Title", "Integrity", "Artist", "Size", "User", "ETA", "Bandwidth", "Filename", "Category", "Album", "Quality", "Length"};
			ArrayList list = new ArrayList(aKnown);

			return (list.Contains(sField));
		}

		public static bool IsVideoResultField(String sField)
		{
			String[] aKnown = new String[] {"Title", "Integrity", "Artist", "Size", "User", "ETA", "Bandwidth", "Type", "Category", "Filename", "Language", "Length", "Resolution"};
			ArrayList list = new ArrayList(aKnown);

			return (list.Contains(sField));
		}

		public static bool IsImageResultField(String sField)
		{
			String[] aKnown = new String[] {"Title", "Integrity", "Artist", "Size", "User", "ETA", "Bandwidth", "Type", "Category", "Filename", "Album", "Resolution", "Colors"};
			ArrayList list = new ArrayList(aKnown);

			return (list.Contains(sField));
		}

		public static bool IsDocumentResultField(String sField)
		{
			String[] aKnown = new String[] {"Title", "Integrity", "Author", "Size", "User", "ETA", "Bandwidth", "Type", "Category", "Filename", "Language", "Date", "Version"};
			ArrayList list = new ArrayList(aKnown);

			return (list.Contains(sField));
		}

		public static bool IsSoftwareResultField(String sField)
		{
			String[] aKnown = new String[] {"Title", "Integrity", "Developer", "Size", "User", "ETA", "Bandwidth", "Category", "Filename", "OS", "Date", "Version"};
			ArrayList list = new ArrayList(aKnown);

			return (list.Contains(sField));
		}

		public static bool IsPlaylistResultField(String sField)
		{
			String[] aKnown = new String[] {"Title", "Integrity", "Artist", "Size", "User", "Album", "ETA", "Bandwidth", "Category", "Filename"};
			ArrayList list = new ArrayList(aKnown);

			return (list.Contains(sField));
		}

		/// <summary>
		/// returns the internal id of this object.
		/// </summary>
		/// <returns>internal id</returns>
		public uint GetKazaaFileHandle()
		{
			// Returns the id given to the constructor, the same value ToString prints in hex.
			return _nID;
		}


		#region inner get-properties

		public String Title
		{
			get { return _sTitle; }
		}


		public String Integrity
		{
			get { return _sIntegrity; }
		}


		public String Artist
		{
			get { return _sArtist; }
		}

		
		public String Size
		{
			get { return _sSize; }
		}


		public String User
		{
			get { return _sUser; }
		}


		public String ETA
		{
			get { return _sETA; }
		}


		public String Bandwidth
		{
			get { return _sBandwidth; }
		}


		public String Type
		{
			get { return _sType; }
		}


		public String Category
		{
			get { return _sCategory; }
		}


		public String Filename
		{
			get { return _sFilename; }
		}


		public String Language
		{
			get { return _sLanguage; }
		}


		public String Length
		{
			get { return _sLength; }
		}


		public String Resolution
		{
			get { return _sResolution; }
		}


		public String Album
		{
			get { return _sAlbum; }
		}


		public String Media
		{
			get { return _sMedia; }
		}


		public String Quality
		{
			get { return _sQuality; }
		}
		

		public String Colors
		{
			get { return _sColors; }
		}


		public String Date
		{
			get { return _sDate; }
		}


		public String Version
		{
			get { return _sVersion; }
		}


		public String Developer
		{
			get { return _sDeveloper; }
		}


		public String OS
		{
			get { return _sOS; }
		}

		
		public String Author
		{
			get { return _sAuthor; }
		}
		
		#endregion


		#region get-/set-projection by string ID

		/// <summary>
		/// returns or assigns the value of the var-name provided by the supplied string.
		/// </summary>
		public String this[ String id ]
		{
			// id must be non-null, since its Length is read first. An empty id, or a name with no
			// matching "_s" field, yields null. For example "Album" reads _sAlbum, while "Colours"
			// is not mapped here and returns null.
			get
			{
				if (id.Length > 0)
				{
					// "Media Type" is the label that ToString prints, so it is mapped to the field
					// name Media.
					if (id == "Media Type")
					{
						id = "Media";
					}
				
					// use reflection to get the private field
					Type    myType = typeof(CKWrapper_SearchMatch);

					// Get the private field.
      				System.Reflection.FieldInfo myField = myType.GetField("_s"+id, 
                    	System.Reflection.BindingFlags.NonPublic | 
						System.Reflection.BindingFlags.Instance);
					if (myField != null)
					{
						// The cast holds because every private instance field whose name starts
						// with "_s" is a string.
						return (String)myField.GetValue( this );
					}
				}

				// something went wrong
				return null;
			}
			
			// Unknown or empty names are ignored without error. value must be non-null because it
			// is trimmed.
			set
			{
				if (id.Length > 0)
				{
					// The setter accepts two aliases, "Media Type" and the "Colours" spelling,
					// while the getter accepts only the first.
					if (id == "Media Type")
					{
						id = "Media";
					}
					else if (id == "Colours")
					{
						id = "Colors";
					}

					// use reflection to get the private field
					Type    myType = typeof(CKWrapper_SearchMatch);

					// Get the private field.
      				System.Reflection.FieldInfo myField = myType.GetField("_s"+id, 
                    	System.Reflection.BindingFlags.NonPublic | 
						System.Reflection.BindingFlags.Instance);
					if (myField != null)
					{
						// The value is trimmed before it is stored, and a blank value falls back
						// to NOT_SET. For example " 128 kbps " is stored as "128 kbps", and "   "
						// is stored as NOT_SET.
						myField.SetValue( this, value.Trim().Length>0 ? value.Trim() : NOT_SET );
					}
				}
			}
		}
		#endregion


		/// <summary>
		/// returns a human readable string to assigned to this object.
		/// </summary>
		public override String ToString()
		{
			// A zero id marks an empty item, so no fields are printed.
			if (_nID > 0) 
			{

				// The id is written as uppercase hex, so 255 prints as "0xFF". Fields are printed
				// in a fixed order, each as a tab-led "Label: value" pair.
				return 		"HTREEITEM: " + String.Format( "0x{0:X}", _nID ) +
							"\tTitle: " + Title +
							"\tIntegrity: " + Integrity +
							"\tArtist: " + Artist +
							"\tSize: " + Size +
							"\tUser: " + User +
							"\tETA: " + ETA +
							"\tBandwidth: " + Bandwidth +
							"\tType: " + Type +
							"\tCategory: " + Category +
							"\tFilename: " + Filename +
							"\tLanguage: " + Language +
							"\tLength: " + Length +
							"\tResolution: " + Resolution +
							"\tAlbum: " + Album +
							"\tMedia Type: " + Media +
							"\tQuality: " + Quality +
							"\tColors: " + Colors +
							"\tDate: " + Date +
							"\tVersion: " + Version +
							"\tDeveloper: " + Developer +
							"\tOS: " + OS +
							"\tAuthor: " + Author +
							"";
			}
			else return "[EMPTY]";
		}


		/// <summary>
		/// Opens the file in append mode, creating it if absent, and writes one line per call. Only
		/// the first extra argument is used, as a tab-separated prefix: ("log.txt", "run1") appends
		/// "run1\t" followed by ToString().
		/// </summary>
		public void ToString_File(String sFilename, params String[] strAttach)
		{
			System.IO.StreamWriter sw = new System.IO.StreamWriter( sFilename, true );
			sw.WriteLine( (strAttach.Length > 0 ? strAttach[0]+"\t" : "") + this.ToString() );
			sw.Close();
		}


		/// <summary>
		/// checks all entries whether they are empty. If so, they will
		/// become assigned with CKWrapper_SearchMatch.NOT_SET.
		/// </summary>
		private void CheckEntries()
		{
			// Inputs are trimmed before this runs, so whitespace-only values arrive here as empty.
			// Each field is checked, including fields the caller did not set, which already hold
			// NOT_SET. A null field would throw here, which is why every argument of the callers
			// must be non-null.
			_sTitle = _sTitle.Length > 0 ? _sTitle : NOT_SET;
			_sIntegrity = _sIntegrity.Length > 0 ? _sIntegrity : NOT_SET;
			_sArtist = _sArtist.Length > 0 ? _sArtist : NOT_SET;
			_sSize = _sSize.Length > 0 ? _sSize : NOT_SET;
			_sUser = _sUser.Length > 0 ? _sUser : NOT_SET;
			_sETA = _sETA.Length > 0 ? _sETA : NOT_SET;
			_sBandwidth = _sBandwidth.Length > 0 ? _sBandwidth : NOT_SET;
			_sType = _sType.Length > 0 ? _sType : NOT_SET;
			_sCategory = _sCategory.Length > 0 ? _sCategory : NOT_SET;
			_sFilename = _sFilename.Length > 0 ? _sFilename : NOT_SET;
			_sLanguage = _sLanguage.Length > 0 ? _sLanguage : NOT_SET;
			_sLength = _sLength.Length > 0 ? _sLength : NOT_SET;
			_sResolution = _sResolution.Length > 0 ? _sResolution : NOT_SET;
			_sAlbum = _sAlbum.Length > 0 ? _sAlbum : NOT_SET;
			_sMedia = _sMedia.Length > 0 ? _sMedia : NOT_SET;
			_sQuality = _sQuality.Length > 0 ? _sQuality : NOT_SET;
			_sColors = _sColors.Length > 0 ? _sColors : NOT_SET;
			_sDate = _sDate.Length > 0 ? _sDate : NOT_SET;
			_sVersion = _sVersion.Length > 0 ? _sVersion : NOT_SET;
			_sDeveloper = _sDeveloper.Length > 0 ? _sDeveloper : NOT_SET;
			_sOS = _sOS.Length > 0 ? _sOS : NOT_SET;
			_sAuthor = _sAuthor.Length > 0 ? _sAuthor: NOT_SET;
		}

		#region ILease Members

		/// <summary>
		/// Returning null gives a remoted instance an unlimited lease, so it is not disconnected
		/// when a lease would otherwise expire.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
		#endregion
	}
}
