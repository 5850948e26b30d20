namespace KazaaControl
{
	using System;

	/// <summary>
	/// Takes no arguments, unlike the other handlers declared here.
	/// </summary>
	public delegate void CloseWaitForKazaaWindowHandler();
	public delegate void MsgBoxErrorEventHandler(object sender, MsgBoxEventArgs e);
    public delegate void StopListeningEventHandler(object sender, System.EventArgs e);

	/// <summary>Carries a message box request; it holds no data of its own.</summary>
	public class MsgBoxEventArgs : EventArgs
	{
	}
}
