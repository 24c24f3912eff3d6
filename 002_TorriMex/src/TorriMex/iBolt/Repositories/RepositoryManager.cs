/*
 * Keeps loaded repositories in three lookup tables: project-wide ones keyed by RepositoryType,
 * per-flow ones keyed by a "flowID-type" string, and per-BP ones keyed by an ID string. Callers
 * register collections with the AddDataCollection overloads and read them back through the
 * matching indexers. The indexers throw KeyNotFoundException for unknown keys. The path-taking
 * constructor preloads only the encoding repository, so every other repository must be added
 * before it is looked up.
 */
using System.Collections.Generic;
using System.Linq;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Repositories
{
    public class RepositoryManager
    {
        private Dictionary<RepositoryType, RepositoryData> dataDictionary;
        private Dictionary<string, RepositoryData> flowDataDictionary;
        private Dictionary<string, RepositoryData> bpDataDictionary;
        
        /// <summary>
        /// This class never creates or fills these change lists, so they stay null unless a user of
        /// the class assigns them.
        /// </summary>
        public List<ApplicationRepositoryItem> applicationChangeList;
        public List<IFCDefinitionRepositoryItem> componentChangeList;
        public List<ODSRepositoryItem> odsChangeList;
        public List<UDSRepositoryItem> udsChangeList;
        public List<ConverterRepositoryItem> converterChangeList;
        public List<ErrorRepositoryItem> errorChangeList;
        public List<XMLDataTypesRepositoryItem> xmlDataTypeChangeList;
        public List<RightRepositoryItem> rightChangeList;
        public List<PSSRepositoryItem> pssChangeList;
        public List<VariableRepositoryItem> contextVariableChangeList;
        public List<VariableRepositoryItem> globalVariableChangeList;

        public RepositoryData this[RepositoryType type]
        {
            get
            {
                return dataDictionary[type];
            }
        }

        public RepositoryData this[RepositoryType type,int flowID]
        {
            get
            {
                // Same key format as AddDataCollection and Delete: flow 3 with GlobalVariable
                // gives "3-GlobalVariable".
                string key = string.Format("{0}-{1}",flowID.ToString(),type.ToString());
                return flowDataDictionary[key];
            }
        }

        public RepositoryData this[string bpID]
        {
            get
            {
                return bpDataDictionary[bpID];
            }
        }

        /// <summary>
        /// Returns the first item of the registered type with the given ID, or null if none
        /// matches. An unregistered type throws KeyNotFoundException, and a repository whose list
        /// is still null makes the query throw ArgumentNullException.
        /// </summary>
        public RepositoryBaseItem GetItem(RepositoryType type,int id)
        {

            var item = from v in dataDictionary[type].BaseRepositoryList
                       where v.ID == id
                       select v;
            return item.FirstOrDefault();
        }


        public RepositoryManager()
        {
            dataDictionary = new Dictionary<RepositoryType, RepositoryData>();
            flowDataDictionary = new Dictionary<string, RepositoryData>();
            bpDataDictionary = new Dictionary<string, RepositoryData>();
        }

        public RepositoryManager(string projectRepositoryPath)
        {
            dataDictionary = new Dictionary<RepositoryType, RepositoryData>();
            flowDataDictionary = new Dictionary<string, RepositoryData>();
            bpDataDictionary = new Dictionary<string, RepositoryData>();

            // If loading fails, CreateRepositoryData has already shown a message, and null is
            // stored under Encoding.
            InitEncodingRepository(projectRepositoryPath);
        }

        private void InitEncodingRepository(string projectRepositoryPath)
        {
            var encodingRepo =
                iBUtility.GetRepositoryType(RepositoryType.Encoding);
            // Both the file name and the serializer type string come from iBUtility's entry for
            // the Encoding kind.
            string encodingPath = System.IO.Path.Combine(projectRepositoryPath, encodingRepo.FileName);
            var repositoryData = (EncodingRespositoryData) RepositoryData.CreateRepositoryData(encodingPath,encodingRepo.Type);
            
            dataDictionary.Add(RepositoryType.Encoding, repositoryData);
        }


        /// <summary>
        /// In all three AddDataCollection overloads the first collection registered for a key
        /// stays, and later ones for the same key are dropped without notice.
        /// </summary>
        public void AddDataCollection(RepositoryType type,RepositoryData dataItem)
        {
            if (!dataDictionary.ContainsKey(type))
            {
                dataDictionary.Add(type,dataItem);
            }
        }

        public void AddDataCollection(int flowID,RepositoryData repositoryData,RepositoryType type)
        {
            string key = string.Format("{0}-{1}", flowID.ToString(), type.ToString());

            if (!flowDataDictionary.ContainsKey(key))
            {
                flowDataDictionary.Add(key, repositoryData);
            }

        }

        public void AddDataCollection(string bpID, RepositoryData repositoryData)
        {
            if (!bpDataDictionary.ContainsKey(bpID))
            {
                bpDataDictionary.Add(bpID,repositoryData);
            }
        }

        public void Delete(RepositoryType type)
        {
            if (dataDictionary.ContainsKey(type))
            {
                dataDictionary.Remove(type);
            }
        }

        public void Delete(int flowID,RepositoryType type)
        {
            string key = string.Format("{0}-{1}", flowID.ToString(), type.ToString());
            if (flowDataDictionary.ContainsKey(key))
            {
                flowDataDictionary.Remove(key);
            }
        }

        /// <summary>
        /// Removal goes by bpID alone; type plays no part in which entry is removed.
        /// </summary>
        public void Delete(string bpID,RepositoryType type)
        {
            if (bpDataDictionary.ContainsKey(bpID))
            {
                bpDataDictionary.Remove(bpID);
            }

        }

        public void Clear()
        {

        }

    }
}
