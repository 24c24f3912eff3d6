/*
 * Holds the user repository, serialized as repeated User elements under UsersRepository, with no
 * build step.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Resources;

namespace TorriMex.iBolt.Repositories
{
    [Serializable]
    [XmlRoot("UsersRepository")]
    public class UserRespositoryData : RepositoryData 
    {
        [XmlIgnore] public override RepositoryType RepositoryType { get { return RepositoryType.User; } }

        [XmlElement("User")]
        public List<RepositoryBaseItem> RepositoryList { get { return this.BaseRepositoryList; } set { this.BaseRepositoryList = value; } }

        [XmlIgnore]
        public override string DefaultItemName { get { return iBResource.User; } }
     
        /// <summary>
        /// UserID is copied from Name after UpdateDefaultProperties runs, so a new user's ID starts
        /// as whatever name that call left on the item; later renames do not change it here.
        /// </summary>
        public override RepositoryBaseItem CreateNewItem()
        {
            UserRepositoryItem newOne = new UserRepositoryItem();
            newOne = (UserRepositoryItem)UpdateDefaultProperties(newOne);
            newOne.UserID = newOne.Name;
            return newOne;
        }               
    }
}
