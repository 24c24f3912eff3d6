/*
 * Holds an application entry's location and icon file; each setter passes the property's name to
 * the base class's change notification. Its Type is always Application and is kept out of XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;

namespace TorriMex.iBolt.Repositories
{
    public class ApplicationRepositoryItem : RepositoryBaseItem
    {
        private String location;
        private String iconFile;

        /// <summary>
        /// Type comes from the subclass rather than from a field, so it is marked to stay out of
        /// the serialized XML.
        /// </summary>
        [XmlIgnore]
        public override RepositoryType Type
        {
            get { return RepositoryType.Application; }
        }

        public String Location
        {
            get { return location; }
            set
            {
                location = value;
                OnPropertyChanged("Location");
            }
        }

        public String IconFile
        {
            get {return iconFile; }
            set { iconFile = value;
            OnPropertyChanged("IconFile"); }
        }

        public static ApplicationRepositoryItem CreateDefaultApplication(IList _repList)
        {
            ApplicationRepositoryItem app = new ApplicationRepositoryItem();
            return null;
        }
        
    }
}
