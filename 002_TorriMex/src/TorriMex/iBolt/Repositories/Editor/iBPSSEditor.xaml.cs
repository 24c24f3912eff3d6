/*
 * Edits PSS topic items in a grid bound through a CollectionViewSource whose view becomes the
 * inherited listView, which Add and Delete also use. Item property changes are ignored while
 * OnClosingCheck returns true; otherwise they raise OnDataChanged, and for properties that
 * getRefreshFieldName maps to a field, they also pass the item's GUID to iBProjectNode.PSS_Change
 * and call OnUpdateChangesList. LoadData only replaces listView, so the constructor and Refresh
 * set the grid's ItemsSource after each call.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Utility;
using System.Windows.Data;
namespace TorriMex.iBolt.Repositories.Editor
{
    public partial class iBPSSEditor : GenricRepositoryControl
    {
        private CollectionViewSource iBPSSEditorViewSource;

		public iBPSSEditor(RepositoryData repoData)
			: base(repoData)
		{
			InitializeComponent();
			LocalizeLabels();   
			// Has to be found before LoadData assigns its Source.
			iBPSSEditorViewSource = (CollectionViewSource)this.FindResource("iBPSSEditorViewSource");
			LoadData();
            this.iBPSSDG.ItemsSource = this.listView;
            addNotifyChangedEvents();
            this.edtTitle.Text = (repoData.RepositoryType).ToString() + " " + iBResource.Repository;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
		}

		private void LocalizeLabels()
		{
			this.nameColumn.Header = iBResource.TopicName;
			this.DescColumn.Header = iBResource.Description;
			this.AddBtn.Content = iBResource.AddButton;
			this.DeleteBtn.Content = iBResource.DeleteButton;
		}

		private void LoadData()
		{
			iBPSSEditorViewSource.Source = repositoryData.BaseRepositoryList;

			this.listView = (ListCollectionView)iBPSSEditorViewSource.View;
		}

		public void Refresh()
		{
			// Does nothing until the constructor has built listView; then it rebinds the view and
			// the grid and resubscribes every item.
			if (listView != null)
			{
				LoadData();
				this.iBPSSDG.ItemsSource = this.listView;
				addNotifyChangedEvents();
			}
		}

		private void addNotifyChangedEvents()
		{
			if (repositoryData.BaseRepositoryList != null && repositoryData.BaseRepositoryList.Count > 0)
			{
				foreach (RepositoryBaseItem item in repositoryData.BaseRepositoryList)
				{
					addPropertyChangeEvent((PSSRepositoryItem)item);
				}
			}
		}

		private void addPropertyChangeEvent(PSSRepositoryItem item)
		{
			// Unsubscribing first prevents a second handler when Refresh resubscribes the same
			// items.
			item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
			item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
		}

        private void propogate_PropertyChange(object sender, PropertyChangedEventArgs e)
        {
            OnDataChanged(sender, e);

            //Not to refresh properties editor on name change
            Enum fieldName = null;
            // A null PropertyName leaves fieldName null and stops at the check below.
            if (e.PropertyName != null)
                fieldName = iBConstants.getRefreshFieldName(e.PropertyName, repositoryData.RepositoryType);

            // Only properties mapped to a refresh field reach PSS_Change and OnUpdateChangesList;
            // all others only raise OnDataChanged.
            if (fieldName == null)
                return;

			PSSRepositoryItem item = (PSSRepositoryItem)sender;
            // Throws if item.GUID is not in a format Guid accepts.
            System.Guid itemGuid = new System.Guid(item.GUID);
			iBProjectNode.PSS_Change(itemGuid, OnGetEditorPane());
            OnUpdateChangesList(item);

        }
		private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// While OnClosingCheck returns true, changes are dropped without raising
			// OnDataChanged.
			if (!OnClosingCheck())
			{
				propogate_PropertyChange(sender, e);
			}
		}

		private void AddBtn_Click(object sender, RoutedEventArgs e)
		{
			PSSRepositoryItem PSSItem = (PSSRepositoryItem)repositoryData.CreateNewItem();
			// Subscribed before being added, so edits in the new row are reported.
			addPropertyChangeEvent(PSSItem);
			listView.AddNewItem(PSSItem);
			listView.CommitNew();
			this.OnDataChanged(sender, e);
            this.OnUpdateChangesList(PSSItem);
		}

		private void DeleteBtn_Click(object sender, RoutedEventArgs e)
		{
			if (listView.CurrentPosition > -1)
			{
				iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeletePSSTopic);
				if (result == iBMessageBoxResult.OK)
				{
					// Taken before RemoveAt so the removed topic can still be recorded by
					// OnUpdateChangesList.
					PSSRepositoryItem deletedPSS = (PSSRepositoryItem)listView.GetItemAt(listView.CurrentPosition);
					listView.RemoveAt(listView.CurrentPosition);
					this.OnDataChanged(sender, e);
                    this.OnUpdateChangesList(deletedPSS);
				}
			}
		}

		private void iBPSSDG_Loaded(object sender, RoutedEventArgs e)
		{
			setButtonStatus();
		}

		private void iBPSSDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			setButtonStatus();
		}

		private void setButtonStatus()
		{
			// Reflects only the row count, as of the last grid load or selection change.
			if (this.iBPSSDG.Items.Count > 0)
			{
				DeleteBtn.IsEnabled = true;
			}
			else
			{
				DeleteBtn.IsEnabled = false;
			}
		}
    }
}
