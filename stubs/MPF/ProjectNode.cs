// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project.Automation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Root of a project's tree. It reads the project file (MSBuild XML: PropertyGroup
    /// properties, ItemGroup items) into folder, file and dependent-file nodes, writes back every
    /// change, adds items cloned from templates, and answers the shell for all its nodes
    /// (ProjectNode.Hierarchy.cs).
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public abstract partial class ProjectNode : HierarchyNode, IVsGetCfgProvider
    {
        private const string DependentUpon = "DependentUpon";
        private static readonly Regex ConfigurationCondition = new Regex(@"'\$\(Configuration\)(\|\$\(Platform\))?'\s*==\s*'([^'|]+)(?:\|([^']+))?", RegexOptions.IgnoreCase);

        private readonly Dictionary<uint, HierarchyNode> itemIds = new Dictionary<uint, HierarchyNode>();
        private uint nextItemId = 1;
        private string fileName;
        private XDocument document;
        private ImageHandler imageHandler;
        private OAProject automationObject;
        private ConfigProvider configProvider;

        protected ProjectNode()
        {
            ProjectMgr = this;
            ID = VSConstants.VSITEMID_ROOT;
        }

        #region properties

        public ProjectPackage Package { get; set; }

        /// <summary>
        /// The shell's services, once the project is sited.
        /// </summary>
        public ServiceProvider Site { get; private set; }

        internal IOleServiceProvider OleSite { get; private set; }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Set once the solution has opened the project.
        /// </summary>
        public bool IsProjectOpened { get; private set; }

        /// <summary>
        /// Full path of the project file.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }

        public string ProjectFolder
        {
            get { return fileName == null ? null : Path.GetDirectoryName(fileName); }
        }

        public Guid ProjectIDGuid { get; set; }

        internal XDocument Document
        {
            get { return document; }
        }

        public ImageHandler ImageHandler
        {
            get { return imageHandler ?? (imageHandler = new ImageHandler()); }
            protected set { imageHandler = value; }
        }

        public override string Caption
        {
            get { return fileName == null ? string.Empty : Path.GetFileNameWithoutExtension(fileName); }
        }

        public override string Url
        {
            get { return fileName; }
        }

        public override int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_PROJNODE; }
        }

        /// <summary>
        /// Names of the configurations: the default Configuration property (Debug when the file
        /// has none), then those the project file has conditioned PropertyGroups for.
        /// </summary>
        public IList<string> ConfigurationNames
        {
            get
            {
                IEnumerable<string> conditioned = PropertyGroups()
                    .Select(g => (string)g.Attribute("Condition"))
                    .Where(c => c != null)
                    .Select(c => ConfigurationCondition.Match(c))
                    .Where(m => m.Success)
                    .Select(m => m.Groups[2].Value.Trim());
                return new[] { GetProjectProperty("Configuration", false) ?? "Debug" }
                    .Concat(conditioned)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
        }

        /// <summary>
        /// Names of the platforms the project file's conditioned PropertyGroups name, as the shell
        /// names them ("AnyCPU" is "Any CPU"); "Any CPU" when the file names none.
        /// </summary>
        public IList<string> PlatformNames
        {
            get
            {
                List<string> platforms = PropertyGroups()
                    .Select(g => ConfigurationCondition.Match((string)g.Attribute("Condition") ?? string.Empty))
                    .Where(m => m.Groups[3].Success)
                    .Select(m => string.Equals(m.Groups[3].Value.Trim(), "AnyCPU", StringComparison.OrdinalIgnoreCase) ? "Any CPU" : m.Groups[3].Value.Trim())
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
                return platforms.Count > 0 ? platforms : new List<string> { "Any CPU" };
            }
        }

        #endregion

        #region item ids

        internal uint AddItemId(HierarchyNode node)
        {
            uint id = nextItemId++;
            itemIds[id] = node;
            return id;
        }

        internal void RemoveItemId(HierarchyNode node)
        {
            itemIds.Remove(node.ID);
        }

        /// <summary>
        /// The node with the item id (this for VSITEMID_ROOT); null when there is none.
        /// </summary>
        public HierarchyNode NodeFromItemId(uint itemId)
        {
            if (itemId == VSConstants.VSITEMID_ROOT)
                return this;
            HierarchyNode node;
            itemIds.TryGetValue(itemId, out node);
            return node;
        }

        #endregion

        #region project file

        /// <summary>
        /// Opens the project file; with CPF_CLONEFILE in flags, fileName is a template copied to
        /// location\name first.
        /// </summary>
        public virtual void Load(string fileName, string location, string name, uint flags, ref Guid iidProject, out int canceled)
        {
            canceled = 0;
            string path = fileName;
            if ((flags & (uint)__VSCREATEPROJFLAGS.CPF_CLONEFILE) != 0)
            {
                string extension = Path.GetExtension(fileName);
                string target = name.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? name : name + extension;
                path = Path.Combine(location, target);
                Directory.CreateDirectory(location);
                File.Copy(fileName, path, false);
            }
            this.fileName = Path.GetFullPath(path);
            Reload();
        }

        /// <summary>
        /// Reads the project file and builds the tree of its items again.
        /// </summary>
        protected virtual void Reload()
        {
            document = XDocument.Load(fileName);
            while (FirstChild != null)
                RemoveChild(FirstChild);
            itemIds.Clear();

            Guid guid;
            ProjectIDGuid = Guid.TryParse(GetProjectProperty("ProjectGuid", false), out guid) ? guid : Guid.NewGuid();

            XNamespace ns = document.Root.Name.Namespace;
            List<ProjectElement> dependents = new List<ProjectElement>();
            foreach (XElement item in document.Root.Elements(ns + "ItemGroup").Elements().ToList())
            {
                if (item.Attribute("Include") == null || item.Name.LocalName.EndsWith("Reference", StringComparison.Ordinal))
                    continue;
                ProjectElement element = new ProjectElement(this, item);
                if (item.Name.LocalName == "Folder")
                    CreateFolderNodes(element.Include.TrimEnd('\\', '/'), element);
                else if (element.GetMetadata(DependentUpon) != null)
                    dependents.Add(element);
                else
                    CreateFolderNodes(FolderOfInclude(element.Include), null).AddChild(CreateFileNode(element));
            }

            // A dependent goes below the file it depends on, which may be a dependent too.
            while (dependents.Count > 0)
            {
                int before = dependents.Count;
                foreach (ProjectElement element in dependents.ToList())
                {
                    // DependentUpon holds the Include of the file depended on (the project build matches it
                    // against the BP item's ItemSpec).
                    string parentPath = Path.Combine(ProjectFolder, element.GetMetadata(DependentUpon).Replace('\\', Path.DirectorySeparatorChar));
                    FileNode parent = FindFileNode(parentPath);
                    if (parent != null)
                    {
                        parent.AddChild(CreateDependentFileNode(element));
                        dependents.Remove(element);
                    }
                }
                if (dependents.Count == before)
                {
                    // The files they depend on are not in the project: show them as plain files.
                    foreach (ProjectElement element in dependents)
                        CreateFolderNodes(FolderOfInclude(element.Include), null).AddChild(CreateFileNode(element));
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the project file.
        /// </summary>
        public virtual void Save()
        {
            if (document != null && fileName != null)
                document.Save(fileName);
        }

        private IEnumerable<XElement> PropertyGroups()
        {
            if (document == null)
                return Enumerable.Empty<XElement>();
            return document.Root.Elements(document.Root.Name.Namespace + "PropertyGroup");
        }

        /// <summary>
        /// The property's value as written, from a PropertyGroup without condition first; null
        /// when the project file has no such property. Nothing is cached, so resetCache changes
        /// nothing.
        /// </summary>
        public virtual string GetProjectProperty(string propertyName, bool resetCache)
        {
            XElement property = PropertyGroups()
                .OrderBy(g => g.Attribute("Condition") != null)
                .SelectMany(g => g.Elements(g.Name.Namespace + propertyName))
                .FirstOrDefault();
            return property == null ? null : property.Value;
        }

        /// <summary>
        /// Sets the property in the first PropertyGroup without condition and saves the file.
        /// </summary>
        public virtual void SetProjectProperty(string propertyName, string propertyValue)
        {
            XNamespace ns = document.Root.Name.Namespace;
            XElement group = PropertyGroups().FirstOrDefault(g => g.Attribute("Condition") == null);
            if (group == null)
            {
                group = new XElement(ns + "PropertyGroup");
                document.Root.AddFirst(group);
            }
            XElement property = group.Element(ns + propertyName);
            if (property == null)
                group.Add(new XElement(ns + propertyName, propertyValue ?? string.Empty));
            else
                property.Value = propertyValue ?? string.Empty;
            Save();
        }

        /// <summary>
        /// Runs the target of the project file; false when the build failed. The configurations
        /// (ProjectConfig) run it for the solution's Build, Rebuild and Clean.
        /// </summary>
        public abstract bool Build(string target);

        #endregion

        #region nodes

        protected internal virtual FileNode CreateFileNode(ProjectElement item)
        {
            return new FileNode(this, item);
        }

        protected internal virtual DependentFileNode CreateDependentFileNode(ProjectElement item)
        {
            return new DependentFileNode(this, item);
        }

        protected internal virtual FolderNode CreateFolderNode(string path, ProjectElement element)
        {
            return new FolderNode(this, path, element);
        }

        private static string FolderOfInclude(string include)
        {
            int slash = include.Replace('/', '\\').LastIndexOf('\\');
            return slash < 0 ? string.Empty : include.Substring(0, slash);
        }

        /// <summary>
        /// The folder node for the path (relative to the project folder), made with its parents
        /// when missing; the project itself for an empty path.
        /// </summary>
        protected HierarchyNode CreateFolderNodes(string relativePath, ProjectElement element)
        {
            HierarchyNode parent = this;
            string[] parts = (relativePath ?? string.Empty).Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            string path = string.Empty;
            for (int i = 0; i < parts.Length; i++)
            {
                path = path.Length == 0 ? parts[i] : path + "\\" + parts[i];
                FolderNode folder = null;
                for (HierarchyNode n = parent.FirstChild; n != null && folder == null; n = n.NextSibling)
                {
                    FolderNode candidate = n as FolderNode;
                    if (candidate != null && string.Equals(candidate.RelativePath, path, StringComparison.OrdinalIgnoreCase))
                        folder = candidate;
                }
                if (folder == null)
                {
                    folder = CreateFolderNode(path, i == parts.Length - 1 && element != null ? element : new ProjectElement(this, path));
                    parent.AddChild(folder);
                }
                parent = folder;
            }
            return parent;
        }

        private FileNode FindFileNode(string fullPath)
        {
            List<FileNode> files = new List<FileNode>();
            FindNodesOfType(files);
            string wanted = Path.GetFullPath(fullPath);
            return files.FirstOrDefault(f => string.Equals(f.Url, wanted, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Include path of a file: relative to the project folder when inside it, with '\'.
        /// </summary>
        private string MakeInclude(string path)
        {
            string full = Path.GetFullPath(path);
            string folder = ProjectFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (full.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                full = full.Substring(folder.Length);
            return full.Replace(Path.DirectorySeparatorChar, '\\');
        }

        /// <summary>
        /// Adds files below the node with the item id: the template cloned (VSADDITEMOP_CLONEFILE,
        /// a .vstemplate or a plain file, named after pszItemName) or the given files
        /// (VSADDITEMOP_OPENFILE copies them into the folder, VSADDITEMOP_LINKTOFILE adds them where
        /// they are). Below a file node the new files depend on that file. The first new file is
        /// opened when cFilesToOpen is not zero.
        /// </summary>
        public virtual int AddItem(uint itemIdLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, VSADDRESULT[] pResult)
        {
            if (pResult != null && pResult.Length > 0)
                pResult[0] = VSADDRESULT.ADDRESULT_Failure;
            HierarchyNode location = NodeFromItemId(itemIdLoc);
            if (location == null || rgpszFilesToOpen == null || rgpszFilesToOpen.Length == 0)
                return VSConstants.E_INVALIDARG;
            FileNode owner = location as FileNode;
            string folder = owner != null ? Path.GetDirectoryName(owner.Url) : location == this ? ProjectFolder : location.Url;

            List<string> files = new List<string>();
            switch (dwAddItemOperation)
            {
                case VSADDITEMOPERATION.VSADDITEMOP_CLONEFILE:
                    files.AddRange(CloneTemplate(rgpszFilesToOpen[0], folder, pszItemName));
                    break;
                case VSADDITEMOPERATION.VSADDITEMOP_OPENFILE:
                    foreach (string file in rgpszFilesToOpen)
                    {
                        string target = Path.Combine(folder, Path.GetFileName(file));
                        if (!string.Equals(Path.GetFullPath(file), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
                            File.Copy(file, target, true);
                        files.Add(target);
                    }
                    break;
                case VSADDITEMOPERATION.VSADDITEMOP_LINKTOFILE:
                    files.AddRange(rgpszFilesToOpen);
                    break;
                default:
                    return VSConstants.E_NOTIMPL;
            }

            HierarchyNode first = null;
            foreach (string file in files)
            {
                HierarchyNode node = AddNewFileNodeToHierarchy(location, file);
                first = first ?? node;
            }
            Save();
            if (pResult != null && pResult.Length > 0)
                pResult[0] = VSADDRESULT.ADDRESULT_Success;
            if (cFilesToOpen > 0 && first != null && Site != null)
                first.RunDefaultAction();
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Adds the file to the project file as a Content item and its node below the parent;
        /// below a file node the new file depends on that file (DependentUpon: its Include).
        /// </summary>
        protected virtual HierarchyNode AddNewFileNodeToHierarchy(HierarchyNode parentNode, string fileName)
        {
            ProjectElement element = new ProjectElement(this, MakeInclude(fileName), "Content");
            FileNode owner = parentNode as FileNode;
            HierarchyNode node;
            if (owner != null)
            {
                element.SetMetadata(DependentUpon, MakeInclude(owner.Url));
                node = CreateDependentFileNode(element);
            }
            else
                node = CreateFileNode(element);
            parentNode.AddChild(node);
            return node;
        }

        /// <summary>
        /// Copies the template into the folder and returns the new files. A .vstemplate gives its
        /// ProjectItem files ($fileinputname$ in TargetFileName and, with ReplaceParameters, in the
        /// text becomes the item name, $safeitemname$ the item name with '_' for each character
        /// that is no letter, digit or '_'; an item without TargetFileName takes the item name if
        /// it is the first); any other file is copied under the item name. A number is added to the
        /// item name when the first file exists already.
        /// </summary>
        private static List<string> CloneTemplate(string template, string folder, string itemName)
        {
            string baseName = Path.GetFileNameWithoutExtension(itemName);
            List<string> created = new List<string>();
            Directory.CreateDirectory(folder);
            if (!template.EndsWith(".vstemplate", StringComparison.OrdinalIgnoreCase))
            {
                string extension = Path.HasExtension(itemName) ? Path.GetExtension(itemName) : Path.GetExtension(template);
                string name = baseName;
                for (int i = 1; File.Exists(Path.Combine(folder, name + extension)); i++)
                    name = baseName + i;
                string target = Path.Combine(folder, name + extension);
                File.Copy(template, target);
                created.Add(target);
                return created;
            }

            string templateFolder = Path.GetDirectoryName(template);
            List<XElement> items = XDocument.Load(template).Descendants().Where(e => e.Name.LocalName == "ProjectItem").ToList();
            Func<XElement, string, string> targetName = (item, name) =>
            {
                string pattern = (string)item.Attribute("TargetFileName")
                    ?? (item == items[0] ? "$fileinputname$" + Path.GetExtension(item.Value.Trim()) : item.Value.Trim());
                return pattern.Replace("$fileinputname$", name).Replace("$safeitemname$", Regex.Replace(name, @"\W", "_"))
                    .Replace('\\', Path.DirectorySeparatorChar);
            };
            string itemBase = baseName;
            for (int i = 1; items.Count > 0 && File.Exists(Path.Combine(folder, targetName(items[0], itemBase))); i++)
                itemBase = baseName + i;

            foreach (XElement item in items)
            {
                string source = Path.Combine(templateFolder, item.Value.Trim().Replace('\\', Path.DirectorySeparatorChar));
                string target = Path.Combine(folder, targetName(item, itemBase));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (string.Equals((string)item.Attribute("ReplaceParameters"), "true", StringComparison.OrdinalIgnoreCase))
                {
                    string text = File.ReadAllText(source)
                        .Replace("$fileinputname$", itemBase)
                        .Replace("$safeitemname$", Regex.Replace(itemBase, @"\W", "_"))
                        .Replace("$itemname$", itemBase);
                    File.WriteAllText(target, text);
                }
                else
                    File.Copy(source, target);
                created.Add(target);
            }
            return created;
        }

        #endregion

        #region events of the project

        /// <summary>
        /// Called before a document of the project is opened.
        /// </summary>
        public virtual void OnOpenItem(string fullPathToSourceFile)
        {
        }

        protected internal virtual void OnAfterProjectOpen(bool added)
        {
            IsProjectOpened = true;
        }

        protected internal virtual void OnBeforeProjectClose(bool removed)
        {
            IsProjectOpened = false;
        }

        #endregion

        public override object GetAutomationObject()
        {
            return automationObject ?? (automationObject = new OAProject(this));
        }

        protected override bool CanShowDefaultIcon()
        {
            return fileName != null && File.Exists(fileName);
        }

        public override object GetProperty(int propId)
        {
            switch ((__VSHPROPID)propId)
            {
                case __VSHPROPID.VSHPROPID_ProjectDir:
                    return ProjectFolder;
                case __VSHPROPID.VSHPROPID_ProjectName:
                    return Caption;
                case __VSHPROPID.VSHPROPID_ParentHierarchy:
                case __VSHPROPID.VSHPROPID_ParentHierarchyItemid:
                    object value;
                    return shellProperties.TryGetValue(propId, out value) ? value : null;
            }
            return base.GetProperty(propId);
        }

        public override int SetProperty(int propid, object value)
        {
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_ParentHierarchy:
                case __VSHPROPID.VSHPROPID_ParentHierarchyItemid:
                    shellProperties[propid] = value;
                    return VSConstants.S_OK;
            }
            return base.SetProperty(propid, value);
        }

        /// <summary>
        /// The configurations of the project file, as ProjectConfig objects.
        /// </summary>
        public virtual int GetCfgProvider(out IVsCfgProvider pCfgProvider)
        {
            pCfgProvider = configProvider ?? (configProvider = new ConfigProvider(this));
            return VSConstants.S_OK;
        }
    }
}
