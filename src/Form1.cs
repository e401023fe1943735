/*
 * Checks the programs registered in the Windows Uninstall key against a software list loaded from
 * a remote XML database, and lists those with a newer version available. CRalroRix parses the XML
 * once when it is built; GetSoftware turns it into rows, which CUpdateChecker.GetSoftwareUpdates
 * matches against installed programs by name prefix and by CSoftwareRow.CompareVersionTo. That
 * call empties the database list it is given, so GetSoftware must run again before each later
 * check. CUpdateOption keeps four user flags in the current user's registry and keeps the startup
 * Run entry in step through CConfig. CUpdateDatabase shows a one-time tray balloon with the
 * database statistics.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Net;
using System.Xml;
using System.ComponentModel;

using Microsoft.Win32;
 
using System.Data;
using System.Threading;
using System.Text.RegularExpressions;


namespace RalroRix
{
	#region CUpdateOption

    /// <summary>
    /// Holds four option flags and keeps the registry key open for writing for the object's
    /// lifetime. On the first run the key is missing, so it is created, defaults are set and saved.
    /// If the key already exists, every flag stays false until GetOptions is called.
    /// </summary>
    class CUpdateOption {

        public bool op_run_at_startup;
        public bool op_close_if_no_updates;
        public bool op_display_promotions;
        public bool op_scan_for_freeware;

        private Microsoft.Win32.RegistryKey key;
        private CConfig config;

        public CUpdateOption() {
            
            this.config = new CConfig();

            this.key = Registry.CurrentUser.OpenSubKey ( "Software\\RalrorixUpdateChecker\\Options", true );
            
            if ( this.key == null ) {
                
                this.key = Registry.CurrentUser.CreateSubKey ( "Software\\RalrorixUpdateChecker\\Options" );
                // SaveOptions writes this Run entry again, because op_run_at_startup is set to
                // true just below; the second write stores the same value.
                this.config.SetRunStartup();
                this.op_run_at_startup = true;
                this.op_close_if_no_updates = false ;
                this.op_display_promotions = true;
                this.op_scan_for_freeware  = false ;

                this.SaveOptions();

            }

        }

        /// <summary>
        /// Makes the Run entry match op_run_at_startup, then stores the four flags.
        /// RegistryKey.SetValue stores a bool as a string such as "True". Returns 1 on success and
        /// -1 if any step throws; values written before the failure stay written.
        /// </summary>
        public int SaveOptions() {
            
            try {

                if ( this.op_run_at_startup ) {

                    this.config.SetRunStartup();

                }
                else {

                    this.config.RemoveRunStartup();

                }

                this.key.SetValue ( "op_run_at_startup" , this.op_run_at_startup );
                this.key.SetValue ( "op_close_if_no_updates" , this.op_close_if_no_updates );
                this.key.SetValue ( "op_display_promotions" , this.op_display_promotions );
                this.key.SetValue ( "op_scan_for_freeware" , this.op_scan_for_freeware );        

            }
            catch {
                
                return -1;

            }

            return 1;

        }

        /// <summary>
        /// Convert.ToBoolean(null) gives false, so a missing value reads as false and does not
        /// fail. A stored string other than "True" or "False" throws, which returns -1, with the
        /// flags before it already updated.
        /// </summary>
        public int GetOptions() {
            
            try {
               
                this.op_run_at_startup = Convert.ToBoolean ( this.key.GetValue ( "op_run_at_startup" ) ) ;
                this.op_close_if_no_updates = Convert.ToBoolean ( this.key.GetValue ( "op_close_if_no_updates" ) ) ;
                this.op_display_promotions = Convert.ToBoolean ( this.key.GetValue ( "op_display_promotions" ) ) ;
                this.op_scan_for_freeware = Convert.ToBoolean ( this.key.GetValue ( "op_scan_for_freeware" ) ) ;

            }
            catch {

                return -1;

            }

            return 1;

        }

    }

    #endregion CUpdateOption

    #region CConfig

    /// <summary>
    /// Adds or removes the "RalroRix" value under the current user's Run key, pointing at the
    /// running executable. CreateSubKey opens the key for writing and creates it if it is absent.
    /// </summary>
    class CConfig {

        private string runkey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        public void SetRunStartup() {

            using ( RegistryKey key = Registry.CurrentUser.CreateSubKey ( this.runkey ) ) {

                key.SetValue ( "RalroRix" , Application.ExecutablePath );

            }

        }

        public void RemoveRunStartup() {

            using ( RegistryKey key = Registry.CurrentUser.CreateSubKey ( this.runkey ) ) {

                // Passing false means no exception is thrown when the value is already absent.
                key.DeleteValue ( "RalroRix" , false );

            }

        }

    }

    #endregion CConfig

 
    #region CUpdateChecker

    class CUpdateChecker
    {

        /// <summary>
        /// InstalledSoftware is filled by GetInstalledSoftware and cleared at the end of
        /// GetSoftwareUpdates. SoftwareUpdates is never cleared, so rows from repeated checks
        /// accumulate.
        /// </summary>
        private ArrayList InstalledSoftware;
        private ArrayList SoftwareUpdates;
        private string SoftwareKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public CUpdateChecker() {

            this.InstalledSoftware  =  new ArrayList();
            this.SoftwareUpdates    =  new ArrayList();

        }

        /// <summary>
        /// Looks for an update row whose name equals name exactly. If one exists, its version is
        /// raised when the given version is higher, and true means the program is already listed.
        /// For example, a row at 2.0 with version 2.1 becomes 2.1; with 1.9 it stays 2.0. Returns
        /// false when there is no such row.
        /// </summary>
        public bool UpdateSoftwareUpdates ( string name, string version ) {
            
            for ( int i = 0; i < SoftwareUpdates.Count; i++) {

                CSoftwareRow row = ( CSoftwareRow ) SoftwareUpdates [ i ];
                if ( row.name.CompareTo ( name ) == 0 ) {

                    if ( row.CompareVersionTo ( version ) < 0 ) {
                        
                        row.version = version;
                        SoftwareUpdates[ i ] = row;
                        
                    }

                    return true;

                }

            }

            return false;
                            
        }
        
        /// <summary>
        /// Appends one row per Uninstall subkey that has both a DisplayName and a DisplayVersion.
        /// Each value is concatenated onto an empty string, so a missing value becomes "" and that
        /// entry is skipped by the length test.
        /// </summary>
        public ArrayList GetInstalledSoftware()
        {

            string Name = null;
            string Version = null;
            string Publisher = null;

            using ( RegistryKey key = Registry.LocalMachine.OpenSubKey ( this.SoftwareKey ) ) 
            {
                
                foreach ( string skName in key.GetSubKeyNames () )

                    using ( RegistryKey sk = key.OpenSubKey ( skName ) ) 

                        try {

                            Name = "";
                            Version = "";
                            Publisher = "";  

                            Name            = Name + sk.GetValue ("DisplayName");                            
                            Version         = Version + sk.GetValue ("DisplayVersion");                            
                            Publisher       = Publisher + sk.GetValue ("Publisher");

                            if ( Name.Length  != 0 && Version.Length != 0 )
                                this.InstalledSoftware.Add ( new CSoftwareRow ( Name, Version , Publisher ) );

                        }
                        finally {

                        }
                      

            }

         return this.InstalledSoftware;

        }


        /// <summary>
        /// Matches each installed program against each database row. A match needs the installed
        /// name to start with the remote name (for example, "Foo Editor 3" matches "Foo Editor")
        /// and the installed version to be lower. The &amp;&amp; short-circuits, so
        /// UpdateSoftwareUpdates runs only for real matches. Several installed entries matching one
        /// remote name therefore give a single row, whose version_old comes from the first match.
        /// </summary>
        public ArrayList GetSoftwareUpdates ( ArrayList RalrorixDB) {

            ArrayList LocalSoftware = GetInstalledSoftware();          

            foreach ( CSoftwareRow local in LocalSoftware )
                foreach ( CSoftwareRow remote in RalrorixDB )
                    if ( ( local.name.StartsWith ( remote.name ) ) && ( local.CompareVersionTo ( remote.version ) < 0 ) &&  ( ! UpdateSoftwareUpdates ( remote.name , remote.version ) ) ) {

                       this.SoftwareUpdates.Add( new CSoftwareRow ( remote.name , remote.version, local.version, remote.link, remote.link_download ) );

                    }

            // Empties the caller's database list too, so the ArrayList returned by
            // CRalroRix.GetSoftware is empty after this call.
            this.InstalledSoftware.Clear();
            RalrorixDB.Clear();
            
            return this.SoftwareUpdates;

        }        

    }

    #endregion CUpdateChecker

    #region CUserMonitor

    /// <summary>
    /// Sends one request to a fixed page when constructed and closes the response without reading
    /// it. Any network error is swallowed, so construction always completes.
    /// </summary>
    class CUserMonitor
    {

        private HttpWebRequest request;
        private string updatewebpage = "http://www.updates.example/monitor/?op=update";

        public CUserMonitor() {

            try
            {

                this.request = ( HttpWebRequest ) WebRequest.Create ( this.updatewebpage );

                HttpWebResponse response = ( HttpWebResponse ) this.request.GetResponse ();
                response.Close ();

            }
            catch  {
            
            }

        }

    }

    #endregion CUserMonitor


    #region UpdateStatistics

    /// <summary>
    /// Total and added counts, kept as the raw text from the XML.
    /// </summary>
    class CUpdateStatisticsNumbers {

        public string total;
        public string added;

        public CUpdateStatisticsNumbers ( string total, string added ) {

            this.total = total;
            this.added = added;

        }

    }

    #endregion UpdateStatistics

    //      Row of comparision method
    public class CSoftwareRow
    {

        public string name;
        public string version;
        public string version_old;
        public string publisher;
        public string link;
        public string link_download;

        public CSoftwareRow ( string name, string version, string publisher) 
        {
            
            this.name = name;
            this.version = version;
            this.publisher = publisher;

        }

        /// <summary>
        /// Used for database rows; version_old and publisher stay null.
        /// </summary>
        public CSoftwareRow ( string name , string version, string link, string link_download) {

            this.name = name;
            this.version = version;            
            this.link = link;
            this.link_download = link_download;

        }

        /// <summary>
        /// Used for update results: version is the available version and version_old is the
        /// installed one.
        /// </summary>
        public CSoftwareRow ( string name, string version, string version_old, string link, string link_download ) {

            this.name = name;
            this.version = version;
            this.version_old = version_old;
            this.link = link;
            this.link_download = link_download;

        }

        public int CompareVersionTo ( string version ) {
            
            try {

                System.Version v1 = new System.Version ( string.Join ( ".", ( Regex.Replace ( this.version, "[^0-9.]" , "" ) + ".0.0.0" ).Split ( '.' ), 0, 4 ) );
                System.Version v2 = new System.Version ( string.Join ( ".", ( Regex.Replace ( version , "[^0-9.]" , "" ) + ".0.0.0" ).Split ( '.' ), 0, 4 ) );
                               
                return v1.CompareTo ( v2 );                

            }
            catch {

                return 0;

            }

        }
    
    }



    #region RalroRix
       
    /// <summary>
    /// Downloads and parses the database once, in the constructor. If loading fails, doc is null
    /// and every getter falls into its catch block. The getters append to their lists on each call,
    /// so calling one twice repeats its rows.
    /// </summary>
    class CRalroRix
    {
        public static string db = "https://updates.example/export/db/db.xml";

        private ArrayList RalrorixDB;
        private ArrayList RalrorixDBPromo;
        private CUpdateStatistics RalrorixDBStat;

        private XmlNode name, version, link, link_download, type;
        private XmlTextReader reader;
        private XmlDocument doc;


        public CRalroRix() {

         try {
                      
                this.RalrorixDB = new ArrayList();
                this.RalrorixDBStat = null;
                this.RalrorixDBPromo = new ArrayList();

                this.reader = new XmlTextReader ( CRalroRix.db );
                // Any DOCTYPE in the downloaded file is skipped rather than processed.
                this.reader.DtdProcessing = DtdProcessing.Ignore;
                this.doc = new XmlDocument();
                this.doc.Load ( this.reader );

          }
          catch {

                this.doc = null;

          }         
          finally {

                if ( this.reader != null ) this.reader.Close();

          }

        }

        #region GetStatistics

        /// <summary>
        /// Reads fixed paths under /db/statistics. Any missing node makes .Value throw, which shows
        /// a warning and returns the previous result (null if no call has succeeded).
        /// </summary>
        public CUpdateStatistics GetStatistics() {

            try {
                
                XmlNode statistics      = this.doc.SelectSingleNode ( "/db/statistics" );
                
                string version          = statistics.SelectSingleNode ( "version/text()" ).Value;                
                string lastupdate       = statistics.SelectSingleNode ( "lastupdate/text()" ).Value;


                string softwaretotal    = statistics.SelectSingleNode ( "numbers/softwares/total/text()" ).Value;
                string softwareadded    = statistics.SelectSingleNode ( "numbers/softwares/added/text()" ).Value;
                
                CUpdateStatisticsNumbers softwareupdatestatistics = new CUpdateStatisticsNumbers ( softwaretotal , softwareadded );

                string developerstotal    = statistics.SelectSingleNode ( "numbers/developers/total/text()" ).Value;
                string developersadded    = statistics.SelectSingleNode ( "numbers/developers/added/text()" ).Value;

                CUpdateStatisticsNumbers developerupdatestatistics = new CUpdateStatisticsNumbers ( developerstotal, developersadded );                                                

                this.RalrorixDBStat = new CUpdateStatistics ( version, lastupdate, softwareupdatestatistics, developerupdatestatistics );

            }
            catch {

                System.Windows.Forms.MessageBox.Show( "We cannot collect statistics informations." , "Error" , System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Warning );

            }

            return this.RalrorixDBStat ;

        }

        #endregion GetStatistics


        #region GetSoftware

        /// <summary>
        /// XPath 1.0 string literals have no escape character, so the value is quoted with
        /// whichever quote mark it does not contain. If it contains both, it is split at each
        /// apostrophe inside concat(). For example, a'b"c becomes concat('a',"'",'b"c').
        /// </summary>
        private static string XPathLiteral ( string value ) {

            if ( value.IndexOf ( '\'' ) < 0 ) return "'" + value + "'";
            if ( value.IndexOf ( '"' ) < 0 ) return "\"" + value + "\"";
            return "concat('" + value.Replace ( "'", "',\"'\",'" ) + "')";

        }

        /// <summary>
        /// An empty type selects every software element in the document. Otherwise only direct
        /// children of /db whose type text equals type are selected. Each element needs text in
        /// name, version, link and link_download. An empty or missing one throws and ends the loop,
        /// keeping the rows added so far and showing the connection warning.
        /// </summary>
        public ArrayList GetSoftware ( string type ) {
            
            try {

                XmlNodeList softwares;

                if ( type.Length == 0 ) {
                                        
                    softwares  = this.doc.GetElementsByTagName ( "software" );

                }
                else {

                    softwares = this.doc.SelectNodes ( "/db/software[type="+ XPathLiteral ( type ) + "]" );  

                }


                for ( int i = 0 ; i < softwares.Count ; i++ ) {

                    this.name       =       softwares [ i ].SelectSingleNode ( "name/text()" );
                    this.version    =       softwares [ i ].SelectSingleNode ( "version/text()" );
                    this.link       =       softwares [ i ].SelectSingleNode ( "link/text()" );
                    this.link_download       =       softwares [ i ].SelectSingleNode ( "link_download/text()" );
                    this.type      =       softwares [ i ].SelectSingleNode ( "type/text()" );

                    this.RalrorixDB.Add ( new CSoftwareRow ( this.name.Value, this.version.Value , this.link.Value, this.link_download.Value ) ) ;

                }

                this.reader.Close();

            }
            catch   {

                System.Windows.Forms.MessageBox.Show( "We could not connect to database. Please check your internet connection." , "Error" , System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Warning );
                
            }

            return this.RalrorixDB ;
            
        }

        #endregion GetSoftware


        #region GetPromotions


        /// <summary>
        /// Each promotion needs name, code and integer width and height. The first one that fails
        /// ends the loop silently, and earlier promotions stay in the list.
        /// </summary>
        public ArrayList GetPromotions() {

            try {

                XmlNodeList promotions = this.doc.SelectNodes ( "//promotions/promotion" );

                for ( int i = 0; i < promotions.Count; i++ ) {

                    CAdvertRow promotion = new CAdvertRow();

                    promotion.name      = promotions [ i ].SelectSingleNode ( "name/text()" ).Value ;
                    promotion.code      = promotions [ i ].SelectSingleNode ( "code/text()" ).Value ;
                    promotion.width     = Convert.ToInt32 ( promotions [ i ].SelectSingleNode ( "width/text()" ).Value ) ;
                    promotion.height    = Convert.ToInt32 ( promotions [ i ].SelectSingleNode ( "height/text()" ).Value ) ;                                       

                    this.RalrorixDBPromo.Add ( promotion );

                }

            }
            catch {

            }

            return this.RalrorixDBPromo ;

        }


        #endregion GetPromotions


    }
      

    #endregion RalroRix
    

    #region CAdvertRow

    /// <summary>
    /// Data holder for one promotion, filled field by field by GetPromotions.
    /// </summary>
    public class CAdvertRow {

        public string name;
        public string code;
        public int width;
        public int height;

        public CAdvertRow() {

        }

    }

    #endregion CAdvertRow

    #region CUpdateDatabase

    /// <summary>
    /// Uses a Windows Forms timer, so Tick runs on the UI thread about 23 seconds after
    /// construction.
    /// </summary>
    class CUpdateDatabase {

        private System.Windows.Forms.Timer timer;
        private CUpdateStatistics statistics;
        private NotifyIcon notifyIcon;

        public CUpdateDatabase ( NotifyIcon notifyIcon, CUpdateStatistics statistics  ) {

            this.timer = new System.Windows.Forms.Timer();
            this.timer.Interval = 23000;
            this.timer.Start();
            // Attaching the handler after Start is enough, because Tick is raised later from the
            // message loop, not inside Start.
            this.timer.Tick += new System.EventHandler ( this.StartUpdate );
            this.notifyIcon = notifyIcon;
            this.statistics = statistics;

        }

        /// <summary>
        /// Fills the placeholders in order with version, lastupdate, new software and new
        /// developers. It asks for a 20-second balloon, then stops the timer so the message appears
        /// only once.
        /// </summary>
        public void StartUpdate ( Object sender, System.EventArgs eArgs ) {

             string info = "The software database has been successfully updated to version {0} ({1}). The database contains {2} new software and {3} new developers. ";
            
             info = string.Format ( info, this.statistics.version, this.statistics.lastupdate, this.statistics.softwares.added, this.statistics.developers.added );
             
             notifyIcon.ShowBalloonTip ( 20000, "RalroRix.com", info , System.Windows.Forms.ToolTipIcon.Info );
                         
            this.timer.Stop();
            


        }

    }

    #endregion CUpdateDatabase

}
