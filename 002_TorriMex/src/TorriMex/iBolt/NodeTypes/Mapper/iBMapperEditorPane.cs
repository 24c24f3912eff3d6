using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.NodeTypes.Mapper
{
    /// <summary>
    /// The mapper editor of a mapper step: hosts iBMapperEditor on the step's mapper file
    /// (mapper_&lt;step id&gt;.xml in the flow's folder, as the mapper generation reads it) and
    /// is the document data the shell saves and reloads. The toolbox's schema kinds
    /// (MapperDefines.CreateMapperToolBOX) are offered to it, and the selected schema or field is
    /// shown in the Properties window.
    /// </summary>
    [ComVisible(true)]
    public sealed class iBMapperEditorPane : WindowPane, IVsPersistDocData, IVsToolboxUser
    {
        private readonly MapperNS.Mapper mapper;
        private SelectionContainer selContainer;

        public iBMapperEditorPane(Package package, iBMapperData mapperData)
            : base(package)
        {
            mapper = new MapperNS.Mapper(mapperData.ProjectSourceFolder + "mapper_" + mapperData.StepID + ".xml", mapperData);
            mapper.Load();
            ShowMapper();
        }

        private void ShowMapper()
        {
            iBMapperEditor editor = new iBMapperEditor(mapper);
            editor.onGetCurrentMapper += () => mapper;
            editor.itemSelected += obj => SelectList(new ArrayList { obj });
            Content = editor;
        }

        /// <summary>
        /// Puts the items into the selection container and tells the Properties window, as the
        /// flow pane does.
        /// </summary>
        public void SelectList(ArrayList list)
        {
            if (selContainer == null)
            {
                selContainer = new SelectionContainer(true, false);
            }

            selContainer.SelectableObjects = list;
            selContainer.SelectedObjects = list;
            ITrackSelection track = (ITrackSelection)GetService(typeof(ITrackSelection));
            if (track != null)
            {
                track.OnSelectChange(selContainer);
            }
        }

        #region IVsToolboxUser

        /// <summary>
        /// S_OK only for the schema kinds of the mapper's toolbox; dragging one puts its schema in
        /// MapperDefines.schemaDragged, which the mapper adds on the drop.
        /// </summary>
        public int IsSupported(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            OleDataObject oleDO = new OleDataObject(pDO);
            if (oleDO.GetDataPresent(typeof(ToolBox.IBMapperToolBox)))
                return VSConstants.S_OK;
            else
                return VSConstants.S_FALSE;
        }

        public int ItemPicked(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            return VSConstants.S_OK;
        }

        #endregion

        #region IVsPersistDocData

        public int GetGuidEditorType(out Guid pClassID)
        {
            pClassID = iBGuids.guidMapperEditorFactory;
            return VSConstants.S_OK;
        }

        public int IsDocDataDirty(out int pfDirty)
        {
            pfDirty = mapper.isDirty ? 1 : 0;
            return VSConstants.S_OK;
        }

        public int SetUntitledDocPath(string pszDocDataPath)
        {
            return VSConstants.S_OK;
        }

        public int LoadDocData(string pszMkDocument)
        {
            mapper.Load();
            ShowMapper();
            return VSConstants.S_OK;
        }

        public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pbstrMkDocumentNew = null;
            pfSaveCanceled = 0;
            mapper.Save();
            return VSConstants.S_OK;
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }

        public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }

        public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            return VSConstants.S_OK;
        }

        public int IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 1;
            return VSConstants.S_OK;
        }

        public int ReloadDocData(uint grfFlags)
        {
            return LoadDocData(mapper.MapperFileName);
        }

        #endregion
    }
}
