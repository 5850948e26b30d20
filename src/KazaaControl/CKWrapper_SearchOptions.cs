/*
 * Builds six fixed tables of search-field descriptors, one per file category, and hands them out
 * by category index. The constructor runs CreateSearchOptions, which calls one builder per
 * category in a fixed order. Each builder fills a CKItemOption array with a display name, field id
 * and entry type, marks every item not in use, empties both input strings, and inserts the array
 * into the shared Options list at its category constant. Because each insert position must equal
 * the list's current count, the builders work only in that order. Callers read a table through the
 * int indexer and address its items with the ITEM_ offsets for that same category.
 */
namespace KazaaControl
{
	using System;
	using System.Collections;

    public sealed class CKWrapper_SearchOptions: System.MarshalByRefObject
	{
		// Main categories
		public const byte OPTIONS_AUDIO     = 0;
		/// <summary>
		/// The category values double as positions in Options. Each Create method inserts its table
		/// at its category's value, so the values must stay 0 to 5 in the order CreateSearchOptions
		/// calls the methods.
		/// </summary>
		public const byte OPTIONS_VIDEO     = 1;
		public const byte OPTIONS_IMAGES    = 2;
		public const byte OPTIONS_DOCUMENTS = 3;
		public const byte OPTIONS_SOFTWARE  = 4;
		/// <summary>
		/// Playlists comes last with value 5, which equals the number of tables already in Options
		/// when its builder runs, so its Insert lands at the end of the list.
		/// </summary>
		public const byte OPTIONS_PLAYLISTS = 5;

		/// <summary>The main categories as an enum, at the positions of the OPTIONS_ constants.</summary>
		public enum OptionsIndexes : byte
		{
			/// <summary>
			/// Each member copies its value from the matching OPTIONS_ constant, so casting a
			/// member to int gives the same Options index as the constant, and changing a constant
			/// moves the enum member with it.
			/// </summary>
			AUDIO = OPTIONS_AUDIO,
			VIDEO = OPTIONS_VIDEO,
			IMAGES = OPTIONS_IMAGES,
			DOCUMENTS = OPTIONS_DOCUMENTS,
			SOFTWARE = OPTIONS_SOFTWARE,
			PLAYLISTS = OPTIONS_PLAYLISTS
		};

		// Sub Categories
		public const string SUBCAT_TITLE       = "Title";
		/// <summary>
		/// These names are copied into sDisplayName, and each table uses only some of them. Quality
		/// appears only in the audio table, Resolution in the video and images tables, Version only
		/// in documents, and Developer and OS only in software, while Title appears in all six.
		/// </summary>
		public const string SUBCAT_ARTIST      = "Artist";
		public const string SUBCAT_ALBUM       = "Album";
		public const string SUBCAT_CATEGORY    = "Category";
		public const string SUBCAT_LANGUAGE    = "Language";
		public const string SUBCAT_INTEGRITY   = "Integrity";
		public const string SUBCAT_YEAR        = "Year";
		public const string SUBCAT_QUALITY     = "Quality";
		public const string SUBCAT_SIZE        = "Size";
		public const string SUBCAT_TYPE        = "Type";
		public const string SUBCAT_RESOLUTION  = "Resolution";
		public const string SUBCAT_VERSION     = "Version";
		public const string SUBCAT_DEVELOPER   = "Developer";
		/// <summary>
		/// OS names a field in the software table only, where its offset constant is ITEM_OS_OS.
		/// </summary>
		public const string SUBCAT_OS          = "OS";

		// Audio sub-category item-name offsets for direct array access
		public const byte ITEM_OA_TITLE     = 0;
		/// <summary>
		/// Audio offsets run 0 to 8, so CreateAudioOptions must build exactly nine elements. An
		/// offset added here without a matching new element would throw IndexOutOfRangeException
		/// when the builder writes to it.
		/// </summary>
		public const byte ITEM_OA_ARTIST    = 1;
		public const byte ITEM_OA_ALBUM     = 2;
		public const byte ITEM_OA_CATEGORY  = 3;
		public const byte ITEM_OA_LANGUAGE  = 4;
		public const byte ITEM_OA_INTEGRITY = 5;
		public const byte ITEM_OA_YEAR      = 6;
		public const byte ITEM_OA_QUALITY   = 7;
		public const byte ITEM_OA_SIZE      = 8;

		// Video sub-category item-name offsets for direct array access
		public const byte ITEM_OV_TITLE      = 0;
		/// <summary>
		/// Video offsets run 0 to 7 for eight elements, and their order differs from audio:
		/// Category sits at 2 here but at 3 in audio. Using ITEM_OA_CATEGORY (3) on the video table
		/// would therefore reach the Integrity item instead.
		/// </summary>
		public const byte ITEM_OV_ARTIST     = 1;
		public const byte ITEM_OV_CATEGORY   = 2;
		public const byte ITEM_OV_INTEGRITY  = 3;
		public const byte ITEM_OV_TYPE       = 4;
		public const byte ITEM_OV_LANGUAGE   = 5;
		public const byte ITEM_OV_RESOLUTION = 6;
		public const byte ITEM_OV_SIZE       = 7;

		// Images sub-category item-name offsets for direct array access
		public const byte ITEM_OI_TITLE      = 0;
		/// <summary>
		/// Images also has eight offsets, 0 to 7, but in a different order from video. Album takes
		/// offset 2 and Category moves to 3, so offsets from one table cannot be used with the
		/// other even though both tables are the same length.
		/// </summary>
		public const byte ITEM_OI_ARTIST     = 1;
		public const byte ITEM_OI_ALBUM      = 2;
		public const byte ITEM_OI_CATEGORY   = 3;
		public const byte ITEM_OI_TYPE       = 4;
		public const byte ITEM_OI_INTEGRITY  = 5;
		public const byte ITEM_OI_RESOLUTION = 6;
		public const byte ITEM_OI_SIZE       = 7;

		// Documents sub-category item-name offsets for direct array access
		public const byte ITEM_OD_TITLE     = 0;
		/// <summary>
		/// Documents offsets run 0 to 8 for nine elements, with Version last at 8. Version is the
		/// only field the documents table has that no other table uses.
		/// </summary>
		public const byte ITEM_OD_ARTIST    = 1;
		public const byte ITEM_OD_CATEGORY  = 2;
		public const byte ITEM_OD_TYPE      = 3;
		public const byte ITEM_OD_LANGUAGE  = 4;
		public const byte ITEM_OD_INTEGRITY = 5;
		public const byte ITEM_OD_YEAR      = 6;
		public const byte ITEM_OD_SIZE      = 7;
		public const byte ITEM_OD_VERSION   = 8;

		// Software sub-category item-name offsets for direct array access
		public const byte ITEM_OS_TITLE     = 0;
		/// <summary>
		/// Software offsets run 0 to 5 for six elements. Offset 1 here is Developer, while the same
		/// value 1 is Artist in the audio, video, images, documents and playlist tables. An offset
		/// therefore only means something when it is used with its own category's table.
		/// </summary>
		public const byte ITEM_OS_DEVELOPER = 1;
		public const byte ITEM_OS_CATEGORY  = 2;
		public const byte ITEM_OS_OS        = 3;
		public const byte ITEM_OS_INTEGRITY = 4;
		public const byte ITEM_OS_SIZE      = 5;

		// PlayLists sub-category item-name offsets for direct array access
		public const byte ITEM_OP_TITLE    = 0;
		/// <summary>
		/// Playlist offsets run 0 to 5 for six elements, and this table has no Integrity or Size
		/// item. Its Year item sits at 5, whereas Year is at 6 in the audio and documents tables.
		/// </summary>
		public const byte ITEM_OP_ARTIST   = 1;
		public const byte ITEM_OP_ALBUM    = 2;
		public const byte ITEM_OP_CATEGORY = 3;
		public const byte ITEM_OP_LANGUAGE = 4;
		public const byte ITEM_OP_YEAR     = 5;

		// Field id's
		public const string FORM_TITLE       = "#Form_Title";
		/// <summary>
		/// These ids go into sID. The same id is stored in every table that has the field;
		/// FORM_TITLE, for example, is in all six tables, so an sID alone does not tell which
		/// category an item belongs to.
		/// </summary>
		public const string FORM_ARTIST      = "#Form_Artist";
		public const string FORM_CATEGORY    = "#Form_Category";
		public const string FORM_TYPE        = "#Form_Type";
		public const string FORM_LANGUAGE    = "#Form_Language";
		public const string FORM_RESOLUTION  = "#Form_Resolution";
		public const string FORM_INTEGRITY   = "#Form_Integrity";
		public const string FORM_SIZE        = "#Form_Size";
		public const string FORM_ALBUM       = "#Form_Album";
		public const string FORM_YEAR        = "#Form_Year";
		public const string FORM_QUALITY     = "#Form_Quality";
		public const string FORM_VERSION     = "#Form_Version";
		public const string FORM_DEVELOPER   = "#Form_Developer";
		public const string FORM_OS          = "#Form_OS";

		// The array content controling enabled elements of the search box
		public System.Collections.ArrayList Options = new System.Collections.ArrayList();

		/// <summary>
		/// The values are 0 to 5 in declaration order. The builders choose them by field: Title,
		/// Artist, Album, Developer and Version get OPTIONS_INPUT_BOX_1; Category, Language,
		/// Integrity, Type and OS get OPTIONS_DROP_DOWN_1; Year gets OPTIONS_INPUT_BOX_BOTH; and
		/// Quality, Resolution and Size get OPTIONS_DROP_DOWN_BOTH.
		/// </summary>
		public enum EntryType
		{
			OPTIONS_INPUT_BOX_1,
			OPTIONS_INPUT_BOX_2,
			OPTIONS_INPUT_BOX_BOTH,
			OPTIONS_DROP_DOWN_1,
			OPTIONS_DROP_DOWN_2,
			OPTIONS_DROP_DOWN_BOTH
		};


		/// <summary>
		/// Constructor that creates search options.
		/// </summary>
		public CKWrapper_SearchOptions()
		{
			// The constructor builds the tables here, so every table is already in Options before
			// any caller can use the indexer.
			CreateSearchOptions();
		}


		/// <summary>
		/// Under .NET Remoting, returning null from this override gives the object an unlimited
		/// lease, so lease expiry never disconnects it from remote callers.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}


		/// <summary>
		/// This function creates the default search option tables for each of
		/// the types of searches - Audio, Video, Images, Documents, Software,
		/// and PlayLists.
		/// </summary>
		private void CreateSearchOptions()
		{
			// The order of these six calls is required, because each builder inserts at its
			// category value. That index must not exceed the list's count at that moment, or
			// ArrayList.Insert throws ArgumentOutOfRangeException. Running Video before Audio, for
			// example, would try to insert at index 1 into an empty list.
			CreateAudioOptions();
			CreateVideoOptions();
			CreateImagesOptions();
			CreateDocumentsOptions();
			CreateSoftwareOptions();
			CreatePlaylistsOptions();

			// After the six inserts the count is 6, and trimming sets the list's capacity to that
			// count so it keeps no spare slots.
			Options.TrimToSize();
		}


		/// <summary>
		/// This function creates the default search option table for
		/// the Audio types of searches.
		/// </summary>
		private void CreateAudioOptions()
		{
			// Nine elements, one for each ITEM_OA offset 0 to 8. Each element is created here so
			// that the assignments below write to an existing item.
			CKItemOption [] items = new CKItemOption[] 
			{
				// Empty options indexed by CKWrapper_SearchOptions.ITEM_OA constants
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption()
			};


			// Set audio options
			items[Convert.ToInt32(ITEM_OA_TITLE)].bBeingUsed     = false;
			// Convert.ToInt32 only widens the byte offset, giving the same int an implicit
			// conversion would; for example, ITEM_OA_TITLE 0 selects element 0.
			items[Convert.ToInt32(ITEM_OA_TITLE)].sDisplayName   = SUBCAT_TITLE;
			items[Convert.ToInt32(ITEM_OA_TITLE)].byEntryType    = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OA_TITLE)].sID            = FORM_TITLE;
			// Both input strings start empty in every item of every table, whatever the item's
			// entry type, so a newly built table carries no user input.
			items[Convert.ToInt32(ITEM_OA_TITLE)].sUserInput1    = "";
			items[Convert.ToInt32(ITEM_OA_TITLE)].sUserInput2    = "";

			// Every item in every table starts with bBeingUsed false, so no field is marked in use
			// when the tables are built.
			items[Convert.ToInt32(ITEM_OA_ARTIST)].bBeingUsed    = false;
			items[Convert.ToInt32(ITEM_OA_ARTIST)].sDisplayName  = SUBCAT_ARTIST;	
			items[Convert.ToInt32(ITEM_OA_ARTIST)].byEntryType   = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OA_ARTIST)].sID           = FORM_ARTIST;
			items[Convert.ToInt32(ITEM_OA_ARTIST)].sUserInput1   = "";
			items[Convert.ToInt32(ITEM_OA_ARTIST)].sUserInput2   = "";

			items[Convert.ToInt32(ITEM_OA_ALBUM)].bBeingUsed     = false;
			items[Convert.ToInt32(ITEM_OA_ALBUM)].sDisplayName   = SUBCAT_ALBUM;		
			items[Convert.ToInt32(ITEM_OA_ALBUM)].byEntryType    = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OA_ALBUM)].sID            = FORM_ALBUM;
			items[Convert.ToInt32(ITEM_OA_ALBUM)].sUserInput1    = "";
			items[Convert.ToInt32(ITEM_OA_ALBUM)].sUserInput2    = "";

			items[Convert.ToInt32(ITEM_OA_CATEGORY)].bBeingUsed  = false;
			items[Convert.ToInt32(ITEM_OA_CATEGORY)].sDisplayName= SUBCAT_CATEGORY;
			items[Convert.ToInt32(ITEM_OA_CATEGORY)].byEntryType = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OA_CATEGORY)].sID         = FORM_CATEGORY;
			items[Convert.ToInt32(ITEM_OA_CATEGORY)].sUserInput1 = "";
			items[Convert.ToInt32(ITEM_OA_CATEGORY)].sUserInput2 = "";

			items[Convert.ToInt32(ITEM_OA_LANGUAGE)].bBeingUsed  = false;
			items[Convert.ToInt32(ITEM_OA_LANGUAGE)].sDisplayName= SUBCAT_LANGUAGE;
			items[Convert.ToInt32(ITEM_OA_LANGUAGE)].byEntryType = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OA_LANGUAGE)].sID         = FORM_LANGUAGE;
			items[Convert.ToInt32(ITEM_OA_LANGUAGE)].sUserInput1 = "";
			items[Convert.ToInt32(ITEM_OA_LANGUAGE)].sUserInput2 = "";

			items[Convert.ToInt32(ITEM_OA_INTEGRITY)].bBeingUsed = false;
			items[Convert.ToInt32(ITEM_OA_INTEGRITY)].sDisplayName= SUBCAT_INTEGRITY;
			items[Convert.ToInt32(ITEM_OA_INTEGRITY)].byEntryType= EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OA_INTEGRITY)].sID        = FORM_INTEGRITY;
			items[Convert.ToInt32(ITEM_OA_INTEGRITY)].sUserInput1= "";
			items[Convert.ToInt32(ITEM_OA_INTEGRITY)].sUserInput2= "";

			items[Convert.ToInt32(ITEM_OA_YEAR)].bBeingUsed      = false;
			items[Convert.ToInt32(ITEM_OA_YEAR)].sDisplayName    = SUBCAT_YEAR;
			// Year gets OPTIONS_INPUT_BOX_BOTH here, and the documents and playlist tables give
			// their Year items the same entry type.
			items[Convert.ToInt32(ITEM_OA_YEAR)].byEntryType     = EntryType.OPTIONS_INPUT_BOX_BOTH;
			items[Convert.ToInt32(ITEM_OA_YEAR)].sID             = FORM_YEAR;
			items[Convert.ToInt32(ITEM_OA_YEAR)].sUserInput1     = "";
			items[Convert.ToInt32(ITEM_OA_YEAR)].sUserInput2     = "";

			items[Convert.ToInt32(ITEM_OA_QUALITY)].bBeingUsed   = false;
			items[Convert.ToInt32(ITEM_OA_QUALITY)].sDisplayName = SUBCAT_QUALITY;
			// Quality exists only in the audio table. It shares OPTIONS_DROP_DOWN_BOTH with the
			// Size item below.
			items[Convert.ToInt32(ITEM_OA_QUALITY)].byEntryType  = EntryType.OPTIONS_DROP_DOWN_BOTH;
			items[Convert.ToInt32(ITEM_OA_QUALITY)].sID          = FORM_QUALITY;
			items[Convert.ToInt32(ITEM_OA_QUALITY)].sUserInput1  = "";
			items[Convert.ToInt32(ITEM_OA_QUALITY)].sUserInput2  = "";

			items[Convert.ToInt32(ITEM_OA_SIZE)].bBeingUsed      = false;
			items[Convert.ToInt32(ITEM_OA_SIZE)].sDisplayName    = SUBCAT_SIZE;
			items[Convert.ToInt32(ITEM_OA_SIZE)].byEntryType     = EntryType.OPTIONS_DROP_DOWN_BOTH;
			items[Convert.ToInt32(ITEM_OA_SIZE)].sID             = FORM_SIZE;
			items[Convert.ToInt32(ITEM_OA_SIZE)].sUserInput1     = "";
			items[Convert.ToInt32(ITEM_OA_SIZE)].sUserInput2     = "";

			// This is the first insert, so the list is empty and index 0 is the only valid
			// position.
			Options.Insert(OPTIONS_AUDIO, items);
		}


		/// <summary>
		/// This function creates the default search option table for
		/// the Video types of searches.
		/// </summary>
		private void CreateVideoOptions()
		{
			// Eight elements, one for each ITEM_OV offset 0 to 7.
			CKItemOption [] items = new CKItemOption[] 
			{
				// Empty options indexed by CKWrapper_SearchOptions.ITEM_OV constants
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption()
			};


			// Set Video options
			items[Convert.ToInt32(ITEM_OV_TITLE)].bBeingUsed      = false;
			items[Convert.ToInt32(ITEM_OV_TITLE)].sDisplayName    = SUBCAT_TITLE;
			// This table assigns sID before byEntryType, unlike the audio table. The two
			// assignments are independent, so their order has no effect.
			items[Convert.ToInt32(ITEM_OV_TITLE)].sID             = FORM_TITLE;
			items[Convert.ToInt32(ITEM_OV_TITLE)].byEntryType     = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OV_TITLE)].sUserInput1     = "";
			items[Convert.ToInt32(ITEM_OV_TITLE)].sUserInput2     = "";

			items[Convert.ToInt32(ITEM_OV_ARTIST)].bBeingUsed     = false;
			items[Convert.ToInt32(ITEM_OV_ARTIST)].sDisplayName   = SUBCAT_ARTIST;
			items[Convert.ToInt32(ITEM_OV_ARTIST)].sID            = FORM_ARTIST;
			items[Convert.ToInt32(ITEM_OV_ARTIST)].byEntryType    = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OV_ARTIST)].sUserInput1    = "";
			items[Convert.ToInt32(ITEM_OV_ARTIST)].sUserInput2    = "";

			items[Convert.ToInt32(ITEM_OV_CATEGORY)].bBeingUsed   = false;
			items[Convert.ToInt32(ITEM_OV_CATEGORY)].sDisplayName = SUBCAT_CATEGORY;
			items[Convert.ToInt32(ITEM_OV_CATEGORY)].sID          = FORM_CATEGORY;
			items[Convert.ToInt32(ITEM_OV_CATEGORY)].byEntryType  = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OV_CATEGORY)].sUserInput1  = "";
			items[Convert.ToInt32(ITEM_OV_CATEGORY)].sUserInput2  = "";

			items[Convert.ToInt32(ITEM_OV_INTEGRITY)].bBeingUsed  = false;
			items[Convert.ToInt32(ITEM_OV_INTEGRITY)].sDisplayName= SUBCAT_INTEGRITY;
			items[Convert.ToInt32(ITEM_OV_INTEGRITY)].sID         = FORM_INTEGRITY;
			items[Convert.ToInt32(ITEM_OV_INTEGRITY)].byEntryType = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OV_INTEGRITY)].sUserInput1 = "";
			items[Convert.ToInt32(ITEM_OV_INTEGRITY)].sUserInput2 = "";

			items[Convert.ToInt32(ITEM_OV_TYPE)].bBeingUsed       = false;
			items[Convert.ToInt32(ITEM_OV_TYPE)].sDisplayName     = SUBCAT_TYPE;
			items[Convert.ToInt32(ITEM_OV_TYPE)].sID              = FORM_TYPE;
			items[Convert.ToInt32(ITEM_OV_TYPE)].byEntryType      = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OV_TYPE)].sUserInput1      = "";
			items[Convert.ToInt32(ITEM_OV_TYPE)].sUserInput2      = "";

			items[Convert.ToInt32(ITEM_OV_LANGUAGE)].bBeingUsed   = false;
			items[Convert.ToInt32(ITEM_OV_LANGUAGE)].sDisplayName = SUBCAT_LANGUAGE;
			items[Convert.ToInt32(ITEM_OV_LANGUAGE)].sID          = FORM_LANGUAGE;
			items[Convert.ToInt32(ITEM_OV_LANGUAGE)].byEntryType  = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OV_LANGUAGE)].sUserInput1  = "";
			items[Convert.ToInt32(ITEM_OV_LANGUAGE)].sUserInput2  = "";

			items[Convert.ToInt32(ITEM_OV_RESOLUTION)].bBeingUsed = false;
			items[Convert.ToInt32(ITEM_OV_RESOLUTION)].sDisplayName= SUBCAT_RESOLUTION;
			items[Convert.ToInt32(ITEM_OV_RESOLUTION)].sID        = FORM_RESOLUTION;
			// Resolution uses OPTIONS_DROP_DOWN_BOTH in both of the tables that contain it, video
			// and images.
			items[Convert.ToInt32(ITEM_OV_RESOLUTION)].byEntryType= EntryType.OPTIONS_DROP_DOWN_BOTH;
			items[Convert.ToInt32(ITEM_OV_RESOLUTION)].sUserInput1= "";
			items[Convert.ToInt32(ITEM_OV_RESOLUTION)].sUserInput2= "";

			items[Convert.ToInt32(ITEM_OV_SIZE)].bBeingUsed       = false;
			items[Convert.ToInt32(ITEM_OV_SIZE)].sDisplayName     = SUBCAT_SIZE;
			items[Convert.ToInt32(ITEM_OV_SIZE)].sID              = FORM_SIZE;
			items[Convert.ToInt32(ITEM_OV_SIZE)].byEntryType      = EntryType.OPTIONS_DROP_DOWN_BOTH;
			items[Convert.ToInt32(ITEM_OV_SIZE)].sUserInput1      = "";
			items[Convert.ToInt32(ITEM_OV_SIZE)].sUserInput2      = "";

			// Valid only after the audio table is in place at index 0.
			Options.Insert(OPTIONS_VIDEO, items);
		}


		/// <summary>
		/// This function creates the default search option table for
		/// the Image types of searches.
		/// </summary>
		private void CreateImagesOptions()
		{
			// Eight elements, one for each ITEM_OI offset 0 to 7. Album occupies offset 2 here,
			// where the video table keeps Category.
			CKItemOption [] items = new CKItemOption[] 
			{
				// Empty options indexed by CKWrapper_SearchOptions.ITEM_OI constants
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption()
			};


			// Set Images options
			items[Convert.ToInt32(ITEM_OI_TITLE)].bBeingUsed         = false;
			items[Convert.ToInt32(ITEM_OI_TITLE)].sDisplayName       = SUBCAT_TITLE;
			items[Convert.ToInt32(ITEM_OI_TITLE)].sID                = FORM_TITLE;
			items[Convert.ToInt32(ITEM_OI_TITLE)].byEntryType        = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OI_TITLE)].sUserInput1        = "";
			items[Convert.ToInt32(ITEM_OI_TITLE)].sUserInput2        = "";

			items[Convert.ToInt32(ITEM_OI_ARTIST)].bBeingUsed        = false;
			items[Convert.ToInt32(ITEM_OI_ARTIST)].sDisplayName      = SUBCAT_ARTIST;
			items[Convert.ToInt32(ITEM_OI_ARTIST)].sID               = FORM_ARTIST;
			items[Convert.ToInt32(ITEM_OI_ARTIST)].byEntryType       = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OI_ARTIST)].sUserInput1       = "";
			items[Convert.ToInt32(ITEM_OI_ARTIST)].sUserInput2       = "";

			items[Convert.ToInt32(ITEM_OI_ALBUM)].bBeingUsed         = false;
			items[Convert.ToInt32(ITEM_OI_ALBUM)].sDisplayName       = SUBCAT_ALBUM;
			items[Convert.ToInt32(ITEM_OI_ALBUM)].sID                = FORM_ALBUM;
			items[Convert.ToInt32(ITEM_OI_ALBUM)].byEntryType        = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OI_ALBUM)].sUserInput1        = "";
			items[Convert.ToInt32(ITEM_OI_ALBUM)].sUserInput2        = "";

			items[Convert.ToInt32(ITEM_OI_CATEGORY)].bBeingUsed      = false;
			items[Convert.ToInt32(ITEM_OI_CATEGORY)].sDisplayName    = SUBCAT_CATEGORY;
			items[Convert.ToInt32(ITEM_OI_CATEGORY)].sID             = FORM_CATEGORY;
			items[Convert.ToInt32(ITEM_OI_CATEGORY)].byEntryType     = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OI_CATEGORY)].sUserInput1     = "";
			items[Convert.ToInt32(ITEM_OI_CATEGORY)].sUserInput2     = "";

			items[Convert.ToInt32(ITEM_OI_TYPE)].bBeingUsed          = false;
			items[Convert.ToInt32(ITEM_OI_TYPE)].sDisplayName        = SUBCAT_TYPE;
			items[Convert.ToInt32(ITEM_OI_TYPE)].sID                 = FORM_TYPE;
			items[Convert.ToInt32(ITEM_OI_TYPE)].byEntryType         = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OI_TYPE)].sUserInput1         = "";
			items[Convert.ToInt32(ITEM_OI_TYPE)].sUserInput2         = "";

			items[Convert.ToInt32(ITEM_OI_INTEGRITY)].bBeingUsed     = false;
			items[Convert.ToInt32(ITEM_OI_INTEGRITY)].sDisplayName   = SUBCAT_INTEGRITY;
			items[Convert.ToInt32(ITEM_OI_INTEGRITY)].sID            = FORM_INTEGRITY;
			items[Convert.ToInt32(ITEM_OI_INTEGRITY)].byEntryType    = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OI_INTEGRITY)].sUserInput1    = "";
			items[Convert.ToInt32(ITEM_OI_INTEGRITY)].sUserInput2    = "";

			items[Convert.ToInt32(ITEM_OI_RESOLUTION)].bBeingUsed    = false;
			items[Convert.ToInt32(ITEM_OI_RESOLUTION)].sDisplayName  = SUBCAT_RESOLUTION;
			items[Convert.ToInt32(ITEM_OI_RESOLUTION)].sID           = FORM_RESOLUTION;
			items[Convert.ToInt32(ITEM_OI_RESOLUTION)].byEntryType   = EntryType.OPTIONS_DROP_DOWN_BOTH;
			items[Convert.ToInt32(ITEM_OI_RESOLUTION)].sUserInput1   = "";
			items[Convert.ToInt32(ITEM_OI_RESOLUTION)].sUserInput2   = "";

			items[Convert.ToInt32(ITEM_OI_SIZE)].bBeingUsed          = false;
			items[Convert.ToInt32(ITEM_OI_SIZE)].sDisplayName        = SUBCAT_SIZE;
			items[Convert.ToInt32(ITEM_OI_SIZE)].sID                 = FORM_SIZE;
			items[Convert.ToInt32(ITEM_OI_SIZE)].byEntryType         = EntryType.OPTIONS_DROP_DOWN_BOTH;
			items[Convert.ToInt32(ITEM_OI_SIZE)].sUserInput1         = "";
			items[Convert.ToInt32(ITEM_OI_SIZE)].sUserInput2         = "";

			// Valid only once two tables precede it.
			Options.Insert(OPTIONS_IMAGES, items);
		}


		/// <summary>
		/// This function creates the default search option table for
		/// the Documents types of searches.
		/// </summary>
		private void CreateDocumentsOptions()
		{
			// Nine elements, one for each ITEM_OD offset 0 to 8.
			CKItemOption [] items = new CKItemOption[] 
			{
				// Empty options indexed by CKWrapper_SearchOptions.ITEM_OD constants
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption()
			};


			// Set Documents options
			items[Convert.ToInt32(ITEM_OD_TITLE)].bBeingUsed      = false;
			items[Convert.ToInt32(ITEM_OD_TITLE)].sDisplayName    = SUBCAT_TITLE;
			items[Convert.ToInt32(ITEM_OD_TITLE)].sID             = FORM_TITLE;
			items[Convert.ToInt32(ITEM_OD_TITLE)].byEntryType     = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OD_TITLE)].sUserInput1     = "";
			items[Convert.ToInt32(ITEM_OD_TITLE)].sUserInput2     = "";

			items[Convert.ToInt32(ITEM_OD_ARTIST)].bBeingUsed     = false;
			items[Convert.ToInt32(ITEM_OD_ARTIST)].sDisplayName   = SUBCAT_ARTIST;
			items[Convert.ToInt32(ITEM_OD_ARTIST)].sID            = FORM_ARTIST;
			items[Convert.ToInt32(ITEM_OD_ARTIST)].byEntryType    = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OD_ARTIST)].sUserInput1    = "";
			items[Convert.ToInt32(ITEM_OD_ARTIST)].sUserInput2    = "";

			items[Convert.ToInt32(ITEM_OD_CATEGORY)].bBeingUsed   = false;
			items[Convert.ToInt32(ITEM_OD_CATEGORY)].sDisplayName = SUBCAT_CATEGORY;
			items[Convert.ToInt32(ITEM_OD_CATEGORY)].sID          = FORM_CATEGORY;
			items[Convert.ToInt32(ITEM_OD_CATEGORY)].byEntryType  = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OD_CATEGORY)].sUserInput1  = "";
			items[Convert.ToInt32(ITEM_OD_CATEGORY)].sUserInput2  = "";

			items[Convert.ToInt32(ITEM_OD_TYPE)].bBeingUsed       = false;
			items[Convert.ToInt32(ITEM_OD_TYPE)].sDisplayName     = SUBCAT_TYPE;
			items[Convert.ToInt32(ITEM_OD_TYPE)].sID              = FORM_TYPE;
			items[Convert.ToInt32(ITEM_OD_TYPE)].byEntryType      = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OD_TYPE)].sUserInput1      = "";
			items[Convert.ToInt32(ITEM_OD_TYPE)].sUserInput2      = "";

			items[Convert.ToInt32(ITEM_OD_LANGUAGE)].bBeingUsed   = false;
			items[Convert.ToInt32(ITEM_OD_LANGUAGE)].sDisplayName = SUBCAT_LANGUAGE;
			items[Convert.ToInt32(ITEM_OD_LANGUAGE)].sID          = FORM_LANGUAGE;
			items[Convert.ToInt32(ITEM_OD_LANGUAGE)].byEntryType  = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OD_LANGUAGE)].sUserInput1  = "";
			items[Convert.ToInt32(ITEM_OD_LANGUAGE)].sUserInput2  = "";

			items[Convert.ToInt32(ITEM_OD_INTEGRITY)].bBeingUsed  = false;
			items[Convert.ToInt32(ITEM_OD_INTEGRITY)].sDisplayName= SUBCAT_INTEGRITY;
			items[Convert.ToInt32(ITEM_OD_INTEGRITY)].sID         = FORM_INTEGRITY;
			items[Convert.ToInt32(ITEM_OD_INTEGRITY)].byEntryType = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OD_INTEGRITY)].sUserInput1 = "";
			items[Convert.ToInt32(ITEM_OD_INTEGRITY)].sUserInput2 = "";

			items[Convert.ToInt32(ITEM_OD_YEAR)].bBeingUsed       = false;
			items[Convert.ToInt32(ITEM_OD_YEAR)].sDisplayName     = SUBCAT_YEAR;
			items[Convert.ToInt32(ITEM_OD_YEAR)].sID              = FORM_YEAR;
			items[Convert.ToInt32(ITEM_OD_YEAR)].byEntryType      = EntryType.OPTIONS_INPUT_BOX_BOTH;
			items[Convert.ToInt32(ITEM_OD_YEAR)].sUserInput1      = "";
			items[Convert.ToInt32(ITEM_OD_YEAR)].sUserInput2      = "";

			items[Convert.ToInt32(ITEM_OD_SIZE)].bBeingUsed       = false;
			items[Convert.ToInt32(ITEM_OD_SIZE)].sDisplayName     = SUBCAT_SIZE;
			items[Convert.ToInt32(ITEM_OD_SIZE)].sID              = FORM_SIZE;
			items[Convert.ToInt32(ITEM_OD_SIZE)].byEntryType      = EntryType.OPTIONS_DROP_DOWN_BOTH;
			items[Convert.ToInt32(ITEM_OD_SIZE)].sUserInput1      = "";
			items[Convert.ToInt32(ITEM_OD_SIZE)].sUserInput2      = "";

			items[Convert.ToInt32(ITEM_OD_VERSION)].bBeingUsed    = false;
			items[Convert.ToInt32(ITEM_OD_VERSION)].sDisplayName  = SUBCAT_VERSION;
			items[Convert.ToInt32(ITEM_OD_VERSION)].sID           = FORM_VERSION;
			// Version uses OPTIONS_INPUT_BOX_1 even though it sits at the last offset, after the
			// Year and Size items that use the BOTH entry types.
			items[Convert.ToInt32(ITEM_OD_VERSION)].byEntryType   = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OD_VERSION)].sUserInput1   = "";
			items[Convert.ToInt32(ITEM_OD_VERSION)].sUserInput2   = "";

			// Valid only once three tables precede it.
			Options.Insert(OPTIONS_DOCUMENTS, items);
		}


		/// <summary>
		/// This function creates the default search option table for
		/// the Software types of searches.
		/// </summary>
		private void CreateSoftwareOptions()
		{
			// Six elements, one for each ITEM_OS offset 0 to 5.
			CKItemOption [] items = new CKItemOption[] 
			{
				// Empty options indexed by CKWrapper_SearchOptions.ITEM_OS constants
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption()
			};


			// Set Software options
			items[Convert.ToInt32(ITEM_OS_TITLE)].bBeingUsed      = false;
			items[Convert.ToInt32(ITEM_OS_TITLE)].sDisplayName    = SUBCAT_TITLE;
			items[Convert.ToInt32(ITEM_OS_TITLE)].sID             = FORM_TITLE;
			items[Convert.ToInt32(ITEM_OS_TITLE)].byEntryType     = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OS_TITLE)].sUserInput1     = "";
			items[Convert.ToInt32(ITEM_OS_TITLE)].sUserInput2     = "";

			items[Convert.ToInt32(ITEM_OS_DEVELOPER)].bBeingUsed  = false;
			// Developer takes offset 1, the position where every other table stores Artist.
			items[Convert.ToInt32(ITEM_OS_DEVELOPER)].sDisplayName= SUBCAT_DEVELOPER;
			items[Convert.ToInt32(ITEM_OS_DEVELOPER)].sID         = FORM_DEVELOPER;
			items[Convert.ToInt32(ITEM_OS_DEVELOPER)].byEntryType = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OS_DEVELOPER)].sUserInput1 = "";
			items[Convert.ToInt32(ITEM_OS_DEVELOPER)].sUserInput2 = "";

			items[Convert.ToInt32(ITEM_OS_CATEGORY)].bBeingUsed   = false;
			items[Convert.ToInt32(ITEM_OS_CATEGORY)].sDisplayName = SUBCAT_CATEGORY;
			items[Convert.ToInt32(ITEM_OS_CATEGORY)].sID          = FORM_CATEGORY;
			items[Convert.ToInt32(ITEM_OS_CATEGORY)].byEntryType  = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OS_CATEGORY)].sUserInput1  = "";
			items[Convert.ToInt32(ITEM_OS_CATEGORY)].sUserInput2  = "";

			items[Convert.ToInt32(ITEM_OS_OS)].bBeingUsed         = false;
			// The OS item uses the same SUBCAT_OS name and FORM_OS id that no other table uses.
			items[Convert.ToInt32(ITEM_OS_OS)].sDisplayName       = SUBCAT_OS;
			items[Convert.ToInt32(ITEM_OS_OS)].sID                = FORM_OS;
			items[Convert.ToInt32(ITEM_OS_OS)].byEntryType        = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OS_OS)].sUserInput1        = "";
			items[Convert.ToInt32(ITEM_OS_OS)].sUserInput2        = "";

			items[Convert.ToInt32(ITEM_OS_INTEGRITY)].bBeingUsed  = false;
			items[Convert.ToInt32(ITEM_OS_INTEGRITY)].sDisplayName= SUBCAT_INTEGRITY;
			items[Convert.ToInt32(ITEM_OS_INTEGRITY)].sID         = FORM_INTEGRITY;
			items[Convert.ToInt32(ITEM_OS_INTEGRITY)].byEntryType = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OS_INTEGRITY)].sUserInput1 = "";
			items[Convert.ToInt32(ITEM_OS_INTEGRITY)].sUserInput2 = "";

			items[Convert.ToInt32(ITEM_OS_SIZE)].bBeingUsed       = false;
			items[Convert.ToInt32(ITEM_OS_SIZE)].sDisplayName     = SUBCAT_SIZE;
			items[Convert.ToInt32(ITEM_OS_SIZE)].sID              = FORM_SIZE;
			items[Convert.ToInt32(ITEM_OS_SIZE)].byEntryType      = EntryType.OPTIONS_DROP_DOWN_BOTH;
			items[Convert.ToInt32(ITEM_OS_SIZE)].sUserInput1      = "";
			items[Convert.ToInt32(ITEM_OS_SIZE)].sUserInput2      = "";

			// Valid only once four tables precede it.
			Options.Insert(OPTIONS_SOFTWARE, items);
		}


		/// <summary>
		/// This function creates the default search option table for
		/// the PlayLists types of searches.
		/// </summary>
		private void CreatePlaylistsOptions()
		{
		
			// Six elements, one for each ITEM_OP offset 0 to 5.
			CKItemOption [] items = new CKItemOption[] 
			{
				// Empty options indexed by CKWrapper_SearchOptions.ITEM_OP constants
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption(),
				new CKItemOption()
			};


			// Set PlayLists options
			items[Convert.ToInt32(ITEM_OP_TITLE)].bBeingUsed    = false;
			items[Convert.ToInt32(ITEM_OP_TITLE)].sDisplayName  = SUBCAT_TITLE;
			items[Convert.ToInt32(ITEM_OP_TITLE)].sID           = FORM_TITLE;
			items[Convert.ToInt32(ITEM_OP_TITLE)].byEntryType   = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OP_TITLE)].sUserInput1   = "";
			items[Convert.ToInt32(ITEM_OP_TITLE)].sUserInput2   = "";

			items[Convert.ToInt32(ITEM_OP_ARTIST)].bBeingUsed   = false;
			items[Convert.ToInt32(ITEM_OP_ARTIST)].sDisplayName = SUBCAT_ARTIST;
			items[Convert.ToInt32(ITEM_OP_ARTIST)].sID          = FORM_ARTIST;
			items[Convert.ToInt32(ITEM_OP_ARTIST)].byEntryType  = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OP_ARTIST)].sUserInput1  = "";
			items[Convert.ToInt32(ITEM_OP_ARTIST)].sUserInput2  = "";

			items[Convert.ToInt32(ITEM_OP_ALBUM)].bBeingUsed    = false;
			items[Convert.ToInt32(ITEM_OP_ALBUM)].sDisplayName  = SUBCAT_ALBUM;
			items[Convert.ToInt32(ITEM_OP_ALBUM)].sID           = FORM_ALBUM;
			items[Convert.ToInt32(ITEM_OP_ALBUM)].byEntryType   = EntryType.OPTIONS_INPUT_BOX_1;
			items[Convert.ToInt32(ITEM_OP_ALBUM)].sUserInput1   = "";
			items[Convert.ToInt32(ITEM_OP_ALBUM)].sUserInput2   = "";

			items[Convert.ToInt32(ITEM_OP_CATEGORY)].bBeingUsed = false;
			items[Convert.ToInt32(ITEM_OP_CATEGORY)].sDisplayName= SUBCAT_CATEGORY;
			items[Convert.ToInt32(ITEM_OP_CATEGORY)].sID        = FORM_CATEGORY;
			items[Convert.ToInt32(ITEM_OP_CATEGORY)].byEntryType= EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OP_CATEGORY)].sUserInput1= "";
			items[Convert.ToInt32(ITEM_OP_CATEGORY)].sUserInput2= "";

			items[Convert.ToInt32(ITEM_OP_LANGUAGE)].bBeingUsed = false;
			items[Convert.ToInt32(ITEM_OP_LANGUAGE)].sDisplayName= SUBCAT_LANGUAGE;
			items[Convert.ToInt32(ITEM_OP_LANGUAGE)].sID          = FORM_LANGUAGE;
			items[Convert.ToInt32(ITEM_OP_LANGUAGE)].byEntryType  = EntryType.OPTIONS_DROP_DOWN_1;
			items[Convert.ToInt32(ITEM_OP_LANGUAGE)].sUserInput1  = "";
			items[Convert.ToInt32(ITEM_OP_LANGUAGE)].sUserInput2  = "";

			items[Convert.ToInt32(ITEM_OP_YEAR)].bBeingUsed       = false;
			items[Convert.ToInt32(ITEM_OP_YEAR)].sDisplayName     = SUBCAT_YEAR;
			items[Convert.ToInt32(ITEM_OP_YEAR)].sID              = FORM_YEAR;
			// Year is the last playlist item, at offset 5.
			items[Convert.ToInt32(ITEM_OP_YEAR)].byEntryType      = EntryType.OPTIONS_INPUT_BOX_BOTH;
			items[Convert.ToInt32(ITEM_OP_YEAR)].sUserInput1      = "";
			items[Convert.ToInt32(ITEM_OP_YEAR)].sUserInput2      = "";


			// This is the last insert, which leaves Options with six entries before it is trimmed.
			Options.Insert(OPTIONS_PLAYLISTS, items);
		}


		/// <summary>
		/// An indexed accessor function for obtaining each major search option item list.
		/// Ex: CKItemOption [] aoAudioOptions = (CKItemOption []) CKWrapper_SearchOptions[CKWrapper_SearchOptions.OPTIONS_AUDIO];
		/// </summary>
		public CKItemOption [] this[int index]
		{
			// The index is the category value, 0 to 5; an index outside that range makes the
			// ArrayList throw ArgumentOutOfRangeException.
			get
			{
				// The cast returns the stored array itself rather than a copy, so a caller in the
				// same application domain that changes an item's fields changes the shared table.
				// If something other than a CKItemOption array has been placed in the public
				// Options list at this index, the cast throws InvalidCastException.
				return (CKItemOption[]) Options[index];
			}
		}
	}
}
