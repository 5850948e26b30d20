/*
 * Sorts search matches with KazaaResultComparer under each display style and checks the resulting
 * order of file handles. Match builds a match from five of the fields the comparer reads, and
 * Sorted sorts one fixed set of four matches for a given style. The comparer reads its style from
 * a static field, so each test sets that field before it sorts or compares.
 */
using System.Collections;
using KazaaControl;
using Xunit;

namespace KW.Tests
{
	/// <summary>Sorting search matches in each display style.</summary>
	public class ComparerTests
	{
		private static CKWrapper_SearchMatch Match(uint id, string title, string integrity, string size, string user, string bandwidth)
		{
			CKWrapper_SearchMatch m = new CKWrapper_SearchMatch(id);
			// The title, integrity, size, user and bandwidth arguments sit at the positions Match
			// fills; the other slots are blank except for the constant "f".
			m.EverythingMatch(title, integrity, "", size, user, "", bandwidth, "f", "", "");
			return m;
		}

		private static uint[] Sorted(KazaaResults.ResultDisplayStyle style)
		{
			ArrayList list = new ArrayList();
			// Match 2 has every sortable field blank; in every style below it sorts last.
			list.Add(Match(1, "beta", "Poor", "1,200 KB", "2 Users", "10"));
			list.Add(Match(2, "Alpha", "", "", "", ""));
			list.Add(Match(3, "gamma", "Excellent", "90 KB", "15 Users", "300"));
			list.Add(Match(4, "Delta", "Average", "12,000 KB", "Few", "40"));
			// The style is static, so it applies to every comparer instance, including the one
			// created on the next line.
			KazaaResultComparer.ResultsDisplayStyle = (byte)style;
			list.Sort(new KazaaResultComparer());
			uint[] ids = new uint[list.Count];
			for (int i = 0; i < ids.Length; i++) ids[i] = ((CKWrapper_SearchMatch)list[i]).GetKazaaFileHandle();
			return ids;
		}

		[Fact]
		public void EachStyleSortsByItsField()
		{
			// Integrity ranks Excellent (3), then Average (4), then Poor (1), then blank (2).
			Assert.Equal(new uint[] {3, 4, 1, 2}, Sorted(KazaaResults.ResultDisplayStyle.BestIntegrity));
			// Titles compare without regard to case: Alpha, beta, Delta, gamma.
			Assert.Equal(new uint[] {2, 1, 4, 3}, Sorted(KazaaResults.ResultDisplayStyle.TitleAscending));
			Assert.Equal(new uint[] {3, 4, 1, 2}, Sorted(KazaaResults.ResultDisplayStyle.TitleDescending));
			Assert.Equal(new uint[] {3, 4, 1, 2}, Sorted(KazaaResults.ResultDisplayStyle.HighestBandwidth));
			// Sizes are read past the thousands comma: 12,000 KB (4) comes before 1,200 KB (1),
			// then 90 KB (3), then blank (2).
			Assert.Equal(new uint[] {4, 1, 3, 2}, Sorted(KazaaResults.ResultDisplayStyle.LargestSize));
			// User counts put 15 (3) before 2 (1); the unnumbered "Few" (4) comes next, ahead of
			// the blank (2).
			Assert.Equal(new uint[] {3, 1, 4, 2}, Sorted(KazaaResults.ResultDisplayStyle.HighestAvailability));
		}

		[Fact]
		public void EmptyTitlesCompareEqualAndAFractionOrSignSortsAsNoNumber()
		{
			CKWrapper_SearchMatch untitled = Match(1, "", "", "", "", "");
			KazaaResultComparer comparer = new KazaaResultComparer();
			KazaaResultComparer.ResultsDisplayStyle = (byte)KazaaResults.ResultDisplayStyle.TitleAscending;
			Assert.Equal(0, comparer.Compare(untitled, Match(2, "", "", "", "", "")));
			KazaaResultComparer.ResultsDisplayStyle = (byte)KazaaResults.ResultDisplayStyle.TitleDescending;
			Assert.Equal(0, comparer.Compare(untitled, untitled));

			KazaaResultComparer.ResultsDisplayStyle = (byte)KazaaResults.ResultDisplayStyle.HighestBandwidth;
			// "1.5" is not read as a number, so bandwidth 10 ranks first and the result is -1.
			Assert.Equal(-1, comparer.Compare(Match(3, "a", "", "", "", "10"), Match(4, "b", "", "", "", "1.5")));
			KazaaResultComparer.ResultsDisplayStyle = (byte)KazaaResults.ResultDisplayStyle.LargestSize;
			// "-3 KB" counts as no number, so it sorts after "7 KB" and the result is 1.
			Assert.Equal(1, comparer.Compare(Match(5, "a", "", "-3 KB", "", ""), Match(6, "b", "", "7 KB", "", "")));
		}
	}
}
