namespace KazaaControl
{
	/// <summary>Search results: the orders in which they can be displayed.</summary>
	public sealed class KazaaResults
	{
		/// <summary>The styles that KazaaResultComparer sorts by, in the order of the style box.</summary>
		public enum ResultDisplayStyle : byte
		{
			BestIntegrity,
			TitleAscending,
			TitleDescending,
			HighestBandwidth,
			LargestSize,
			HighestAvailability
		};
	}

	/// <summary>A search: the kinds of file it can look for.</summary>
	public sealed class CKSearch
	{
		/// <summary>The search types, in the order of the type box.</summary>
		public enum SearchType : int
		{
			SEARCH_EVERYTHING,
			SEARCH_AUDIO,
			SEARCH_VIDEO,
			SEARCH_IMAGES,
			SEARCH_DOCUMENTS,
			SEARCH_SOFTWARE,
			SEARCH_PLAYLISTS
		};
	}
}
