/*
 * Exposes to COM a client for a configuration web service on localhost, together with helpers that
 * list, view, save and delete the server's audit and system log files. The constructors point the
 * inherited Url at the service. The log folder paths and the stylesheet path are read from HKLM
 * each time they are used. OpenLogFile, DownloadLog and DeleteLog each first confirm through
 * IsLogFile that the given path lies under one of the two log folders. The log methods report
 * failures through Utility.Error instead of throwing. A second class copies the general info the
 * service returns and turns feature codes into display names.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.IO;
using System.Windows.Forms;

namespace DorlaZa.Server.Partner.Isa.Admin.XWallConfigService
{
	using General;
	using Util;

	/// <summary>
	/// COM visible client of the configuration service.
	/// </summary>
	[ComVisible(true),
	GuidAttribute("79D0AB6C-B1AB-4e5c-A75C-97E072AB66F2"),
	ClassInterface(ClassInterfaceType.AutoDispatch),
	ComSourceInterfaces(typeof(XWallConfigInterface))]
	public class XWallConfig : IsaConfigutronService
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Used by the component designer: it adds the instance to the container so they are
		/// disposed together. Url is not set here, so it keeps whatever the base class gives it.
		/// </summary>
		public XWallConfig(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}
		
		public XWallConfig()
		{
			components = null;
			// The endpoint is localhost plus the port from Utility.GetConfigPort plus /isaconfig;
			// a configured port of 8080 gives localhost:8080/isaconfig.
			Url = " http://localhost:" + DorlaZa.Server.Partner.Isa.Admin.Util.Utility.GetConfigPort().ToString() + "/isaconfig";
			InitializeComponent();
		}

		public XWallConfig(int port)
		{
			// Same endpoint shape, but it uses the caller's port and skips the configuration
			// lookup.
			Url = " http://localhost:" + port.ToString() + "/isaconfig";
			InitializeComponent();
		}

		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion


		/// <summary>
		/// Get the Path of the Audit logs
		/// </summary>
		private string AuditLogPath
		{
			get
			{
				Microsoft.Win32.RegistryKey workingKey = null;
				try
				{
					// If the key is absent, OpenSubKey returns null and GetValue throws; the catch
					// rethrows that, and finally still runs with a null key, so nothing is closed.
					workingKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Forum Systems\\xmlserver");
					string path = (string)workingKey.GetValue("Path");
					// A separator is added only when the value lacks one, so both C:\Srv and
					// C:\Srv\ give C:\Srv\xmlserver\logging\audit.
					path += ((path[path.Length-1]==Path.DirectorySeparatorChar)?"":Path.DirectorySeparatorChar.ToString());
					path += "xmlserver\\logging\\audit";
					return path;
				}
				catch (Exception e)
				{
					throw e;
				}
				finally
				{
					if(workingKey != null)
						workingKey.Close();
				}
			}
		}

        /// <summary>
        /// Get the Path of the System logs
        /// </summary>
        private string SystemLogPath
        {
            get
            {
                Microsoft.Win32.RegistryKey workingKey = null;
                try
                {
                    // Same lookup and joining as AuditLogPath, ending in the system subfolder
                    // instead.
                    workingKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Forum Systems\\xmlserver");
                    string path = (string)workingKey.GetValue("Path");
                    path += ((path[path.Length - 1] == Path.DirectorySeparatorChar) ? "" : Path.DirectorySeparatorChar.ToString());
                    path += "xmlserver\\logging\\system";

                    return path;
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (workingKey != null)
                        workingKey.Close();
                }
            }
        }

        /// <summary>
        /// Get the Path of the style sheet that turns logs into HTML
        /// </summary>
        private string XWallXslFileName
        {
            get
            {
                Microsoft.Win32.RegistryKey workingKey = null;
                try
                {
                    workingKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Fpc");
                    string path = (string)workingKey.GetValue("InstallDirectory");
                    // The first separator check joins the install directory. The second always
                    // adds a separator, because the fixed subfolder name never ends in one.
                    path += ((path[path.Length - 1] == Path.DirectorySeparatorChar) ? "" : Path.DirectorySeparatorChar.ToString());
                    path += "UI_HTMLs\\_common";
                    path += ((path[path.Length - 1] == Path.DirectorySeparatorChar) ? "" : Path.DirectorySeparatorChar.ToString());
                    path += "log2html.xsl";
                    return path;
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (workingKey != null)
                        workingKey.Close();
                }
            }
        }

		/// <summary>
		/// Tells whether a file lies inside the Audit or System logs directory
		/// </summary>
		/// <param name="logFileName">Log File Name to check</param>
		/// <returns>true if the file is inside one of the log directories</returns>
		private bool IsLogFile(string logFileName)
		{
			// Both sides go through GetFullPath, so relative parts and .. segments are resolved
			// before comparing, and a path that climbs out of a log folder is rejected.
			string fullName = Path.GetFullPath(logFileName);
			foreach (string folder in new string[] { AuditLogPath, SystemLogPath })
			{
				// The trailing separator stops a sibling folder from matching on a shared prefix:
				// base ...\audit\ does not match ...\audit2\x.xml. The comparison ignores case.
				string baseFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
				if (fullName.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Get the logs from the Audit or System logs directory
		/// </summary>
		/// <param name="audit">If true get the Audit Logs else get the System Logs</param>
		/// <returns>Arraylist contatining IsaLogInfo objects</returns>
		private ArrayList GetLogs(bool audit)
		{
			ArrayList workingList = new ArrayList();
			try
			{
				// Each call reads the chosen folder path from the registry again.
				DirectoryInfo dirInfo = new DirectoryInfo(audit?AuditLogPath:SystemLogPath);
				FileInfo[] files = dirInfo.GetFiles();
				foreach (FileInfo file in files)
				{
					// Only files ending in .xml or .gz, in any case, are listed; all other files
					// are skipped.
					if (string.Compare(file.Extension, ".xml", true) == 0 || string.Compare(file.Extension, ".gz", true) == 0)
					{
						IsaLogInfo log = new IsaLogInfo();
						// FileName holds the full path with every backslash doubled.
						log.FileName = file.FullName.Replace("\\", "\\\\");
						// Splits the whole path at _ and . into at most five parts and reads parts
						// 1, 2 and 3 as month, day and year. A name such as prefix_M_D_Y.xml works
						// only when no _ or . occurs earlier in the path.
						string [] logFileName = log.FileName.Split(new char [] {'_', '.'}, 5);
						int year = int.Parse(logFileName[3]);
						int month = int.Parse(logFileName[1]);
						int day = int.Parse(logFileName[2]);
						// A part that is not a number, or an impossible date, throws here. That
						// stops the scan and jumps to the catch below.
						log.Date = new DateTime(year, month, day);
						// The file date has no time of day, so it is compared with
						// DateTime.Now.Date, not DateTime.Now.
						if (log.Date.Equals(DateTime.Now.Date))
							log.Name = "Today";
						else
							log.Name = log.Date.ToString("D", System.Globalization.DateTimeFormatInfo.InvariantInfo);
						workingList.Add(log);
					}
				}
				// Sorting happens only after every file has been read, so an earlier failure
				// leaves the list unsorted.
				workingList.Sort(new IsaLogInfoComparer()); 
			}
			catch(Exception e)
			{
				// After an error the caller still gets the entries added before the failure, never
				// null.
				Utility.Error(null, e.Message);
			}
			return workingList;
		}

		/// <summary>
		/// Get System logs
		/// </summary>
		/// <returns>Arraylist contatining IsaLogInfo objects</returns>
		[ComVisible(true)]
		public ArrayList GetSystemLogs()
		{
			return GetLogs(false);
		}
		
		/// <summary>
		/// Get Audit logs
		/// </summary>
		/// <returns>Arraylist contatining IsaLogInfo objects</returns>
		[ComVisible(true)]
		public ArrayList GetAuditLogs()
		{
			return GetLogs(true);
		}

		/// <summary>
		/// Opens an existing log file name
		/// </summary>
		/// <param name="logFileName">Log File Name to open</param>
		/// <returns>
		/// Log file location. Will be in a temporary location.
		/// Empty string if the file was not opened.
		/// </returns>
		public string OpenLogFile(string logFileName)
		{
			string saveAsFileName = string.Empty;
			try
			{
				// A rejected path is caught below, like every other failure, so the method returns
				// an empty string.
				if (!IsLogFile(logFileName))
					throw new ArgumentException("Not a log file: " + logFileName);
				FileInfo sourceFile = new FileInfo(logFileName);
				// Only .xml gets the plain-text route; any other extension under the log folders
				// is read as gzip.
				if (string.Compare(sourceFile.Extension, ".xml",true) == 0)
				{
				
					// The source is copied into the temporary folder, overwriting any earlier
					// copy, so the transform never touches the log itself.
					string destFileName = Utility.GetTemporaryFolder()+Path.DirectorySeparatorChar+sourceFile.Name;
					sourceFile = sourceFile.CopyTo(destFileName, true);
					TextReader tr = new StreamReader(sourceFile.OpenRead());
					// Wraps the copied text in ds and log elements so it has one root for the
					// transform. For a.xml this writes temp\a.xml.xml.
					TextWriter tw = new StreamWriter(sourceFile.FullName+".xml",false);
					tw.WriteLine("<ds><log>");
					tw.WriteLine(tr.ReadToEnd());
					tw.WriteLine("</log></ds>");
					tw.Close();
					tr.Close();
					sourceFile = new FileInfo(sourceFile.FullName+".xml");
				
					//Transform the file
					System.Xml.Xsl.XslTransform transformer = new System.Xml.Xsl.XslTransform();
					transformer.Load(XWallXslFileName);
					// For a.xml the HTML ends up at temp\a.xml.xml.htm, and that path is returned.
					transformer.Transform(sourceFile.FullName, sourceFile.FullName+".htm",null);
					saveAsFileName = sourceFile.FullName+".htm";
				}
				else
				{
					// A gzip log is decompressed without wrapping, so its content must already
					// form one document; b.gz becomes temp\b.gz.xml.
					string gzT = Utility.GetTemporaryFolder() + Path.DirectorySeparatorChar + sourceFile.Name + ".xml";

					ICSharpCode.SharpZipLib.GZip.GZipInputStream inS = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(sourceFile.OpenRead());
					Stream os = File.Create(gzT);
					int bufsize = 2048;
					byte[] bytes = new byte[2048];
					while(true)
					{
						// Read returns the number of bytes produced, and that count is used both
						// to write and as the next request; a count of 0 or less ends the loop.
						bufsize = inS.Read(bytes, 0, bufsize);
						if(bufsize <= 0)
						{
							break;
						}
						os.Write(bytes, 0, bufsize);
					}
					os.Close();
					inS.Close();
					sourceFile = new FileInfo(gzT);
				
					//Transform the file
					System.Xml.Xsl.XslTransform transformer = new System.Xml.Xsl.XslTransform();
					// The stylesheet path is looked up and loaded again on every call; b.gz
					// produces temp\b.gz.xml.htm.
					transformer.Load(XWallXslFileName);
					transformer.Transform(sourceFile.FullName, sourceFile.FullName+".htm",null);
					saveAsFileName = sourceFile.FullName+".htm";

				}
			}
			catch(Exception e)
			{
				Utility.Error(null, e.Message);
			}
			return saveAsFileName;
		}

		/// <summary>
		/// Downloads (copy to specified location) a log file
		/// </summary>
		/// <param name="logFileName">Absolute Log File Name to download</param>
		[ComVisible(true)]
		public void DownloadLog(string logFileName)
		{
			try
			{
				if (!IsLogFile(logFileName))
					throw new ArgumentException("Not a log file: " + logFileName);
				FileInfo source = new FileInfo(logFileName);
				// The dialog suggests the source file's own name and asks before overwriting an
				// existing file.
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.Title = "Select Location to save the file...";
				sfd.FileName = source.Name;
				sfd.DefaultExt = string.Empty;
				sfd.Filter = "XML Document files (*.xml)|*.xml|GZip Compressed files (*.gz)|*.gz|All files (*.*)|*.*";
				sfd.CheckPathExists = true;
				sfd.OverwritePrompt = true;
				sfd.AddExtension = true;
				// FilterIndex counts from 1, so the XML filter is selected first.
				sfd.FilterIndex = 1;
				sfd.ShowHelp = false;
				if (sfd.ShowDialog() == DialogResult.OK)
				{
					// Overwrite is true because the dialog has already confirmed replacing any
					// existing file.
					source.CopyTo(sfd.FileName, true);
				}
			}
			catch(Exception e)
			{
				Utility.Error(null, e.Message);
			}
		}

		/// <summary>
		/// Deletes a log file
		/// </summary>
		/// <param name="logFileName">Absolute Log File Name to delete</param>
		[ComVisible(true)]
		public void DeleteLog(string logFileName)
		{
			try
			{
				if (!IsLogFile(logFileName))
					throw new ArgumentException("Not a log file: " + logFileName);
				FileInfo source = new FileInfo(logFileName);
				// FileInfo.Delete does not throw when the file is already gone.
				source.Delete();
			}
			catch(Exception e)
			{
				Utility.Error(null, e.Message);
			}
		}
		
		/// <summary>
		/// Get general information about Isa Server
		/// </summary>
		/// <returns>returns a XIsaGeneralInfo object containing all the information</returns>
		[ComVisible(true)]
		public XIsaGeneralInfo GetXIsaGeneralInfo()
		{
			//if the service is stopped
			if (Utility.ServiceAlert())
				return null;
			
			//if license is not loaded load it before you start..
			if (!Utility.LicenseEnabled)
			{
				// Once the license dialog closes with any result other than Cancel, the method
				// carries on without checking the license again.
				Utility.Alert(null, "Please load the license");
				using (ImportLicense workingDialog = new ImportLicense())
				if(workingDialog.ShowDialog() == DialogResult.Cancel)
					return null;
			}
			// getGeneralInfo is the inherited service call; its result is wrapped so COM callers
			// get the sorted, display-name feature lists.
			return new XIsaGeneralInfo(getGeneralInfo());
		}

		/// <summary>
		/// Called when the assembly is registered for COM. It creates two Implemented Categories
		/// subkeys under the CLSID that matches the class Guid attribute, and shows a message box
		/// on failure instead of throwing.
		/// </summary>
		[ComRegisterFunction] 
		public static void RegisterFunction(Type t) 
		{ 
			try
			{
				//
				// Add or remove required COM category settings.
				// 
				Microsoft.Win32.RegistryKey regKey1 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\CLSID\{79D0AB6C-B1AB-4e5c-A75C-97E072AB66F2}\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}"); 
				if(regKey1 == null)
				{
					System.Windows.Forms.MessageBox.Show("regKey1 is null");
					return;
				}
				regKey1.SetValue("@","0");
				
				Microsoft.Win32.RegistryKey regKey2 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\CLSID\{79D0AB6C-B1AB-4e5c-A75C-97E072AB66F2}\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}"); 
				if(regKey2 == null)
				{
					System.Windows.Forms.MessageBox.Show("regKey2 is null");
					return;
				}
				regKey2.SetValue("@","0");
				
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message + "\n" + e.StackTrace);
			}
		} 

		/// <summary>
		/// Removes the same two subkeys. Errors are ignored, so unregistering still succeeds when
		/// the keys were never created.
		/// </summary>
		[ComUnregisterFunction] 
		public static void UnregisterFunction(Type t) 
		{ 
			try
			{ 
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{79D0AB6C-B1AB-4e5c-A75C-97E072AB66F2}\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}"); 
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{79D0AB6C-B1AB-4e5c-A75C-97E072AB66F2}\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}"); 
			} 
			catch (Exception) 
			{ 
				// Do nothing. 
			} 
		}
	}
}

namespace DorlaZa.Server.Partner.Isa.Admin.General
{
	using XWallConfigService;

	/// <summary>
	/// Summary description for XIsaGeneralInfo.
	/// </summary>
	public class XIsaGeneralInfo : IsaGeneralInfo
	{
		/// <summary>
		/// Copies each field from the service result so the added properties can work on them.
		/// </summary>
		public XIsaGeneralInfo(IsaGeneralInfo gi) : base()
		{
			availableFeatures = gi.availableFeatures;
			fsModel = gi.fsModel;
			licenseExp = gi.licenseExp;
			licensee = gi.licensee;
			serialNum = gi.serialNum;
			supportedFeatures = gi.supportedFeatures;
			version = gi.version;
		}

		public ArrayList XAvailableFeatures
		{
			get
			{
				ArrayList workingList = new ArrayList();
				if(availableFeatures != null)
				{
					for (int i=0; i< availableFeatures.Length; i++)
					{
						// Overwrites the stored array in place, so later reads see display names.
						// Mapping a name a second time leaves it unchanged, because it falls
						// through to the default.
						availableFeatures[i] = ReturnUserFriendlyFeature(availableFeatures[i]);
					}
					workingList = new ArrayList(availableFeatures);
					// A null array gives an empty list; otherwise the names are sorted without
					// regard to case.
					workingList.Sort(new System.Collections.CaseInsensitiveComparer());				
				}
				return workingList;
			}
		}
		
		public ArrayList XSupportedFeatures
		{
			get
			{
				ArrayList workingList = new ArrayList();
				if(supportedFeatures != null)
				{
					for (int i=0; i<supportedFeatures.Length; i++)
					{
						// Same in-place mapping and sorting as XAvailableFeatures, applied to
						// supportedFeatures.
						supportedFeatures[i] = ReturnUserFriendlyFeature(supportedFeatures[i]);
					}
					workingList = new ArrayList(supportedFeatures);
					workingList.Sort(new System.Collections.CaseInsensitiveComparer());				
				}
				return workingList;
			}
		}

		private string ReturnUserFriendlyFeature(string feature)
		{
			// Whitespace is trimmed only for the comparison, and codes must match exactly, case
			// included. An unknown code is returned as passed in, untrimmed.
			if ( feature.Trim().Equals("wsdl") ) return "WSDL Policies";
			else if ( feature.Trim().Equals("ssl") ) 
				return "SSL Policies";
			else if ( feature.Trim().Equals("http") ) 
				return "HTTP Policies";
			else if ( feature.Trim().Equals("archiving") ) 
				return "XML Archiving";
			else if ( feature.Trim().Equals("idp") ) 
				return "XML Intrusion Detection and Prevention";
			else if ( feature.Trim().Equals("validation") ) 
				return "XML Validation";
			else if ( feature.Trim().Equals("workbench") ) 
				return "XMLSec&trade; Workbench";
			else if ( feature.Trim().Equals("xml-security") ) 
				return "XML Security";
			else if ( feature.Trim().Equals("ftp-pgp") ) 
				return "FTP and PGP Policies";
			else if ( feature.Trim().Equals("tibco-rv") ) 
				return "Tibco Rendezvous";
			else if ( feature.Trim().Equals("transformation") ) 
				return "XML Transformation";
			else if ( feature.Trim().Equals("max-connections") ) 
				return "Unlimited Concurrent Connections";
			else if ( feature.Trim().Equals("websphere-mq")) 
				return "IBM Websphere MQ";
			else if ( feature.Trim().Equals("amberpoint-external")) 
				return "AmberPoint Agent Control";
			else if ( feature.Trim().Equals("ca-wsdm")) 
				return "Unicenter WSDM Observer";
			else 
				return feature;
		}

	}
}
