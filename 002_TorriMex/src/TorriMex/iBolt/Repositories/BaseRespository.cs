/*
 * Loads, edits and saves XML-backed repositories of project items, with one subclass per kind of
 * repository. CreateRepositoryData deserializes a file into the concrete subclass named by a type
 * string and remembers the path, so Save can later write the same object back through
 * iBUtility.ToXml. Most subclasses keep their items in the shared BaseRepositoryList and expose it
 * through their own RepositoryList property, which gives each file its own element name. New items
 * come from a subclass's CreateNewItem. Most of these call UpdateDefaultProperties to pick the
 * next ID, order and numbered default name, then fill in defaults for their kind, and AddNewItem
 * appends the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Attributes;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Repositories
{
    /// <summary>
    /// XmlInclude registers each concrete subclass with XmlSerializer, so an instance can be
    /// serialized or deserialized while it is typed as RepositoryData.
    /// </summary>
    [XmlInclude(typeof(ContextRepositoryData))]
    [XmlInclude(typeof(ErrorRespositoryData))]
    [XmlInclude(typeof(IFCDefRespositoryData))]
    [XmlInclude(typeof(PSSRespositoryData))]
    [XmlInclude(typeof(RightRespositoryData))]
    [XmlInclude(typeof(ConverterRespositoryData))]
    [XmlInclude(typeof(ODSRespositoryData))]
    [XmlInclude(typeof(ProjectRepositoryData))]
    [XmlInclude(typeof(EncodingRespositoryData))]
    [XmlInclude(typeof(BPVariableRepositoryData))]
    [XmlInclude(typeof(ApplicationRepositoryData))]
    [XmlInclude(typeof(GlobalRepositoryData))]
    [XmlInclude(typeof(FlowVariableRepositoryData))]
    [XmlInclude(typeof(FlowErrorRepositoryData))]
    [XmlInclude(typeof(EncodingRespositoryData))]
    [XmlInclude(typeof(ServerRespositoryData))]
    [XmlInclude(typeof(UDSRespositoryData))]
    [XmlInclude(typeof(UserRespositoryData))]
    [XmlInclude(typeof(XMLDataTypeRespositoryData))]

    public abstract class RepositoryData
    {
        /// <summary>
        /// Path the object was loaded from. It is set only by CreateRepositoryData and read by
        /// Save(), so an instance created any other way has a null path.
        /// </summary>
        private string filePath;

        /// <summary>
        /// Shared item storage for the list-based subclasses. The serializer skips this field; each
        /// subclass exposes it through a RepositoryList property with its own element name, so
        /// loading fills it through that setter. It may be null until items are loaded or added.
        /// </summary>
        [XmlIgnore]
        public List<RepositoryBaseItem> BaseRepositoryList;

        public static RepositoryData CreateRepositoryData(string filePath,String objType)
        {             
            // Any failure is caught, shown in a message box and returned as null, so callers must
            // check for null. Failures include a missing file, an unresolvable type name,
            // malformed XML, or a root object that does not derive from RepositoryData.
            try
            {
                using (FileStream reader = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // Unless objType is assembly-qualified, Type.GetType finds only types in the
                    // calling assembly or the core library. A null result makes the XmlSerializer
                    // constructor throw, and that exception ends up in the catch.
                    var type = Type.GetType(objType);
                    var ser = new XmlSerializer(type);
                    var repositoryData = (RepositoryData)ser.Deserialize(reader);
                    // Recording the path here is what lets the parameterless Save write back to
                    // the same file.
                    repositoryData.filePath = filePath;
                    return repositoryData;
                }
            }
            catch (Exception ex)
            {
             
                MessageBox.Show("Exception while Deserializing Object from XML. " + ex.Source + ":" + ex.StackTrace);
                return null;
            }
        }

        public virtual void Save()
        {
            
            iBUtility.ToXml(this,filePath,false);
        }

        /// <summary>
        /// Writes a copy to newfilePath without changing the remembered path, so a later Save()
        /// still targets the original file.
        /// </summary>
        public virtual void Save(string newfilePath)
        {
            iBUtility.ToXml(this, newfilePath, false);
        }


        [XmlIgnore]
        public abstract RepositoryType RepositoryType { get; }

        /// <summary>
        /// Builds a new item with the defaults for this repository kind; AddNewItem calls it and
        /// appends the result.
        /// </summary>
        public abstract RepositoryBaseItem CreateNewItem();

        [XmlIgnore]
        public virtual string DefaultItemName
        {
            // Prefix that UpdateDefaultProperties uses both to generate names and to match
            // existing ones. Subclasses that do not override it get purely numeric names such as
            // "1".
            get { return ""; }
        }

        /// <summary>
        /// Creates the list on first use, so adding works even on a repository that was loaded with
        /// no items.
        /// </summary>
        public void AddRange(List<RepositoryBaseItem> repositoryItems)
        {
            if (BaseRepositoryList == null)
            {
                BaseRepositoryList = new List<RepositoryBaseItem>();
            }
            BaseRepositoryList.AddRange(repositoryItems);
        }

        /// <summary>
        /// Throws InvalidOperationException when the list is null or does not hold the item.
        /// Contains and Remove use the item type's equality, and only the first equal entry is
        /// removed.
        /// </summary>
        public void Delete(RepositoryBaseItem repositoryItem)
        {
            if (BaseRepositoryList != null && BaseRepositoryList.Contains(repositoryItem))
            {
                   BaseRepositoryList.Remove(repositoryItem);
                   return;
            }
                throw new System.InvalidOperationException();
            
        }

        public void Clear()
        {
            // A null list stays null here; it is not created.
            if ((BaseRepositoryList != null) && (BaseRepositoryList.Count() > 0))
            {
                BaseRepositoryList.Clear();
            }
        }


        /// <summary>
        /// The item is built before it joins the list, so the numbering and naming in CreateNewItem
        /// see only the existing items.
        /// </summary>
        public void AddNewItem()
        {
            var repositoryItem = this.CreateNewItem();
            this.AddRange(new List<RepositoryBaseItem>() { repositoryItem });
            
        }

        /// <summary>
        /// Update the default properties of Repository Item
        /// </summary>
        /// <param name="item"></param>
        protected RepositoryBaseItem UpdateDefaultProperties(RepositoryBaseItem item)
        {
            // With a null or empty list all three seeds stay 0, so the first item gets Order 1, ID
            // 1 and the name DefaultItemName + "1".
            int seedOrder = 0;
            int seedID = 0;
            int seedSuffix = 0;

            if (BaseRepositoryList != null && BaseRepositoryList.Count > 0)
            {

                // The pattern is not anchored, so any name that contains the default name followed
                // by at least one digit matches, including names with trailing letters.
                var searchString = string.Format("{0}[0-9]+", DefaultItemName);
                var searchExp = new Regex(searchString);
                var itemList = from listItem in BaseRepositoryList
                               where searchExp.IsMatch(listItem.Name)
                               select listItem.Name;
                               

                if (itemList != null && itemList.Count() > 0)
                {
                    // Last() takes the last match in list order, not the highest number. If
                    // DefaultItemName were "Item" and the names were Item1, Item5, Item2, the
                    // suffix would come from Item2 and the new name would be Item3.
                    string lastItem = itemList.Last();
                    // The suffix is whatever follows the first DefaultItemName.Length characters,
                    // which assumes the match sits at the start of the name.
                    string addString = lastItem.Substring(DefaultItemName.Length,lastItem.Length-DefaultItemName.Length);
                    
                    // A failed TryParse leaves seedSuffix at 0.
                    bool isNum = Int32.TryParse(addString,out seedSuffix);
                   
                    if (!isNum)
                    {
                       
                        //Means the there are prexiting "Control3a",Control4b etc control
                        //This code takes care of that as well.
                        string stringLastpart = string.Empty;
                        
                        foreach (char c in addString)
                        {
                            if (c >= '0' && c <= '9')
                                stringLastpart += c;
                            else
                                break;
                        }
                        if (stringLastpart != String.Empty)
                            Int32.TryParse(stringLastpart, out seedSuffix);
                        
                        // The decrement cancels the +1 applied below, so the leading number is
                        // reused: "Item3a" has leading digits "3", seedSuffix goes 3 to 2, and the
                        // new name is "Item3". With no leading digits seedSuffix goes 0 to -1, and
                        // the name ends in "0".
                        seedSuffix--;
                        
                    }

                }

                //Get the Highest ID
                seedID = Convert.ToInt16(BaseRepositoryList.Max(a => a.ID));
                //Get the Greatest Order Number
                seedOrder = Convert.ToInt16(BaseRepositoryList.Max(a => a.Order));

            }
                // ID and Order are one past the current maxima over all items, whatever their
                // names. The maxima pass through Convert.ToInt16, which throws OverflowException
                // for values above 32767.
                item.GUID = Guid.NewGuid().ToString();                
                item.Order = seedOrder + 1;
                item.ID = seedID + 1;
                item.Name = DefaultItemName + Convert.ToString(seedSuffix+1);
                
                return item;

        }


        #region "Other utility functions specific to Repositories

        /// <summary>
        /// Default data type shared by the four variable repositories: a non-nillable, non-Unicode
        /// Alpha with picture "30".
        /// </summary>
        protected iBDataType CreateNewVariableDataType()
        {
            return new iBDataType()
            {
                MagicType = MagicType.Alpha,
                MagicPicture = "30",
                IsNillable = false,
                IsUnicode = false

            };
        }

        #endregion

    }

    /// <summary>
    /// Holds a single project-properties object under the Project element instead of a list.
    /// Loading fills RepositoryList, not BaseRepositoryList, so the base list methods see no items.
    /// </summary>
    [XmlRoot("ProjectRepository")]
    public class ProjectRepositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.ProjectProperties; } }

        [XmlElement("Project")]
        public iBProjectProperties RepositoryList { get; set; }

        public override RepositoryBaseItem CreateNewItem()
        {
            throw new System.NotImplementedException();
        }
    }

    [XmlRoot("ApplicationRepository")]
    public class ApplicationRepositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        {
            get { return RepositoryType.Application; }
        }

        [XmlElement("Application")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return Resources.iBResource.Application; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            ApplicationRepositoryItem item = new ApplicationRepositoryItem();
            // The cast holds because UpdateDefaultProperties returns the same instance it was
            // given.
            item = (ApplicationRepositoryItem) UpdateDefaultProperties(item);
            item.IconFile = Resources.iBResource.ApplicationGIF;
            return item;
        }
    }



    [XmlRoot("ContextVarRepository")]
    public class ContextRepositoryData : RepositoryData, IBuildable
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.ContextVariable; } }

        
        [XmlElement("Variable")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            // Context variable names carry the "C." prefix; the global, flow and BP variable
            // repositories use "G.", "F." and "B.".
            get { return "C." + Resources.iBResource.Name; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            VariableRepositoryItem item = new VariableRepositoryItem();
            item = (VariableRepositoryItem)UpdateDefaultProperties(item);
            item.DataType = CreateNewVariableDataType();
            item.IsSysVar = false;
            return item;
        }


        /// <summary>
        /// Builds each variable in order and returns true. The first exception propagates to the
        /// caller, and a null RepositoryList or an item that is not a VariableRepositoryItem raises
        /// NullReferenceException.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            foreach (var item in RepositoryList)
            {
                (item as VariableRepositoryItem).Build(dataProvider);
            }
            return true;
        }
    }


    [XmlRoot("GlobalVarRepository")]
    public class GlobalRepositoryData : RepositoryData, IBuildable
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.GlobalVariable; } }

        
        [XmlElement("Variable")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return "G." + Resources.iBResource.Name; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            VariableRepositoryItem item = new VariableRepositoryItem();
            item = (VariableRepositoryItem)UpdateDefaultProperties(item);
            item.DataType = CreateNewVariableDataType();
            item.IsSysVar = false;
            return item;
        }


        public bool Build(CommonDataProvider dataProvider)
        {
            // Here any exception is shown to the user and reported as false, unlike the context
            // variant; items built before the failure stay built.
            try
            {
                foreach (var item in RepositoryList)
                {
                    (item as VariableRepositoryItem).Build(dataProvider);
                }
            }
            catch (Exception ex)
            {
                iBMessageBox.ErrorMessage(ex.Message);
                return false;
            }
            return true;
        }
    }

    [XmlRoot("FlowVariables")]
    public class FlowVariableRepositoryData : RepositoryData,IBuildable
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.FlowVariables; } }

        [XmlElement("Variable")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
                get { return "F." + Resources.iBResource.Name; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            VariableRepositoryItem item = new VariableRepositoryItem();
            item = (VariableRepositoryItem)UpdateDefaultProperties(item);
            item.DataType = CreateNewVariableDataType();
            item.IsSysVar = false;
            return item;
        }


        /// <summary>
        /// Exceptions propagate as in the context build; otherwise the result is true.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            foreach (var item in RepositoryList)
            {
                (item as VariableRepositoryItem).Build(dataProvider);
            }
            return true;
        }
    }

    [XmlRoot("BpVariableRepository")]
    public class BPVariableRepositoryData : RepositoryData, IBuildable
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.ContextVariable; } }

        [XmlElement("Variable")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return "B." + Resources.iBResource.Name; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            VariableRepositoryItem item = new VariableRepositoryItem();
            item = (VariableRepositoryItem)UpdateDefaultProperties(item);
            item.DataType = CreateNewVariableDataType();
            item.IsSysVar = false;
            return item;
        }


        /// <summary>
        /// Exceptions propagate as in the context build; otherwise the result is true.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            foreach (var item in RepositoryList)
            {
                (item as VariableRepositoryItem).Build(dataProvider);
            }
            return true;
        }
    }


    [XmlRoot("FlowErrors")]
    public class FlowErrorRepositoryData : RepositoryData
    {

        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.FlowErrors; } }

        [XmlElement("Error")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }
        public override RepositoryBaseItem CreateNewItem()
        {
            throw new NotImplementedException();
        }
    }


    [XmlRoot("EncodingRepository")]
    public class EncodingRespositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.Encoding; } }

        [XmlElement("Encoding")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            return null;
        }
    }

    [XmlRoot("ConverterRepository")]
    public class ConverterRespositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.Converter; } }

        [XmlElement("Converter")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList=value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return Resources.iBResource.ConvertTable; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            ConverterRepositoryItem item = new ConverterRepositoryItem();
            item = (ConverterRepositoryItem)UpdateDefaultProperties(item);
            return item;
        }

    }


    [XmlRoot("ErrorRepository")]
    public class ErrorRespositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.Error; } }

        [XmlElement("Error")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return Resources.iBResource.ErrorNo; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            ErrorRepositoryItem item = new ErrorRepositoryItem();
            item = (ErrorRepositoryItem)UpdateDefaultProperties(item);
            // The name is rebuilt from the ID, replacing the suffix-based name. If the highest
            // existing ID is 4, the new error gets ID 5 and the name DefaultItemName + "5".
            item.Name = DefaultItemName + Convert.ToString(item.ID);
            return item;
        }

    }

    [XmlRoot("IFCDefinitionRepository")]
    public class IFCDefRespositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.Component; } }

        [XmlElement("IFCDefinition")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return Resources.iBResource.Component; }
        }

        /// <summary>
        /// The component editor lists only IDs above 100, so a new component gets at least 101.
        /// </summary>
        public override RepositoryBaseItem CreateNewItem()
        {
            // With an empty list UpdateDefaultProperties gives ID 1, which becomes 101 here; if
            // the highest existing ID is 150, the new item keeps 151.
            IFCDefinitionRepositoryItem item = new IFCDefinitionRepositoryItem();
            item = (IFCDefinitionRepositoryItem)UpdateDefaultProperties(item);
            item.ID = Math.Max(item.ID, 101);
            return item;
        }

    }


    [XmlRoot("ODSRepository")]
    public class ODSRespositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.ODS; } }

        [XmlElement("ODS")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return Resources.iBResource.ODS1; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            var item = new ODSRepositoryItem();
            item = (ODSRepositoryItem)UpdateDefaultProperties(item);
            item.GlobalLocal = 1;
            return item;
        }
    }


    [XmlRoot("PSSRepository")]
    public class PSSRespositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.PSS; } }

        [XmlElement("PSS")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return Resources.iBResource.PSSTopic; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            var item = new PSSRepositoryItem();
            item = (PSSRepositoryItem)UpdateDefaultProperties(item);
            return item;
        }

    }


    [XmlRoot("RightRepository")]
    public class RightRespositoryData : RepositoryData
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.Right; } }

        [XmlElement("Right")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return Resources.iBResource.Right; }
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            RightRepositoryItem item = new RightRepositoryItem();
            item = (RightRepositoryItem)UpdateDefaultProperties(item);
            return item;
        }

    }


    [XmlRoot("ServerRepository")]
    public class ServerRespositoryData : RepositoryData, IBuildable
    {
        [XmlIgnore]
        public override RepositoryType RepositoryType
        { get { return RepositoryType.Server; } }

        [XmlElement("Server")]
        public List<RepositoryBaseItem> RepositoryList
        {
            get { return this.BaseRepositoryList; }
            set { this.BaseRepositoryList = value; }
        }

        [XmlIgnore]
        public override string DefaultItemName
        {
            get { return Resources.iBResource.Server;}
        }

        public override RepositoryBaseItem CreateNewItem()
        {
            ServerRepositoryItem item = new ServerRepositoryItem();
            item = (ServerRepositoryItem)UpdateDefaultProperties(item);

            // Every nested settings object is created here, so none is null on a new server. All
            // four clean-mode flags start true, the four server GUID links start empty, the log
            // path is empty and MaxThreads is 0.
            item.IsPeriferial = false;
            item.ServerResource = new iBResourceInfo();
            item.ServerSettings = new iBSettings();
            item.ServerSettings.CleanMode = new iBCleanMode();
            item.ServerSettings.CleanMode.Lck = true;
            item.ServerSettings.CleanMode.ODS = true;
            item.ServerSettings.CleanMode.MSG = true;
            item.ServerSettings.CleanMode.PSS = true;
            item.ServerSettings.OperationMode = new iBOperMode();
            item.ServerSettings.OperationMode.LckSrvGUID = string.Empty;
            item.ServerSettings.OperationMode.ODSSrvGUID = string.Empty;
            item.ServerSettings.OperationMode.MSGSrvGUID = string.Empty;
            item.ServerSettings.OperationMode.PSSSrvGUID = string.Empty;
            item.ServerSettings.LogPath = string.Empty;
            item.ServerSettings.MaxThreads = 0;

            return item;
        }


        public bool Build(CommonDataProvider dataProvider)
        {
            // Like the global variable build: the first failing server stops the loop, its message
            // is shown, and false is returned.
            try
            {
                foreach (var item in RepositoryList)
                {
                    (item as ServerRepositoryItem).Build(dataProvider);
                }
            }
            catch (Exception ex)
            {
                iBMessageBox.ErrorMessage(ex.Message);
                return false;
            }
            return true;
        }
    }
}
