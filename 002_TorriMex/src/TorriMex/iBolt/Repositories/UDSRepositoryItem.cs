/*
 * Models a user-defined structure as a list of fields, serialized as Field elements inside a
 * Fields element, and builds it by building each field in turn.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;

using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Repositories 
{
	public class UDSRepositoryItem : RepositoryBaseItem, IBuildable 
	{
        #region private properties
        private List<UDSRepositoryField> udsFieldList;
        #endregion

        #region properties
        [XmlIgnore]
        public override RepositoryType Type { get { return RepositoryType.UDS; } }
		
        [XmlArrayItem("Field")]
        [XmlArray("Fields")]
        public List<UDSRepositoryField> UDSFieldList 
		{
            get { return this.udsFieldList; }
            set { this.udsFieldList = value; OnPropertyChanged("UDSFieldList"); }
		}
        #endregion

        /// <summary>
        /// Re-raises a child's property change on this item under the same property name.
        /// </summary>
        private void subclass_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        #region IBuildable
        /// <summary>
        /// Builds fields in list order and stops at the first one that returns false or throws; a
        /// thrown message is shown before returning false, and later fields are not built.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            foreach (UDSRepositoryField udsField in this.udsFieldList)
            {
                try
                {
                    if (!udsField.Build(dataProvider))
                        return false;
                }
                catch (Exception ex)
                {
                    iBMessageBox.ErrorMessage(ex.Message);
                    return false;
                }
            }

            return true;
        }
        #endregion
    }
}
