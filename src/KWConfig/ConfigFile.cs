namespace KWConfig
{
	using System;
	using System.Collections;

	/// <summary>Contains authentication details.</summary>
	[Serializable]
	public sealed class CLogin : MarshalByRefObject
	{
		/// <summary>Number of users allowed to connect.</summary>
		public int nMaxUsers;
		/// <summary>Object containing our authentication details.</summary>
		public CSiteAuthenticating Authentication;
		/// <summary>Object containing our title details.</summary>
		public CSiteTitle Title;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// Returning null means no lease, so a remote reference to these login settings stays
			// valid for the whole session.
			return(null);
		}
	}
	/// <summary>Contains password requirement details.</summary>
	[Serializable]
	public sealed class CSiteAuthenticating : MarshalByRefObject
	{
		/// <summary>The password required to authenticate.</summary>
		public string sPassword;
		/// <summary>Determines whether a password is required.</summary>
		public bool bPasswordRequired;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// This object is given no lease, so clients may hold references to it indefinitely.
			return(null);
		}
	}
	/// <summary>Contains the name of the site, used for authentication purposes.</summary>
	[Serializable]
	public sealed class CSiteTitle : MarshalByRefObject
	{
		/// <summary>Site name.</summary>
		public string sTitle;
		/// <summary>Determines whether title will be used during authentication or not.</summary>
		public bool bShowTitle;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// This object is given no lease, so clients may hold references to it indefinitely.
			return(null);
		}
	}
	/// <summary>Contains the style box options.</summary>
	[Serializable]
	public sealed class CSearchStyleBox : MarshalByRefObject
	{
		/// <summary>Determines whether to show the style box or not.</summary>
		public bool bShowStyleBox;
		/// <summary>Determines the index of the default choice for the combo box.</summary>
		public int nAssumeIndex;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// This object is given no lease, so clients may hold references to it indefinitely.
			return(null);
		}
	}
	/// <summary>Contains the type box options.</summary>
	[Serializable]
	public sealed class CSearchTypeBox : MarshalByRefObject
	{
		/// <summary>Determines whether to show the type box or not.</summary>
		public bool bShowTypeBox;
		/// <summary>Determines the index of the default choice for the combo box.</summary>
		public int nAssumeIndex;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// This object is given no lease, so clients may hold references to it indefinitely.
			return(null);
		}
	}
	/// <summary>Contains results transport configuration.</summary>
	[Serializable]
	public sealed class CSendResults : MarshalByRefObject
	{
		/// <summary>Determines whether we should use time to transfer results.</summary>
		public bool bOnTimeElapsed;
		/// <summary>Amount of time that should elapse before we begin transfer.</summary>
		public UInt32 nTime;
		/// <summary>Determines whether we should wait until the number of files meet a threshold before we begin transfer.</summary>
		public bool bOnFileCount;
		/// <summary>Number of files that should be in the collection before we begin transfer.</summary>
		public UInt32 nCount;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// This object is given no lease, so clients may hold references to it indefinitely.
			return(null);
		}
	}
	/// <summary>Contains the performance options, etc.</summary>
	[Serializable]
	public sealed class CPerformance : MarshalByRefObject
	{
		/// <summary>Determines the maximum number of results to display at one time.</summary>
		public Byte nResultsDisplayStyle;
		/// <summary>Contains the style box options.</summary>
		public CSearchStyleBox SearchStyleBox;
		/// <summary>Contains the type box options.</summary>
		public CSearchTypeBox SearchTypeBox;
		/// <summary>Contains the send result options.</summary>
		public CSendResults SendResults;
		/// <summary>Collection of content that we'll want to scan.</summary>
		public ArrayList ContentDisplayed;
		/// <summary>List of options being using to do a search.</summary>
		public ArrayList PresetSearchOptions;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// Both lists are stored as untyped ArrayLists; anything placed in them must be
			// serializable and must pass the configuration binder when the file is read back.
			return(null);
		}
	}
	/// <summary>Contains the detail about search content targets for KW.</summary>
	[Serializable]
	public sealed class CItemDisplayed : MarshalByRefObject
	{
		/// <summary>The name of the search content target.</summary>
		public string sName;
		/// <summary>The ID as assigned by Kazaa</summary>
		public string sID;
		/// <summary>Determines whether the target should be displayed or not.</summary>
		public bool bDisplayed;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// This object is given no lease, so clients may hold references to it indefinitely.
			return(null);
		}
		/// <summary>make compiler warning go away</summary>
		public static bool operator == (CItemDisplayed a, CItemDisplayed b)
		{
			// Two items compare as equal whenever their bDisplayed flags match; name and ID are
			// not compared. A null item equals only null.
			if ((object)a == null || (object)b == null) return ((object)a == (object)b);
			return (a.bDisplayed == b.bDisplayed);
		}
		/// <summary>make compiler warning go away</summary>
		public override bool Equals(object obj)
		{
			// Equals keeps reference equality, so it can disagree with the == operator for two
			// separate items.
			return base.Equals (obj);
		}
		/// <summary>make compiler warning go away</summary>
		public static bool operator != (CItemDisplayed a, CItemDisplayed b)
		{
			// This is the negation of ==, so it also looks only at bDisplayed.
			return !(a == b);
		}
		/// <summary>make compiler warning go away</summary>
		public override int GetHashCode ()
		{
			// The hash code follows reference identity, matching Equals rather than ==.
			return base.GetHashCode ();
		}
	}
	/// <summary>Contains a single search option, including user defined values and descriptions.</summary>
	[Serializable]
	public sealed class CItemOption : MarshalByRefObject
	{
		/// <summary>First user defined column value, i.e. FLV! Files.</summary>
		public string sUserInput1;
		/// <summary>Second user definced column value i.e. Only FLV Files will be Displayed!</summary>
		public string sUserInput2;
		/// <summary>Determines whether the option is being used or not.</summary>
		public bool bBeingUsed;
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// This object is given no lease, so clients may hold references to it indefinitely.
			return(null);
		}
	}
}
