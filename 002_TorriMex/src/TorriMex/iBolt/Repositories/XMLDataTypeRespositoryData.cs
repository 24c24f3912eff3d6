/*
 * Holds the XML data type repository, serialized as repeated XMLDataType elements under
 * XMLDataTypeRepository, with no build step.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Repositories
{
    [Serializable]
    [XmlRoot("XMLDataTypeRepository")]
    public class XMLDataTypeRespositoryData: RepositoryData 
    {
        #region properties

        [XmlIgnore] public override RepositoryType RepositoryType { get { return RepositoryType.XMLDataType; } }

        [XmlElement("XMLDataType")]
        public List<RepositoryBaseItem> RepositoryList { get { return this.BaseRepositoryList; } set { this.BaseRepositoryList = value; } }

        [XmlIgnore]
        public override string DefaultItemName { get { return iBResource.NewDataFormat; } }
        #endregion

        /// <summary>
        /// Attaches a fresh data type before anything reads VariableType, which dereferences
        /// IBXMLType, and marks the new item as not internal; the cast is needed because
        /// UpdateDefaultProperties returns the base type.
        /// </summary>
        public override RepositoryBaseItem CreateNewItem()
        {
            XMLDataTypesRepositoryItem newOne = new XMLDataTypesRepositoryItem();
            newOne = (XMLDataTypesRepositoryItem)UpdateDefaultProperties(newOne);
            newOne.IBXMLType = CreateNewVariableDataType();
            newOne.IsInternal = false;
            return newOne;
        }
    }
}
