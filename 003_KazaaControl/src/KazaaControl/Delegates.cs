namespace KazaaControl
{
	using System;

	/// <summary>
	/// Takes no arguments, unlike the other handlers declared here.
	/// </summary>
	public delegate void CloseWaitForKazaaWindowHandler();
	public delegate void MsgBoxErrorEventHandler(object sender, MsgBoxEventArgs e);
    public delegate void StopListeningEventHandler(object sender, System.EventArgs e);
}
