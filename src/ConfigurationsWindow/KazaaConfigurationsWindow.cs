/*
 * Keeps a list of entries loaded from the application's config file, lets a settings window edit
 * them with commit and rollback, and writes the list back into the config file. Each CKazaaInfo
 * holds a committed copy and a working copy of its fields. CKazaaCollector indexes the same
 * objects both by key and by list position, and tracks whether anything has changed. Saving reads
 * the whole config file into a DataSet, swaps the matching rows for the current list, and copies a
 * rewritten file over the old one. CMessageBoxHelper installs a thread-local CBT hook that finds a
 * message box whose caption starts with '.', can center it over a given rectangle, and records its
 * handle so CloseMessageBox can cancel it later.
 */
#define TRACE_ENABLED
#undef DEBUG

namespace ConfigurationsWindow
{
	using System;
	using System.IO;
	using System.Windows.Forms;
    using System.Collections;
	using System.Drawing;
    using System.Configuration;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.CodeDom.Compiler;

    using System.Data;

    /// <summary>
    /// Sorting class.<br>            
    /// </summary>
    public class KazaaInfoComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Orders CKazaaInfo objects by sKey, ignoring case; both arguments are cast, so any other
        /// object type throws InvalidCastException.
        /// </summary>
        public int Compare(object x, object y)
        {
            return (new CaseInsensitiveComparer()).Compare(((CKazaaInfo)x).sKey, ((CKazaaInfo)y).sKey);
        }
    }


	/// <summary>
	/// One entry with two copies of every field. The public properties read and write the _Temp
	/// working copy, and the plain fields hold the last committed values. Commit copies working to
	/// committed and Rollback copies committed back to working. The flags record new, removed and
	/// edited state for the collector.
	/// </summary>
	public class CKazaaInfo
	{
        private bool bNewEntry = false;
        private bool bRemoved = false;
        private bool bModified = false;

        //These are the public settings.
        public readonly int nIndex;

        /// <summary>
        /// Committed key, written only by Commit and read only by Rollback; the sKey property
        /// always exposes the working copy in _TempKey.
        /// </summary>
        private string _sKey = "";
        private string _TempKey = "";
        public string sKey
        {
            set
            {
                // Only a real change raises bModified, so assigning the same text again leaves the
                // entry unmodified.
                if (_TempKey != value)
                {                    
                    bModified = true;
                }
                _TempKey = value;                    
            }
            get
            {
                return _TempKey;
            }
        }

        private string _sDisplayName = "";
        private string _TempDisplayName = "";
        public string sDisplayName
        {
            set
            {
                if (_TempDisplayName != value)
                {
                    bModified = true;
                }
                _TempDisplayName = value;                
            }
            get
            {
                return _TempDisplayName;
            }
        }

        private string _sExePath = "";
        private string _TempExePath = "";
        public string sExePath
        {
            set
            {
                if (_TempExePath != value)
                {
                    bModified = true;
                }
                _TempExePath = value;
            }
            get
            {
                return _TempExePath;
            }
        }

        private string _sSharedPath = "";
        private string _TempSharedPath = "";
        public string sSharedPath
        {
            set
            {
                if (_TempSharedPath != value)
                {
                    bModified = true;
                }
                _TempSharedPath = value;
            }
            get
            {
                return _TempSharedPath;
            }
        }

        private string _sComment = "";
        private string _TempComment = "";
        public string sComment
        {
            set
            {
                if (_TempComment != value)
                {
                    bModified = true;
                }
                _TempComment = value;            
            }
            get
            {
                return _TempComment;
            }
        }

		//Constructor.
        
		public CKazaaInfo()
		{
            // nCount is static and is never reset, so every instance in the process gets the next
            // sequential nIndex, even ones that are discarded later.
            nIndex = nCount;        
            // An entry counts as new until its first Commit, which is how the collector tells
            // unsaved additions from entries already in the file.
            bNewEntry = true;
			nCount++;
        }

        public bool IsNew()
        {
            return bNewEntry;
        }
        public bool IsRemoved()
        {           
            return bRemoved;
        }
        public bool IsModified()
        {
            return bModified;
        }
        /// <summary>
        /// Only the collector calls this, after a load or a successful write; Commit and Rollback
        /// leave bModified unchanged.
        /// </summary>
        public void SetToNotModified()
        {
            bModified = false;
        }
        public void Remove()
        {
            // This only flags the entry; it stays in the collector's hash and list until
            // CommitEntries purges it or RollbackEntries clears the flag.
            bRemoved = true;
        }
        /// <summary>
        /// After this call Rollback restores these values, and the entry is no longer treated as
        /// new by RemoveNewEntries or the remove methods.
        /// </summary>
        public void Commit()
        {
            _sKey = _TempKey;
            _sDisplayName = _TempDisplayName;
            _sExePath = _TempExePath;
            _sSharedPath = _TempSharedPath;
            _sComment = _TempComment;
            bNewEntry = false;
        }
        public void Rollback()
        {
            _TempKey = _sKey;
            _TempDisplayName = _sDisplayName;
            _TempExePath = _sExePath;
            _TempSharedPath = _sSharedPath;
            _TempComment = _sComment;
            bRemoved = false;
        }
        
        /// <summary>
        /// Used when saving the config file.
        /// </summary>
        public override string ToString()
        {            
            // Builds the stored value in the format that DecipherRaw parses, for example
            // "DisplayName=A|ExePath=C:\a.exe|SharedPath=D:\s|Comment=". The key is left out
            // because it is stored as the row's own key attribute.
            return "DisplayName="+this.sDisplayName+"|"+
                "ExePath="+this.sExePath+"|"+
                "SharedPath="+this.sSharedPath+"|"+
                "Comment="+this.sComment;
        }

        /// <summary>
        /// Shared instance counter that supplies nIndex.
        /// </summary>
        private static int nCount = 0;
	}
	/// <summary>
	/// Owns the working set of entries. KazaaHash maps sKey to entry and KazaaList holds the same
	/// objects in sorted or insertion order; every add and remove updates both so they stay in
	/// step. bConfigModified records changes that the per-entry flags cannot show, such as
	/// additions and removals of saved entries.
	/// </summary>
	public class CKazaaCollector
	{
        /// <summary>
        /// Constants needed for defining the range of kazaa indices.
        /// </summary>
        public const int FIRST_KAZAA = 0;
        /// <summary>
        /// Sentinel for the int indexer that selects the last list element rather than a real
        /// position.
        /// </summary>
        public const int LAST_KAZAA = -99;


        //This indicates where the kazaa settings are stored in the appsettings section        
        private const string CONFIG_KW = "appKazaaWireless";
        /// <summary>
        /// Key suffix that marks an entry, both in the config section and in the rows removed
        /// before a rewrite; generated keys look like "1.Kazaa", "2.Kazaa".
        /// </summary>
        private const string CONFIG_KAZAAAPP_SUFFIX = ".Kazaa";

        //These are KEYWORDS that we use when storing values
        //in the application config file.        
        public const string KAZAA_DISPLAYNAME = "DisplayName";
        public const string KAZAA_EXEPATH = "ExePath";
        public const string KAZAA_SHAREDPATH = "SharedPath";
        public const string KAZAA_COMMENT = "Comment";

        /// <summary>
        /// Sticky flag: once IsModified finds any change it stays true until SetToNotModified
        /// clears it.
        /// </summary>
        private bool bConfigModified;
        private System.Collections.Hashtable KazaaHash;
        private System.Collections.ArrayList KazaaList;

        public CKazaaCollector()
        {
            KazaaHash = new System.Collections.Hashtable();
            KazaaList = new System.Collections.ArrayList();            
        }

        /// <summary>
        /// Supports lookup by key
        /// </summary>
        /// <param name="key"></param>
        public CKazaaInfo this[string key]
        {
            get
            {                
                // An empty key gives null without touching the hash; a missing key also gives
                // null, because Hashtable returns null for an absent key.
                if (key.Length > 0)
                {
                    if (KazaaHash[key] == null)
                    {
                        return null;
                    }
                    return (CKazaaInfo)KazaaHash[key];
                }
                return null;
            }
        }

        /// <summary>
        /// Allows lookup by index
        /// </summary>
        /// <param name="nIndex"></param>
        public CKazaaInfo this[int nIndex]
        {
            get
            {
                // With LAST_KAZAA an empty list turns the index into -1, which fails the range
                // check below and gives null.
                if (nIndex == LAST_KAZAA)
                {
                    nIndex = this.KazaaList.Count-1;
                }
                if (nIndex >= 0 && nIndex < this.KazaaList.Count)
                {
                    return (CKazaaInfo)KazaaList[nIndex];
                }

                return null;
            }
        }
        public System.Collections.ArrayList GetKazaaList()
        {
            return KazaaList;
        }

        public void RemoveKazaaInfo(CKazaaInfo info)
        {
            if (info != null)
            {
                // Entries are matched by their current working sKey, so an info whose key was
                // edited after it was added is not found and nothing is removed.
                if (KazaaHash.ContainsKey(info.sKey))
                {                    
                    // Dropping an entry that was never committed leaves nothing to change in the
                    // file, so only a committed entry marks the configuration as changed.
                    if (!info.IsNew())
                        bConfigModified = true;

                    KazaaHash.Remove(info.sKey);
                    KazaaList.Remove(info);
                }
            }
        }

        /// <summary>
        /// Same as the object overload but looks the entry up first; an empty key does nothing.
        /// </summary>
        public void RemoveKazaaInfo(string sKey)
        {
            if (sKey.Length > 0)
            {
                if (KazaaHash.ContainsKey(sKey))
                {
                    CKazaaInfo info = (CKazaaInfo)KazaaHash[sKey];
                    if (!info.IsNew())
                        bConfigModified = true;
                        
                    KazaaHash.Remove(sKey);
                    KazaaList.Remove(info);
                }
            }
        }
        /// <summary>
        /// Removes all new entries.
        /// </summary>
        public void RemoveNewEntries()
        {                
            // x advances only when nothing is removed, because RemoveAt shifts the next element
            // into slot x.
            for (int x = 0; x < KazaaList.Count;)
            {
                //Remove from kazaaList && KazaaHash the new entries
                if (((CKazaaInfo)KazaaList[x]).IsNew())
                {
                    KazaaHash.Remove(((CKazaaInfo)KazaaList[x]).sKey);
                    KazaaList.RemoveAt(x);
                }
                else
                {
                    x++;
                }
            }
        }        
        public bool IsModified()
        {
            // Folds the per-entry bModified flags into the collector flag, stopping at the first
            // edited entry.
            if (!bConfigModified)
            {
                foreach (CKazaaInfo info in KazaaList)
                {
                    if (info.IsModified())
                    {
                        bConfigModified = true;
                        break;
                    }
                }
            }
            return bConfigModified;
        }
        /// <summary>
        /// Clears both the collector flag and every entry's flag; used after a load and after a
        /// successful write.
        /// </summary>
        private void SetToNotModified()
        {
            bConfigModified = false;
            foreach (CKazaaInfo info in KazaaList)
            {
                info.SetToNotModified();
            }
        }

        /// <summary>
        /// Basically... sets all items back to their oiginal val.
        /// </summary>
        public void RollbackEntries()
        {
            //First lets remove the new entries.
            RemoveNewEntries();
                        
            // New entries are already gone, so this restores the committed values of the rest and
            // clears any Remove() marks, bringing flagged entries back.
            System.Collections.IDictionaryEnumerator enumer = KazaaHash.GetEnumerator();

            while (enumer.MoveNext())
            {
                ((CKazaaInfo)enumer.Value).Rollback();
            }            
        }

        private void RemoveDeletedEntries()
        {
            // Same index-only-on-keep loop as RemoveNewEntries, this time for entries flagged by
            // Remove().
            for (int x = 0; x < KazaaList.Count;)
            {
                //Remove from kazaaList && KazaaHash the removed entries
                if (((CKazaaInfo)KazaaList[x]).IsRemoved())
                {
                    //If the removed entry was already saved, we need to
                    //mark the modified bit so it writes correctly.
                    if (!((CKazaaInfo)KazaaList[x]).IsNew())
                    {
                        // The file still holds this entry, so the next Write must run to drop it
                        // even if no other entry changed.
                        bConfigModified = true;                        
                    }
                    KazaaHash.Remove(((CKazaaInfo)KazaaList[x]).sKey);
                    KazaaList.RemoveAt(x);
                }
                else
                {
                    x++;
                }
            }
        }
        /// <summary>
        /// Purging first keeps removed entries from being committed; the rest become the new
        /// committed state. The modified flags stay set, so a later Write still saves.
        /// </summary>
        public void CommitEntries()
        {
            RemoveDeletedEntries();
            System.Collections.IDictionaryEnumerator enumer = KazaaHash.GetEnumerator();

            while (enumer.MoveNext())
            {
                ((CKazaaInfo)enumer.Value).Commit();
            }            
        }
        
        public int GetKazaaCount()
        {
            return KazaaList.Count;
        }

        /// <summary>
        /// Gives the entry the lowest free generated key, then validates and stores it; returns
        /// false and stores nothing when required fields are missing.
        /// </summary>
        public bool AddNewKazaaInfo(CKazaaInfo newKazaa)
        {
            //If returns false - it would be badly formatted data.
            bool bRet = false;  
            string nextAvail = GetNextAvailableKey();

            bRet = AddNewKazaaInfo(newKazaa, nextAvail);            
            
            return bRet;
        }

        private bool AddNewKazaaInfo(CKazaaInfo newKazaa, object key)
        {
            bool bRet = false;

            // Display name, exe path and shared path must all be non-empty; a comment is optional.
            if (newKazaa != null
                && newKazaa.sDisplayName.Length > 0
                && newKazaa.sExePath.Length > 0
                && newKazaa.sSharedPath.Length > 0)
            {
                // Assigning through the setter writes the working key and marks the entry
                // modified.
                newKazaa.sKey = key.ToString();                
                // Hashtable.Add throws ArgumentException on a duplicate key; the public overload
                // cannot cause this, because GetNextAvailableKey returns only unused keys.
                KazaaHash.Add(key, newKazaa);
                KazaaList.Add(newKazaa);

                bConfigModified = true;
                bRet = true;
            }
            return bRet;
        }

        private string GetNextAvailableKey()
        {
            string retVal = "";
            // Searches upward from 1 and reuses gaps: with "1.Kazaa" and "3.Kazaa" present it
            // returns "2.Kazaa".
            int x=1;
            while(true)
            {                
                if (!KazaaHash.ContainsKey(x.ToString()+CONFIG_KAZAAAPP_SUFFIX))
                {
                    retVal = x.ToString()+CONFIG_KAZAAAPP_SUFFIX;
                    break;
                }
                x++;
            }            
            return retVal;
        }

        /// <summary>
        /// This function retrieves all of the Kazaa-specific settings
        /// from the appsettings section -- it is based on the presence
        /// of the .Kazaa extension.
        /// </summary>
        public string RetrieveConfigKazaaSettings()
        {
            string sError = "";
            try
            {
                // Reads the appKazaaWireless section, which must come back as a Hashtable of key
                // to raw value. A missing section returns null and loads nothing; a handler
                // returning another type throws, and the error message is returned.
                System.Collections.Hashtable htKazaaAppList =  
                    (System.Collections.Hashtable)ConfigurationSettings.GetConfig(CONFIG_KW);
                                                    
                if (htKazaaAppList != null)
                {                                         
                    CKazaaInfo newKazaa = null;
                    string[] sKazaaDetailsRaw = null;                    
                    System.Collections.IDictionaryEnumerator enumer = htKazaaAppList.GetEnumerator();
                    while (enumer.MoveNext())
                    {
                        // Only keys ending in ".Kazaa" are entries; other keys in the section are
                        // skipped.
                        if (((string)enumer.Key).EndsWith(CONFIG_KAZAAAPP_SUFFIX))
                        {
                            // Splits the raw value into its "Name=value" pieces, the reverse of
                            // CKazaaInfo.ToString.
                            sKazaaDetailsRaw = ((string)enumer.Value).Split('|');                    
                            if (sKazaaDetailsRaw.Length > 0)
                            {
                                newKazaa = new CKazaaInfo();
                                DecipherRaw(newKazaa, sKazaaDetailsRaw);                
                                // The config key is kept rather than a generated one. An entry
                                // missing a required field is rejected here and never stored.
                                AddNewKazaaInfo(newKazaa, enumer.Key);                    
                                // Committing right away makes the loaded values the rollback
                                // baseline and clears the new flag, so later removals count as
                                // changes.
                                newKazaa.Commit();
                            }
                        }
                    }                    
                    // Sorting is by key text, so "10.Kazaa" comes before "2.Kazaa".
                    KazaaList.Sort(0, KazaaList.Count, new KazaaInfoComparer());
                    // Loading went through setters and AddNewKazaaInfo, which raised every flag;
                    // clearing them makes a fresh load count as unmodified.
                    this.SetToNotModified();
                }
            }
            catch (Exception e)
            {                
                // An empty return string means success; otherwise the exception message is
                // returned to the caller instead of being thrown.
                sError = e.Message;                
            }            
            return sError;
        }


        public void Write()
        {
            // Nothing is read or written unless something changed; a missing or unreadable config
            // file, or a failed update check, also skips the write.
            if (IsModified())
            {
                DataSet dsConfig = ReadExistingFile();
                if (dsConfig != null)
                {
                    if (UpdateKazaaListForFile(dsConfig))
                    {
                        WriteNewKazaaListToFile(dsConfig);
                    }
                }
            }
        }
        /// <summary>
        /// This function reads the entire app config file into
        /// a dataset.
        /// </summary>
        private DataSet ReadExistingFile()
        {
            DataSet dsConfig = null;

            // Reads the config file next to the running executable; returns null when the file is
            // absent or ReadXml fails.
            if (File.Exists(Application.ExecutablePath + ".config"))
            {
                try
                {
                    dsConfig = new DataSet();
                    dsConfig.ReadXml(Application.ExecutablePath + ".config");
                }
                catch
                {
                    dsConfig = null;
                }
            }
            return dsConfig;
        }
        /// <summary>
        /// This function updates the "appsettings" datatable of the DataSet
        /// to include the kazaacollector cached list that we have.
        /// </summary>
        /// <param name="dsConfig"></param>
        private bool UpdateKazaaListForFile(DataSet dsConfig)
        {
            bool bRet = false;
            if (dsConfig != null)
            {
                // The rewrite goes ahead only when the "add" table has at least three rows;
                // otherwise it returns false and the file is left untouched.
                if (dsConfig.Tables["add"].Rows.Count >= 3)
                {
                    RemoveOldEntriesFromDataSet(dsConfig);
                    AddKazaaEntries(dsConfig);                    
                    bRet = true;                    
                }
            }
            return bRet;
        }

        private void AddKazaaEntries(DataSet dsConfig)
        {
            // The list is re-sorted by key, so new rows appear in key order at the end of the
            // table.
            KazaaList.Sort(0, KazaaList.Count, new KazaaInfoComparer());

            //First add Kazaa Entries             
            for (int x = 0; x < KazaaList.Count; x++)
            {
                //== Append new entries for Kazaa's            
                CKazaaInfo info=null;
                DataRow newRow = dsConfig.Tables["add"].NewRow();
                info = (CKazaaInfo)KazaaList[x];
                newRow["key"] = info.sKey;                          
                newRow["value"] = info.ToString();                    
                // ReadXml links nested elements to their parent through a generated <parent>_Id
                // column; 0 ties each new row to the appKazaaWireless element row with id 0.
                newRow["appKazaaWireless_Id"] = 0;

                dsConfig.Tables["add"].Rows.Add(newRow);               
            }
        }

        private void RemoveOldEntriesFromDataSet(DataSet dsConfig)
        {
            //We need to remove any <add> rows with Kazaa in them
            System.Collections.IEnumerator enumer = dsConfig.Tables["add"].Rows.GetEnumerator();
            // Rows whose key ends in ".Kazaa" are deleted; rows with other keys in the "add" table
            // are kept.
            while (enumer.MoveNext())
            {
                //Warning - dirty quick test
                if (((string)((DataRow)enumer.Current)["key"]).EndsWith(CONFIG_KAZAAAPP_SUFFIX))
                {
                    ((DataRow)enumer.Current).Delete();
                    enumer = dsConfig.Tables["add"].Rows.GetEnumerator();
                }
            }
        }
        
        private bool WriteNewKazaaListToFile(DataSet dsConfig)
        {
            //Now write the file as an XML file.
            bool bRet = false;
            TempFileCollection tempFiles = new TempFileCollection();            
            // Builds a temporary .config file name in the system temp folder; the DataSet is
            // written there first so the live config is replaced only after serialization
            // succeeds.
            string sTempFilename = tempFiles.AddExtension("config", false);
            try
            {
                dsConfig.WriteXml(sTempFilename);
                //Save old file.
                if (!File.Exists(Application.ExecutablePath + ".config.org"))
                {
                    // The backup is made only when none exists yet, so .config.org keeps the
                    // earliest file and is not overwritten by later saves.
                    File.Move(Application.ExecutablePath + ".config", Application.ExecutablePath + ".config.org");
                }                

                // Overwrites the live config with the new content; when the backup was just made
                // by moving the file, this recreates it.
                File.Copy(sTempFilename, Application.ExecutablePath + ".config", true);

                // Flags are cleared only after the copy succeeds; on any exception the catch
                // ignores it and the flags stay set, so a later Write will try again.
                SetToNotModified();
                bRet = true;

            }
            catch
            {                
            }

            return bRet;            
        }
        
        /// <summary>
        /// Takes the raw config setting from the settings file and parses it.
        /// </summary>	    
        /// <param name="sKazaaDetailsRaw"></param>
        private void DecipherRaw(CKazaaInfo newKazaa, string[] sKazaaDetailsRaw)
        {

            // Each piece is split at the first '=' only, so values may contain '=':
            // "ExePath=C:\a=b" gives name "ExePath" and value "C:\a=b".
            string[] sNameValuePair = null;            
            
            //Find the name=value settings...
            foreach (string PropertyPair in sKazaaDetailsRaw)
            {
                //The value should split into 2 pieces by the =
                sNameValuePair = PropertyPair.Split(new char[] {'='},2);

                // Pieces with no '=' are ignored; names are trimmed and matched ignoring case, and
                // unknown names are skipped.
                if (sNameValuePair.Length == 2)
                {
                    //DisplayName
                    if ((new CaseInsensitiveComparer()).Compare(sNameValuePair[0].Trim(), KAZAA_DISPLAYNAME) == 0)
                    {
                        // Setting through the properties fills the working copy; the caller's
                        // Commit then makes it the committed copy.
                        newKazaa.sDisplayName = sNameValuePair[1].Trim();                                            
                    }
                    //ExePath
                    else if ((new CaseInsensitiveComparer()).Compare(sNameValuePair[0].Trim(), KAZAA_EXEPATH) == 0)
                    {
                        newKazaa.sExePath = sNameValuePair[1].Trim();                        
                    }
                    else if ((new CaseInsensitiveComparer()).Compare(sNameValuePair[0].Trim(), KAZAA_SHAREDPATH) == 0)
                    {
                        newKazaa.sSharedPath = sNameValuePair[1].Trim();
                    }
                    else if ((new CaseInsensitiveComparer()).Compare(sNameValuePair[0].Trim(), KAZAA_COMMENT) == 0)
                    {
                        newKazaa.sComment = sNameValuePair[1].Trim();
                    }       
                }
            }            
        }
	}


    /// <summary>
    /// Signature for a Windows hook procedure taking the hook code and two message parameters as
    /// ints.
    /// </summary>
    public delegate int CBTProc_Callback(int nCode, int wParam, int lParam);

    /// <summary>
    /// Tracks one message box at a time. The constructor hooks window activation on the calling
    /// thread, the handler picks out the first activated window whose caption starts with '.', and
    /// CloseMessageBox cancels that window later through a handle shared by all instances.
    /// </summary>
    public class CMessageBoxHelper
    {
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }


        [DllImport("user32", EntryPoint="SendMessageA")]
        private static extern int SendMessage(uint hwnd, uint wMsg, int wParam, int lParam);

        [DllImport("user32", EntryPoint="MoveWindow")]
        private static extern int MoveWindow(int hwnd, int x, int y, int nWidth, int nHeight, bool bRepaint);

        [DllImport("user32", EntryPoint="GetWindowRect")]
        private static extern int GetWindowRect(int hwnd, [MarshalAs(UnmanagedType.Struct)] ref RECT lpRect);

        [DllImport("user32", EntryPoint="SetWindowsHookExA")]
        private static extern int SetWindowsHookEx(int idHook, [MarshalAs(UnmanagedType.FunctionPtr)] CBTProc_Callback lpfn, int hmod, int dwThreadId);

        [DllImport("user32", EntryPoint="UnhookWindowsHookEx")]
        private static extern int UnhookWindowsHookEx(int hHook);

        [DllImport("user32", EntryPoint="CallNextHookEx")]
        private static extern int CallNextHookEx(int hHook, int ncode, int wParam, int lParam);

        [DllImport("user32", EntryPoint="GetWindowTextW")]
        private static extern int GetWindowText(int hwnd, [MarshalAs(UnmanagedType.LPTStr)] string lpString, int cch);

        [DllImport("user32", EntryPoint="SetWindowTextW")]
        private static extern int SetWindowText(int hwnd, [MarshalAs(UnmanagedType.LPTStr)] string lpString);

        [DllImport("user32", EntryPoint="GetDlgItem")]
        private static extern int GetDlgItem(uint hDlg, int nIDDlgItem);        


        /// <summary>
        /// WH_CBT selects the computer-based-training hook, and HCBT_ACTIVATE is the code it sends
        /// as a window is about to be activated.
        /// </summary>
        private const int WH_CBT = 5;
        private const int HCBT_ACTIVATE = 5;
        private const uint WM_COMMAND = 0x111;
        private const int IDCANCEL = 0x2;
        

        /// <summary>
        /// Hook handle; 0 means no hook is installed, which makes Start and Stop safe to call more
        /// than once.
        /// </summary>
        private int hCBTHook = 0;
        private bool bVisible = false;
        /// <summary>
        /// Static, so CloseMessageBox can be called without an instance; a new helper resets it and
        /// the handler overwrites it.
        /// </summary>
        private static uint hwndWindow;

        /// <summary>
        /// Holding the delegate in a field keeps it reachable while native code holds a pointer to
        /// it; the object itself stays reachable because this delegate points back to it.
        /// </summary>
        public CBTProc_Callback CBTProc_Window;

        private System.Drawing.Rectangle mainBounds;

        public CMessageBoxHelper(bool bVisible, System.Drawing.Rectangle mainBounds, bool bCaptureHWND)
        {
            // With neither centering nor capturing requested, no hook is installed and the helper
            // does nothing.
            if (bVisible || bCaptureHWND)
            {
                CMessageBoxHelper.hwndWindow = 0;
                this.bVisible = bVisible;
                this.mainBounds = mainBounds;            
                Start_CBTHooking();
            }
        }
        /// <summary>
        /// Removes the hook if it is still installed when the object is finalized.
        /// </summary>
        ~CMessageBoxHelper()
        {            
            Stop_CBTHooking();
        }

        private int WindowHandler(int nCode, int wParam, int lParam)
        {
            // Windows hook rules require negative codes to be passed straight on without
            // processing.
            if (nCode < 0)
            {
                return CallNextHookEx(hCBTHook, nCode, wParam, lParam);
            }
            string sCaption;

            switch (nCode)
            {
                case HCBT_ACTIVATE:
                    {
                        // A 30-character buffer caps how much of the caption is read and checked.
                        sCaption = new string(' ', 30);
                        GetWindowText(wParam, sCaption, 30);
                        // A leading '.' marks the target box; the dot is removed from the shown
                        // caption and the handle captured.
                        if (sCaption[0] == '.')
                        {
                            SetWindowText(wParam, sCaption.Substring(1));
                            if (this.bVisible)
                            {
                                CenterWindow(wParam);
                            }
                            // For HCBT_ACTIVATE, wParam is the handle of the window being
                            // activated.
                            CMessageBoxHelper.hwndWindow = unchecked((uint)wParam);
                            // The hook is removed after the first match, so later windows on this
                            // thread are left alone.
                            Stop_CBTHooking();
                        }
                        break;
                    }
            }

            return CallNextHookEx(hCBTHook, nCode, wParam, lParam);
        }

        private void Start_CBTHooking()
        {
            if (hCBTHook == 0)
            {
                CBTProc_Window = new CBTProc_Callback(WindowHandler);
                hCBTHook = SetWindowsHookEx(WH_CBT, CBTProc_Window, 0, AppDomain.GetCurrentThreadId());
            }
        }
        private void Stop_CBTHooking()
        {
            if (hCBTHook != 0)
            {
                UnhookWindowsHookEx(hCBTHook);
                hCBTHook = 0;
            }
        }

        /// <summary>
        /// Centers the window over mainBounds and then keeps it on screen. Example: Left 100, width
        /// 800, box width 300 gives X = 100 + 250 = 350. If X were 900 with a working area ending
        /// at 1024, X + 299 exceeds it, so X becomes 1024 - 299 = 725.
        /// </summary>
        private void CenterWindow(int hwnd)
        {
            //find the bounds.
            System.Drawing.Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            RECT lpRect = new RECT();
            GetWindowRect(hwnd, ref lpRect);

            // Box size comes from GetWindowRect; it is passed back unchanged to MoveWindow, so
            // only the position changes.
            int windowWidth = lpRect.right - lpRect.left;
            int windowHeight = lpRect.bottom - lpRect.top;

            int parentWidth = mainBounds.Right - mainBounds.Left;
            int parentHeight = mainBounds.Bottom - mainBounds.Top;

            //Determine the desired x,y
            int desiredX = System.Math.Max(mainBounds.Left + (parentWidth - windowWidth) / 2, 0);
            // Clamping applies only to the right edge here; a negative result is caught by the
            // next check.
            if (desiredX > 0 && (desiredX + windowWidth - 1) > workingArea.Right)
            {
                desiredX = workingArea.Right - (windowWidth - 1);
            }
            if (desiredX < 0)
            {
                desiredX = 0;
            }

            // Same rule vertically, except that the bottom clamp subtracts the full height.
            int desiredY = System.Math.Max(mainBounds.Top + (parentHeight - windowHeight) / 2, 0);
            if (desiredY > 0 && (desiredY + windowHeight - 1) > workingArea.Bottom)
            {
                desiredY = workingArea.Bottom - (windowHeight);
            }
            if (desiredY < 0)
            {
                desiredY = 0;
            }
            // The final false argument moves the box without asking for a repaint.
            MoveWindow(hwnd, desiredX, desiredY, windowWidth, windowHeight, false);
        }
        public static void CloseMessageBox()
        {
            if (CMessageBoxHelper.hwndWindow != 0)
            {
                // Sends WM_COMMAND with IDCANCEL, as if the Cancel button were clicked, then
                // forgets the handle so a second call does nothing.
                SendMessage(CMessageBoxHelper.hwndWindow, WM_COMMAND, IDCANCEL, GetDlgItem(CMessageBoxHelper.hwndWindow, IDCANCEL));
                CMessageBoxHelper.hwndWindow = 0;
            }
        }
    }
}
