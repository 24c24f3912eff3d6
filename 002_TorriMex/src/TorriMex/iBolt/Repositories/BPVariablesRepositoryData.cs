/*
 * Holds the business-process variable repository: items serialized as repeated Variable elements
 * under BpVariableRepository, new items built from default base properties plus a fresh data type,
 * and a build step that runs each item's Build against the shared data provider.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Resources;

namespace TorriMex.iBolt.Repositories
{
    [Serializable]
    [XmlRoot("BpVariableRepository")]
    public class BPVariablesRepositoryData: RepositoryData, IBuildable
    {
        #region properties

        [XmlIgnore] public override RepositoryType RepositoryType { get { return RepositoryType.BpVariable; } }

        [XmlElement("Variable")]
        public List<RepositoryBaseItem> RepositoryList { get { return this.BaseRepositoryList; } set { this.BaseRepositoryList = value; } }

        [XmlIgnore]
        public override string DefaultItemName { get { return "B." + iBResource.Name; } }
        #endregion

        /// <summary>
        /// UpdateDefaultProperties fills the base properties and returns the base type, so the
        /// result is cast back before the new data type is attached.
        /// </summary>
        public override RepositoryBaseItem CreateNewItem()
        {
            VariableRepositoryItem newOne = new VariableRepositoryItem();
            newOne = (VariableRepositoryItem)UpdateDefaultProperties(newOne);            
            newOne.DataType = CreateNewVariableDataType();            
            return newOne;
        }

        #region IBuildable
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                // Entries are cast with as, so an entry of another type becomes null and throws
                // inside the try; the message is then shown and false returned.
                foreach (RepositoryBaseItem bpVarBaseItem in this.RepositoryList)
                {
                    (bpVarBaseItem as VariableRepositoryItem).Build(dataProvider);
                }
            }
            catch (Exception ex)
            {
                iBMessageBox.ErrorMessage(ex.Message);
                return false;
            }

            return true;
        }
        #endregion
    }
}
