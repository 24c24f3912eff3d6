/*
 * Code-behind for the variable pick list that VariablesEditor shows. The constructor binds the
 * grid to the given array and writes a bold header with a line of help text. The OK and Cancel
 * buttons set the host window's DialogResult and close it, which is what makes ShowDialog return
 * true or false.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS
{
    /// <summary>
    /// Interaction logic for VariablesPickList.xaml
    /// </summary>
    public partial class VariablesPickList : UserControl
    {
        VariableRepositoryItem[] mVariableCollection;
        Window parentWin;

        public VariableRepositoryItem[] SelectedVariableCollection
        {
            get { return mVariableCollection; }
            set { mVariableCollection = value; }
        }

        public VariablesPickList(Window parentWin ,VariableRepositoryItem[] collection)
        {
            InitializeComponent();

            this.parentWin = parentWin;

            // SelectedVariableCollection returns this same array, so the caller gets back the
            // bound array itself rather than a filtered one.
            mVariableCollection = collection;
            dgVarPicker.DataContext = mVariableCollection;
            tbHeader.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run("Insert Source Details")));
            tbHeader.Inlines.Add(new System.Windows.Documents.Run("\nEnter the details for Variable source"));
                     
        }

        private void cancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog decides what ShowDialog
            // returns.
            parentWin.DialogResult = false;
            parentWin.Close();
        }

        private void okButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            parentWin.DialogResult = true;
            parentWin.Close();
        }
    }
}
