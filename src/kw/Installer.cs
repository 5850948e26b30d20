namespace kw
{
	using System;
	using System.Configuration.Install;
	using System.ComponentModel;
	using System.Collections;
	using System.Text.RegularExpressions;
	using System.Reflection;
	using System.IO;
	using System.Security.AccessControl;
	using System.Xml;
            
	[RunInstallerAttribute(true)]
	public class Installer : System.Configuration.Install.Installer
	{

		private System.ComponentModel.Container components = null;

		public Installer()
        {
			InitializeComponent();
		}

		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);

            Assembly  asmExecuting             = System.Reflection.Assembly.GetExecutingAssembly();
            // A missing parameter becomes an empty string and is rejected below.
            string    strConfigToolParameter   = (Context.Parameters["KW_CONFIG"] ?? "").ToLower().Trim(); 
            string    strExeFilePathName       = Path.GetDirectoryName(asmExecuting.Location);
                      // Drops a trailing \bin or /bin so kw.config is found beside the bin folder, e.g.
                      // C:\site\bin becomes C:\site.
                      strExeFilePathName       = Regex.Replace(strExeFilePathName, @"[\\/]bin$", "");

            //  ---------------------------------------------------
            //  If nothing was passed in, error out.
            //  ---------------------------------------------------
            if(strConfigToolParameter.Length == 0)
            {
                throw new InstallException("No arguments specified");
            }

            //  ---------------------------------------------------
            //  Read the kw.config file
            //  ---------------------------------------------------
            XmlDocument objXmlDocument  = new XmlDocument();

            //  ---------------------------------------------------
            //  See if the file we wish to update exists.
            //  If it does not, report error 
            //  ---------------------------------------------------
            if(File.Exists(strExeFilePathName + @"\kw.config") == true)
            {
                // Leading and trailing slashes or backslashes are removed, e.g. "//host/" becomes
                // "host".
                strConfigToolParameter = Regex.Replace(strConfigToolParameter, @"^[\\/]+", "");
                strConfigToolParameter = Regex.Replace(strConfigToolParameter, @"[\\/]+$", "");

                objXmlDocument.Load(strExeFilePathName + @"\kw.config");

                // Each indexer returns null when its element is absent, so a config without this
                // path makes the loop throw.
                foreach(XmlNode objXmlNode in 
                    objXmlDocument["configuration"]["system.runtime.remoting"]["application"]["client"])
                {
                    if(objXmlNode.Name == "wellknown")
                    {
                        // Every "localhost" in the url is replaced; a url that no longer contains
                        // it stays unchanged on a repeat install.
                        objXmlNode.Attributes["url"].Value = 
                            objXmlNode.Attributes["url"].Value.Replace("localhost" , strConfigToolParameter);
                    }
                }

                objXmlDocument.Save(strExeFilePathName + @"\kw.config");
            }
            else
            {
                throw new InstallException("Missing config file: " + strExeFilePathName + @"\kw.config");
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
