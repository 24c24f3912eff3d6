/*
 * A text column whose cells load CellTemplate, a Grid with a TextBlock at index 0 and a TextBox at
 * index 1. Display cells bind the TextBlock to the column's Binding. Editing cells hide the
 * TextBlock, show the TextBox and bind it to the same Binding. The DataGrid overrides forward to
 * the public interface methods, so the grid and IiBDataGridColumne callers share one path.
 * SetCellTemplate fills the template from GridParent, and every cell generation loads it.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using TorriMex.iBolt.Interfaces;
using System.Windows.Input;

namespace TorriMex.iBolt.DataGrid
{
    /// <summary>
    /// very basic text box edit grid column
    /// </summary>
    public class iBDataGridEditColumne : DataGridBoundColumn, IiBDataGridColumne  
          {

            /// <summary>
            /// Backs CellTemplate; it is set through that property or by SetCellTemplate.
            /// </summary>
            private DataTemplate _cellTemplate;  
              /// <summary>
              /// The owning grid, read by SetCellTemplate to look up this column type's template.
              /// </summary>
              iBDataGrid _iBDataGrid;
              
              #region IiBDataGridColumne Members
            
              /// <summary>
              /// The DataGrid calls this when a cell enters edit mode; the work is done in
              /// iBGenerateEditing.
              /// </summary>
              protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
              {
                  return iBGenerateEditing(cell, dataItem);
              }

              /// <summary>
              /// The DataGrid calls this for a display cell; the work is done in CreateCellElement.
              /// </summary>
              protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
              {
                  return CreateCellElement(cell, dataItem);
              }

              /// <summary>
              /// The DataGrid calls this when an edit ends; a false result keeps the cell in edit
              /// mode.
              /// </summary>
              protected override bool CommitCellEdit(FrameworkElement editingElement)
              {
                  return iBCommitCellEdit(editingElement);
              }
              #endregion 

              /// <summary>
              /// used to execute when double click and its the after event handler
              /// </summary>
              /// <param name="editingElement"></param>
              /// <param name="editingEventArgs"></param>
              /// <returns></returns>
              protected override object PrepareCellForEdit(FrameworkElement editingElement,
                  RoutedEventArgs editingEventArgs)
              {
                  // The DataGrid keeps the returned original text as the unedited value for a
                  // cancelled edit.
                  Grid ceMain = editingElement as Grid;
                  TextBlock ddBlock = (TextBlock)ceMain.Children[0];
                  TextBox datePicker = (TextBox)ceMain.Children[1];
                  if (datePicker != null)
                  {
                      datePicker.Focus();
                    
                      string originalContent = datePicker.Text;

                      TextCompositionEventArgs textCompositionEventArgs =
                          editingEventArgs as TextCompositionEventArgs;
                      // When editing starts from a typed key, the key replaces the content and the
                      // caret goes after it. For example, typing "7" into "123" leaves "7" with
                      // the caret at index 1.
                      if (textCompositionEventArgs != null)
                      {
                          string keyPressed = textCompositionEventArgs.Text;

                          datePicker.Text = keyPressed;
                          datePicker.Select(keyPressed.Length, 0);
                      }
                      else
                      {
                          MouseButtonEventArgs mouseButtonEventArgs = editingEventArgs as MouseButtonEventArgs;
                          // A click puts the caret at the clicked character. If the edit began
                          // some other way, or the click is not over a character, all text is
                          // selected.
                          if (mouseButtonEventArgs == null ||
                              !PlaceCaretOnTextBox(datePicker, Mouse.GetPosition(datePicker)))
                          {
                              datePicker.SelectAll();
                          }
                      }

                      return originalContent;
                  }

                  return null;
              }

              /// <summary>
              /// With snapToText false, GetCharacterIndexFromPoint gives -1 when the point is not
              /// over a character, which yields false.
              /// </summary>
              private static bool PlaceCaretOnTextBox(TextBox textBox, Point position)
              {
                  int index = textBox.GetCharacterIndexFromPoint(position, false);
                  if (index >= 0)
                  {
                      textBox.Select(index, 0);
                      return true;
                  }

                  return false;
              }
              #region IiBDataGridColumne Members

              
              /// <summary>
              /// override to allow editing
              /// </summary>
              /// <param name="cell"></param>
              /// <param name="dataItem"></param>
              /// <returns></returns>
              public FrameworkElement iBGenerateEditing(DataGridCell cell, object dataItem)
              {
                  Grid ceMain = null;
                  ceMain = CellTemplate.LoadContent() as Grid;

                  TextBlock ceBlock = (TextBlock)ceMain.Children[0];
                  TextBox ceTxt = (TextBox)ceMain.Children[1];
                  // Switches the shared template to its edit look, so one template serves both
                  // modes.
                  ceBlock.Visibility = Visibility.Hidden;
                  ceTxt.Visibility = Visibility.Visible;

                  // The TextBox gets the same Binding as the display TextBlock, so edits go to the
                  // same source property.
                  BindingOperations.SetBinding(ceTxt, TextBox.TextProperty, Binding);

                  return ceMain;
              }

              /// <summary>
              /// generate all the row for this col.
              /// </summary>
              /// <param name="cell"></param>
              /// <param name="dataItem"></param>
              /// <returns></returns>
              public FrameworkElement CreateCellElement(DataGridCell cell, object dataItem)
              {
                  //load the template - defalt is text block
                  Grid ceMain = CellTemplate.LoadContent() as Grid;

                  //get instance of conrole in the main grid
                  TextBlock ceBlock = (TextBlock)ceMain.Children[0];

                  Type type = dataItem.GetType();
                
                  //Binding objects passed from xaml as: Binding="{Binding TaxId}" so set the the data in the text proterty
                  BindingOperations.SetBinding(ceBlock, TextBlock.TextProperty, Binding);
                  

                  return ceMain;
              }

              /// <summary>
              /// will commit the text box value to its binding source
              /// </summary>
              /// <param name="editingElement"></param>
              /// <returns></returns>
              public bool iBCommitCellEdit(FrameworkElement editingElement)
              {
                  Grid ceMain = editingElement as Grid;
                  TextBlock ddBlock = (TextBlock)ceMain.Children[0];
                  TextBox datePicker = (TextBox)ceMain.Children[1];
                  ddBlock.Visibility = Visibility.Hidden;
                  datePicker.Visibility = Visibility.Visible;
                  if (datePicker != null)
                  {
                      // TextBox.Text updates its source on lost focus by default, so the value is
                      // pushed here. This runs the binding's validation, and the commit succeeds
                      // only if no error is left.
                      iBDataGridHelper.UpdateSource(datePicker, TextBox.TextProperty);
                      return !Validation.GetHasError(datePicker);
                  }
                  return true;
              }
              #endregion
   
              #region IiBDataGridColumne Members


              /// <summary>
              /// Always returns null and ignores assignments; this column reads values through
              /// Binding, not reflection.
              /// </summary>
              public string Path
              {
                  get
                  {
                      return null;
                  }
                  set
                  {
                  }
              }

              public DataTemplate CellTemplate
              {
                  get
                  {
                      return _cellTemplate;
                  }
                  set
                  {
                      _cellTemplate = value;
                  }
              }

              public iBDataGrid GridParent
              {
                  get
                  {
                      return _iBDataGrid;
                  }
                  set
                  {
                      _iBDataGrid = value;
                  }
              }
              #endregion
              /// <summary>
              /// gets the template for this column from the parent grid.
              /// </summary>
              public void SetCellTemplate()
              {
                  // GridParent must be set first; the template is looked up by the edit column
                  // type.
                  _cellTemplate = _iBDataGrid.getTemplate(iBDataGridColumneType.DataGridEditColumne);
              }
        }
    }
