/*
 * Describes a server entry in the repository and the settings objects it carries.
 * ServerRepositoryItem stores a location, a platform, a resource and an iBSettings, and only
 * ServerResource takes part in Build. iBSettings groups an iBOperMode holding four GUID strings,
 * an iBCleanMode holding four flags, a log path and a thread limit. None of these setters raise
 * change notification.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utility;


namespace TorriMex.iBolt.Repositories
{
    public class ServerRepositoryItem : RepositoryBaseItem, IBuildable
    {
        #region private properties
        private bool isPeriferial;
        private string location;
        private string platform;
        private iBResourceInfo serverResource;
        private iBSettings serverSettings;
        #endregion

        #region Public Properties
        [XmlIgnore]
        public override RepositoryType Type { get { return RepositoryType.Server; } }

        /// <summary>
        /// Serialized under the element name isPeriferial; Location, Platform and ServerResource
        /// keep their property names as element names.
        /// </summary>
        [XmlElement("isPeriferial")]
        public bool IsPeriferial { get { return this.isPeriferial; } set { this.isPeriferial = value; } }

        public string Location { get { return this.location; } set { this.location = value; } }

        public string Platform { get { return this.platform; } set { this.platform = value; } }

        public iBResourceInfo ServerResource { get { return this.serverResource; } set { this.serverResource = value; } }

        [XmlElement("Settings")]
        public iBSettings ServerSettings { get { return this.serverSettings; } set { this.serverSettings = value; } }
        #endregion    
               
        #region public methods
        /// <summary>
        /// Builds the server resource only when one is set, so a missing resource counts as
        /// success. An exception from that build is shown in a message box and reported as false.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                if (this.ServerResource != null)
                {
                    this.ServerResource.Build(dataProvider);
                }
            }
            catch (Exception connEx)
            {
                iBMessageBox.ErrorMessage(connEx.Message);
                return false;
            }

            return true;
        }
        #endregion
    }
    #region Server supporting classes
    /// <summary>
    /// Four GUID strings, null until assigned; their short names match the four flags of
    /// iBCleanMode.
    /// </summary>
    public class iBOperMode 
    { 
        private string odsSrvGUID; 
        private string msgSrvGUID; 
        private string pssSrvGUID;
        private string lckSrvGUID;

        #region properties
        public string ODSSrvGUID { get { return this.odsSrvGUID; } set { this.odsSrvGUID = value; } }

        public string MSGSrvGUID { get { return this.msgSrvGUID; } set { this.msgSrvGUID = value; } }
        
        public string PSSSrvGUID { get { return this.pssSrvGUID; } set { this.pssSrvGUID = value; } }

        public string LckSrvGUID { get { return this.lckSrvGUID; } set { this.lckSrvGUID = value; } }
        #endregion
    }

    public class iBCleanMode 
    { 
        /// <summary>
        /// All four flags start false, so a new clean mode has none set.
        /// </summary>
        private bool ods = false; 
        private bool msg = false; 
        private bool pss = false; 
        private bool lck = false;

        public bool ODS { get { return this.ods; } set { this.ods = value; } }

        public bool MSG { get { return this.msg; } set { this.msg = value; } }

        public bool PSS { get { return this.pss; } set { this.pss = value; } }

        public bool Lck { get { return this.lck; } set { this.lck = value; } }
    }

    /// <summary>
    /// Serialized as the Settings element of a server; OperationMode and CleanMode start null and
    /// MaxThreads starts at zero.
    /// </summary>
    public class iBSettings
    { 
        private iBOperMode operationMode; 
        private iBCleanMode cleanMode; 
        private string logPath; 
        private int maxThreads;

        public iBOperMode OperationMode { get { return this.operationMode; } set { this.operationMode = value; } }

        public iBCleanMode CleanMode { get { return this.cleanMode; } set { this.cleanMode = value; } }

        public string LogPath { get { return this.logPath; } set { this.logPath = value; } }

        public int MaxThreads { get { return this.maxThreads; } set { this.maxThreads = value; } }
    }
    #endregion
}
