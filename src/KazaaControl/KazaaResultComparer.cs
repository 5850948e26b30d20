using System;
using System.Collections;

namespace KazaaControl
{
	/// <summary>
	/// Sorts search results by the key selected in the static ResultsDisplayStyle field. Because
	/// that field is shared by every instance, two sorts with different styles running at the same
	/// time would interfere with each other.
	/// </summary>
	public class KazaaResultComparer : IComparer
	{
		// MUST be set before each call to [Compare]
		public static byte ResultsDisplayStyle = 0;
		
		private const string INTEGRITY_EXCELLENT = "Excellent";
		private const string INTEGRITY_AVERAGE   = "Average";
		private const string INTEGRITY_POOR 	 = "Poor";
		
		// -----------------------------------------------------------------------
		// NAME		: Compare
		// IN		: x -- CKWrapper_SearchMatch
		//			  y	-- CKWrapper_SearchMatch
		// RETURN	: int status -- -1 or 0 or 1 to drive IComparer, as appropriate
		// PURPOSE	: CKWrapper_SearchMatch items to sort
		//-----------------------------------------------------------------------
		public int Compare (object x, object y)
		{
			CKWrapper_SearchMatch matchA = (CKWrapper_SearchMatch) x;
			CKWrapper_SearchMatch matchB = (CKWrapper_SearchMatch) y;

			int intStatus = 0;
			
			// Any style value that matches no case leaves the status at 0. Every pair then
			// compares equal, so the sort gives no useful order.
			switch (ResultsDisplayStyle)
			{
				case (byte) KazaaResults.ResultDisplayStyle.BestIntegrity :
				{
					intStatus = CompareForBestIntegrity (matchA, matchB);
					break;
				}
				case (byte) KazaaResults.ResultDisplayStyle.TitleAscending :
				{
					intStatus = CompareForTitleAscending (matchA, matchB);
					break;
				}
				case (byte) KazaaResults.ResultDisplayStyle.TitleDescending :
				{
					intStatus = CompareForTitleDescending (matchA, matchB);
					break;
				}
				case (byte) KazaaResults.ResultDisplayStyle.HighestBandwidth :
				{
					intStatus = CompareForHighestBandwidth (matchA, matchB);
					break;
				}
				case (byte) KazaaResults.ResultDisplayStyle.LargestSize :
				{
					intStatus = CompareForLargestSize (matchA, matchB);
					break;
				}
				case (byte) KazaaResults.ResultDisplayStyle.HighestAvailability :
				{
					intStatus = CompareForHighestAvailability (matchA, matchB);
					break;
				}
				default : break;
			}
			
			return intStatus;
		} // Compare

		// -----------------------------------------------------------------------
		// NAME		: CompareForBestIntegrity
		// IN		: matchA -- CKWrapper_SearchMatch
		//			  matchB	-- CKWrapper_SearchMatch
		// RETURN	: int status -- -1 or 0 or 1 to drive IComparer, as appropriate
		// PURPOSE	: Compare integrity between A and B
		//-----------------------------------------------------------------------
		private int CompareForBestIntegrity (CKWrapper_SearchMatch matchA, CKWrapper_SearchMatch matchB)
		{
			// With -1 as the default, a known level in A sorts ahead of a B that is not one of the
			// three known levels; two values that are neither compare equal.
			int intStatus = -1;

			// A null match is treated like an entry with no integrity value. Only the integrity,
			// bandwidth, size and availability comparisons guard against null; the title
			// comparisons do not.
			string strIntegrityA = (matchA != null) ? UseKazaaValue (matchA.Integrity) : "";
			string strIntegrityB = (matchB != null) ? UseKazaaValue (matchB.Integrity) : "";
			
			// there are 6 possible combos for 'level of integrity between two items': AA AE AP EE EP PP
			// our primary loop will be either "Excellent", "Average", or "Poor"
			
			if (strIntegrityB == INTEGRITY_EXCELLENT)
			{
				intStatus = 1;
				if (strIntegrityA == INTEGRITY_EXCELLENT)
				{
					intStatus = 0;
				}
			}
			
			else if (strIntegrityB == INTEGRITY_AVERAGE)
			{
				intStatus = 1;
				
				if (strIntegrityA == INTEGRITY_EXCELLENT)
				{
					intStatus = -1;
				}	
				
				else if (strIntegrityA == INTEGRITY_AVERAGE)
				{
					intStatus = 0;
				}
			}
			
			else if (strIntegrityB == INTEGRITY_POOR)
			{
				intStatus = 1;
				
				if (strIntegrityA == INTEGRITY_EXCELLENT || strIntegrityA == INTEGRITY_AVERAGE)
				{
					intStatus = -1;
				}
				
				else if (strIntegrityA == INTEGRITY_POOR)
				{
					intStatus = 0;
				}
			}
			
			else if (strIntegrityA != INTEGRITY_EXCELLENT && strIntegrityA != INTEGRITY_AVERAGE && strIntegrityA != INTEGRITY_POOR)
			{
				intStatus = 0;
			}
			
			
			// Equal strings always compare equal, including two empty or unknown values. This
			// repeats the 0 already set in the branches above for equal known levels.
			if (strIntegrityA == strIntegrityB)
			{
				intStatus = 0;
			}
			
			return intStatus;
		} // CompareForBestIntegrity

		// -----------------------------------------------------------------------
		// NAME		: CompareForTitleAscending
		// IN		: matchA -- CKWrapper_SearchMatch
		//			  matchB	-- CKWrapper_SearchMatch
		// RETURN	: int status -- -1 or 0 or 1 to drive IComparer, as appropriate
		// PURPOSE	: Compare Titles between A and B
		//-----------------------------------------------------------------------
		private int CompareForTitleAscending (CKWrapper_SearchMatch matchA, CKWrapper_SearchMatch matchB)
		{
			string strTitleA = UseKazaaValue (matchA.Title);
			string strTitleB = UseKazaaValue (matchB.Title);
				
			// An empty B title returns 1, which sorts B ahead of A; two empty titles compare equal.
			if (strTitleB.Length == 0) return (strTitleA.Length > 0) ? 1 : 0;
			
			// Titles are compared without regard to case. CaseInsensitiveComparer takes its
			// culture from the current thread.
			IComparer comparer = new System.Collections.CaseInsensitiveComparer ();
			
			return comparer.Compare (strTitleA, strTitleB);
		} // CompareForTitleAscending

		// -----------------------------------------------------------------------
		// NAME		: CompareForTitleDescending
		// IN		: matchA -- CKWrapper_SearchMatch
		//			  matchB	-- CKWrapper_SearchMatch
		// RETURN	: int status -- -1 or 0 or 1 to drive IComparer, as appropriate
		// PURPOSE	: Compare Titles between A and B
		//-----------------------------------------------------------------------
		private int CompareForTitleDescending (CKWrapper_SearchMatch matchA, CKWrapper_SearchMatch matchB)
		{
			string strTitleA = UseKazaaValue (matchA.Title);
			string strTitleB = UseKazaaValue (matchB.Title);
				
			// This mirrors the ascending check but tests A: an empty A title returns 1 and sorts
			// after B; two empty titles compare equal.
			if (strTitleA.Length == 0) return (strTitleB.Length > 0) ? 1 : 0;
			
			IComparer comparer = new System.Collections.CaseInsensitiveComparer ();
			
			// The arguments are swapped to reverse the order. Example: A "apple" against B "Zoo"
			// gives a positive result, so Zoo comes first.
			return comparer.Compare (strTitleB, strTitleA);
		} // CompareForTitleDescending
		
		
		// -----------------------------------------------------------------------
		// NAME		: CompareForHighestBandwidth
		// IN		: matchA -- CKWrapper_SearchMatch
		//			  matchB	-- CKWrapper_SearchMatch
		// RETURN	: int status -- -1 or 0 or 1 to drive IComparer, as appropriate
		// PURPOSE	: Compare Bandwidth between A and B
		//-----------------------------------------------------------------------
		private int CompareForHighestBandwidth (CKWrapper_SearchMatch matchA, CKWrapper_SearchMatch matchB)
		{
			string strBandwidthA = (matchA != null) ? UseKazaaValue (matchA.Bandwidth) : "";
			string strBandwidthB = (matchB != null) ? UseKazaaValue (matchB.Bandwidth) : "";
			
			uint nA = 0;
			uint nB = 0;
			
			// IsNumeric accepts only what UInt32.Parse accepts; anything else, such as "1.5", "-3"
			// or a value above uint.MaxValue, counts as 0.
			if (IsNumeric (strBandwidthA)) nA = UInt32.Parse (strBandwidthA);
			if (IsNumeric (strBandwidthB)) nB = UInt32.Parse (strBandwidthB);
			
			// Returning 1 when B is larger puts the higher value first, so the sort is descending.
			if (nB > nA)
			{
				return 1;
			}
			else if (nB < nA)
			{
				return -1;
			}
    		else
			{
				return 0;
			}
		} // CompareForHighestBandwidth
		
		
		// -----------------------------------------------------------------------
		// NAME		: CompareForLargestSize
		// IN		: matchA -- CKWrapper_SearchMatch
		//			  matchB	-- CKWrapper_SearchMatch
		// RETURN	: int status -- -1 or 0 or 1 to drive IComparer, as appropriate
		// PURPOSE	: Compare File Sizes between A and B
		//-----------------------------------------------------------------------
		private int CompareForLargestSize (CKWrapper_SearchMatch matchA, CKWrapper_SearchMatch matchB)
		{
			string strSizeA = (matchA != null) ? UseKazaaValue (matchA.Size) : "";
			string strSizeB = (matchB != null) ? UseKazaaValue (matchB.Size) : "";
			
			// Thousands separators and a "KB" unit are removed before parsing. Example: "1,234 KB"
			// becomes "1234". Text in any other unit is not numeric and sorts as 0.
			strSizeA = strSizeA.Replace (",", "").Replace ("KB", "").Trim ();
			strSizeB = strSizeB.Replace (",", "").Replace ("KB", "").Trim ();
			
			uint nA = 0;
			uint nB = 0;
			
			if (IsNumeric (strSizeA)) nA = UInt32.Parse (strSizeA);
			if (IsNumeric (strSizeB)) nB = UInt32.Parse (strSizeB);
			
			if (nB > nA)
			{
				return 1;
			}
			else if (nB < nA)
			{
				return -1;
			}
    		else
			{
				return 0;
			}        
		} // CompareForLargestSize
		
		// -----------------------------------------------------------------------
		// NAME		: CompareForHighestAvailability
		// IN		: matchA -- CKWrapper_SearchMatch
		//			  matchB	-- CKWrapper_SearchMatch
		// RETURN	: int status -- -1 or 0 or 1 to drive IComparer, as appropriate
		// PURPOSE	: Compare Availability between A and B
		//-----------------------------------------------------------------------
		private int CompareForHighestAvailability (CKWrapper_SearchMatch matchA, CKWrapper_SearchMatch matchB)
		{
			// Availability is read from the User field of the match.
			string strAvailabilityA = (matchA != null) ? UseKazaaValue (matchA.User) : "";	// User not Result
			string strAvailabilityB = (matchB != null) ? UseKazaaValue (matchB.User) : "";
			
			// Example: "12 Users" becomes "12". Text that is left but is not a number counts as 1,
			// and empty text counts as 0, so an entry with any text sorts above an empty one.
			strAvailabilityA = strAvailabilityA.Replace ("Users", "").Trim ();
			strAvailabilityB = strAvailabilityB.Replace ("Users", "").Trim ();
            
			
			uint nA = 0;
			uint nB = 0;
			
			if (IsNumeric (strAvailabilityA))
			{
				nA = UInt32.Parse (strAvailabilityA);
			}
			else
			{
				nA = (uint) ((strAvailabilityA.Length > 0) ? 1 : 0);
			}
			
			if (IsNumeric (strAvailabilityB))
			{
				nB = UInt32.Parse (strAvailabilityB);
			}
			else
			{
				nB = (uint) ((strAvailabilityB.Length > 0) ? 1 : 0);
			}
			
			if (nB > nA)
			{
				return 1;
			}
			else if (nB < nA)
			{
				return -1;
			}
    		else
			{
				return 0;
			}         
		} // CompareForHighestAvailability
		
		// -----------------------------------------------------------------------
		// NAME		: IsNumeric
		// IN		: Expression -- Object (string)
		// RETURN	: true (numeric in nature) or false (no)
		// PURPOSE	: Check to see if [Expression] is a number
		//-----------------------------------------------------------------------
		private bool IsNumeric (Object Expression)
		{
			uint uintResult;
			// The same test as UInt32.Parse makes: a whole number that fits a uint, so the parse
			// that follows a true result cannot throw.
			bool bIsNumeric = UInt32.TryParse (Convert.ToString (Expression), out uintResult);
			
			return bIsNumeric;
		} // IsNumeric
		
		// -----------------------------------------------------------------------
		// NAME		: UseKazaaValue
		// IN		: strOrgValue -- string
		// RETURN	: string
		// PURPOSE	: Turn an unset entry into an empty string
		//-----------------------------------------------------------------------
		private string UseKazaaValue (string strOrgValue)
		{
			// Only the exact NOT_SET marker is mapped to an empty string. A null input passes
			// through unchanged, and callers then read its Length.
			if (strOrgValue == CKWrapper_CompletedFile.NOT_SET)	// "<not set>"
			{
				return "";
			}
			else
			{
				return strOrgValue;
			}
		} // UseKazaaValue

	} // class KazaaResultComparer
} // namespace
