/*
 * Adapts a tree of ResourceNode items to the IVisualTreeManager contract by supplying captions,
 * icon indices, context menus and properties for nodes, and turns tree commands and edits into
 * events. Add, rename and delete actions work through the IGuiTree assigned to GuiTree and then
 * raise OnAddNode, OnNodeReName or OnNodeDelete, so subscribers can update the backing data. The
 * save and load dialogs raise SaveTreeData or TreeChanged instead. GuiTree must be set before a
 * node can be added, and resourceFilePath is shared by the load window, the resource tool window
 * and the name check.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using TorriMex.Common.VisualStudio.Tree;
using System.Windows.Forms;
using System.Windows;
using TorriMex.iBolt.RcToolWindow;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using TorriMex.iBolt.Controls;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utility;
using static TorriMex.iBolt.Classes.CommonTypes;

namespace TorriMex.iBolt.Classes
{
    public class VisualTreeManager : IVisualTreeManager
    {
        #region Events
        public event EventHandler SaveTreeData;
        public event EventHandler OnAddNode;
        public event EventHandler TreeChanged;
        public event EventHandler OnNodeDelete;
        public event EventHandler OnNodeReName;
        #endregion
        /// <summary>
        /// Stores the root whose children are searched for category nodes when a resource is added,
        /// the resource settings file path, and the package used to find the tool window.
        /// </summary>
        public VisualTreeManager(ITreeNodeData rootItem, string resourceFilePath, iBProjectPackage pkg)
        {
            _RootItem = rootItem;
            this.resourceFilePath = resourceFilePath;
            _Package = pkg;
            
        }
        private ITreeNodeData _RootItem { get; set; }

        /// <summary>
        /// Menu for the tree as a whole: command set menuGuiId1 with menu 4128, built anew on each
        /// read.
        /// </summary>
        public ContextMenuId ContextMenuId
        {
            get {
                ContextMenuId cmdId = new ContextMenuId()
                    {
                        ClsidActive = menuGuiId1,
                        MenuId = 4128
                    };
                return cmdId;
            }
        }

        public bool ExpandedByDefault
        {
            get { return false; }
        }

        public string GetCaption(ITreeNodeData treeNodeData)
        {
            return (treeNodeData as ResourceNode).Text;
        }

        /// <summary>
        /// Parses the caption as an integer, and a caption that is not a number leaves res at 0.
        /// Captions below 4, including text such as "Strings", get icon 0, while numbers from 4 up,
        /// such as "7", get icon 1.
        /// </summary>
        public int GetIconIndex(ITreeNodeData treeNodeData)
        {
            int res = 0;
            int.TryParse((treeNodeData as ResourceNode).Text, out res);
            if(res< 4)
                return 0;
         
            return 1;
        }

        /// <summary>
        /// Chooses the menu by node type: instances get menu 264 from menuGuiId1, categories get
        /// menu 1072 from menuGuiId, and any other type gets null.
        /// </summary>
        public ContextMenuId GetNodeContextMenuId(ITreeNodeData treeNodeData)
        {
            bool isDefault = ((((treeNodeData as IIBoltTreeNodeData).DataContext) as iBResourceMainDef).IsDefault);
            var nt = (treeNodeData as ResourceNode).NodeType;
            switch (nt)
            {
                    
                case (RcNodeType.Instance):
                {
                    ContextMenuId cmdID = new ContextMenuId()
                    {
                    ClsidActive = menuGuiId1,
                    MenuId = 264
                    };
                   return cmdID;
                }

                    
                case (RcNodeType.Category):
                    {
                        ContextMenuId cmdID1 = new ContextMenuId()
                        {
                             ClsidActive = menuGuiId,
                            MenuId = 1072
                        };
                        return cmdID1;
                    }
                default:
                    return null;
            }
        }
        public object GetProperties(ITreeNodeData treeNodeData)
        {
            return ( treeNodeData as IIBoltTreeNodeData).NodeProperties;
        }

        public ImageList ImageList
        {
            get 
            {
                return imageList; 
            }
        }

        /// <summary>
        /// Renames only when the caption actually differs, so setting the same text raises no
        /// event. The tree node is updated first, and OnNodeReName then carries the parent's
        /// caption, the old caption and the new one.
        /// </summary>
        public void SetCaption(ITreeNodeData treeNodeData, string caption)
        {
            
            ResourceNode t;
            t = (treeNodeData as ResourceNode);
            if (t.Text != caption)
            {
                string orgCaption = t.Text;
                t.Text = caption;//change in visual tree
                OnNodeReName(this, new NodeChangeArgs(t.Parent.Text, orgCaption,caption));
            }
        }

        /// <summary>
        /// Command-set GUIDs for the context menus: menuGuiId serves category nodes, and menuGuiId1
        /// serves instance nodes and the tree menu.
        /// </summary>
        public static Guid menuGuiId = new Guid(3540645777u, 36927, 4560, 158, 252, 0, 160, 201, 17, 0, 79);
        public static Guid menuGuiId1 = new Guid(2438357903u, 1840, 20043, 147, 195, 9, 111, 252, 232, 49, 0xe5);

        IGuiTree guiTree;
        public IGuiTree GuiTree
        {
            get
            {
                return guiTree;
            }
            // A null value is ignored and the current tree is kept; a non-null tree gets the
            // delete and select handlers attached when it is assigned.
            set
            {
                if (value != null)
                {
                    guiTree = value;
                    guiTree.NodeDeleted += new NodeAction(guiTree_NodeDeleted);
                    guiTree.NodeSelected += new NodeAction(guiTree_NodeSelected);
                }
            }
        }
        void guiTree_NodeSelected(ITreeNodeData treeNodeData)
        {
        }

        /// <summary>
        /// Removes nothing itself; it only reports the node's parent caption and its own caption
        /// through OnNodeDelete. The toolbar delete command also routes here.
        /// </summary>
        void guiTree_NodeDeleted(ITreeNodeData treeNodeData)
        {

            OnNodeDelete(this, new NodeChangeArgs((treeNodeData as ResourceNode).Parent.Text, (treeNodeData as ResourceNode).Text));
        }
       

        /// <summary>
        /// Wraps text in a new ResourceNode of the given type under parent and hands it to the GUI
        /// tree; no event is raised.
        /// </summary>
        private void AddNode(ResourceNode parent, string text,CommonTypes.RcNodeType type)
        {
            ResourceNode newNd = new ResourceNode(text, parent,type);
            guiTree.AddNode(newNd);
        }

        /// <summary>
        /// Dispatches package command IDs. The node argument is used only by the delete command,
        /// and unknown IDs do nothing.
        /// </summary>
        public void ExcecCommand(int CommdID, ITreeNodeData treeNodeData)
        {
            switch (CommdID)
            {
                case iBPkgCmdIDList.cmdidAddRc:
                    {
                        
                        ShowResourceDialog();
                        break;
                    }
                case iBPkgCmdIDList.cmdidSaveAsResource:
                    {

                        OpenFileDialog();
                        break;
                    }
                case iBPkgCmdIDList.cmdidLoadResource:
                    {

                        openLoadResourceWindow();
                        break;
                    }
                case iBPkgCmdIDList.cmdidDelRc:
                    {
                        // Delete (toolbar): the selected instance goes as the Delete key's does; with
                        // nothing selected there is nothing to delete.
                        if ((treeNodeData as ResourceNode)?.NodeType == RcNodeType.Instance)
                            guiTree_NodeDeleted(treeNodeData);
                        break;
                    }


            }
           
        }

        /// <summary>
        /// Hosts LoadResources in a modal WPF window sized to its content; only a dialog result of
        /// true raises TreeChanged, with null event data.
        /// </summary>
        public void openLoadResourceWindow()
        {
            System.Windows.Window conRc = new System.Windows.Window();
            conRc.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            conRc.ResizeMode = ResizeMode.NoResize;
            conRc.Title = conRc.Width.ToString()+","+ conRc.Height.ToString();
            LoadResources loadResourceCtrl = new LoadResources(conRc, this.resourceFilePath);
            conRc.Content = loadResourceCtrl;
            var res = conRc.ShowDialog();
            if (res.Value) TreeChanged(this, null);
        }

        private void loadResourceCtrl_FileSelectedEventHandler()
        {
        }
        /// <summary>
        /// Finds or creates tool window instance 0, points it at the resource file, then shows its
        /// frame. A missing window or frame raises COMException, and a failing Show result is
        /// turned into an exception by ErrorHandler.
        /// </summary>
        private void OpenResourceWindow()
        {
            ResourceToolWindow window = (ResourceToolWindow)_Package.FindToolWindow(typeof(ResourceToolWindow), 0, true);
            if (null == window)
            {
                throw new COMException("Can not create TaskTreeWindowPane");
            }
            window.Init(resourceFilePath);

            IVsWindowFrame windowFrame = window.Frame as IVsWindowFrame;
            if (null == windowFrame)
            {
                throw new COMException("Can not create TaskTreeWindowPane");
            }
            ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }
        /// <summary>
        /// Opens the generic screen editor on an empty new-resource document; the entered data is
        /// handled when the editor saves, in newRcDialog_onSave.
        /// </summary>
        public void ShowResourceDialog()
        {
            iBGenericScreenPresenter presenter = new iBGenericScreenPresenter();
            iBNewResourceData data_new = new iBNewResourceData("");
            presenter.SetXMLData(data_new, null);
            presenter.onSave += newRcDialog_onSave;
            presenter.ShowConfiguration();
        }

        /// <summary>
        /// Adds a named instance under the root child whose caption matches the chosen type's name,
        /// and creates that category under the root when none exists. For example, type name
        /// "Strings" with no such child gives two AddNode calls, category then instance, and one
        /// OnAddNode event for the instance. The name must be non-empty and pass CheckNameValidity;
        /// otherwise an error is shown and CANCEL is returned.
        /// </summary>
        private SaveStatus newRcDialog_onSave(object _doc, bool isDirty)
        {
            bool added = false;
            string resId = (_doc as iBNewResourceData).ResourceTypeID;
            string resName = iBResourcePropertiesComboList.getResourceNameByID(resId);
            string insName = (_doc as iBNewResourceData).ResourceName;
            if (CheckNameValidity(insName) && insName != "")
            {
                // Only direct children of the root are searched, and the first match wins.
                for (int i = 0; i < _RootItem.Children.Count(); i++)
                {

                    var node = _RootItem.Children.ElementAt(i);
                    ResourceNode res = (node as ResourceNode);
                    if (res.Text == resName)
                    {
                        ResourceNode res_tmp = new ResourceNode(insName, res, RcNodeType.Instance);
                        guiTree.AddNode(res_tmp);
                        // The type ID goes in as NodeType and the instance name as ResourceName,
                        // so Main_Resource_ID later returns resId.
                        OnAddNode(this, new AddNodeEventArgs(resId, insName, res_tmp));
                        added = true;
                        break;
                    }
                }
                if (!added)
                {
                    ResourceNode res_tmp = new ResourceNode(resName, (_RootItem as ResourceNode), RcNodeType.Category);
                    guiTree.AddNode(res_tmp);
                    ResourceNode res_tmp1 = new ResourceNode(insName, res_tmp, RcNodeType.Instance);
                    guiTree.AddNode(res_tmp1);
                    OnAddNode(this, new AddNodeEventArgs(resId, insName, res_tmp1));
                }
                return SaveStatus.OK;
            }
            iBMessageBox.ErrorMessage("Resource name must be uniqe and Not empty string");
            return SaveStatus.CANCEL;
        }
        private void dialog_OnNewNodeCreate(string type, string name)
        {
           
        }
        /// <summary>
        /// Asks for a target path with a save dialog and raises SaveTreeData with that path only
        /// when the user confirms; cancelling does nothing.
        /// </summary>
        public void OpenFileDialog()
        {
            System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
            fileDialog.Filter = "Text file (*.txt)|*.txt|Xml File (*.xml)|*.*";
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
                this.SaveTreeData(this, new SaveDataEventArgs(fileDialog.FileName));

        }
        /// <summary>
        /// Reads the settings file again on every call and gathers Resource_Type_Name from every
        /// definition in every resource element; the name is valid only if none equals it. When
        /// FromXml returns null, every name is rejected.
        /// </summary>
        private bool CheckNameValidity(string name)
        {
            iBResourceSettings doc = iBUtility.FromXml<iBResourceSettings>(resourceFilePath, true);
            if (doc == null)
                return false;
            var res = doc.ResourceElements.SelectMany((rs) => rs.ResourceDefinitionList, (rs,mainDef)=>mainDef.Resource_Type_Name);
            return !(res.Contains(name));
        }
        #region Privates
        /// <summary>
        /// Resource settings file path, passed to the load window and the tool window and read by
        /// CheckNameValidity.
        /// </summary>
        private string resourceFilePath;
        iBProjectPackage _Package;
        private ImageList imageList;
        #endregion

    }
}
