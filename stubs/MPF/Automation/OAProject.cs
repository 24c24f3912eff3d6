// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Project.Automation
{
    /// <summary>
    /// Automation object of a project (ProjectNode.GetAutomationObject); items' automation
    /// objects are made from it.
    /// </summary>
    [ComVisible(true)]
    public class OAProject
    {
        public OAProject(ProjectNode project)
        {
            Project = project;
        }

        public ProjectNode Project { get; private set; }
    }
}
