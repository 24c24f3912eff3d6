/*
 * A project hierarchy node with no project element behind it, which wraps any element object and
 * shows a fixed caption. Its document moniker is built from the element as mapper data. Edit runs
 * the default action, which opens that document through a VirtualNodeDocumentManager and registers
 * the resulting window frame through AddEditor. GetProperty returns the wrapped element for the
 * related-object property and reports the node as hidden.
 */
using System;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.NodeTypes
{
    [
       ComVisible(true),
       CLSCompliant(false)
]
    public class MapperNode : VirtualNodeBase
    {
        #region fields
        string caption;
        #endregion fields

        #region properties
        public Object Element { get; private set; }
        #endregion properties

        #region ctor

        /// <summary>
        /// A null project element goes to the base, so the object being edited lives only in
        /// Element.
        /// </summary>
        public MapperNode(ProjectNode root, Object element, string nodeCaption) : base(root,null)
        {
            this.Element = element;
            this.caption = nodeCaption;
        }

        #endregion ctor

        #region Abstract Methods and Properties

        public void Edit()
        {
            DoDefaultAction();
        }

        public override string Caption
        {
            get { return this.caption; }
        }
        #endregion


        protected internal override DocumentManager GetDocumentManager()
        {
            return new VirtualNodeDocumentManager(this);
        }
        
        public override string GetMkDocument()
        {
            //Get document path.
            iBMapperData mapperData = (iBMapperData)this.Element;
            // The cast throws if Element is not iBMapperData. No separator is added, so a folder
            // "src\" with StepID 7 gives "src\Mapper_7", and the folder must already end with one.
            return mapperData.ProjectSourceFolder + "Mapper_" + mapperData.StepID;
        }

        protected override void DoDefaultAction()
        {
            VirtualNodeDocumentManager manager = this.GetDocumentManager() as VirtualNodeDocumentManager;

            // Open a Text Window Frame
            Guid empty = Guid.Empty;
            IVsWindowFrame windowFrame;
            // The first two false arguments mean an existing file and no open-with dialog.
            // Guid.Empty asks for the default logical view, and the frame is shown at once before
            // being handed to AddEditor.
            manager.Open(false, false, empty, out windowFrame,
                Microsoft.VisualStudio.Project.WindowFrameShowAction.Show);

            // Register as editor
            AddEditor(windowFrame);

        }



        public override object GetProperty(int propId)
        {
            // Positive ids are read as the custom NodePropertiesIDs, while zero or negative ids
            // are read as Visual Studio __VSHPROPID values.
            if (propId > 0)
            {
                NodePropertiesIDs prop = (NodePropertiesIDs)propId;
                switch (prop)
                {
                    case NodePropertiesIDs.PROPID_RelatedObject:
                        return this.Element;

                }
            }
            else
            {
                __VSHPROPID prop = (__VSHPROPID)propId;
                switch (prop)
                {
                    
                    case __VSHPROPID.VSHPROPID_IsHiddenItem://needed for setting white document (mapper)
                        return true;

                }
            }
                
            // Any id not matched above falls through to the base implementation.
            return base.GetProperty(propId);
        }
    }
}
