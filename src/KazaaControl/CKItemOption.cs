/*
 * Holds one search option's id, display name, two user inputs, entry type and in-use flag; a null
 * lease keeps remoted instances alive.
 */
using System;

namespace KazaaControl
{
	public sealed class CKItemOption : MarshalByRefObject
	{
		// inner variables
		public String			sID = "";
		public bool				bBeingUsed = false;
		public String			sDisplayName;
		public String			sUserInput1 = "";
		public String			sUserInput2 = "";
		public CKWrapper_SearchOptions.EntryType	byEntryType;

		#region ILease Members

		public override object InitializeLifetimeService()
		{
			return null;
		}
		#endregion
	}
}
