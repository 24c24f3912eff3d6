// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.IO;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// A file item of the project: opens in its editor, can be renamed, removed and deleted.
    /// </summary>
    [CLSCompliant(false)]
    public class FileNode : HierarchyNode
    {
        public FileNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }

        /// <summary>
        /// Full path of the file; null for a node without item.
        /// </summary>
        public override string Url
        {
            get { return ItemNode == null || ProjectMgr == null ? null : ItemNode.GetFullPathForElement(); }
        }

        public override string Caption
        {
            get { return Url == null ? string.Empty : Path.GetFileName(Url); }
        }

        public override Guid ItemTypeGuid
        {
            get { return VSConstants.GUID_ItemType_PhysicalFile; }
        }

        public override int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_ITEMNODE; }
        }

        public override string GetEditLabel()
        {
            return Caption;
        }

        /// <summary>
        /// Renames the file on disk and in the project file; fails when a file of that name exists.
        /// </summary>
        public override int SetEditLabel(string label)
        {
            if (string.IsNullOrEmpty(label) || label == Caption)
                return VSConstants.S_OK;
            if (label.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return VSConstants.E_INVALIDARG;
            string oldPath = Url;
            string newPath = Path.Combine(Path.GetDirectoryName(oldPath), label);
            if (File.Exists(newPath))
                return VSConstants.E_FAIL;
            if (File.Exists(oldPath))
                File.Move(oldPath, newPath);
            string include = ItemNode.Include;
            int slash = include.LastIndexOf('\\');
            ItemNode.Item.UnevaluatedInclude = slash < 0 ? label : include.Substring(0, slash + 1) + label;
            ProjectMgr.Save();
            ProjectMgr.OnPropertyChanged(this, (int)__VSHPROPID.VSHPROPID_Caption);
            return VSConstants.S_OK;
        }

        protected internal override DocumentManager GetDocumentManager()
        {
            return new FileDocumentManager(this);
        }

        protected internal virtual bool IsFileOnDisk(string path)
        {
            return File.Exists(path);
        }

        protected override bool CanShowDefaultIcon()
        {
            return Url != null && File.Exists(Url);
        }

        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return ItemNode != null;
        }

        protected internal override void DeleteFromStorage(string path)
        {
            if (path != null && File.Exists(path))
                File.Delete(path);
        }
    }

    /// <summary>
    /// A file shown below the file it depends on (its DependentUpon metadata); it is not renamed
    /// on its own.
    /// </summary>
    [CLSCompliant(false)]
    public class DependentFileNode : FileNode
    {
        public DependentFileNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }

        public override string GetEditLabel()
        {
            return null;
        }
    }

    /// <summary>
    /// A folder of the project, below the project folder.
    /// </summary>
    [CLSCompliant(false)]
    public class FolderNode : HierarchyNode
    {
        public FolderNode(ProjectNode root, string relativePath, ProjectElement element)
            : base(root, element)
        {
            RelativePath = (relativePath ?? string.Empty).TrimEnd('\\', '/');
        }

        /// <summary>
        /// Path relative to the project folder, with '\'.
        /// </summary>
        public string RelativePath { get; private set; }

        public override string Url
        {
            get { return Path.Combine(ProjectMgr.ProjectFolder, RelativePath.Replace('\\', Path.DirectorySeparatorChar)); }
        }

        public override string Caption
        {
            get
            {
                int slash = RelativePath.LastIndexOf('\\');
                return slash < 0 ? RelativePath : RelativePath.Substring(slash + 1);
            }
        }

        public override Guid ItemTypeGuid
        {
            get { return VSConstants.GUID_ItemType_PhysicalFolder; }
        }

        public override int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_FOLDERNODE; }
        }

        public override int SortPriority
        {
            get { return 500; }
        }

        protected override bool CanShowDefaultIcon()
        {
            return Directory.Exists(Url);
        }

        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return true;
        }

        protected internal override void DeleteFromStorage(string path)
        {
            if (path != null && Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }
}
