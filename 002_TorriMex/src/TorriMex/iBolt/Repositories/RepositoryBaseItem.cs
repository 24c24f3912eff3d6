/*
 * Abstract base for repository items that carries a GUID, a numeric ID, an order, a name and a
 * description. Each setter raises PropertyChanged only when the new value differs from the stored
 * one. The class is marked Serializable, and its XmlInclude list tells XmlSerializer which derived
 * types may appear where this base type is declared. Type is virtual and excluded from XML, and
 * returns RepositoryType.None unless a subclass overrides it.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.ComponentModel;
using System;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Repositories
{
    /// <summary>
    /// XmlSerializer refuses subtypes it was not told about when writing through a base-typed
    /// reference, so a new derived item class needs its own XmlInclude here.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ODSRepositoryItem))]
    [XmlInclude(typeof(ServerRepositoryItem))]
    [XmlInclude(typeof(UDSRepositoryItem))]
    [XmlInclude(typeof(PSSRepositoryItem))]
    [XmlInclude(typeof(RightRepositoryItem))]
    [XmlInclude(typeof(EncodingRespositoryItem))]
    [XmlInclude(typeof(ApplicationRepositoryItem))]
    [XmlInclude(typeof(XMLDataTypesRepositoryItem))]
    [XmlInclude(typeof(ErrorRepositoryItem))]
    [XmlInclude(typeof(IFCDefinitionRepositoryItem))]
    [XmlInclude(typeof(ConverterRepositoryItem))]
    [XmlInclude(typeof(UserRepositoryItem))]
    [XmlInclude(typeof(VariableRepositoryItem))]
    public abstract class RepositoryBaseItem : INotifyPropertyChanged
    {
        private string guid;
        private double id;
        private int order;
        private string name;
        private string description;

        /// <summary>
        /// Computed, read-only value, so it is kept out of the serialized XML.
        /// </summary>
        [XmlIgnore()]
        public virtual RepositoryType Type
        {
            get { return RepositoryType.None; }
        }

        public string GUID
        {
            get { return guid; }
            set
            {
                // Strings compare by value here, so assigning an equal string raises no event.
                if (guid != value)
                {
                    guid = value;
                    this.OnPropertyChanged("GUID");
                }
            }
        }

        public double ID
        {
            get { return id; }
            set
            {
                // The double is compared exactly, so any tiny difference counts as a change and
                // raises the event.
                if (id != value)
                {
                    id = value;
                    this.OnPropertyChanged("ID");
                }
            }
        }

        public int Order
        {
            get { return order; }
            set
            {
                if (order != value)
                {
                    order = value;
                    this.OnPropertyChanged("Order");
                }
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

    }
}
