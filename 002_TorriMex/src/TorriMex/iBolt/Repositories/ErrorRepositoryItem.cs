/*
 * Describes an error entry with a parent ID and additional information. Each setter raises the
 * base class's property-change notification, passing the property's name. Its Type is always Error
 * and is kept out of XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;

namespace TorriMex.iBolt.Repositories
{
    public class ErrorRepositoryItem : RepositoryBaseItem
    {
        private String parentID;
        private String additionalInfo;

        [XmlIgnore]
        public override RepositoryType Type
        {
            get { return RepositoryType.Error; }
        }

        /// <summary>
        /// The parent ID is a plain string; nothing here checks that it refers to an existing
        /// entry.
        /// </summary>
        public String ParentID
        {
            get { return parentID; }
            set
            {
                parentID = value;
                OnPropertyChanged("ParentID");
            }
        }

        public String AdditionalInfo
        {
            get { return additionalInfo; }
            set
            {
                additionalInfo = value;
                OnPropertyChanged("AdditionalInfo");
            }
        }

        public static ErrorRepositoryItem CreateDefaultErrorsData(IList _replist)
        {
            return null;
        }       
    }
}
