// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// An item of the project file (an element of an ItemGroup, e.g. &lt;Content Include="a\b.flw"/&gt;),
    /// or a virtual one that stands for a path without an element (a folder implied by its files).
    /// </summary>
    [CLSCompliant(false)]
    public class ProjectElement
    {
        /// <summary>
        /// The item element as written in the project file.
        /// </summary>
        public sealed class BuildItem
        {
            private readonly XElement element;

            internal BuildItem(XElement element)
            {
                this.element = element;
            }

            public string ItemType
            {
                get { return element.Name.LocalName; }
            }

            /// <summary>
            /// The Include attribute as written.
            /// </summary>
            public string UnevaluatedInclude
            {
                get { return (string)element.Attribute("Include"); }
                set { element.SetAttributeValue("Include", value); }
            }
        }

        private readonly ProjectNode project;
        private readonly XElement element;
        private readonly string virtualPath;

        internal ProjectElement(ProjectNode project, XElement element)
        {
            this.project = project;
            this.element = element;
        }

        /// <summary>
        /// A virtual element for the path, relative to the project folder.
        /// </summary>
        public ProjectElement(ProjectNode project, string path)
        {
            this.project = project;
            this.virtualPath = path;
        }

        /// <summary>
        /// Adds an item of the type with the path (relative to the project folder) to the project
        /// file, in the first ItemGroup that holds that type, else in a new ItemGroup.
        /// </summary>
        public ProjectElement(ProjectNode project, string itemPath, string itemType)
        {
            if (project == null)
                throw new ArgumentNullException("project");
            this.project = project;
            XElement root = project.Document.Root;
            XNamespace ns = root.Name.Namespace;
            XElement group = root.Elements(ns + "ItemGroup").FirstOrDefault(g => g.Elements(ns + itemType).Any());
            if (group == null)
            {
                group = new XElement(ns + "ItemGroup");
                root.Add(group);
            }
            element = new XElement(ns + itemType, new XAttribute("Include", itemPath));
            group.Add(element);
        }

        public bool IsVirtual
        {
            get { return element == null; }
        }

        /// <summary>
        /// The item; null for a virtual element.
        /// </summary>
        public BuildItem Item
        {
            get { return element == null ? null : new BuildItem(element); }
        }

        public string ItemName
        {
            get { return element == null ? null : element.Name.LocalName; }
        }

        /// <summary>
        /// The path relative to the project folder.
        /// </summary>
        public string Include
        {
            get { return element == null ? virtualPath : (string)element.Attribute("Include"); }
        }

        /// <summary>
        /// Value of a metadata child element (or of an attribute, as MSBuild also allows); null
        /// when missing.
        /// </summary>
        public string GetMetadata(string name)
        {
            if (element == null)
                return null;
            XElement child = element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            if (child != null)
                return child.Value;
            return (string)element.Attribute(name);
        }

        public void SetMetadata(string name, string value)
        {
            if (element == null)
                return;
            XElement child = element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            if (value == null)
            {
                if (child != null)
                    child.Remove();
            }
            else if (child != null)
                child.Value = value;
            else
                element.Add(new XElement(element.Name.Namespace + name, value));
        }

        /// <summary>
        /// Full path of the item on disk.
        /// </summary>
        public string GetFullPathForElement()
        {
            string include = (Include ?? string.Empty).Replace('\\', Path.DirectorySeparatorChar);
            return Path.GetFullPath(Path.Combine(project.ProjectFolder, include));
        }

        public void RemoveFromProjectFile()
        {
            if (element == null || element.Parent == null)
                return;
            XElement group = element.Parent;
            element.Remove();
            if (!group.HasElements)
                group.Remove();
        }
    }
}
