/*
 * An abstract base for hierarchy nodes that are not files in the project. These nodes report the
 * physical-file item type and use the item context menu. Their Url is the caption each subclass
 * supplies, and they always refuse deletion. The constructor caches the project package, and
 * AddEditor uses it to register the window behind an opened frame. Subclasses therefore open a
 * frame first and then pass it to AddEditor.
 */
using System;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;

namespace TorriMex.iBolt.NodeTypes
{
    [CLSCompliant(false)]
    public abstract class VirtualNodeBase : HierarchyNode
    {
        #region fields
        /// <summary>
        /// Cached by the constructor and used only by AddEditor.
        /// </summary>
        iBProjectPackage package;
        #endregion fields

        #region Abstract Methods and Properties
        public abstract override string Caption
        {
            get;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets a type unique guid that defines the kind of node (physical file)
        /// </summary>
        public override Guid ItemTypeGuid
        {
            // The physical-file item type is reported even though no file stands behind the node.
            get { return VSConstants.GUID_ItemType_PhysicalFile; }
        }
        public override int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_ITEMNODE; }
        }
        public override string Url
        {
            get
            {
                // Url mirrors Caption, so two nodes with the same caption report the same Url.
                return Caption;
            }
        }


       

        #endregion properties

        #region ctor
        /// <summary>
        /// Constructor of the VirtualNodeBase
        /// </summary>
        public VirtualNodeBase(ProjectNode root, Microsoft.VisualStudio.Project.ProjectElement element) : base(root,element)
        {
            // The package cast on the next line throws InvalidCastException if the project's
            // package is not an iBProjectPackage.
            this.HasDesigner = true;
            package = (iBProjectPackage)this.ProjectMgr.Package;
        }
        #endregion ctor

        #region overridden methods
        protected override NodeProperties CreatePropertiesObject()
        {
            NodeProperties nodeProperties = new NodeProperties(this);
            return nodeProperties;
        }
        /// <summary>
        /// Gets the icon handle of for the node.
        /// </summary>
        public override object GetIconHandle(bool open)
        {
            // An index of -1 means the project image list holds no image for this node, so the
            // base default icon is used.
            int index = this.ImageIndex;
            if (-1 == index)
            {
                return base.GetIconHandle(open);
            }
            // Any other index selects the icon from the project's ImageHandler.
            return base.ProjectMgr.ImageHandler.GetIconHandle(index);
        }

        public override object GetAutomationObject()
        {
            if (this.ProjectMgr == null || this.ProjectMgr.IsClosed)
            {
                return null;
            }
            return null;
        }

        protected internal override void DeleteFromStorage(string path)
        {
            
        }


        /// <summary>
        /// Returning true allows the default icon whenever no specific image is set.
        /// </summary>
        protected override bool CanShowDefaultIcon()
        {
            return true;
        }


        #region helpers
        /// <summary>
        /// The Delete command of the Edit menu.
        /// </summary>
        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            // Cannot delete virtual node
            return false;
        }


        /// <summary>
        /// Reads the frame's extensibility window object and casts it to an EnvDTE.Window, which
        /// throws if it is another type. The window and its frame are then passed to the cached
        /// package.
        /// </summary>
        protected virtual void AddEditor(IVsWindowFrame frame)
        {
            object docView;
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_ExtWindowObject, out docView);
            EnvDTE.Window window = (EnvDTE.Window)docView;
            package.AddWindow(window, frame);
          
        }


        #endregion helpers

        #endregion overridden methods
    }
}
