/*
 * Configures .NET Remoting from kw.config at application start and, only if that succeeds, stores
 * a CConfig and a CKazaaApp in application state. It also keeps a locked session counter and asks
 * the shared CKazaaApp to create or remove search options keyed by each session ID. Session
 * handlers swallow every exception, so a missing controller does not stop a session.
 */
namespace KMobile
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
    using System.Windows.Forms;
    using KWConfig;
    using KazaaControl;

	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{
            // Both objects are created only after remoting configuration succeeds, so if it fails
            // KAZAA_CONTROL stays unset.
            if (ConfigureClientForRemoteAccess())
            {
                GetKWConfiguration();
                GetKazaaController();
            }

            // Set whatever the outcome above, so the unboxing casts in the session handlers always
            // find an int.
            Application["SESSION_COUNT"] = 0;
        }
 
		protected void Session_Start(Object sender, EventArgs e)
		{
            try
            {
                // The lock stops two sessions starting at once from losing an increment in this
                // read-modify-write.
                Application.Lock();
                Application["SESSION_COUNT"] = (int) Application["SESSION_COUNT"] + 1;
                Application.UnLock();

                // If the controller was never stored this is null and the call below throws, but
                // the count has already been raised.
                CKazaaApp kazaa_app = (CKazaaApp) Application["KAZAA_CONTROL"];
                
                kazaa_app.CreateSessionSearchOptions(Session.SessionID);
            }
            catch { }
		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
        {}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{}

		protected void Application_Error(Object sender, EventArgs e)
		{}

		protected void Session_End(Object sender, EventArgs e)
		{
            try
            {
                Application.Lock();
                // Math.Max keeps the count from going negative, e.g. a value of 0 stays 0 instead
                // of becoming -1.
                Application["SESSION_COUNT"] = System.Math.Max(0, (int) Application["SESSION_COUNT"] - 1);
                Application.UnLock();
                
                CKazaaApp kazaa_app = (CKazaaApp) Application["KAZAA_CONTROL"];
                
                kazaa_app.RemoveSessionSearchOptions(Session.SessionID);
            }
            catch {}
		}

		protected void Application_End(Object sender, EventArgs e)
		{}

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
		}
		#endregion

        private bool ConfigureClientForRemoteAccess()
        {
            bool success = false;

            try
            {
                System.Runtime.Remoting.RemotingConfiguration.Configure(Server.MapPath(null) + "\\kw.config");
                success = true;
            }
            catch (Exception e)
            {
                // ServiceNotification lets the box show even with no interactive desktop, and
                // success stays false.
                MessageBox.Show(null, "\\kw.config\\n\\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }

            return success;
        }

        private void GetKWConfiguration()
        {
            Application["KW_CONFIG"] = new CConfig();
        }

        private void GetKazaaController()
        {
            Application["KAZAA_CONTROL"] = new CKazaaApp();
        }
	}
}
