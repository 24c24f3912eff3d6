using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorriMex.iBolt.NodeTypes.FileManagerNode
{
    /// <summary>
    /// One grid row for a clashing resource. It is either overwritten, or created under the name
    /// held in CreateAs, which must not be empty.
    /// </summary>
    public class ResourceDuplicateItem :  IEquatable<ResourceDuplicateItem>, IEditableObject, INotifyPropertyChanged, IDataErrorInfo
    {
        public static List<string> takenResousesNames;
        /// <summary>
        /// These static events are shared by all items. RaiseError and DroppError invoke them
        /// without a null check, so a handler must be attached first.
        /// </summary>
        public static event EventHandler ErrorOccured;
        public static event EventHandler ErrorDropped;

        private string elementID;
        private string resourceName;
        private ResourceDuplicateItem backupCopy = null;
        private bool inEdit = false;
        #region implement "IEquatable<ResourceDuplicateItem>"
        public ResourceDuplicateItem(string elementid, string resourceName)
        {
            this.elementID = elementid;
            this.ResourceName = resourceName;
            // CreateAs is left null here, so a new item reports CreateAs as invalid until a name
            // is entered.
            this.Overwrite = false;
        }

        public bool Overwrite { get; set; }

        public string ResourceName { get; private set; }
        
        /// <summary>
        /// holds the new name for ResourceName variable, if user decides to create resource instead of overwrite
        /// </summary>
        public string CreateAs 
        {
            get
            {
                // CreateAs is kept in the resourceName field, which is separate from the
                // ResourceName property; changing one never changes the other.
                return this.resourceName;
            }
            set
            {
                // Unchanged values raise no PropertyChanged.
                if (this.resourceName == value)
                {
                    return;
                }
                this.resourceName = value;
                OnPropertyChanged("CreateAs");
            }                
        }

        public void RaiseError()
        {
            ResourceDuplicateItem.ErrorOccured(this, null);
        }

        public void DroppError()
        {
            ResourceDuplicateItem.ErrorDropped(this, null);
        }

        /// <summary>
        /// Equality uses only elementID and ResourceName; Overwrite and CreateAs are ignored.
        /// elementID must not be null.
        /// </summary>
        public bool Equals(ResourceDuplicateItem other)
        {
            //Check whether the compared object is null. 
            if (Object.ReferenceEquals(other, null)) return false;

            //Check whether the compared object references the same data. 
            if (Object.ReferenceEquals(this, other)) return true;

            //Check whether the items' properties are equal.
            return this.elementID.Equals(other.elementID) && this.ResourceName.Equals(other.ResourceName);
        }

        /// <summary>
        /// Combines the same two fields as Equals, so equal items share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            //Get hash code for the ResourceName field if it is not null.
            int hashResourceName = ResourceName == null ? 0 : ResourceName.GetHashCode();

            //Get hash code for the elementID field.
            int hashCompany = elementID.GetHashCode();

            //Calculate the hash code for the item.
            return hashResourceName ^ hashCompany;
        }


        #endregion implement "IEquatable<ResourceDuplicateItem>"

        public string GetElementID()
        {
            return this.elementID;
        }

        #region implement "IEditableObject"
        public void BeginEdit()
        {
            // Repeated BeginEdit calls keep the first snapshot, so a cancel returns to the state
            // before the first call.
            if (this.inEdit)
            {
                return;
            }
            this.inEdit = true;
            // A shallow copy is enough, because the values restored are strings and a bool.
            this.backupCopy = this.MemberwiseClone() as ResourceDuplicateItem;

        }

        public void CancelEdit()
        {
            if (!this.inEdit)
            {
                return;
            }
            this.inEdit = false;
            this.Overwrite = this.backupCopy.Overwrite;
            this.ResourceName = this.backupCopy.ResourceName;
            // CreateAs is restored through its setter, so bound views are told of the change.
            this.CreateAs = this.backupCopy.CreateAs;
        }

        public void EndEdit()
        {
            if (!this.inEdit)
            {
                return;
            }
            // Committing only drops the snapshot, since the edits already sit in the fields.
            this.inEdit = false;
            this.backupCopy = null;
        }


        #endregion implement "IEditableObject"

        #region implement "PropertyChanged"
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion implement "PropertyChanged"

        #region Implementation of "IDataErrorInfo"
        public string Error
        {
            // An empty string means no object-level error, so only the per-column check applies.
            get
            {
                //Never called in .Net 3.5, should remain empty string for .Net 4.0
                return string.Empty;
            }
        }

        /// <summary>
        /// the escence of 'data error info'.
        /// basically validation of CreateAs field.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public string this[string columnName]
        {
            get
            {
                string result = null;

                // Only CreateAs is validated. Any other column returns null, which counts as
                // valid, while an empty or null CreateAs returns a message that marks the cell
                // invalid.
                if (columnName == "CreateAs")
                {
                    if ((this.CreateAs == "") || (this.CreateAs == null))
                        result = "Fuck you WPF";
                }
                return result;
            }
        }
        #endregion Implementation of "IDataErrorInfo"

    }
}
