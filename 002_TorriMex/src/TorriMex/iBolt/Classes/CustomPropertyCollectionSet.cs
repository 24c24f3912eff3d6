/*
 * Groups CustomPropertyCollection objects under one main resource name and ID in the
 * CollectionBase list: Add appends, the indexer casts each stored item back, and ToArray copies
 * the list into a typed array.
 */
using System;
using System.Collections;

namespace TorriMex.iBolt.Classes
{
    public class CustomPropertyCollectionSet : CollectionBase
    {
        #region member vars
        private string _Main_RC_Name;
        private string _Main_RC_ID;
        #endregion
        #region properties
        public string Main_RC_Name
        {
            get { return _Main_RC_Name; }
            set { _Main_RC_Name = value; }
        }

        public string Main_RC_ID
        {
            get { return _Main_RC_ID; }
            set { _Main_RC_ID = value; }
        }
        #endregion

        /// <summary>
        /// CustomPropertyCollectionSet Constructor
        /// </summary>

        public CustomPropertyCollectionSet(string name, string id)
        {
            // The name and ID are only stored here; nothing checks them against the Main_RC_ID or
            // Main_Resource_Name of collections added later.
            _Main_RC_Name = name;
            _Main_RC_ID = id;
        }




        /// <summary>
        /// Add new CustomPropertyCollection to collection
        /// </summary>
        /// <param name="value">CustomProperyCollection</param>
        /// <returns>index</returns>
        public virtual int Add(Classes.CustomPropertyCollection value)
        {
            return (List.Add(value));
        }


        /// <summary>
        /// get the CustomPropertyCollection on Index
        /// </summary>
        public virtual Classes.CustomPropertyCollection this[int index]
        {
            // An index outside 0..Count-1 makes the list throw ArgumentOutOfRangeException, and an
            // item of another type fails the cast with InvalidCastException.
            get { return (Classes.CustomPropertyCollection)List[index]; }
            set { List[index] = value; }
        }



        /// <summary>
        /// convert the CustomPropertyCollectionSet to Arrary
        /// </summary>
        /// <returns>object</returns>
        public virtual object ToArray()
        {
            ArrayList customProps = new ArrayList();
            // Copying through an ArrayList lets ToArray(Type) build a CustomPropertyCollection[],
            // which is returned typed as object; an empty set gives a zero-length array.
            customProps.AddRange(List);
            return customProps.ToArray(typeof(Classes.CustomPropertyCollection));
        }
    }
}
