using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Resources;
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

        /// <summary>
        /// The items added for the project loaded last; a project loaded next replaces them.
        /// </summary>
        private static readonly List<OleDataObject> componentItems = new List<OleDataObject>();

        /// <summary>
        /// Adds one toolbox item per component definition of the project (Component.ibr), carrying
        /// it as the flow editor takes it on a drop. The toolbox does not keep them, so this runs
        /// on every project load.
        /// </summary>
        public static void CreateComponentToolBox(IVsToolbox toolbox, iBProjectNode project)
        {
            foreach (OleDataObject item in componentItems)
                toolbox.RemoveItem(item);
            componentItems.Clear();
            foreach (IFCDefinitionRepositoryItem component in new ComponentListDataProvider(new CommonDataProvider(project, null, null)).GetList())
            {
                OleDataObject outData = new OleDataObject();
                outData.SetData(typeof(iBToolboxItemData), new iBToolboxItemData(component));
                TBXITEMINFO[] TBXItemInfo = new TBXITEMINFO[1];
                TBXItemInfo[0].bstrText = component.Name;
                TBXItemInfo[0].dwFlags = (uint)__TBXITEMINFOFLAGS.TBXIF_DONTPERSIST;
                ErrorHandler.ThrowOnFailure(toolbox.AddItem(outData, TBXItemInfo, iBResource.Components));
                componentItems.Add(outData);
            }
        }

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
