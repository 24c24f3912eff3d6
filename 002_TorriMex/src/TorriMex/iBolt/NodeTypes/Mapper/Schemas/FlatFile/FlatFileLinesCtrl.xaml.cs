/*
 * Dialog content for editing the list of FlatFileLine definitions of a flat-file schema. The
 * caller passes the owning window, the collection to edit and the separators. Edits go straight
 * into that collection, and OK or Cancel only set the window's DialogResult and close it. The grid
 * shows a ListCollectionView over the same collection, whose current position drives delete and
 * the up and down moves. The example-file loader replaces the list with one Alpha line per column
 * name found in the file's first record.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Interop;
using System.IO;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;


namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.FlatFile
{
    /// <summary>
    /// Interaction logic for FlatFileLinesCtrl.xaml
    /// </summary>
    public partial class FlatFileLinesCtrl : UserControl
    {    
    
        ObservableCollection<FlatFileLine> Collection;
        System.Windows.Data.ListCollectionView collectionView;

        String LineSeperator;
        String ColumnSeperator;

        public string ExampleFile { get; set; }
        
        public FlatFileLinesCtrl(System.Windows.Window parentWin, ObservableCollection<FlatFileLine> collection, string exampleFile, 
            string lineSeperator, string columnSeperator)
        {
            InitializeComponent();
            // Only the example-file box gets the control itself as its data context; the grid gets
            // the collection view below.
            this.exampleFileTXT.DataContext = this;
            
            ParentWin = parentWin;
            Collection = collection;
            // The view wraps the same collection, so removals through the view and moves on
            // Collection both show in the grid.
            collectionView = new ListCollectionView(collection);
            ExampleFile = exampleFile;
            LineSeperator = lineSeperator;
            ColumnSeperator = columnSeperator;
            dgVarPicker.DataContext = collectionView;
        }

        System.Windows.Window ParentWin;
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Lines were edited in place, so Cancel does not undo changes already made to the
            // collection.
            ParentWin.DialogResult = false;
            ParentWin.Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            ParentWin.DialogResult = true;
            ParentWin.Close();
        }

        private void addButton_Click(object sender, RoutedEventArgs e)
        {
            var newLine = new FlatFileLine();
            newLine.LineName = getNewName();
            Collection.Add(newLine);
        }

        /// <summary>
        /// Returns the lowest unused "NameN" counting from 1, compared case-insensitively: with
        /// "Name1" and "name2" present, it returns "Name3".
        /// </summary>
        private string getNewName()
        {
            int maxName = 0;
            bool exists = false;
            bool ok = false;

            while (!ok)
            {
                exists = false;
                maxName++;
                foreach (FlatFileLine li in Collection)
                {
                    if (li.LineName.ToLower() == "name" + maxName)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    ok = true;
                }
            }
            return "Name" + maxName;
        }

        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            dgVarPicker.GetRow(0);
            if (collectionView.CurrentPosition >= 0 && collectionView.CurrentPosition < collectionView.Count)
            {
                // RemoveAt on the view removes the item from the underlying collection.
                collectionView.RemoveAt(collectionView.CurrentPosition);
            }
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            if (collectionView.CurrentPosition > 0)
            {
                // Position 0 and no selection (-1) are both excluded, so the first row never moves
                // up.
                Collection.Move(collectionView.CurrentPosition, collectionView.CurrentPosition - 1);
            }
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            // When nothing is current the position is -1, and no move is made.
            if (collectionView.CurrentPosition >= 0 && collectionView.CurrentPosition < Collection.Count-1)
            {
                Collection.Move(collectionView.CurrentPosition, collectionView.CurrentPosition + 1);
            }
        }

        private void LoadExampleFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reads the path from the text box rather than ExampleFile; a failure to open or
                // read is swallowed by the catch below, and the list is left unchanged.
                var stream = new StreamReader(exampleFileTXT.Text);
                string line = getLine(stream,LineSeperator);
                stream.Close();
                // An empty result, including the case where the separator never appears, leaves
                // the existing lines in place.
                if (line == "")
                {
                    return;
                }

                // Empty columns are dropped, so "A,,B" with a comma separator gives two names.
                List<string> names = line.Split(new string[] { ColumnSeperator }, StringSplitOptions.RemoveEmptyEntries).ToList();
                Collection.Clear();
                foreach(string name in names)
                {
                    var newFFLine = new FlatFileLine();

                    newFFLine.LineName = name;
                    newFFLine.From = 0;
                    newFFLine.Length = 0;
                    // Each column starts as an Alpha line at offset 0 with length 0 and picture
                    // "30".
                    newFFLine.Picture = "30";
                    newFFLine.Type = MagicType.Alpha;
               
                    Collection.Add(newFFLine);
                }

            }
            catch (Exception)
            {
            }

        }

        private string getLine(StreamReader stream, string lineSeperate)
        {
            string currLine = "";
            try
            {
                // A blank separator means an ordinary line break ends the record.
                if (lineSeperate.Trim() == "")
                {
                    currLine = stream.ReadLine();
                }
                else
                {
                    bool sepFound = false;
                    while (!stream.EndOfStream && !sepFound)
                    {
                        // ReadLine strips line breaks, so physical lines are joined with nothing
                        // between them until one holds the separator. For example, with ";" and
                        // the lines "a,b" and "c;d", the record is "a,bc".
                        string readLine = stream.ReadLine();
                        currLine += readLine;
                        if (readLine.IndexOf(lineSeperate) >= 0)
                        {
                            sepFound = true;
                        }
                    }
                    // If the separator never appeared, IndexOf gives -1, Substring throws, and the
                    // catch makes the method return an empty string.
                    currLine = currLine.Substring(0, currLine.IndexOf(lineSeperate));                   
                }
                return currLine;
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
