using System.Collections.Generic;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Repositories
{
    /// <summary>
    /// The project's own settings (element "Project" of the project repository): details,
    /// versions, environment, security server and inter-component messaging.
    /// </summary>
    public class iBProjectProperties
    {
        public iBProjectProperties()
        {
            Properties = new ProjectDetails();
            InternalVer = new List<VersionInfo>();
            EnvInfo = new EnvironmentProperties();
            SecurityInfo = new Security();
            InterCompInfo = new InterComp();
        }

        public ProjectDetails Properties { get; set; }

        [XmlElement("InternalVer")]
        public List<VersionInfo> InternalVer { get; set; }

        public EnvironmentProperties EnvInfo { get; set; }

        public Security SecurityInfo { get; set; }

        public InterComp InterCompInfo { get; set; }

        public class ProjectDetails
        {
            public string Name { get; set; }

            public string Description { get; set; }

            public string Encoding { get; set; }

            public string ResourceFile { get; set; }

            public string ServiceFile { get; set; }
        }

        public class VersionInfo
        {
            public string Ver { get; set; }
        }

        /// <summary>
        /// The security server: Type 0 none, 1 and 2 the two server kinds the project page offers.
        /// </summary>
        public class Security
        {
            public int Type { get; set; }

            public string User { get; set; }

            public string Password { get; set; }

            public string ConnString { get; set; }

            public string IPAddr { get; set; }

            public int IPPort { get; set; }

            public int AuditTrail { get; set; }
        }

        /// <summary>
        /// Inter-component messaging: Type 0 none, 1 a JMS-style queue middleware.
        /// </summary>
        public class InterComp
        {
            public int Type { get; set; }

            public string ContextFactory { get; set; }

            public string ConnFactoryName { get; set; }

            public string URL { get; set; }

            public string User { get; set; }

            public string Password { get; set; }

            public string RequestQName { get; set; }

            public string ReceiveQName { get; set; }
        }
    }
}
