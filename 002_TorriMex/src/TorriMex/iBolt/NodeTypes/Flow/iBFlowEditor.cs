/*
 * A WPF user control that edits a flow of steps, with FlowDrawContainer for the steps and
 * TriggerArea for the trigger. It turns toolbox drops into new steps, moves a step branch onto
 * another step by mouse drag, cancels work on Escape, sets cursor feedback and navigates to a
 * step. Almost all working state (drag flags, drop line, move line and border, pointer positions)
 * lives on the iBFlow exposed as EditorData, which the handlers read and reset; the control itself
 * keeps only the pending drop parent and the focused step. For a drop, DragOver chooses the parent
 * and draws the drop line, and Drop builds the step under that parent, redraws, focuses it and
 * raises itemSelected. For a move, MouseMove captures the mouse and tracks the target, and LeftUp
 * cuts and pastes the branch, then clears the move state.
 */
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.ToolBox;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.test;
using Microsoft.VisualStudio.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Button = System.Windows.Controls.Button;
using DataObject = System.Windows.DataObject;
using Grid = System.Windows.Controls.Grid;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Point = System.Windows.Point;
using RadioButton = System.Windows.Controls.RadioButton;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace TorriMex.iBolt.NodeTypes.Flow
{
    public partial class iBFlowEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// P/Invoke declaration of the GDI DeleteObject call, which frees a GDI object handle and
        /// returns false if the handle is not valid.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// Signature for itemSelected, which ClickItem and MoveTo raise with the chosen step so
        /// listeners can show that step.
        /// </summary>
        public delegate void ItemSelect(object obj);
        public event ItemSelect itemSelected;
        /// <summary>
        /// Signature for FlowMouseRightClick, which is raised only on a right click over a flow
        /// that has no steps.
        /// </summary>
        public delegate void MouseEvent(object sender, MouseButtonEventArgs e);
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed by another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }       
        /// <summary>
        /// Raised when the flow reports a data change; the handler's bool result travels back to
        /// the flow through OnFlowDataChanged.
        /// </summary>
        public event DataChangedView OnEditorDataChanged;
        public event MouseEvent FlowMouseRightClick;
        private iBFlowEditorPane flowEditorPane;
        /// <summary>
        /// Stores the hosting pane; EditorData is set only by the other constructor.
        /// </summary>
        public iBFlowEditor(iBFlowEditorPane iBFlowEditorPane)
        {
            this.InitializeComponent();
            flowEditorPane = iBFlowEditorPane;
        }
        /// <summary>
        /// Stores the flow that EditorData exposes, which every handler below reads.
        /// </summary>
        public iBFlowEditor(iBFlow flow)
        {
            InitializeComponent();
            this.flowUIObject = flow;
        }       
        /// <summary>
        /// Parent chosen during a drag from the toolbox; DragOver sets it and a successful drop
        /// resets it to null, so a cancelled drag can leave it set for the next one.
        /// </summary>
        private iBStep currentStepParent = null;
        private iBoltStep currentFocusStep;
        /// <summary>
        /// Raises itemSelected with the given object; Drop and TriggerArea_Drop call it after
        /// focusing a new step.
        /// </summary>
        public void ClickItem(Object obj)
        {
            this.itemSelected(obj);
        }

        private iBFlow flowUIObject;
        public iBFlow EditorData
        {
            get { return flowUIObject; }
        }       
        public iBoltStep FocusedStep
        {
            get
            {
                return currentFocusStep;
            }
            set
            {
                currentFocusStep = value;
            }
        }

        /// <summary>
        /// Only removes the focus highlight from the focused step, if there is one; nothing else is
        /// redrawn here.
        /// </summary>
        public void RepaintFlow()
        {
            if (this.currentFocusStep != null)
            {
                this.currentFocusStep.picture_SetRemoveFocus(false);
            }
        }
       
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
      
            // Each Loaded event adds this handler, so the flow's change notices reach
            // OnEditorDataChanged subscribers.
            this.EditorData.OnFlowDataChanged += new DataChangedView (OnFlowDataChanged);
            // The steps are drawn only when IsFirstStep is false; otherwise the canvas is left
            // empty.
            if (!EditorData.IsFirstStep())
            {
                this.EditorData.Draw();
            }
        }
        /// <summary>
        /// Forwards the flow's change notice and returns false when nobody listens; with several
        /// subscribers, C# returns the last handler's result.
        /// </summary>
        private bool OnFlowDataChanged()
        {
            bool isDataChanged = false;
            if (OnEditorDataChanged != null)
            {
                isDataChanged = OnEditorDataChanged();
            }
            return isDataChanged;
        }

        private void FlowDrawContainer_Drop(object sender, DragEventArgs e)
        {
            // Only the type is checked here; the item itself comes from iBGlobalFactory rather
            // than from e.Data.
            if (e.Data.GetDataPresent(typeof(iBToolboxItemData)))
            {
                iBToolboxItemData item = iBGlobalFactory.getToolBoxItem();
                // Removes the drop line that DragOver drew, whether or not the drop succeeds.
                InitializeDropLine();
                // Items whose StpTrg_Both is "T" are refused on the step canvas, and the drag
                // effect is set to None.
                if (item.Ifd.StpTrg_Both == "T")
                {
                    iBMessageBox.ErrorMessage(iBResource.CompFlowErr3 + System.Environment.NewLine + iBResource.CompFlowErr2);
                    e.Effects = DragDropEffects.None;
                    return;
                }
                // The false argument marks a normal step, unlike the trigger drop, which passes
                // true; a null result leaves the canvas, the focus and currentStepParent
                // unchanged.
                iBStep newStep = this.EditorData.DragNewStep(item.Ifd, this.currentStepParent, false);
                if (newStep != null)
                {
                    this.currentStepParent = null;
                    this.EditorData.AddNewIFC(newStep);
                    this.EditorData.re_draw(false);
                    e.Effects = DragDropEffects.Copy;
                    // Focus moves to the new step before itemSelected is raised, so listeners see
                    // the new step as the focused one.
                    this.FocusedStep = newStep.iBoltStepControl;
                    newStep.iBoltStepControl.picture_SetRemoveFocus(true);
                    this.ClickItem(newStep);
                }
            }
        }
        
        private void FlowDrawContainer_DragOver(object sender, DragEventArgs e)
        {
            // Move is set first so the drop stays allowed even when no parent is found and the
            // method returns early.
            e.Effects = DragDropEffects.Move;
            iBStep parent = null;
            Point windowsPoint = e.GetPosition(FlowDrawContainer);
            System.Drawing.Point newPoint = new System.Drawing.Point((int)windowsPoint.X, (int)windowsPoint.Y);            
            // Any drop line from the previous DragOver is cleared first, so at most one line is
            // shown at a time.
            if (this.EditorData.DropLine != null)
            {
                InitializeDropLine();
            }
            // If no parent has been chosen yet and IsFirstStep is false, the root step becomes the
            // default parent.
            if (currentStepParent == null && !EditorData.IsFirstStep())
            {
                currentStepParent = EditorData.GetRootStep();
                parent = currentStepParent;
            }
            // Still null means IsFirstStep is true and no parent was kept, so no drop line is
            // drawn.
            if (currentStepParent == null)
            {
                return;
            }
            // Hit-tests the pointer against the steps; a null result keeps the parent chosen
            // earlier, so the drop goes to the last step found.
            parent = EditorData.FindParent(newPoint);
            
            if (parent != null)
            {
                currentStepParent = parent;                
                // The pointer position is stored before draw_DropLine, which draws the line for
                // this parent.
                EditorData.DropCurrPos = new Point(newPoint.X, newPoint.Y);
                parent.iBoltStepControl.draw_DropLine();						
            }
        }
        
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            UnloadDrawContainers();
        }

        /// <summary>
        /// Empties both canvases and removes the focus highlight; ClearDrawContainers offers the
        /// same work to other classes.
        /// </summary>
        private void UnloadDrawContainers()
        {
            this.FlowDrawContainer.Children.Clear();
            this.TriggerArea.Children.Clear();
            if (this.currentFocusStep != null)
            {
                this.currentFocusStep.picture_SetRemoveFocus(false);
            }
        }

        public void ClearDrawContainers()
        {
            UnloadDrawContainers();
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
                      
        }

        private void TriggerArea_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
        }
                
        /// <summary>
        /// Mirrors FlowDrawContainer_Drop for the trigger area, except that items whose StpTrg_Both
        /// is "S" are refused and no drop line is involved.
        /// </summary>
        private void TriggerArea_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(iBToolboxItemData)))
            {
                iBToolboxItemData item = iBGlobalFactory.getToolBoxItem();
                if (item.Ifd.StpTrg_Both == "S")
                {
                    iBMessageBox.ErrorMessage(iBResource.CompFlowErr1 + System.Environment.NewLine + iBResource.CompFlowErr2);
                    e.Effects = DragDropEffects.None;
                    return;
                }
                iBStep newStep = this.EditorData.DragNewStep(item.Ifd, this.currentStepParent, true);
                if (newStep != null)
                {
                    // The trigger area is cleared before drawTrigger, so only the newly drawn
                    // trigger remains in it.
                    this.TriggerArea.Children.Clear();
                    this.currentStepParent = null;
                    this.EditorData.AddNewTriggerIFC(newStep);
                    this.EditorData.drawTrigger();
                    e.Effects = DragDropEffects.Copy;
                    this.FocusedStep = newStep.iBoltStepControl;
                    newStep.iBoltStepControl.picture_SetRemoveFocus(true);
                    this.ClickItem(newStep);
                }
            }
        }
        
        /// <summary>
        /// Maps codes to cursors: 1 Hand, 2 No, 3 Wait, 4 ScrollAll; any other value, for example 0
        /// or 9, gives Arrow. Callers pass members of Select cast to int.
        /// </summary>
        public void SetCrsr(int crsrType)
        { 
        int crsrTypeI=crsrType;
        switch(crsrTypeI)
            {
                case 1:
                    Cursor=Cursors.Hand;
                    break;
                case 2:
                    Cursor = Cursors.No; ;
                    break;
                case 3:
                    Cursor = Cursors.Wait;
                    break;
                case 4:
                    Cursor = Cursors.ScrollAll;
                    break;
                default:
                    Cursor = Cursors.Arrow;
                    break;
            }
        }
        
        public void FlowDrawContainer_RightClick(object sender,MouseButtonEventArgs e)
        {
            // The handler runs only when the flow has no steps; otherwise this control's
            // ContextMenu is set to null.
            if (EditorData.StepsList.Count == 0 && FlowMouseRightClick != null)
            {
                FlowMouseRightClick(sender, e);
            }
            else
            {
                this.ContextMenu = null;
            }
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape cancels one thing, checked in this order: a go-to process, then a mouse-down
            // move, and only if neither is active, a pending drop line.
            if (e.Key == Key.Escape)
            {
                if (EditorData.IsGoToProcess)
                {
                    EditorData.InitializeGoToProc();
                }
                else
                {
                    if (EditorData.IsMouseDown)
                    {
                        // InitializeMoveProcExt runs before InitializeMoveProc because it still
                        // needs MouseMoveStep to release the mouse capture.
                        InitializeMoveProcExt();
                        EditorData.InitializeMoveProc();
                        EditorData.IsMouseMoveON = false;
                    }
                    else
                    {
                        if (this.EditorData.DropLine != null)
                        {
                            InitializeDropLine();
                        }
                    }
                }
            }
        }

        private void FlowDrawContainer_MouseLeave(object sender, MouseEventArgs e)
        {
            // During a go-to process, leaving the canvas shows the deny cursor and entering it
            // shows the go cursor.
            if (EditorData.IsGoToProcess)
            {
                SetCrsr((int)Select.Deny);
            }
        }

        private void FlowDrawContainer_MouseEnter(object sender, MouseEventArgs e)
        {
            if (EditorData.IsGoToProcess)
            {
                SetCrsr((int)Select.Go);
            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Entering the grid also shows the deny cursor while a go-to process is active.
        /// </summary>
        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            if (EditorData.IsGoToProcess)
            {
                SetCrsr((int)Select.Deny);
            }
        }

        private void FlowDrawContainer_LeftDown(object sender, MouseButtonEventArgs e)
        {

        }
       
        private void FlowDrawContainer_LeftUp(object sender, MouseButtonEventArgs e)
        {          
            // Move handling is skipped while a go-to process runs, or on the release that follows
            // one.
            if (!EditorData.IsGoToProcess && !EditorData.IsPostGoToProcess)
            {
                if (this.EditorData.IsMouseDown)
                {
                    // The branch is moved only if dragging actually started and a target step was
                    // found; a plain click just ends the move.
                    if (this.EditorData.IsMouseMoveON && this.EditorData.MouseMoveStep != null && this.EditorData.MouseMoveOnToStep != null)
                    {
                        // Cuts the dragged step's branch and pastes it under the target, so the
                        // branch changes its parent.
                        this.EditorData.CopyCut_StepBranch(this.EditorData.MouseMoveStep, true, true);
                        this.EditorData.Paste_StepBranch(this.EditorData.MouseMoveOnToStep);
                    }
                    this.InitializeMoveProcExt();
                    SetCrsr((int)Select.None);
                }
            }
            else if (EditorData.IsPostGoToProcess)
            {
                // Clearing the flag lets the next release be handled as a move again.
                EditorData.IsPostGoToProcess = false;
            }
            // Runs on every release, so an active drag state is always cleared, even in the go-to
            // branches.
            if (EditorData.IsMouseMoveON)
            {
                this.EditorData.InitializeMoveProc();
                EditorData.IsMouseMoveON = false;
            }
        }
        
        private void FlowDrawContainer_MouseMove(object sender, MouseEventArgs e)
        {   
            // Works only while a move has begun, the left button is held and a step is being
            // moved.
            if (EditorData.IsMouseDown && e.LeftButton == MouseButtonState.Pressed && EditorData.MouseMoveStep != null)
            {   
                System.Drawing.Point newPoint;
                Point p = Mouse.GetPosition(this.FlowDrawContainer);
                float currentX = EditorData.MouseMoveStep.XPoint;
                // The step's hit box is 35 units wide and tall. Example: a step at (100,50) covers
                // 100..135 by 50..85; a pointer at (140,60) is outside and starts drag handling,
                // while (135,85) still counts as inside.
                float currentDx = currentX + 35f;
                float currentY = EditorData.MouseMoveStep.YPoint;
                float currentDy = currentY + 35f;
           
                if (p.X > currentDx || p.X<currentX || p.Y> currentDy || p.Y<currentY)
                {
                    EditorData.MouseCurrPos = new Point(p.X, p.Y);                    
                    // Go-to steps, triggers and the root step cannot be moved; any target line is
                    // removed and the deny cursor shown.
                    if (EditorData.MouseMoveStep.isStepGoTo || EditorData.MouseMoveStep.IsTrigger || EditorData.MouseMoveStep == EditorData.RootStep)
                    {
                        if (EditorData.MouseMoveOnLine != null)
                        {
                            if (this.FlowDrawContainer.Children.Contains(this.EditorData.MouseMoveOnLine))
                            {
                                this.FlowDrawContainer.Children.Remove(this.EditorData.MouseMoveOnLine);
                            }
                            EditorData.MouseMoveOnLine = null;
                        }
                        SetCrsr((int)Select.Deny);
                        return;
                    }
                    SetCrsr((int)Select.Go);
                    if (!EditorData.IsMouseMoveON)
                    {
                        // The first move outside the box captures the mouse on the step's picture,
                        // so later events reach this control even past the canvas edge.
                        EditorData.MouseMoveStep.iBoltStepControl.picture.CaptureMouse();
                    }
                    else
                    {
                        newPoint = new System.Drawing.Point((int)p.X, (int)p.Y);
                        iBStep parent = EditorData.FindParent(newPoint);
                        if (EditorData.MouseMoveOnToStep != parent && parent != null)
                        {
                            if (EditorData.MouseMoveOnLine != null)
                            {
                                if (this.FlowDrawContainer.Children.Contains(this.EditorData.MouseMoveOnLine))
                                {
                                    this.FlowDrawContainer.Children.Remove(this.EditorData.MouseMoveOnLine);
                                }
                                EditorData.MouseMoveOnLine = null;
                            }
                            // A step inside the dragged branch is rejected as a target, because
                            // pasting a branch under its own descendant would make a cycle; the
                            // method then returns and the old target stays.
                            if (!EditorData.CheckStepInBranch(EditorData.MouseMoveStep, parent))
                            {
                                EditorData.MouseMoveOnToStep = parent;
                            }
                            else return;
                        }    
                        else if (parent == null)
                        {
                            // A pointer over no step clears the target, so LeftUp will not paste.
                            EditorData.MouseMoveOnToStep = null;
                        }
                    }
                    // The old target line is removed before drawMove draws the move again at
                    // MouseCurrPos.
                    if (this.FlowDrawContainer.Children.Contains(this.EditorData.MouseMoveOnLine))
                        {
                            this.FlowDrawContainer.Children.Remove(this.EditorData.MouseMoveOnLine);
                        }
                    EditorData.MouseMoveOnLine = null;  
                    EditorData.drawMove();
                }     
                else
                {
                    // Back inside its own box, the step loses its target and line, so a release
                    // there moves nothing.
                    if (EditorData.IsMouseMoveON && EditorData.MouseMoveOnLine != null)
                    {
                        if (this.FlowDrawContainer.Children.Contains(this.EditorData.MouseMoveOnLine))
                        {
                            this.FlowDrawContainer.Children.Remove(this.EditorData.MouseMoveOnLine);
                        }
                        EditorData.MouseMoveOnLine = null;  
                        EditorData.MouseMoveOnToStep = null;
                    }
                }
            } 
        } 
       
        /// <summary>
        /// Removes the drop line from the canvas if it is there, and clears the reference in either
        /// case.
        /// </summary>
        private void InitializeDropLine()
        {
            if (this.FlowDrawContainer.Children.Contains(EditorData.DropLine))
            {
                this.FlowDrawContainer.Children.Remove(EditorData.DropLine);
            }
            EditorData.DropLine = null;
        }
        
        /// <summary>
        /// Ends a move: it needs MouseMoveStep to be non-null, since the capture is released
        /// through that step before the reference is cleared.
        /// </summary>
        private void InitializeMoveProcExt()
        {
            this.EditorData.IsMouseDown = false;
            this.EditorData.MouseMoveStep.iBoltStepControl.picture.ReleaseMouseCapture();
            // Stores the release position relative to the step canvas.
            this.EditorData.MouseUpPos = Mouse.GetPosition(FlowDrawContainer);
            EditorData.MouseMoveStep = null;
            EditorData.MouseMoveOnToStep = null;
            if (EditorData.MouseMoveBorder != null)
            {
                if (this.FlowDrawContainer.Children.Contains(this.EditorData.MouseMoveBorder))
                {
                    this.FlowDrawContainer.Children.Remove(this.EditorData.MouseMoveBorder);
                    // The move canvas is emptied only when its border was found on the step
                    // canvas.
                    this.EditorData.MouseMoveCanvas.Children.Clear();
                }
            }
        }

        public void MoveTo(iBolt.test.NavigateArgs navigationArgs)
        {
            // An unknown StepID returns null, and the navigation is then ignored.
            iBStep step = this.EditorData.GetStepByID(navigationArgs.StepID);
          

            if (step != null)
            {                
                if (navigationArgs.NaviLocation == NavigationLocation.StepProperties)
                {
                    // Gets the DTE automation object and activates the tool window identified by
                    // the GUID string, held in propertiesWindow.
                    var DTE2 = Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
                    EnvDTE.Window propertiesWindow = DTE2.Windows.Item("{EEFA5220-E298-11D0-8F78-00A0C9110057}");
                    propertiesWindow.Activate();

                    // Focuses the step and raises itemSelected, then returns so that step.MoveTo
                    // is not called for this location.
                    step.iBoltStepControl.picture_SetRemoveFocus(true);
                    itemSelected(step);
                    return;
                }
                // Every other location is handled by the step itself.
                step.MoveTo(navigationArgs);
            }
        }
    }

  
    
}
