using System;
using System.Runtime.Serialization;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.ToolBox
{
    /// <summary>
    /// Data carried when a toolbox item is dragged and dropped
    /// </summary>
    [Serializable]
    public class iBToolboxItemData: ISerializable
    {
        #region Members
        /// <summary>
        /// Null when the item is built with the parameterless constructor.
        /// </summary>
        private IFCDefinitionRepositoryItem _ifd = null;

        public iBToolboxItemData()
        {

        }

        public iBToolboxItemData(IFCDefinitionRepositoryItem ifcdef)
        {
            _ifd = ifcdef;
        }

        public IFCDefinitionRepositoryItem Ifd
        {
            get { return _ifd; }
            set { _ifd = value; }
        }

        #endregion 

        #region ISerializable Members
        
        /// <summary>
        /// GetObjectData writes nothing into info, so there is nothing to read back here and Ifd
        /// stays null on an instance built this way.
        /// </summary>
        internal iBToolboxItemData(SerializationInfo info, StreamingContext context)
        {
            
        }
        #region ISerializable Members

        /// <summary>
        /// Registers this item with the global factory when it is serialized.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo
        /// of the serialization.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext)
        /// for this serialization.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Instead of storing fields in info, the instance itself is handed to iBGlobalFactory.
            if (info != null)
            {
                iBGlobalFactory.setToolBoxItem(this);
            }
        }
        #endregion
        #endregion
    }
}
