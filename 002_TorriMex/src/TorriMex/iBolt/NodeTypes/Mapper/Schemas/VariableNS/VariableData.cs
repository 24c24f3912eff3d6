/*
 * Holds the saved part of a Variable schema: VariableItem entries that each keep only a variable
 * GUID, written as a Variables array of Variable elements.
 */
using System;
using System.Xml.Serialization;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS
{
    [Serializable]
    [XmlInclude(typeof(VariableItem))]
    public class VariableData
    {
        private VariableCollection variablesList;
        [XmlArray("Variables"), XmlArrayItem("Variable")]
        public VariableCollection VariablesList
        {
            get { return variablesList; }
            set { variablesList = value; }
        }

        public VariableRepositoryItem[] MyProperty
        {
            get;
            set;
        }

        public VariableData()
        {
            // Starts empty, so VariablesList is never null after construction, even when no
            // Variables element is read.
            variablesList = new VariableCollection();
        }
    }

    [Serializable]
    public class VariableItem
    {
        public string VarGUID;

        /// <summary>
        /// Parameterless constructor that XmlSerializer needs to create items when reading.
        /// </summary>
        public VariableItem() { }

        public VariableItem(string guid)
        {
            VarGUID = guid;
        }

    }

} 
