namespace KWConfig
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows.Forms;

	/// <summary>Class to contain all the event information.</summary>
	public sealed class LogEventArgs : EventArgs
	{
		/// <summary>A flag to denote whether the log entry should include a time or not.  If bRequest is false, then the time will be omitted.</summary>
		public bool bRequest = true;
		/// <summary>Name of the location where the user action was generated.</summary>
		public string sUserLocation = "";
		/// <summary>The exact time when the user initiated the particular action.</summary>
		public DateTime oTime = DateTime.Now;
		/// <summary>The action that the user performed.</summary>
		public string sAction = "";
	}
	/// <summary>Contains the event information for program exit events.</summary>
	public sealed class ShutdownArgs : EventArgs
	{
		/// <summary>Determines what we're trying to shutdown.</summary>
		public CConfig.ShutdownStyle WhatToClose;
	}

	public class CConfig : MarshalByRefObject
	{

#region OBJECT_DATA
#region CONSTANTS
		private const string CONFIG_FILE = "kw.cfg";
#endregion CONSTANTS
		/// <summary>Keeps track of whether changes have been made to our documents.</summary>
		public static bool bModified;
		
		/// <summary>Determines whether the KW web site is operational or offline.</summary>
		public bool bOnline;

		/// <summary>Contains the configuration details of the application.</summary>
		public CConfigFile Details;
#endregion OBJECT_DATA
#region EVENTS
		// Our client will call this event to log entries about the user's actions.
		private LogEventHandler logHandler;
		/// <summary>Notifies client of user events.</summary>
		public event LogEventHandler Log
		{
			// Synchronized accessors lock on this instance, so handlers added or removed from
			// several threads cannot lose one another's changes to the delegate chain.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				logHandler+=value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				logHandler-=value;
			}
		}

		// Our client must register for this event to ensure our proper shutdown.
		private ShutdownHandler shutdownHandler;
		
		/// <summary>A handler that allows the us to shutdown portions of KW.</summary>
		public event ShutdownHandler Shutdown
		{
			// This uses the same instance lock as the Log accessors.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				shutdownHandler+=value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				shutdownHandler-=value;
			}
		}
#endregion EVENTS
#region CONSTRUCTOR
		public CConfig()
		{
			Details = new CConfigFile();
			// A missing or unreadable file leaves Details holding the defaults, which are then
			// saved, so callers always get a filled object.
			if(!Read())
				CreateDefaultFile();
		}
#endregion CONSTRUCTOR
#region METHODS
		/// <summary>Resets the comfiguration file to the default settings.</summary>
		public void Reset()
		{
			// The flag is static, so clearing it here clears it for every CConfig instance.
			bModified = false;
			Details = new CConfigFile();
			CreateDefaultFile();
		}
		/// <summary>Called to raise the Log event.</summary>
		/// <param name="e">LogEventArgs event args object</param>
		protected virtual void OnLog(LogEventArgs e)
		{
			// With no subscribers the event is silently dropped.
			if(logHandler != null)
				logHandler(this, e);
		}
		/// <summary>Called to raise the Shutdown event.</summary>
		/// <param name="e">ShutdownArgs object</param>
		protected virtual void OnShutdown(ShutdownArgs e)
		{
			// Nothing happens when no client has registered, so a client that must shut down has
			// to subscribe first.
			if(shutdownHandler != null)
				shutdownHandler(this, e);
		}
		/// <summary>Shutdown the specified object(s).</summary>
		/// <param name="val">Style to shutdown.</param>
		public void ShutdownNow(ShutdownStyle val)
		{
			ShutdownArgs e = new ShutdownArgs();
			e.WhatToClose = val;
			OnShutdown(e);
		}
		/// <summary>Use this function to log a user entry.</summary>
		/// <param name="sUserLocation">Name of area where the action occured.</param>
		/// <param name="sUserAction">Exact action that the user performed.</param>
		/// <param name="bIsRequest">Determines whether a time will be posted or not.</param>
		public void AddLogEntry(string sUserLocation, string sUserAction, bool bIsRequest)
		{
			// An action that is empty or only white space produces no log entry at all.
			if(sUserAction.Trim().Length > 0)
			{
				// The entry's time is taken here, when the arguments are built, not when the user
				// acted.
				LogEventArgs e = new LogEventArgs();
				e.bRequest = bIsRequest;
				e.sAction = sUserAction.Trim();
				// A blank location is logged as "[Unknown]" so every entry names a place.
				e.sUserLocation = sUserLocation.Trim().Length==0?"[Unknown]":sUserLocation.Trim();
				OnLog(e);
			}
		}
		/// <summary>Create a default configuration file if needed.</summary>
		private bool CreateDefaultFile()
		{
			Details.Initialize();
			return Write();
		}
		/// <summary>Attempt to read a configuration file.</summary>
		private bool Read()
		{
			bool bRetVal = false;

			// The file is looked for beside the executable, not in the current directory, so the
			// result does not depend on where the program is started.
			if(File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + @"\" + CONFIG_FILE))
			{
				// Assign a formatter to manage our object serialization.
				BinaryFormatter bin = new BinaryFormatter();
				// Each type named in the file must pass ConfigBinder before an object of that type
				// is created.
				bin.Binder = new ConfigBinder();
				
				// Open the file that contains the serialiation details.
				Stream fs = new FileStream(Path.GetDirectoryName(Application.ExecutablePath) + @"\" + CONFIG_FILE, FileMode.Open, FileAccess.Read, FileShare.Read);
				try
				{
					// Our details are stored in a configfile object.
					CConfigFile cf = null;

					// Recreate our object.
					cf = (CConfigFile)bin.Deserialize(fs);

					// Assign our public reference to point to the object.
					Details = cf;
					// This is set only after the cast succeeds, so a file holding some other root
					// type keeps the previous Details and reports failure.
					bRetVal = true;
				}
				catch(Exception)
				{
				}
				finally
				{	// close the stream
					fs.Close();
				}
			}
			// Every error inside the try block is swallowed; the caller sees only false.
			return bRetVal;
		}
		/// <summary>Attempt to save a configuration file to disk.</summary>
		public bool Write()
		{
			bool bRetVal = false;

			// An older file is removed before the new one is created.
			if(File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + @"\" + CONFIG_FILE))
				File.Delete(Path.GetDirectoryName(Application.ExecutablePath) + @"\" + CONFIG_FILE);

			// Assign a formatter to manage our object serialization.
			BinaryFormatter bin = new BinaryFormatter();
				
			// Open the file that contains the serialiation details.
			Stream fs = new FileStream(Path.GetDirectoryName(Application.ExecutablePath) + @"\" + CONFIG_FILE, FileMode.Create, FileAccess.Write, FileShare.None);
			try
			{
				// Save the state of the object.
				bin.Serialize(fs,Details);
				// False is returned on any serialization error, and the file may then be left
				// incomplete.
				bRetVal = true;
			}
			catch(Exception)
			{
			}
			finally
			{	// close the stream
				fs.Close();
			}
			return bRetVal;
		}
		/// <summary>Ensures that the object lives forever</summary>
		public override Object InitializeLifetimeService()
		{
			// A null lease keeps this object alive for as long as the hosting domain runs, so
			// remote clients never lose it to lease expiry.
			return(null);
		}
#endregion METHODS
#region BINDER
		/// <summary>Limits the types that may be recreated from the configuration file.</summary>
		private sealed class ConfigBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Type lookup does not throw when the name cannot be resolved; a null result falls
				// through to the exception below, so an unknown type rejects the whole file.
				Type t = Type.GetType(typeName + ", " + assemblyName, false);
				// Delegate types, and the holder a serialized delegate is written as, are refused even
				// when they belong to an allowed assembly or namespace, so no deserialized field can
				// carry a callable target.
				if(t != null && !typeof(Delegate).IsAssignableFrom(t) && !t.FullName.StartsWith("System.DelegateSerializationHolder"))
				{
					// Types from this assembly, which holds every settings class, are accepted.
					if(t.Assembly == typeof(CConfig).Assembly)
						return t;
					// Only these exact namespaces pass; a type in a nested namespace such as
					// System.IO does not.
					if(t.Namespace == "System" || t.Namespace == "System.Collections" || t.Namespace == "System.Drawing")
						return t;
				}
				// Read catches this, returns false, and the constructor then writes the defaults
				// over the file.
				throw new SerializationException("Unexpected type in configuration file: " + typeName);
			}
		}
#endregion BINDER
#region ENUMS
		/// <summary>Determines which style of shutdown the application intends to invoke.</summary>
		public enum ShutdownStyle : int {CLOSE_KW=0, CLOSE_KAZAA=1, CLOSE_SYSTEM=2};
#endregion ENUMS
	}
}
