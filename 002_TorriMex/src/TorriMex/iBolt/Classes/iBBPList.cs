/*
 * Loads and saves a project's BP index and, for each listed BP, its flow list and BP definition,
 * keeping everything in the static ProjectBPList. BPList.xml stores only the IDs, because BpData
 * and FlowList are XmlIgnore. The per-BP files sit in a folder named BP plus that ID.
 */
using System.IO;
using System.Xml.Serialization;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Classes
{
    [XmlRoot("BPList")]
    public class iBBPList
    {
        /// <summary>
        /// This is shared by every caller. It stays null until loadBPList reads BPList.xml, and it
        /// keeps its earlier value when that file is missing.
        /// </summary>
        public static iBBPList ProjectBPList;

        private System.Collections.Generic.List<iBBPListInfo> _BPList;
        [System.Xml.Serialization.XmlElement("row")]
        public System.Collections.Generic.List<iBBPListInfo> BPList
        {
            get { return _BPList; }
            set { _BPList = value; }
        }

        public static void loadBPList(string ProjectPath){
            // Paths are joined with a literal backslash. For example, ProjectPath "Proj" and ID 3
            // give "Proj\BPList.xml" here and "Proj\BP3\BP3.xml" for the BP definition.
            string pathBPListFile = ProjectPath+"\\BPList.xml";
            if (File.Exists(pathBPListFile))
            {
                ProjectBPList = iBUtility.FromXml<iBBPList>(pathBPListFile, true);
                if (ProjectBPList == null){
                    return;}
                foreach (iBBPListInfo oBPInfo in ProjectBPList.BPList)
                {
                    oBPInfo.FlowList = iBUtility.FromXml<iBBPFlowList>(ProjectPath + "\\BP" + oBPInfo.ID + "\\BP" + oBPInfo.ID + "FlowList.xml ", true);
                    // Building iBBP from a path parses that file at once, so any exception it does
                    // not catch leaves this loop.
                    oBPInfo.BpData = new iBBP(ProjectPath + "\\BP" + oBPInfo.ID + "\\BP" + oBPInfo.ID + ".xml");
                }
            }
        }
        public static void saveBPList(string ProjectPath)
        {
            if (ProjectBPList == null){
                return;}
            string pathBPListFile = ProjectPath + "\\BPList.xml";
            // The index is written first, then each BP's two files, using the same path
            // expressions that loadBPList reads from.
            iBUtility.ToXml(ProjectBPList, pathBPListFile, false);
            foreach (iBBPListInfo oBPInfo in ProjectBPList.BPList)
            {
                iBUtility.ToXml(oBPInfo.FlowList, ProjectPath + "\\BP" + oBPInfo.ID + "\\BP" + oBPInfo.ID + "FlowList.xml ", false);
                iBUtility.ToXml(oBPInfo.BpData, ProjectPath + "\\BP" + oBPInfo.ID + "\\BP" + oBPInfo.ID + ".xml", false);
            }
        }

        public static VariableRepositoryItem getBPVariableByGUID(int flowID, string GUID)
        {
            System.Collections.Generic.List<VariableRepositoryItem> variableList = getBPvarialbeList(flowID);
            if (variableList == null)
                return null;
            foreach (VariableRepositoryItem variableRepositoryItem in variableList)
            {
                // string.Equals is ordinal and case-sensitive, so "ab" does not match "AB", and
                // the first match is returned.
                if (variableRepositoryItem.GUID.Equals(GUID))
                    return variableRepositoryItem;
            }
            return null;
        }

        public static System.Collections.Generic.List<VariableRepositoryItem> getBPvarialbeList(int flowID)
        {
            return null;
        }
    }
    public class iBBPListInfo
    {
        private int _iD;
        private iBBPFlowList _flowList;
        private iBBP _bpData;

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        /// <summary>
        /// XmlIgnore keeps BpData and FlowList out of BPList.xml, and saveBPList writes them to
        /// their own files instead.
        /// </summary>
        [XmlIgnore]
        public iBBP BpData
        {
            get { return _bpData; }
            set { _bpData = value; }
        }

        [XmlIgnore]
        public iBBPFlowList FlowList
        {
            get { return _flowList; }
            set { _flowList = value; }
        }
    }
}
