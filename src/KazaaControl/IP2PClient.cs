namespace KazaaControl
{
	using System.Collections;

	/// <summary>
	/// The desktop file-sharing client as CKazaaApp drives it: one object that the client publishes
	/// over .NET Remoting. Rows cross as Hashtables keyed by field name.
	/// </summary>
	public interface IP2PClient
	{
		/// <summary>Answers true while the client is up.</summary>
		bool IsRunning();
		/// <summary>Searches the network. aOptions holds {field name, input 1, input 2} per option in use.</summary>
		Hashtable[] Search(string sText, int nType, string[][] aOptions);
		/// <summary>Starts downloading the file with this search handle.</summary>
		bool Download(uint nHandle);
		/// <summary>Every transfer: Handle, Title, Filename, Size, Speed, Time, Status.</summary>
		Hashtable[] GetTransfers();
		bool Cancel(uint nHandle);
		bool CancelAll();
		bool ClearCompleted();
		/// <summary>Closes the client.</summary>
		void Quit();
	}
}
