/*
 * iBRepositoryEditorData holds the state an editor uses for one repository: its RepositoryType,
 * the owning project node, a read-only flag and an untyped list of repository items. Each
 * constructor fills in a different part of that state, and the collection is only ever supplied
 * from outside through RespositoryCollection. Callers then read that collection back through the
 * property or through LoadXML.
 */
using System.Collections.Generic;
using System.IO;
using TorriMex.iBolt.Utility;
using System.ComponentModel;


namespace TorriMex.iBolt.Repositories.Editor
{   
    public class iBRepositoryEditorData
    {
        /// <summary>
        /// This field has no setter, so it keeps the value given to the two-argument constructor
        /// and stays at the enum default otherwise.
        /// </summary>
        RepositoryType repositoryEnumValue;
        bool _isReadOnly;

        System.Collections.IList respositoryCollection;

        /// <summary>
        /// This field is assigned only by the RepositoryData constructor, and nothing in this class
        /// reads it back.
        /// </summary>
        RepositoryData repositoryData;

        iBProjectNode projNodeRef;
       
       public RepositoryType RepositoryEnumValue
       {
           get { return repositoryEnumValue; }
       }

       public bool isReadOnly
       {
           get { return _isReadOnly; }
           set { _isReadOnly = value; }
       }
     
       /// <summary>
       /// Collection Property.
       /// </summary>
       public System.Collections.IList RespositoryCollection
       {
           get { return respositoryCollection; }
           set {respositoryCollection=value;
           }
       }

       public iBProjectNode ProjNodeReference
       {
           get { return projNodeRef; }
           set { projNodeRef = value; }
       }

       public iBRepositoryEditorData()
       {
       }

       /// <summary>
       /// iBRepositoryNode uses this overload, passing the repository type it derived from the file
       /// name together with its project node.
       /// </summary>
       public iBRepositoryEditorData(RepositoryType _EnumValue, iBProjectNode projNode)
        {
            repositoryEnumValue = _EnumValue;           
            projNodeRef = projNode;
        }

       /// <summary>
       /// Creates the editor data for the given repository data.
       /// </summary>
       /// <param name="data"></param>
        public iBRepositoryEditorData(RepositoryData data)
        {
            repositoryData = data;
        }

        /// <summary>
        /// Returns the RepositoryCollection.
        /// </summary>
        /// <param name="fileName">XML File</param>
        /// <returns></returns>
        public System.Collections.IList LoadXML(string fileName)
        {
            return respositoryCollection;
        }

        public void SaveToXML(string fileName)
        {
          
        }
       
    }

}
