using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Serialization;
using TorriMex.iBolt.test;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Raised by a repository editor when its data changed (the pane becomes dirty).
    /// </summary>
    public delegate void DataChangedInView(object sender, EventArgs e);

    /// <summary>
    /// Base of the repository editors that iBRepositoryEditorPane shows: holds the repository
    /// data and the view of its items, tells the pane of changes, saves the repository to its
    /// file and rolls unsaved changes back to the last saved state.
    /// </summary>
    public class GenricRepositoryControl : UserControl
    {
        public delegate void UpdateChangesListEventHandler(object currObj);
        public delegate object getMyEditorPaneEventHandler();

        public event DataChangedInView DataChanged;
        public event UpdateChangesListEventHandler UpdateChangesList;
        public event getMyEditorPaneEventHandler GetEditorPane;

        protected RepositoryData repositoryData;
        protected ListCollectionView listView;

        /// <summary>
        /// The repository as last loaded or saved, for RollBack.
        /// </summary>
        private string savedState;

        public GenricRepositoryControl()
        {
        }

        public GenricRepositoryControl(RepositoryData repoData)
        {
            repositoryData = repoData;
            savedState = Serialize(repoData);
        }

        protected void OnDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(sender, e);
        }

        protected void OnUpdateChangesList(object item)
        {
            if (UpdateChangesList != null)
                UpdateChangesList(item);
        }

        protected object OnGetEditorPane()
        {
            return GetEditorPane == null ? null : GetEditorPane();
        }

        /// <summary>
        /// True while the pane is rolling back on close; changes are then not reported.
        /// </summary>
        protected bool OnClosingCheck()
        {
            iBRepositoryEditorPane pane = OnGetEditorPane() as iBRepositoryEditorPane;
            return pane != null && pane.isEditorPaneClosing();
        }

        /// <summary>
        /// Ends an edit in progress and writes the repository to its file.
        /// </summary>
        public virtual void Save()
        {
            if (listView != null)
            {
                if (listView.IsAddingNew)
                    listView.CommitNew();
                if (listView.IsEditingItem)
                    listView.CommitEdit();
            }
            repositoryData.Save();
            savedState = Serialize(repositoryData);
        }

        /// <summary>
        /// Writes the repository to another file (Save As, Save Copy As); Save still writes its own.
        /// </summary>
        public void SaveCopy(string filePath)
        {
            repositoryData.Save(filePath);
        }

        /// <summary>
        /// Puts the items back as last saved (the project's repositories share this data).
        /// </summary>
        public virtual void RollBack()
        {
            if (listView != null)
            {
                if (listView.IsAddingNew)
                    listView.CancelNew();
                if (listView.IsEditingItem)
                    listView.CancelEdit();
            }
            RepositoryData saved = Deserialize(savedState, repositoryData.GetType());
            if (repositoryData.BaseRepositoryList != null)
                repositoryData.BaseRepositoryList.Clear();
            if (saved != null && saved.BaseRepositoryList != null)
                repositoryData.AddRange(saved.BaseRepositoryList);
            if (listView != null)
                listView.Refresh();
        }

        /// <summary>
        /// Puts the items back as the repository file now holds them, dropping unsaved changes.
        /// </summary>
        public void Reload(string filePath)
        {
            savedState = File.ReadAllText(filePath);
            RollBack();
        }

        /// <summary>
        /// Makes the item with the ID (args.UniqueID) the current one.
        /// </summary>
        public virtual void MoveToItem(NavigateArgs args)
        {
            if (listView == null || repositoryData.BaseRepositoryList == null || args.UniqueID == null)
                return;
            RepositoryBaseItem item = repositoryData.BaseRepositoryList.FirstOrDefault(i => i.ID.Equals(Convert.ToDouble(args.UniqueID)));
            if (item != null)
                listView.MoveCurrentTo(item);
        }

        private static string Serialize(RepositoryData data)
        {
            if (data == null)
                return null;
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(data.GetType()).Serialize(writer, data);
                return writer.ToString();
            }
        }

        private static RepositoryData Deserialize(string xml, Type type)
        {
            if (xml == null)
                return null;
            using (StringReader reader = new StringReader(xml))
                return (RepositoryData)new XmlSerializer(type).Deserialize(reader);
        }
    }
}
