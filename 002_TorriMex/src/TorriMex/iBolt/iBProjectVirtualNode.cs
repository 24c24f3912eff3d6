/*
 * A hierarchy node that the project shows as a virtual folder, with a fixed caption and URL, that
 * cannot be deleted and that leaves storage untouched when asked to delete. Its icon comes from
 * the project's image list unless ImageIndex is -1, in which case the base node supplies it.
 */
using System;

using TorriMex.iBolt.NodeTypes.Flow;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Shell;

using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows;

namespace TorriMex.iBolt
{
    [CLSCompliant(false)]
    public class iBProjectVirtualNode : HierarchyNode
    {
        #region overridden methods
        public override System.Guid ItemTypeGuid
            {
                get
                {  
                    return VSConstants.GUID_ItemType_VirtualFolder;
                }
            }
        public override int MenuCommandId
        {                
                get 
                {
                    // Returned as is to the shell as this node's menu command ID.
                    return 0x0430;
                }                
            }
        public override string Caption
            {                
                get 
                {
                    return "test virtual node";
                }                
            }
        public override string Url
            {
                get
                {
                    return "MyTestURL";
                }
            }

        public iBProjectVirtualNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
            // Set at construction, so every instance reports that it has a designer.
            this.HasDesigner = true;
        }
        public override object GetIconHandle(bool open)
        {
            int imageIndex = this.ImageIndex;

            // An ImageIndex of -1 means no project image was assigned, so the base node picks the
            // icon.
            if (ImageIndex == -1)
            {
                return base.GetIconHandle(open);
            }

            return this.ProjectMgr.ImageHandler.GetIconHandle(imageIndex);
        }
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public override object GetAutomationObject()
        {
            if (ProjectMgr == null || ProjectMgr.IsClosed)
            {
                return null;
            }
            return null;
        }
        protected override NodeProperties CreatePropertiesObject()
        {
            return new NodeProperties(this);
        }
        #endregion
        #region overriden methods
        /// <summary>
        /// Empty override: a delete request leaves all files on disk as they are.
        /// </summary>
        protected internal override void DeleteFromStorage(string path)
        {
        }
        protected override bool CanShowDefaultIcon()
        {
            return true;
        }
        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            // Refuses every delete operation, whether remove from project or delete from storage.
            return false;
        } 
        #endregion
    }
}
