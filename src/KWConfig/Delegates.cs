/*
 * Declares two event handler signatures, each taking a sender object and an argument object.
 */
namespace KWConfig
{
	public delegate void LogEventHandler(object sender, LogEventArgs e);
    public delegate void ShutdownHandler(object sender, ShutdownArgs e);
}
