/*
 * Keeps one flow's step tree and its triggers, builds them from the flow's stored data, lays the
 * tree out in rows on the editor canvas, and carries out the step context-menu commands, GoTo
 * links and the drag-move preview. Load turns stored step data into iBStep objects, regular steps
 * first and GoTo steps second so every GoTo can find its target. AddNewIFC, RemoveStep and their
 * trigger counterparts keep StepsList, TriggersList and the stored data in step. Draw resets a
 * block of layout fields, then drawGraphical recurses from the root, placing children before their
 * parent so each parent can be centred over them, and finally draws GoTo arcs and triggers. Those
 * layout fields and flowLines are shared by every drawing helper and hold meaning only during one
 * pass, and IsMouseMoveON decides whether lines go to the editor canvas or the drag overlay. Edits
 * report through OnStepDataChanged, which asks OnFlowDataChanged listeners and, unless one answers
 * true, marks the flow dirty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using TorriMex.iBolt.Controls;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.test;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Utility;

using Point = System.Windows.Point;
using Color = System.Drawing.Color;
using Rectangle = System.Drawing.Rectangle;
using Brushes = System.Windows.Media.Brushes;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// Steps form a tree through ParentID, with siblings ordered by GetSortONum and root-level
    /// steps using parent ID 0; GoTo steps live in StepsList next to regular steps and point at
    /// their target through StepRefGoTo.
    /// </summary>
    public class iBFlow : TorriMex.iBolt.Interfaces.IiBDataInterface
    {
        /// <summary>
        /// Every data and UI path (FlowDataObj, FlowDrawProperties, EditorControl, ProjectNode)
        /// goes through this pane, so it has to be set before Load, Draw or any edit; the
        /// constructor leaves it null.
        /// </summary>
        private iBFlowEditorPane flowEditorPane;
        private iBStep rootStep;
        /// <summary>
        /// Highest step ID known to the flow; the LastID setter only raises it and GetLastID
        /// increments it before handing it out, so it never goes down.
        /// </summary>
        private int lastID;
        /// <summary>
        /// Set by OnStepDataChanged when no listener answers true and by DeleteProcessRecursive;
        /// OnFlowEditorClose clears it.
        /// </summary>
        private bool isFlowDirty;

        #region DATA MEMBERS

            /// <summary>
            /// Regular and GoTo steps of the tree; triggers are kept apart in triggersList and
            /// never get a position from drawGraphical.
            /// </summary>
            private List<iBStep> stepsList = new List<iBStep>();
            private List<iBStep> triggersList = new List<iBStep>();
            private List<iBStepProperties> orgListStepData = new List<iBStepProperties>();
            /// <summary>
            /// Working list of connector spans for one drawing pass: Draw and drawMoveTree seed a
            /// level-0 hook line, drawGraphical pushes one line per child while that child's
            /// subtree is laid out and pops it afterwards, and both callers clear the list at the
            /// end.
            /// </summary>
            private List<iBFlowDrawLine> flowLines = new List<iBFlowDrawLine>();
            private Color Go2Color = Color.Blue;            // GoTo Line Color
            /// <summary>
            /// re_draw(false) sets this false so the next Draw leaves the trigger area untouched;
            /// Draw sets it back to true, so the skip lasts exactly one call.
            /// </summary>
            private bool isDrawTriggers = true;
            /// <summary>
            /// Depth of the row being laid out in drawGraphical; 0 is the root row and each level
            /// adds 65 to a step's Y.
            /// </summary>
            private int flowLevelID = 0;					// Items Identifier
            private float flowLeft = 0F;					// Position Indicator
            /// <summary>
            /// Tells a caller of drawGraphical whether that call placed any child, which decides
            /// whether a connector bar is drawn above the children.
            /// </summary>
            private bool isFlowLevelSons = false;			// Ground root properties
            /// <summary>
            /// Left edge of the most recently placed step; drawPConnLine moves it to the left edge
            /// a parent needs to sit centred over its children.
            /// </summary>
            private float flowLastLeft = 0F;				// Position Indicator
            /// <summary>
            /// Right-most column used so far; a new sibling starts 85 to the right of it so it
            /// clears the cousins drawn before it.
            /// </summary>
            private float maxLeft = 0F;						// Position Indicator
            /// <summary>
            /// When true, drowSConnLine receives a step's left edge and adds 17.5 to reach its
            /// centre; when false it receives an x already at the centre.
            /// </summary>
            private bool flowCalcValu = false;				// Position Indicator
            /// <summary>
            /// Number of rows; Draw sizes the canvas height as maxLevel * 70 + 10, and drawGoToLine
            /// may add a row for a low GoTo arc.
            /// </summary>
            private int maxLevel = 0;						// Resize Property
            /// <summary>
            /// Largest step X of the pass; the canvas width is maxRight + 60, leaving room for the
            /// 35-wide step and margins.
            /// </summary>
            private float maxRight = 0f;					// Resize Property
            /// <summary>
            /// Step that re_draw(true) scrolls into view; set just before that call after a delete
            /// or a cross-flow cut.
            /// </summary>
            private iBStep flowFocusStep = null;			// Focused Step
            /// <summary>
            /// GoToSourceSave sets this together with isGoToProcess and GoToText, and
            /// InitializeGoToProc clears all three together.
            /// </summary>
            private iBStep GoToSrcStep = null;				// Source Step (Swap button)
            private bool isGoToProcess = false;				// GoTo is currently in process
            private System.Windows.Controls.TextBox GoToText = null;    // Process text
            private bool isPostGoToProcess = false;			// Indication for autogoto to new step
            private bool isMouseDn = false;						// Mouse button Indication
            private Point mouseDownPos = new Point(0, 0);       // Mouse down coordination
            private Point mouseUpPos = new Point(0, 0);			// mouse up coordination
            private System.Windows.Controls.TextBox mouseMoveText = null;   // Process text
            private iBStep mouseMoveStep = null;				// Actual clicked step to move
            private System.Windows.Point mouseCurrPos = new Point(0, 0);	// Mouse current position
            private Canvas mouseMoveCanvas = null;				// Canvas opacity control when moving
            private Border mouseMoveBorder = null;				// Canvas opacity control when moving
            /// <summary>
            /// While true, drawGraphical restores each step's real coordinates after drawing it,
            /// and the line helpers add to mouseMoveCanvas instead of the editor canvas.
            /// </summary>
            private bool mouseMoveON = false;					// Confirmation when move in process
            private Line mouseMoveLine = null;					// Temp line when move destination reference change
            private iBStep mouseMoveOnToStep = null;			// Temp line destination reference
            private Point dropCurrPos = new Point(0, 0);		// Mouse current position - drop new step
            private Line dropLine = null;						// Temp line when drop new step

        #endregion


        #region PROPERTIES

            /// <summary>
            /// OnStepDataChanged returns what the handler returns (the last one when several are
            /// attached); true makes DragNewStep create nothing and leaves the dirty flag as it is.
            /// </summary>
            public event TorriMex.iBolt.Interfaces.DataChangedView OnFlowDataChanged;

            /// <summary>
            /// Reads through FlowEditorPane.DataProvider on each call, so it throws a
            /// NullReferenceException while the pane is unset.
            /// </summary>
            public iBProjectNode ProjectNode
            {
                get
                {
                    //Obtains project node that encapsulates this flow. 
                    return this.FlowEditorPane.DataProvider.ProjectNode;
                }
            }

            
            public bool isDirty
            {
                get
                {
                    return this.isFlowDirty;
                }
                set
                {
                    this.isFlowDirty = value;
                }
            }
            public iBFlowEditorPane FlowEditorPane
            {
                get
                {
                    return flowEditorPane;
                }
                set
                {
                    flowEditorPane = value;
                }
            }
            /// <summary>
            /// Read from the pane's flow node on each access rather than cached; FlowDrawProperties
            /// below hangs off the same object.
            /// </summary>
            public FlowData FlowDataObj
            {
                get
                {
                    return this.FlowEditorPane.FlowNode.FlowDataObj;
                }
            }
            public iBFlowDrawProperties FlowDrawProperties
            {
                get
                {
                    return this.FlowDataObj.DrawProperties;
                }
            }
            public iBFlowEditor EditorControl
            {
                get
                {
                    return FlowEditorPane.EditorControl;
                }
            }
            public float MaxRight
            {
                get
                {
                    return maxRight;
                }
                set
                {
                    maxRight = value;
                }
            }
            public float MaxLeft
            {
                get
                {
                    return maxLeft;
                }
                set
                {
                    maxLeft = value;
                }
            }

            public int LastID
            {
                get
                {
                    return this.lastID;
                }
                set
                {
                    // Lower or equal values are ignored, so Load can pass step IDs in any order
                    // and end with the maximum; setting 7 then 3 leaves 7.
                    if (value > this.lastID)
                    {
                        this.lastID = value;
                    }
                }
            }
            public List<iBStep> StepsList
            {
                get
                {
                    return this.stepsList;
                }
                set
                {
                    this.stepsList = value;
                }
            }
            public List<iBStep> TriggersList
            {
                get
                {
                    return this.triggersList;
                }
                set
                {
                    this.triggersList = value;
                }
            }
            public List<iBStepProperties> OrgListStepProp	// Keep original steps list before update in case of cancel
            {
                get
                {
                    return this.orgListStepData;
                }
                set
                {
                    this.orgListStepData = value;
                }
            }
                        
            public iBStep RootStep
            {
                get
                {
                    return this.rootStep;
                }
                set
                {
                    rootStep = value;
                }
            }
            public iBStep GoToSourceStep
            {
                get { return GoToSrcStep; }
                set { GoToSrcStep = value; }
            }
            public bool IsGoToProcess
            {
                get { return isGoToProcess; }
                set { isGoToProcess = value; }
            }
            public bool IsPostGoToProcess
            {
                get { return isPostGoToProcess; }
                set { isPostGoToProcess = value; }
            }
            public Color GetGoToColor
            {
                get { return Go2Color; }
            }
            public bool IsMouseDown
            {
                get { return isMouseDn; }
                set { isMouseDn = value; }
            }
            public Point MouseDownPos
            {
                get { return mouseDownPos; }
                set { mouseDownPos = value; }
            }
            public Point MouseUpPos
            {
                get { return mouseUpPos; }
                set { mouseUpPos = value; }
            }
            public iBStep MouseMoveStep
            {
                get { return mouseMoveStep; }
                set { mouseMoveStep = value; }
            }
            public Point MouseCurrPos
            {
                get { return mouseCurrPos; }
                set { mouseCurrPos = value; }
            }
            public bool IsMouseMoveON
            {
                get { return mouseMoveON; }
                set { mouseMoveON = value; }
            }
            public Canvas MouseMoveCanvas
            {
                get { return mouseMoveCanvas; }
                set { mouseMoveCanvas = value; }
            }
            public Border MouseMoveBorder
            {
                get { return mouseMoveBorder; }
                set { mouseMoveBorder = value; }
            }
            public Line MouseMoveOnLine
            {
                get { return mouseMoveLine; }
                set { mouseMoveLine = value; }
            }
            public iBStep MouseMoveOnToStep
            {
                get { return mouseMoveOnToStep; }
                set { mouseMoveOnToStep = value; }
            }
            public Point DropCurrPos
            {
                get { return dropCurrPos; }
                set { dropCurrPos = value; }
            }
            public Line DropLine
            {
                get { return dropLine; }
                set { dropLine = value; }
            }

        #endregion

            
        /// <summary>
        /// Only resets layout counters; FlowEditorPane must be assigned before anything touches
        /// data or the editor.
        /// </summary>
        public iBFlow()
        {
            // Init Root Drawing Settings
            maxLevel = 0;
            maxRight = 0;
        }

        /// <summary>
        /// Throws unless exactly one step in StepsList has the ID, so a missing ID and a duplicate
        /// both fail; the ordering has no effect on a single result.
        /// </summary>
        public iBStep GetStepByID(int ID)
        {
            IOrderedEnumerable<iBStep> query = from _QStep in stepsList where _QStep.StepProperties.ID == ID orderby _QStep.GetSortONum select _QStep;

            if (query.Count() == 1)
            {
                return query.First();
            }
            else
            {
                throw new Exception("Failed to find step or too many steps found");
            }
            

        }

        /// <summary>
        /// Gives the sort number for a new last child of parentStepID: the largest existing
        /// GetSortONum plus one, or 1 when the parent has no children. With children at 1, 2 and 4
        /// it returns 5, so gaps are kept rather than filled.
        /// </summary>
        public int GetNextStepSortOrder(int parentStepID)
        {
            int nextID = 0;
            IOrderedEnumerable<iBStep> query = from _QStep in stepsList where _QStep.ParentID == parentStepID orderby _QStep.GetSortONum descending select _QStep;
            if (stepsList.Count > 0 && query != null && query.Count() > 0)
            {
                nextID = query.First().GetSortONum;
            }
            return nextID + 1;
        }



        /// <summary>
        /// Clears both the step canvas and the trigger area; Draw refills the step canvas, and
        /// triggers come back only if that Draw also draws them.
        /// </summary>
        public void EditorClearAll()
        {
            EditorControl.FlowDrawContainer.Children.Clear();
            EditorControl.TriggerArea.Children.Clear();
        }


        /// <summary>
        /// Maps a canvas point to the step under which a dropped or moved step would go. Candidates
        /// are non-GoTo steps whose top is at or above the point, taken lowest row first and right
        /// to left within a row. Each gets a 70 by 17 box starting 17 left of the step and 17 below
        /// its top. A point inside the box returns that step, or null when it is the step being
        /// moved. Otherwise the first candidate whose box column contains X is returned, so the
        /// deepest step in that column wins.
        /// </summary>
        public iBStep FindParent(System.Drawing.Point xy)
        {
            int X, Y, W, H;

            var query = from _QStep in this.StepsList where _QStep.YPoint <= xy.Y && !_QStep.isStepGoTo orderby _QStep.YPoint descending, _QStep.XPoint descending select _QStep;

            foreach (iBStep s in query)
            {
                // Example: a step at (100, 130) gets a box spanning X 83 to 152 and Y 147 to 163;
                // a point at (90, 300) misses the box but lies in its column, so that step is
                // returned.
                X = (int)(s.XPoint - 17);
                Y = (int)(s.YPoint + 17);
                W = 70;
                H = 17;
                Rectangle stepRect = new Rectangle(X, Y, W, H);
                if (stepRect.Contains(xy))
                {
                    if (s != mouseMoveStep)
                    {
                        return s;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    if (xy.X >= X && xy.X < X + W)
                    {
                        return s;
                    }
                }
            }

            // Reached when the point is above every step or outside every candidate's column.
            return null;
        }

        /// <summary>
        /// The first step added to an empty flow becomes the root and its ID is stored as
        /// RootStepID; every step is then appended to both StepsList and the stored flow data and
        /// entered in the pane's change list. Sort order and parent are not set here;
        /// PasteProcessRecursive and GoToStepSelection assign them after the call.
        /// </summary>
        public void AddNewIFC(iBStep step)
        {
            if (this.stepsList.Count == 0)
            {
                RootStep = step;
                this.FlowDrawProperties.RootStepID = step.StepID;

            }

            stepsList.Add(step);
            this.FlowDataObj.AddStep(step.StepData);
            FlowEditorPane.ChangesListAdd(step);
        }
        /// <summary>
        /// Triggers go to their own list and stored collection, and HasTrigger is raised so the
        /// flow data shows that at least one trigger exists.
        /// </summary>
        public void AddNewTriggerIFC(iBStep step)
        {
            triggersList.Add(step);
            this.FlowDataObj.AddTrigger(step.StepData);
            this.FlowDrawProperties.HasTrigger = true;
        }

        /// <summary>
        /// Works on the flow the step belongs to (FlowRef), which during a cross-flow cut is not
        /// this flow. When that list becomes empty the root reference is cleared and RootStepID set
        /// to 0, so the next AddNewIFC on an empty flow makes a new root.
        /// </summary>
        public void RemoveStep(iBStep step)
        {
            step.FlowRef.StepsList.Remove(step);
            step.FlowRef.FlowDataObj.RemoveStep(step.StepData);

            if (step.FlowRef.StepsList.Count == 0)
            {
                step.FlowRef.rootStep = null;
                this.FlowDrawProperties.RootStepID = 0;
            }

        }
        /// <summary>
        /// HasTrigger drops back to false once the last trigger is gone, mirroring
        /// AddNewTriggerIFC.
        /// </summary>
        public void RemoveTrigger(iBStep trigger)
        {
            trigger.FlowRef.TriggersList.Remove(trigger);
            trigger.FlowRef.FlowDataObj.RemoveTrigger(trigger.StepData);

            if (trigger.FlowRef.TriggersList.Count == 0)
            {
                FlowDrawProperties.HasTrigger = false;
            }
        }


        /// <summary>
        /// A null parent gives parent ID 0, which the rest of the class reads as a root-level step;
        /// SetDefaultData receives this flow, the definition, the parent ID and the trigger flag.
        /// </summary>
        public iBStepData CreateDefaultStepData(IFCDefinitionRepositoryItem ifcDefinitionItem, iBStep parentStep, bool isTrigger)
        {
            iBStepData StepData = new iBStepData();


            int parentStepId = 0;

            if (parentStep != null)
            {
                parentStepId = Convert.ToInt32(parentStep.StepID);
            }


            StepData.SetDefaultData(this, ifcDefinitionItem, parentStepId, isTrigger);
            return StepData;
        }

        /// <summary>
        /// Pre-increments, so on a fresh flow the first call returns 1, and each call uses up one
        /// ID even if the step it was meant for is discarded.
        /// </summary>
        public int GetLastID()
        {
            lastID++;
            return lastID;
        }


        public bool IsFirstStep()
        {
            if (this.stepsList.Count == 0)
            {
                return true;
            }

            return false;
        }

        public iBStep GetRootStep()
        {
            return this.rootStep;
        }

        /// <summary>
        /// Handler for every step's OnStepDataChanged as well as a direct call after flow edits. A
        /// true answer from OnFlowDataChanged is passed back and leaves isFlowDirty as it was;
        /// false, or no handler at all, marks the flow dirty.
        /// </summary>
        private bool OnStepDataChanged()
        {
            bool dataHasChanged = false;

            if (OnFlowDataChanged != null)
            {
                dataHasChanged = OnFlowDataChanged();
            }

            if (!dataHasChanged)
            {
                this.isFlowDirty = true;
            }

            return dataHasChanged;
        }

        /// <summary>
        /// Builds a new step from the definition but does not add it to StepsList or the stored
        /// data; returns null when OnStepDataChanged answers true. The flow is marked dirty before
        /// the step exists. The step is wired to this flow's change and context-menu handlers,
        /// flagged as new and dirty, and its image is created after Load.
        /// </summary>
        public iBStep DragNewStep(IFCDefinitionRepositoryItem ifcDefItem, iBStep parentStep, bool isTrigger)
        {
            bool dataHasBeenChanged = OnStepDataChanged();
            iBStep newStep = null;

            if (!dataHasBeenChanged)
            {
                iBStepData sd = CreateDefaultStepData(ifcDefItem, parentStep, isTrigger);
                newStep = new iBStep(sd, this);
                newStep.OnStepDataChanged += new TorriMex.iBolt.Interfaces.DataChangedView(OnStepDataChanged);
                newStep.OnContextMenuClick += new RoutedEventHandler(StepContextMenuHandling);
                newStep.IsTrigger = isTrigger;
                newStep.Load();
                newStep.isNewStepIndication = true;
                newStep.isDirty = true;
                newStep.CreateStepImage();
                return newStep;
            }
            else
            {
                return null;
            }


        }

        /// <summary>
        /// Used by Load for stored GoTo data: Load runs before the target is attached, then
        /// StepRefGoTo and the GoTo icon are set; Load, the caller, creates the image and adds the
        /// step to StepsList.
        /// </summary>
        public iBStep CreateGotoStep(iBStepData stepData, iBStep reference2Step)
        {
            iBStep newStep = new iBStep(stepData, this);
            newStep.OnStepDataChanged += new TorriMex.iBolt.Interfaces.DataChangedView(OnStepDataChanged);
            newStep.OnContextMenuClick += new RoutedEventHandler(StepContextMenuHandling);
            newStep.Load();
            newStep.StepRefGoTo = reference2Step;
            newStep.StepIconName = iBResource.GoToImageName;
            return newStep;

        }

        /// <summary>
        /// Acts only when the flow is dirty: a pending copy or cut taken from this flow is dropped
        /// from the global factory, then the flag is cleared, so closing a clean flow keeps its
        /// clipboard entry.
        /// </summary>
        public void OnFlowEditorClose()
        {
            if (isDirty)
            {
                if (iBGlobalFactory.getFlowStep4Action() == this)
                    iBGlobalFactory.resetStep4Action();
                
                this.isDirty = false;
            }
        }

        /// <summary>
        /// With changeOffset true it only scrolls flowFocusStep's control into view, which needs
        /// flowFocusStep set; with false it clears the step canvas, keeps the trigger area, and
        /// redraws without redrawing triggers.
        /// </summary>
        public void re_draw(bool changeOffset)
        {
            if (changeOffset)
            {
                flowFocusStep.iBoltStepControl.BringIntoView();
            }
            else
            {
                EditorControl.FlowDrawContainer.Children.Clear();
                isDrawTriggers = false;
                Draw();
            }
        }



        #region DRAW GRAPHICAL

        /// <summary>
        /// Lays out and draws the children of parentStepID in sort order, depth first. Each child's
        /// subtree is drawn before the child itself, so when the child is placed its children's
        /// connector span is known and drawPConnLine can centre the child over them. The first
        /// child opens a new level and takes the line one level up as lastLine; each child widens
        /// that line's span to its own centre, which the caller later turns into the horizontal
        /// bar.
        /// </summary>
        private void drawGraphical(int parentStepID)
        {
            int subIndex = 0;
            float objXPoint, objYPoint;
            int level = flowLevelID;
            bool flowLevelSonsSave = false;
            iBFlowDrawLine localLine = null;
            iBFlowDrawLine lastLine = null;

            // Cleared so that, on return, it reports only whether this call placed a child; a leaf
            // leaves it false and the caller skips the connector bar.
            isFlowLevelSons = false;

            // GoTo steps are included as children and placed like any other, but they are never
            // descended into.
            IOrderedEnumerable<iBStep> query = from _QStep in stepsList where _QStep.ParentID == parentStepID orderby _QStep.GetSortONum ascending select _QStep;
            // apply query and define steps relevant to parentStepID

            iBStep sub;
            foreach (iBStep substep in query)
            {

                #region PREPARE LINE DATA

                // Opening a level: flowLevelID moves one row down for all siblings, and the line
                // one level up (the hook line or the line the caller pushed) becomes the span
                // every sibling stretches.
                if (subIndex == 0)
                {   // First step under parent

                    flowLevelSonsSave = true;
                    level = flowLevelID + 1;
                    isFlowLevelSons = true;
                    flowLevelID = level;
                    IEnumerable<iBFlowDrawLine> query2 = from _QLine in flowLines where _QLine.LevelID == level - 1 select _QLine;
                    lastLine = query2.FirstOrDefault();

                }
                else if (subIndex > 0)
                {   // Sons
                    // Select next position
                    if (flowLastLeft < maxLeft)
                        flowLastLeft = maxLeft;

                    // 85 is the 35-wide step plus a 50 gap. Starting from maxLeft rather than the
                    // previous sibling keeps a sibling clear of the widest cousin drawn to its
                    // left; e.g. flowLastLeft 62.5 with maxLeft 105 moves to 190.
                    flowLastLeft += 35 + 50;
                    maxLeft = flowLastLeft;

                }

                // Add new line
                localLine = new iBFlowDrawLine(level);
                // This line is the one the child's own children find as level - 1 in the recursive
                // call.
                flowLines.Add(localLine);

                // flowLines holds the hook plus one line per open level, so its count is the depth
                // reached; maxLevel follows the deepest depth seen and sets the canvas height.
                if (maxLevel < flowLines.Count)
                {
                    maxLevel++;
                }

                #endregion


                #region DRAW TREE RECURIVELY
                sub = substep;
                // A GoTo is a leaf here; steps stored under it are not drawn.
                if (!sub.isStepGoTo)
                {
                    drawGraphical(sub.StepID);
                    // Only when the child had children: draw their bar and the stub above it,
                    // which also moves flowLastLeft so the child is placed centred over them.
                    if (isFlowLevelSons)
                        drawPConnLine(level);
                }
                #endregion


                #region ADJUST LINE DATA 2

                subIndex++;

                // The first leaf of the whole pass starts at x 20 rather than 0, matching the left
                // margin Draw assumes.
                if (flowLastLeft == 0)
                {
                    flowLastLeft = 20;
                }

                // A LineLeft of 0 marks an unused span, so the first sibling sets both ends to its
                // centre (left edge + 17.5); later siblings only move the right end. A single
                // child therefore leaves left equal to right, which drawPConnLine draws without a
                // bar.
                if (lastLine.LineLeft == 0)
                {
                    lastLine.LineLeft = (float)(flowLastLeft + 17.5);
                    lastLine.LineRight = (float)(flowLastLeft + 17.5);
                }
                else
                {
                    if (subIndex > 1)
                        lastLine.LineRight = (float)(flowLastLeft + 17.5);
                    
                }

                #endregion

                #region ADJUST POSITION & DRAW ACTUAL STEP ITEM



                // Trace for a root with two leaf children, from Draw's values (flowLastLeft 0,
                // maxLeft 20): the first child gets flowLastLeft 20, sets the hook span to
                // 37.5–37.5 and sits at (20, 65); the second moves to 20 + 85 = 105, stretches the
                // span to 37.5–122.5 and sits at (105, 65).
                objXPoint = flowLastLeft;
                // Rows are 65 apart: the 35 the drawing code uses for a step's height plus 30 of
                // connector space, matching drawPConnLine's bar 15 above the row.
                objYPoint = (level) * 65;      // Level is selected root

                // flowLeft only ever moves left; Draw and drawMoveTree reset it to 20 for each
                // pass.
                if (objXPoint < flowLeft)
                    flowLeft = objXPoint;


                // Set Actual Step Position and Draw
                float savedX = 0;
                float savedY = 0;

                // While a drag preview is drawn, the steps get preview coordinates only for Draw.
                // Their real positions are restored after, so hit tests such as FindParent keep
                // working. savedX/savedY hold sub's own position.
                if (IsMouseMoveON)
                {
                    savedX = sub.XPoint;
                    savedY = sub.YPoint;
                }


                sub.XPoint = objXPoint;
                sub.YPoint = objYPoint;


                // maxRight records the largest left edge, later used for the canvas width and the
                // move overlay width.
                if (maxRight < objXPoint)
                    maxRight = objXPoint;

                sub.Draw();

                if (IsMouseMoveON)
                {
                    sub.XPoint = savedX;
                    sub.YPoint = savedY;
                }
                #endregion

                #region ACTUAL STEP LINE

                // objXPoint is a left edge, so the stub is shifted to the step centre;
                // drawPConnLine clears the flag because it passes a centre.
                flowCalcValu = true;
                if (!sub.isStepGoTo)
                {
                    // The child's ProcMode picks the stub style (dotted, trigger or solid); a GoTo
                    // always gets a solid stub.
                    drowSConnLine(objXPoint, objYPoint, Convert.ToInt16(sub.ProcMode));
                }
                else
                {
                    drowSConnLine(objXPoint, objYPoint, (int)iBLineTypes.ltSolid);
                }
                #endregion


                // Pops the line pushed for this child, so the next sibling's subtree cannot find
                // it.
                flowLines.Remove(localLine);


            }

            // The recursive calls overwrote the flag, so it is restored to "this call placed
            // children" for the caller, and the depth moves back up one row.
            isFlowLevelSons = flowLevelSonsSave;
            if (subIndex > 0)
                flowLevelID = (level - 1);
        }


        /// <summary>
        /// Draws the connector above a group of children on row level + 1: a horizontal bar across
        /// the level line's span when there is more than one child, then a 15-high stub up to the
        /// parent, and leaves flowLastLeft at the left edge that centres the parent over that stub.
        /// </summary>
        private void drawPConnLine(int level)
        {
            float x, y;
            float DrawX, DrawWidth = 0;
            iBFlowDrawLine localLine = null;

            IEnumerable<iBFlowDrawLine> query = from _QLine in flowLines where _QLine.LevelID == level select _QLine;
            localLine = query.FirstOrDefault();

            // The bar's y is 35·(level+1) + 30·(level+0.5), which equals 65·(level+1) − 15: 15
            // above the children's row, where their own stubs begin. For level 0 that is 50, with
            // the children at 65.
            if (localLine.LineLeft != localLine.LineRight)
            {
                //Grouped Steps
                y = (float)(35 * (level + 1) + (30 * (level + 0.5)));
                x = localLine.LineLeft;
                DrawWidth = localLine.LineRight - localLine.LineLeft;
                // DrawX is the middle of the span, where the parent's stub lands.
                DrawX = (float)(x + 0.5 * DrawWidth);


                Line hLine = new Line();
                hLine.Stroke = Brushes.Black;
                hLine.StrokeThickness = 1;

                hLine.X1 = x;
                hLine.Y1 = y;
                hLine.X2 = (x + DrawWidth);
                hLine.Y2 = y;

                // During a move preview the bar goes onto the overlay canvas rather than the flow
                // canvas.
                if (!IsMouseMoveON)
                    EditorControl.FlowDrawContainer.Children.Add(hLine);
                else
                    mouseMoveCanvas.Children.Add(hLine);
            }
            else //Single Steps
            {
                y = (float)(35 * (level + 1) + (30 * (level + 0.5)));
                DrawX = localLine.LineLeft;
            }

            flowCalcValu = false;
            drowSConnLine(DrawX, y, (int)iBLineTypes.ltSolid);
            // Continuing the two-child trace at level 0: the span is 37.5 to 122.5, so the bar
            // runs at y 50, DrawX is 80, and flowLastLeft becomes 62.5, which puts the root at x
            // 62.5 with its centre at 80, above both children.
            flowLastLeft = (DrawX - 17.5F);

        }


        /// <summary>
        /// Draws a vertical connector 15 high that ends at y, going up from a step's top edge or a
        /// bar; x is the step's left edge when flowCalcValu is true and a centre otherwise.
        /// </summary>
        private void drowSConnLine(float x, float y, int lineType)
        {
            float _x, _y;
            float _height = 0;
            if (flowCalcValu)
            {
                _x = (x + (float)17.5);
            }
            else
            {
                _x = x;
            }
            // y is a row top or a bar, so the stub spans y − 15 to y.
            _y = (y - 15);
            _height = 15;

            Line vLine = new Line();
            vLine.Stroke = Brushes.Black;
            vLine.StrokeThickness = 1;

            switch ((iBLineTypes)lineType)
            {
                case iBLineTypes.ltDotted:
                    {
                        vLine.StrokeDashCap = PenLineCap.Round;
                        vLine.StrokeDashArray.Add(1);
                        vLine.StrokeDashArray.Add(2);
                        vLine.StrokeThickness = 1.5;
                        break;
                    }
                case iBLineTypes.ltTrigger:
                    {
                        vLine.StrokeDashCap = PenLineCap.Round;
                        vLine.Stroke = Brushes.Silver;
                        vLine.StrokeThickness = 1.5;
                        vLine.StrokeDashArray.Add(1);
                        vLine.StrokeDashArray.Add(2);
                        break;

                    }
                default:   // ltSolid
                    {
                        break;
                    }
            }

            vLine.X1 = _x;
            vLine.Y1 = _y;
            vLine.X2 = _x;
            vLine.Y2 = (_y + _height);

            if (!IsMouseMoveON)
                EditorControl.FlowDrawContainer.Children.Add(vLine);
            else
                mouseMoveCanvas.Children.Add(vLine);
        }

        /// <summary>
        /// Draws a GoTo's link to its target as two blue GoToShape arcs, a thin dashed line and a
        /// thick arrow, always on the flow canvas. The start is the GoTo's bottom centre (x + 17.5,
        /// y + 35); the end is at the target's mid-height, on its left edge when the GoTo centre
        /// lies left of it, else on its right edge. The arc size is fixed at 35 wide and 70 high.
        /// </summary>
        private void drawGoToLine(iBStep goToStep)
        {
            float x1, y1, x2, y2;
            bool goesBackUp;
            System.Drawing.SolidBrush drawBrush = new System.Drawing.SolidBrush(Go2Color);
            System.Drawing.Pen drawPen = new System.Drawing.Pen(drawBrush);
            drawPen.DashCap = System.Drawing.Drawing2D.DashCap.Triangle;
            drawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            drawPen.Width = 3;

            System.Drawing.Pen drawPenBold = new System.Drawing.Pen(drawBrush);
            drawPenBold.Width = 5;

            // x & y are the corner of line on goTo object
            // Adjust the X and Y to the middle of the step

            x1 = goToStep.XPoint;
            y1 = goToStep.YPoint;
            x2 = goToStep.StepRefGoTo.XPoint;
            y2 = goToStep.StepRefGoTo.YPoint;

            x1 += 17.5f;
            y1 += 35f;
            y2 += 17.5f;

            // Example: a GoTo at x 20 gives x1 37.5; a target at x 105 lies to the right, so the
            // end stays on its left edge at 105; a target at x 0 does not, so the end moves to 0 +
            // 35 = 35, its right edge.
            goesBackUp = (x1 < x2);

            if (!goesBackUp)
            {
                x2 += 35f;
            }

            float AngleStart = 0;
            float AngleEnd = 180;
            float ArcWidth = (float)Math.Abs((double)(x1 - x2));
            float ArcHeight = (float)Math.Abs((double)(y1 - y2));

            if (goesBackUp)
            {

                ArcWidth = 35;
                ArcHeight = 2 * 35;

                System.Windows.Media.DoubleCollection strokes = new System.Windows.Media.DoubleCollection(new double[] { 4, 2 });
                // Dashes are 4 on and 2 off; the arrow shape after it reuses the same geometry
                // with a 12-wide triangle cap.
                EditorControl.FlowDrawContainer.Children.Add(new GoToShape()
                {
                    isArrow = false,
                    X = x1,
                    Y = y1 - 10,
                    ArcHeight = ArcHeight,
                    ArcWidth = ArcWidth,
                    ArcStartAngle = AngleStart,
                    ArcEndAngle = AngleEnd,
                    StrokeThickness = 0.5,
                    StrokeEndLineCap = PenLineCap.Flat,
                    Stroke = System.Windows.Media.Brushes.Blue,
                    EndX = x2,
                    EndY = y2,
                    StrokeDashArray = strokes
                });
                EditorControl.FlowDrawContainer.Children.Add(new GoToShape()
                {
                    isArrow = true,
                    X = x1,
                    Y = y1 - 10,
                    ArcHeight = ArcHeight,
                    ArcWidth = ArcWidth,
                    ArcStartAngle = AngleStart,
                    ArcEndAngle = AngleEnd,
                    StrokeThickness = 12,
                    StrokeEndLineCap = PenLineCap.Triangle,
                    Stroke = System.Windows.Media.Brushes.Blue,
                    EndX = x2,
                    EndY = y2,
                    StrokeDashArray = strokes
                });

            }
            else
            {
                ArcWidth = 35;
                ArcHeight = 2 * 35;

                System.Windows.Media.DoubleCollection strokes = new System.Windows.Media.DoubleCollection(new double[] { 4, 2 });
                // When the target is on the left the thin line starts 7 above the GoTo's bottom,
                // and both shapes end 20 left of and 10 below the computed end point.
                EditorControl.FlowDrawContainer.Children.Add(new GoToShape()
                {
                    X = x1,
                    Y = y1 - 35 + 28,
                    ArcHeight = ArcHeight,
                    ArcWidth = ArcWidth,
                    ArcStartAngle = AngleStart,
                    ArcEndAngle = AngleEnd,
                    StrokeThickness = 0.5,
                    Stroke = System.Windows.Media.Brushes.Blue,
                    EndX = x2 - 20,
                    EndY = y2 + 10,
                    StrokeDashArray = strokes
                });
                EditorControl.FlowDrawContainer.Children.Add(new GoToShape()
                {
                    isArrow = true,
                    X = x1,
                    Y = y1 - 10,
                    ArcHeight = ArcHeight,
                    ArcWidth = ArcWidth,
                    ArcStartAngle = AngleStart,
                    ArcEndAngle = AngleEnd,
                    StrokeThickness = 12,
                    StrokeEndLineCap = PenLineCap.Triangle,
                    Stroke = System.Windows.Media.Brushes.Blue,
                    EndX = x2 - 20,
                    EndY = y2 + 10,
                    StrokeDashArray = strokes
                });
            }

            // Adds one row when the GoTo's bottom plus 35 passes the current height estimate 10 +
            // maxLevel·70, so Draw's canvas height, set after this runs, includes the arc.
            if ((10 + maxLevel * 70) < (y1 + 35))
            {
                maxLevel++;
            }
        }


        #endregion


        /// <summary>
        /// Each trigger draws itself; an empty list draws nothing.
        /// </summary>
        public void drawTrigger()
        {
            if (triggersList.Count > 0)
            {
                foreach (iBStep t in triggersList)
                {
                    t.drawTrigger();
                }
            }
        }


        private void RepaintFlow()
        {
            EditorControl.RepaintFlow();
        }

         #region CONTEXT MENU FUNCTIONS

        /// <summary>
        /// Routes a step context-menu click. The menu item's CommandParameter must be a
        /// List&lt;object&gt; with the command name first and, for all but the Paste2Root command,
        /// the iBStep second; for Paste2Root the step stays null, which Paste_StepBranch reads as a
        /// root-level paste. A pending GoTo pick is cancelled first, so any command ends GoTo pick
        /// mode.
        /// </summary>
        public void StepContextMenuHandling(object sender, RoutedEventArgs e)
        {

            System.Windows.Controls.MenuItem menuItem = (System.Windows.Controls.MenuItem)sender;
            System.Collections.Generic.List<object> commandParams = (System.Collections.Generic.List<object>)menuItem.CommandParameter;
            string opType = (string)commandParams[0];
            iBStep step = null;
            if (opType != iBResource.Paste2Root)
            {
                step = (iBStep)commandParams[1];
            }
            InitializeGoToProc();

            switch (opType)
            {
                case "Cut":
                    {
                        CopyCut_StepBranch(step, false, true);
                        break;
                    }
                case "Cut Branch":
                    {
                        CopyCut_StepBranch(step, true, true);
                        break;
                    }
                case "Copy":
                    {
                        CopyCut_StepBranch(step, false, false);
                        break;
                    }
                case "Copy Branch":
                    {
                        CopyCut_StepBranch(step, true, false);
                        break;
                    }
                case "Paste":
                    {
                        Paste_StepBranch(step);
                        break;
                    }
                case "Paste to Root":
                    {
                        Paste_StepBranch(step);
                        break;
                    }
                case "Delete":
                    {
                        Delete_StepBranch(step);
                        break;
                    }
                case "Condition":
                    {
                        break;
                    }

                case "Go To":
                    {
                        GoToSourceSave(step);
                        break;
                    }
                case "Configuration":
                    {
                        // Opens the step's configuration as a double click does (a GoTo opens its target's).
                        step.MoveTo(null);
                        break;
                    }
                case "Properties":
                    {
                        // Selects the step into the Properties window and brings the window up.
                        EditorControl.ClickItem(step);
                        FlowEditorPane.MoveTo(new NavigateArgs(NavigationLocation.FlowProperties));
                        break;
                    }

                default:
                    {
                        break;
                    }


            }
        }


        /// <summary>
        /// Copy, Cut
        /// The function copy/cut given branch item and update global factory data
        /// </summary>
        /// <param name="step">Branch root</param>
        /// <param name="branch">is cut/copy the required branch as a whole or just a step</param>
        /// <param name="cutRequested">is copy/cut required</param>
        public void CopyCut_StepBranch(iBStep step, bool branch, bool cutRequested)
        {
            // Only records the step in the global factory; cut and copy are stored as opposite
            // flags, and nothing is removed until a paste runs.
            iBGlobalFactory.saveStep4Action(step, cutRequested, !cutRequested, branch);
        }


        /// <summary>
        /// Paste step - paste a copied step and all sons
        /// </summary>
        /// <param name="parentStep">new parent step</param>
        public void Paste_StepBranch(iBStep parentStep)
        {
            // Pastes the step held by the global factory under parentStep, or at root level when
            // it is null. Order: refuse a source step that has left its flow; gather the copied
            // steps; for a branch, refuse pasting into itself and check GoTo targets outside it;
            // for a same-flow cut, check outside GoTos pointing into the branch; copy recursively;
            // rewire GoTo references through the parallel old and new lists; delete the originals
            // on cut; redraw and select the new step.
            bool toPaste;
            List<iBStep> copiedLst = new List<iBStep>();
            List<iBStep> copiedBranch = new List<iBStep>();
            List<iBStep> orgList = new List<iBStep>();
            List<iBStep> copiedMeGoToRefLst = new List<iBStep>();

            EditorControl.SetCrsr((int)iBCursorTypes.ctWait);
            iBStep step = (iBStep)iBGlobalFactory.getSerializedObj().objRef;

            // Check if paste not in root
            if (!step.FlowRef.StepsList.Contains(step))
            {
                // Root changed, paste operation not allowed
                EditorControl.SetCrsr((int)iBCursorTypes.ctNothing);
                // The source step is no longer in its flow's list, so the paste is refused and the
                // whole clipboard state (branch, cut, paste-on, object) is reset, which stops the
                // stale entry from being pasted again.
                if (iBGlobalFactory.isBranch)
                {
                    iBMessageBox.ErrorMessage(iBResource.PasteStepErr6);
                    iBGlobalFactory.isBranch = false;
                }
                else
                {
                    iBMessageBox.ErrorMessage(iBResource.PasteStepErr7);
                }
                iBGlobalFactory.isCUTRequested = false;
                iBGlobalFactory.isPasteON = false;
                iBGlobalFactory.setSerializedObj(null);
                return;
            }


            if (step != null)
            {
                #region Step Purpose Checking

                toPaste = true;
                copiedLst = new List<iBStep>();
                copiedBranch = new List<iBStep>();
                orgList = new List<iBStep>();
                copiedMeGoToRefLst = new List<iBStep>();
                // For a branch, copiedLst is the source subtree in pre-order with its root first,
                // from BranchListRecursive; a single-step paste uses just the step.
                if (iBGlobalFactory.isBranch)
                {
                    copiedLst = BranchListRecursive(step, copiedLst);
                }
                else
                {
                    copiedLst.Add(step);
                }
                #endregion

                #region  prepare ref links
                if (iBGlobalFactory.isBranch)
                {
                    // Pasting a branch under one of its own steps would make it its own ancestor,
                    // so it is refused.
                    if (copiedLst.Contains(parentStep))
                    {
                        EditorControl.SetCrsr((int)iBCursorTypes.ctNothing);
                        iBMessageBox.ErrorMessage(iBResource.PasteStepErr5);   // Destinations error
                        return;
                    }

                    List<iBStep> result = new List<iBStep>();
                    // result holds the distinct targets of GoTo steps inside the branch; targets
                    // outside the branch must pass PasteCheck_NO1 at the new position. A
                    // root-level paste skips this check.
                    result = GoToRefListLoop(copiedLst, true);
                    // Check if goto items can be placed on new parent step.
                    if (parentStep != null && result.Count > 0)
                    {
                        toPaste = PasteCheck_NO1(result, copiedLst, parentStep);
                        if (!toPaste)
                        {
                            EditorControl.SetCrsr((int)iBCursorTypes.ctNothing);
                            iBMessageBox.ErrorMessage(iBResource.PasteStepErr1 + Environment.NewLine + iBResource.PasteStepErr2);   // Destinations error
                            return;
                        }
                    }
                    // orgList holds the GoTo steps themselves inside the branch, which
                    // GoToRefConversion remaps after copying.
                    orgList = GoToRefListLoop(copiedLst, false);
                }
                // Only for a cut within this flow to a real parent: GoTo steps elsewhere in the
                // flow that point into the moved steps are listed, and each must still pass
                // LinearParentCheck against the new parent.
                if (parentStep != null && iBGlobalFactory.isCUTRequested && step.FlowRef == this)
                {
                    copiedMeGoToRefLst = MeGoToRefListLoop(copiedLst);
                    if (copiedMeGoToRefLst.Count > 0)
                    {
                        toPaste = PasteCheck_NO2(copiedMeGoToRefLst, parentStep);
                        if (!toPaste)
                        {
                            EditorControl.SetCrsr((int)iBCursorTypes.ctNothing);
                            iBMessageBox.ErrorMessage(iBResource.PasteStepErr1 + Environment.NewLine + iBResource.PasteStepErr2);   // Destinations error
                            return;
                        }
                    }
                }
                #endregion
                #region copy branch and process it

                // Activate Recurcive Function that Copy and paste!
                iBStep newStep = null;
                // Returns the copy of the pasted root, not the last step created; every copy has
                // already been added to this flow.
                newStep = PasteProcessRecursive(parentStep, step, newStep);

                newStep.pastePropertiesInit();

                // make new steps list
                copiedBranch = BranchListRecursive(newStep, copiedBranch);

                // update the new steps list with the goto references
                if (orgList.Count > 0)
                {
                    // copiedLst and copiedBranch line up index by index: both come from
                    // BranchListRecursive, and the copies receive sort orders in the order the
                    // originals were visited, so the copy of copiedLst[i] is copiedBranch[i].
                    GoToRefConversion(copiedLst, copiedBranch, orgList);
                }
                if (copiedMeGoToRefLst.Count > 0)
                {
                    // Outside GoTos that pointed into the cut steps are moved onto the copies
                    // before the originals are deleted, so the delete's removal of GoTos aimed at
                    // a deleted step no longer matches them.
                    MeGoToRefConversion(copiedLst, copiedBranch, copiedMeGoToRefLst);
                }


                // The answer is not used here; the change is reported and the flow marked dirty
                // unless a listener answers true.
                OnStepDataChanged();

                #endregion

                #region post process
                // Delete past step
                if (iBGlobalFactory.isCUTRequested)
                {   // if cut is request
                    IEnumerable<iBStep> query = from _QStep in step.FlowRef.StepsList where _QStep.ParentID == step.StepID select _QStep;

                    // A branch cut with children removes the whole subtree; a single-step cut, or
                    // a branch without children, removes the step and lifts any children to its
                    // parent, as DeleteProcessRecursive does with false.
                    DeleteProcessRecursive(step, (iBGlobalFactory.isBranch && query.Count() > 0));
                    // Clipboard state is cleared only after a cut; a copy stays in the factory and
                    // can be pasted again.
                    iBGlobalFactory.isCUTRequested = false;
                    iBGlobalFactory.isBranch = false;
                    // Initial condition factory
                    iBGlobalFactory.isPasteON = false;
                    iBGlobalFactory.setSerializedObj(null);

                    // Change ends
                    if (step.FlowRef != this)
                    {
                        // Cross-flow cut: the source flow is redrawn and refocused on its root, or
                        // on its flow node properties when it is now empty, and reports its own
                        // change.
                        step.FlowRef.EditorClearAll();
                        step.FlowRef.Draw();
                        if (step.FlowRef.StepsList.Count == 0)
                        {
                           
                            step.FlowRef.EditorControl.FocusedStep = null;
                            step.FlowRef.FlowEditorPane.editorControl_itemSelected(step.FlowRef.FlowEditorPane.FlowNode.NodeProperties);
                        }
                        else
                        {
                            flowFocusStep = step.FlowRef.rootStep;
                            re_draw(true);
                            step.FlowRef.EditorControl.ClickItem(step.FlowRef.rootStep);
                            step.FlowRef.rootStep.iBoltStepControl.picture_SetRemoveFocus(true);
                        }
                        step.FlowRef.OnStepDataChanged();
                    }
                }
                #endregion
                bool moveINprocess = false;
                // mouseMoveON is dropped for the redraw so Draw writes to the flow canvas and
                // keeps real positions, then restored if a move was in progress.
                if (mouseMoveON)
                {
                    moveINprocess = true;
                    mouseMoveON = false;
                }
                
                EditorClearAll();
                Draw();
                if (newStep != null)
                {
                    EditorControl.ClickItem(newStep);
                    newStep.iBoltStepControl.picture_SetRemoveFocus(true);
                }
                EditorControl.SetCrsr((int)iBCursorTypes.ctNothing);

                if (moveINprocess)
                {
                    mouseMoveON = true;
                }
            }
        }


        /// <summary>
        /// Paste Process Recursive
        /// Paste the step and the branch
        /// </summary>
        /// <param name="parentStep">new source</param>
        /// <param name="copiedStep">cut/copy step</param>
        /// <param name="newPastedRoot">copied/pasted root step</param>
        /// <returns>pasted step</returns>
        private iBStep PasteProcessRecursive(iBStep parentStep, iBStep copiedStep, iBStep newPastedRoot)
        {
            #region Create Step
            // Copies copiedStep into this flow under parentStep (root level when null) and, for a
            // branch paste, recurses over its children, returning the first copy made as the
            // pasted root. The original's ID is read before the copy gets a new one from
            // GetLastID, and the children are looked up in the source flow by that ID.
            int originalStepID = copiedStep.StepProperties.ID;
            iBStep newStep = new iBStep(new iBStepData(copiedStep.StepData), this);
            newStep.OnStepDataChanged += new TorriMex.iBolt.Interfaces.DataChangedView(OnStepDataChanged);
            newStep.OnContextMenuClick += new RoutedEventHandler(StepContextMenuHandling);
            newStep.Load();
            newStep.isDirty = true;
            newStep.isNewStepIndication = true;
            newStep.StepProperties.ID = GetLastID();
            if (newPastedRoot == null)
            {
                newPastedRoot = newStep;
            }
            #endregion

            #region Continue Pasting
            // A trigger copy goes to the trigger list with no parent or sort order; everything
            // else joins the tree.
            if (!newStep.IsTrigger)
            {
                AddNewIFC(newStep);

                if (parentStep != null)
                {
                    // The copy becomes the last child of its new parent; a parent with children at
                    // sort 1 and 2 gives 3.
                    newStep.StepProperties.SortOrder = GetNextStepSortOrder(parentStep.StepID);
                    newStep.StepProperties.ParentStepID = parentStep.StepID;
                }
                else
                {
                    // A root-level paste uses sort 1 and marks the copy as root; it only becomes
                    // RootStep through AddNewIFC, which does so in an empty flow.
                    newStep.StepProperties.SortOrder = 1;
                    newStep.IsRootStep = true;
                }

                if (copiedStep.isStepGoTo)
                {
                    newStep.isStepGoTo = true;
                    // A copied GoTo keeps the original target here; GoToRefConversion later moves
                    // it to the target's copy when the target was copied too.
                    newStep.StepRefGoTo = copiedStep.StepRefGoTo;
                    newStep.StepIconName = iBResource.GoToImageName;
                    newStep.CreateStepImage();
                }

                if (iBGlobalFactory.isBranch && !copiedStep.isStepGoTo)
                {
                    // GoTo steps are not descended, matching BranchListRecursive, so copiedLst and
                    // the new branch list stay aligned.
                    IOrderedEnumerable<iBStep> query = from _QStep in copiedStep.FlowRef.StepsList where _QStep.ParentID == originalStepID orderby _QStep.GetSortONum select _QStep;
                    iBStep substep;
                    foreach (iBStep tSub in query)
                    {   // Sons
                        substep = tSub;
                        if (newStep != substep)
                        {   // In case step is now moved one step forwards !!!
                            newPastedRoot = PasteProcessRecursive(newStep, substep, newPastedRoot);
                        }

                    }
                }

            }
            else
            {
                AddNewTriggerIFC(newStep);

            }

            #endregion

            return newPastedRoot;
        }


        /// <summary>
        /// Deletes a given step
        /// </summary>
        /// <param name="parentStep"></param>
        private void Delete_StepBranch(iBStep parentStep)
        {
            // Asks how much to delete and then deletes. A non-root step with children offers Yes
            // for the branch and No for the step alone; the root with children, a childless step
            // and a trigger offer only OK. Cancel aborts with nothing changed. The parameter is
            // the step being deleted.
            TorriMex.iBolt.Utility.iBMessageBoxResult isBranchDelete;
            isBranchDelete = iBMessageBoxResult.Cancel;
            bool deleteBranch = false;

            if (!parentStep.IsTrigger)
            {
                IEnumerable<iBStep> query = from _QStep in parentStep.FlowRef.StepsList where _QStep.ParentID == parentStep.StepID select _QStep;
                if (query.Count() > 0)
                {
                    if (parentStep != rootStep)
                    {
                        isBranchDelete = iBMessageBox.ConfirmMessageYesNoCancel("Yes - Branch, No - Step, Cancel=cancel");
                    }
                    else
                    {
                        isBranchDelete = iBMessageBox.ConfirmMessageOKCancel("OK - YesBranch, Cancel=cancel");
                    }
                }
                else
                {
                    isBranchDelete = iBMessageBox.ConfirmMessageOKCancel("OK - YesStep, Cancel=cancel");
                }
            }
            else
            {
                isBranchDelete = iBMessageBox.ConfirmMessageOKCancel("OK - YesTrigger, Cancel=cancel");
            }

            if (isBranchDelete != iBMessageBoxResult.Cancel)
            {
                EditorControl.SetCrsr((int)iBCursorTypes.ctWait);
                iBFlow parentFlow = parentStep.FlowRef;
                // Yes, or any delete of the root, removes the subtree; OK on a childless step and
                // No remove one step, lifting its children to its parent.
                if (isBranchDelete == iBMessageBoxResult.Yes || parentStep == rootStep)
                {
                    deleteBranch = true;
                }
                else
                {
                    deleteBranch = false;
                }

                DeleteProcessRecursive(parentStep, deleteBranch);

                if (!(parentStep.IsTrigger))
                {
                    // re_draw(false) clears and redraws the steps but not the triggers; then
                    // either the flow node's properties are shown when nothing is left, or the
                    // root is selected and scrolled to.
                    this.re_draw(false);

                    if (parentFlow.StepsList.Count == 0)
                    {
                        EditorControl.FocusedStep = null;
                        FlowEditorPane.editorControl_itemSelected(FlowEditorPane.FlowNode.NodeProperties);
                    }
                    else
                    {
                        flowFocusStep = rootStep;
                        this.re_draw(true);
                        EditorControl.ClickItem(rootStep);
                        rootStep.iBoltStepControl.picture_SetRemoveFocus(true);
                    }
                }
                else
                {
                    // A trigger delete only rebuilds the trigger area and moves the selection to
                    // the flow node.
                    EditorControl.TriggerArea.Children.Clear();
                    drawTrigger();
                    EditorControl.FocusedStep = null;
                    FlowEditorPane.editorControl_itemSelected(FlowEditorPane.FlowNode.NodeProperties);
                }
               
        

                OnStepDataChanged();

                EditorControl.SetCrsr((int)iBCursorTypes.ctNothing);
            }
        }


        /// <summary>
        /// Recurcive Function that Deletes All Steps under a branch
        /// </summary>
        /// <param name="deleteStep">Branch start</param>
        /// <param name="isDeleteBranch">Delete only step or branch</param>
        private void DeleteProcessRecursive(iBStep deleteStep, bool isDeleteBranch)
        {
            // Removes deleteStep from its flow, removes the GoTo steps aimed at it, and then
            // either recurses over its children (isDeleteBranch true) or lifts them into its place
            // among its siblings. A trigger is only removed from the trigger list.
            if (!deleteStep.IsTrigger)
            {
                deleteStep.FlowRef.RemoveStep(deleteStep);

                if (!deleteStep.isStepGoTo)
                {
                    // Delete "goto" steps to deleted step
                    List<iBStep> gotoDelList = new List<iBStep>();
                    // The matches are copied into gotoDelList first because removing from
                    // StepsList while the LINQ query over it is being enumerated would throw
                    // InvalidOperationException.
                    IEnumerable<iBStep> query = from _QStep in deleteStep.FlowRef.StepsList where _QStep.isStepGoTo && _QStep.StepRefGoTo == deleteStep select _QStep;
                    foreach (iBStep s in query)
                    {
                        gotoDelList.Add(s);
                    }
                    foreach (iBStep s in gotoDelList)
                    {
                        deleteStep.FlowRef.RemoveStep(s);
                        FlowEditorPane.ChangesListAdd(s);
                    }

                    // Starts just below the deleted step's own slot. The lifted children and then
                    // the later siblings renumber from that slot onwards.
                    int minORangeID = deleteStep.GetSortONum - 1; ;
                    // Renumber example: siblings at 1, 2, 3, 4, deleting the one at 2, which has
                    // children at 1 and 2. minORangeID starts at 1; the later siblings become -3
                    // and -4 so they cannot clash while the children take 2 and 3; the negative
                    // ones are then read descending (-3 before -4) and become 4 and 5, keeping
                    // their order.
                    if (!isDeleteBranch)
                    {
                        IOrderedEnumerable<iBStep> ssQuery = from _QStep in deleteStep.FlowRef.StepsList where _QStep.ParentID == deleteStep.ParentID && _QStep.GetSortONum > deleteStep.GetSortONum orderby _QStep.GetSortONum select _QStep;
                        foreach (iBStep sStep in ssQuery)
                        {
                            sStep.StepProperties.SortOrder = (sStep.StepProperties.SortOrder) * -1;
                        }
                    }

                    // orderby buffers the matching steps before the loop body first runs, so
                    // removals in the recursion and the ParentID changes below do not disturb this
                    // enumeration; the same holds for ssQuery and rQuery.
                    IOrderedEnumerable<iBStep> tSsQuery = from _QStep in deleteStep.FlowRef.StepsList where _QStep.ParentID == deleteStep.StepID orderby _QStep.GetSortONum select _QStep;
                    foreach (iBStep tSub in tSsQuery)
                    {
                        if (isDeleteBranch)
                        {
                            // Each child removes its own GoTo referrers in the same way before its
                            // children are handled.
                            DeleteProcessRecursive(tSub, isDeleteBranch);
                        }
                        else
                        {
                            // The children take the deleted step's slot and the ones after it,
                            // in ascending order. minORangeID holds the sort value of the last
                            // child.
                            tSub.ParentID = deleteStep.ParentID;
                            minORangeID++;
                            tSub.StepProperties.SortOrder = minORangeID;
                        }
                    }
                    //Modify minORangeID
                    if (!isDeleteBranch)
                    {
                        IOrderedEnumerable<iBStep> rQuery = from _QStep in deleteStep.FlowRef.StepsList where _QStep.ParentID == deleteStep.ParentID && _QStep.GetSortONum < 0 orderby _QStep.GetSortONum descending select _QStep;
                        foreach (iBStep rStep in rQuery)
                        {
                            minORangeID++;
                            rStep.StepProperties.SortOrder = minORangeID;
                        }
                    }
                }
            }
            else
            {
                deleteStep.FlowRef.RemoveTrigger(deleteStep);
            }

            // The owning flow is marked dirty directly, without asking OnFlowDataChanged;
            // Delete_StepBranch and Paste_StepBranch report the change afterwards.
            if (!deleteStep.FlowRef.isDirty)
            {
                deleteStep.FlowRef.isDirty = true;
            }

            deleteStep = null;
        }


        #region COMMON FUNCTIONS

        /// <summary>
        /// GoTo Ref List Recursive
        /// Generate GoTo steps list recursively
        /// </summary>
        /// <param name="step">branch start</param>
        /// <param name="list">goto list</param>
        /// <returns>goto list</returns>
        private List<iBStep> GoToRefListRecursive(iBStep step, List<iBStep> list)
        {
            // Walks the subtree below step in sort order; a GoTo child contributes its target,
            // while a regular child is descended.
            iBStep substep;
            IOrderedEnumerable<iBStep> query = from _QStep in step.FlowRef.StepsList where _QStep.ParentID == step.StepID orderby _QStep.GetSortONum select _QStep;

            foreach (iBStep tSub in query)
            {
                substep = tSub;
                if (substep.isStepGoTo)
                {
                    if (!list.Contains(substep))
                    {
                        list.Add(substep.StepRefGoTo);    // Add unique parent Steps
                    }
                }

                else
                {
                    list = GoToRefListRecursive(substep, list);
                }
            }

            return list;
        }

        /// <summary>
        /// Branch List Recursive
        /// Generate branch list recursively
        /// </summary>
        /// <param name="step">branch start</param>
        /// <param name="list">branch list</param>
        /// <returns>branch list</returns>
        public List<iBStep> BranchListRecursive(iBStep step, List<iBStep> list)
        {
            // Produces the subtree in pre-order: the step itself is added only when the list
            // arrives empty, then each child in sort order followed by its own descendants. GoTo
            // children are listed but not descended. Passing a non-empty list appends only the
            // descendants.
            iBStep substep;

            if (list.Count == 0)
            {
                list.Add(step);
            }

            IOrderedEnumerable<iBStep> query = from _QStep in step.FlowRef.StepsList where _QStep.ParentID == step.StepID orderby _QStep.GetSortONum select _QStep;
            foreach (iBStep tSub in query)
            {
                substep = tSub;
                list.Add(substep);

                // Got to for recerusive, GoTo steps are treated as steps
                if (!substep.isStepGoTo)
                {
                    list = BranchListRecursive(substep, list);
                }

            }

            return list;
        }

        #endregion

        #region GoTo Support

        #region COPY + PASTE FUNCTIONS

        /// <summary>
        /// For each GoTo in goToList whose target is also in sourceList, finds both positions in
        /// sourceList and points the copy at the GoTo's position to the copy at the target's
        /// position. Example: source [A, B, G→A] and target [A', B', G']: G is at 2 and A at 0, so
        /// G' now points to A'. GoTos aimed outside keep the target copied from the original.
        /// </summary>
        private void GoToRefConversion(List<iBStep> sourceList, List<iBStep> targetList, List<iBStep> goToList)
        {
            int goToIndex, refIndex;
            iBStep targetStep;

            #region Purpose B
            // Refrences Conversions
            // There is a list - source list - is a list of steps that step represents goes to a destenation out of the source list range
            // There is a list - goTo list
            // There is a list - target list - a list of target steps
            // Action - check if the goTo gi refe is any of outside steps stepn in source and save its index
            // Update the targetList with the same step on the same index

            foreach (iBStep gStep in goToList)
            {
                // Check GoTo refrence is not outside the branch
                if (sourceList.Contains(gStep.StepRefGoTo))
                {
                    goToIndex = sourceList.IndexOf(gStep);
                    refIndex = sourceList.IndexOf(gStep.StepRefGoTo);
                    targetStep = targetList.ElementAt(goToIndex);
                    targetStep.StepRefGoTo = targetList.ElementAt(refIndex);
                }
            }
            #endregion

        }
        /// <summary>
        /// Retargets GoTo steps outside the cut branch: each one's target is found in sourceList
        /// and replaced by the element at the same index in targetList, which is the target's copy.
        /// </summary>
        private void MeGoToRefConversion(List<iBStep> sourceList, List<iBStep> targetList, List<iBStep> meGoToList)
        {
            int meGoToIndex;
            iBStep refStep;
            foreach (iBStep meGStep in meGoToList)
            {   // New position to go to
                meGoToIndex = sourceList.IndexOf(meGStep.StepRefGoTo);
                refStep = targetList.ElementAt(meGoToIndex);
                meGStep.StepRefGoTo = refStep;
            }
        }


        /// <summary>
        /// GoTo Ref List Loop
        /// Generate GoTo steps list iteratively
        /// </summary>
        /// <param name="stepsList">branch list</param>
        /// <param name="isSaveRef">save parent ref or save current branch ref</param>
        /// <returns>goto list</returns>
        public List<iBStep> GoToRefListLoop(List<iBStep> stepsList, bool isSaveRef)
        {
            // With isSaveRef true returns the distinct targets of the GoTo steps in the list; with
            // false returns the GoTo steps themselves, in list order.
            List<iBStep> goToRefBranchList = new List<iBStep>();

            foreach (iBStep step in stepsList)
            {
                if (step.isStepGoTo)
                {
                    if (isSaveRef)
                    {
                        if (!goToRefBranchList.Contains(step.StepRefGoTo))
                        {
                            goToRefBranchList.Add(step.StepRefGoTo);    // Add unique parent Steps
                        }
                    }
                    else
                    {
                        if (stepsList.Contains(step))
                        {
                            goToRefBranchList.Add(step);
                        }
                    }
                }
            }
            return goToRefBranchList;
        }


        /// <summary>
        /// GoTo Ref List Loop
        /// Generate step me list iteratively - steps that are not enclosed in the copied branch and refer to a step in the copied branch
        /// </summary>
        /// <param name="stepsList"></param>
        /// <returns>me goto list</returns>
        public List<iBStep> MeGoToRefListLoop(List<iBStep> stepsList)
        {
            // For every regular step in the list, collects the GoTo steps of the same flow that
            // lie outside the list and point at that step.
            List<iBStep> meGoToRefBranchList = new List<iBStep>();

            foreach (iBStep step in stepsList)
            {
                if (!step.isStepGoTo)
                {
                    List<iBStep> query = (from _QStep in step.FlowRef.StepsList where (!stepsList.Contains(_QStep)) && _QStep.isStepGoTo && _QStep.StepRefGoTo == step select _QStep).ToList<iBStep>();
                    // Cheking step in step.FlowRef.StepsList not in stepsList, is goTo is step is the StepRefGoTo
                    foreach (iBStep _QStep in query)
                    {
                        meGoToRefBranchList.Add(_QStep);
                    }
                }
            }
            return meGoToRefBranchList;
        }



        /// <summary>
        /// Paste Check not self goTo  - There is an error that a step may refer to itself
        /// Check if the passed steps list(doesn't contain step referencing themselves) and goto references are not from inside the passed steps list
        /// </summary>
        /// <param name="goToRefList"></param>
        /// <param name="copiedList"></param>
        /// <returns>true or false</returns>

        private bool PasteCheck_NO1(List<iBStep> goToRefList, List<iBStep> copiedList, iBStep targetStep)
        {
            // Accepts the paste only if every GoTo target outside the copied list is in this flow
            // and LinearParentCheck passes from the copied root to targetStep; targets inside the
            // list pass without a check, since those links are remapped within the copy.
            bool runLoopResult;
            foreach (iBStep goToRef in goToRefList)
            {
                if (!copiedList.Contains(goToRef))
                {
                    if (goToRef.FlowRef != this) { return false; }
                    // run on goTo references and check if sparent only above this step
                    runLoopResult = true;
                    runLoopResult = LinearParentCheck(copiedList.First(), targetStep, targetStep);
                    if (!runLoopResult) { return false; }
                }
                // else   step refers to itself, goto is allowed
            }
            return true;
        }

        /// <summary>
        /// Paste Check
        /// Check if the passed steps list and goto references are not from inside the passed steps list
        /// </summary>
        /// <param name="meGoToRefList"></param>
        /// <param name="targetStep"></param>
        /// <returns>true or false</returns>
        private bool PasteCheck_NO2(List<iBStep> meGoToRefList, iBStep targetStep)
        {
            // Same test for the outside GoTos of a same-flow cut, starting LinearParentCheck from
            // each GoTo step rather than from the copied root.
            bool runLoopResult;
            foreach (iBStep goToRef in meGoToRefList)
            {
                // run on goTo references and check if sparent only above this step
                runLoopResult = true;
                runLoopResult = LinearParentCheck(goToRef, targetStep, targetStep);
                if (!runLoopResult) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Parent Linear line check
        /// </summary>
        /// <param name="copiedRoot">Is step goto or process mode= pointer0, torget step pointer1</param>
        /// <param name="targetStep"></param>
        /// <param name="orgTargetStep"></param>
        /// <returns>true or false</returns>
        public bool LinearParentCheck(iBStep copiedRoot, iBStep targetStep, iBStep orgTargetStep)
        {
            // Climbs two chains at once while copiedRoot is a GoTo or both steps are in linear
            // mode: each is replaced by its parent, or kept when it is at root level (parent ID
            // 0). It succeeds when copiedRoot's parent is the original target or both chains meet
            // on the same step, and fails once the mode condition no longer holds.
            iBStep currStep, currTarget;

            if (copiedRoot.isStepGoTo || (copiedRoot.ProcMode == (int)iBProcModes.pmLinear && targetStep.ProcMode == (int)iBProcModes.pmLinear))
            {
                if (copiedRoot.ParentID != 0)
                {
                    IEnumerable<iBStep> query = from _QStep in copiedRoot.FlowRef.StepsList where _QStep.StepID == copiedRoot.ParentID select _QStep;
                    currStep = query.First();
                }
                else
                {
                    currStep = copiedRoot;
                }
                if (currStep == orgTargetStep) { return true; }
                if (targetStep.ParentID != 0)
                {
                    // The target's parent is looked up in this flow, while copiedRoot's parent is
                    // looked up in copiedRoot's own flow.
                    IEnumerable<iBStep> query = from _QStep in this.StepsList where _QStep.StepID == targetStep.ParentID select _QStep;
                    currTarget = query.First();
                }
                else
                {
                    currTarget = targetStep;
                }

                // if there is a match return true - call backs as well
                if (currTarget == currStep || LinearParentCheck(currStep, currTarget, orgTargetStep))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion



        #region GoTo STEP FUNCTIONS

        /// <summary>
        /// Enters GoTo pick mode: the source is remembered, a hint text is added to the editor grid
        /// and the hand cursor is shown; InitializeGoToProc leaves the mode.
        /// </summary>
        private void GoToSourceSave(iBStep sourceStep)
        {
            this.isGoToProcess = true;
            GoToSrcStep = sourceStep;
            GoToText = GetTextTemplate(iBResource.GoToProcText);
            EditorControl.MyGrid.Children.Add(GoToText);
            EditorControl.SetCrsr((int)iBCursorTypes.ctHand);
        }

        /// <summary>
        /// Has no effect unless a pick is pending; otherwise clears the source step's GoTo marking,
        /// removes the hint and restores the cursor. StepContextMenuHandling calls it before every
        /// command.
        /// </summary>
        public void InitializeGoToProc()
        {
            if (isGoToProcess)
            {
                GoToSrcStep.iBoltStepControl.clear_GoToProcess();
                this.isGoToProcess = false;
                GoToSrcStep = null;
                EditorControl.MyGrid.Children.Remove(GoToText);
                GoToText = null;
                EditorControl.SetCrsr((int)iBCursorTypes.ctNothing);
            }
        }



        /// <summary>
        /// Creates the GoTo chosen in pick mode as the last child of GoToSrcStep, pointing to
        /// refStep; its data starts as a copy of refStep's data. GoToSrcStep has to be set, so
        /// GoToSourceSave must have run first. Pick mode itself is not ended here.
        /// </summary>
        public iBStep GoToStepSelection(iBStep refStep)
        {
            iBStep newStep = new iBStep(new iBStepData(refStep.StepData), this);
            newStep.OnStepDataChanged += new TorriMex.iBolt.Interfaces.DataChangedView(OnStepDataChanged);
            newStep.OnContextMenuClick += new RoutedEventHandler(StepContextMenuHandling);
            newStep.Load();
            newStep.isDirty = true;
            newStep.isNewStepIndication = true;
            AddNewIFC(newStep);

            newStep.StepProperties.SortOrder = GetNextStepSortOrder(GoToSrcStep.StepID);
            newStep.StepProperties.ParentStepID = GoToSrcStep.StepID;
            newStep.StepRefGoTo = refStep;
            newStep.StepIconName = iBResource.GoToImageName;
            newStep.CreateStepImage();
            newStep.isStepGoTo = true;

            OnStepDataChanged();
            return newStep;
        }
        /// <summary>
        /// Follows sourceStep up through its linear-mode ancestors towards targetStep. Every path
        /// returns true, so the answer is in isStopCheck: true when targetStep is reached as an
        /// ancestor on that chain or sourceStep is targetStep, false when the chain hits the root
        /// or a non-linear step first.
        /// </summary>
        public bool LinearBranchCheck(iBStep sourceStep, iBStep targetStep, out bool isStopCheck)
        {
            iBStep tempStep;
            bool result;
            if (sourceStep.ProcMode == (int)iBProcModes.pmLinear && sourceStep != targetStep)
            {
                if (sourceStep.ParentID != 0)
                {
                    IEnumerable<iBStep> query = from _QStep in sourceStep.FlowRef.StepsList where _QStep.StepID == sourceStep.ParentID select _QStep;
                    tempStep = query.First();
                }
                else
                {   // This is root, there is no linear line
                    isStopCheck = false;
                    return true;
                }

                // The parent is compared with the target before its own mode is checked, so a
                // non-linear target still stops the check.
                if (tempStep == targetStep)
                {   // This is target, end recursive
                    isStopCheck = true;
                    return true;
                }

                result = LinearBranchCheck(tempStep, targetStep, out isStopCheck);
                return result;
            }
            else
            {   // This is target, end recursive
                // Step is no longer linear - stop check - this is exception to regular goto check
                if (sourceStep == targetStep)
                {
                    isStopCheck = true;
                }
                else
                {
                    isStopCheck = false;
                }
                return true;
            }
        }



        #region DRAG AND DROP


        /// <summary>
        /// Shows the drag preview of MouseMoveStep's subtree and keeps it under the mouse. The
        /// first call builds a bordered overlay canvas on the flow container, dims the flow to 0.6,
        /// shows the move hint and draws the subtree into the overlay; later calls only reposition
        /// it.
        /// </summary>
        public void drawMove()
        {
            if (!IsMouseMoveON)
            {   // Set mouse mode canvas
                mouseMoveCanvas = new Canvas();
                mouseMoveBorder = new Border();
                mouseMoveCanvas.Background = Brushes.Transparent;
                EditorControl.FlowDrawContainer.Children.Add(mouseMoveBorder);
                EditorControl.FlowDrawContainer.Opacity = 0.6;
                mouseMoveBorder.Child = mouseMoveCanvas;
                EditorControl.SetCrsr((int)iBCursorTypes.ctHand);
                mouseMoveBorder.BorderBrush = Brushes.IndianRed;
                mouseMoveBorder.BorderThickness = new Thickness(1.5);
                mouseMoveBorder.CornerRadius = new CornerRadius(3);
                mouseMoveCanvas.SetCurrentValue(Canvas.OpacityProperty, 1D);


                mouseMoveText = GetTextTemplate(iBResource.MoveProcessText);
                EditorControl.MyGrid.Children.Add(mouseMoveText);

                // IsMouseMoveON is set before drawMoveTree so the line helpers write into the
                // overlay and drawGraphical restores the real step positions after drawing.
                IsMouseMoveON = true;
                drawMoveTree();
                // The overlay is sized from the layout pass just run: width maxRight and height
                // maxLevel·70 − 10, so a two-row subtree gives 130.
                mouseMoveBorder.Width = maxRight;
                mouseMoveBorder.Height = ((maxLevel) * 70) - 10;
            }

            if (mouseCurrPos.Y > 0)
            {
                // The overlay is centred horizontally on the mouse with its top at the mouse Y; a
                // Y of 0 or less, such as the initial (0, 0), leaves it where it is.
                double newLeft = mouseCurrPos.X - (mouseMoveBorder.Width / 2);
                mouseMoveBorder.SetValue(Canvas.LeftProperty, newLeft);
                mouseMoveBorder.SetValue(Canvas.TopProperty, mouseCurrPos.Y);

                // When a drop target is set, its control redraws the line toward it on every move.
                if (MouseMoveOnToStep != null)
                {
                    MouseMoveOnToStep.iBoltStepControl.draw_MoveToLine();
                }
            }
        }


        /// <summary>
        /// Runs the same layout as Draw but rooted at mouseMoveStep, placing that step on row 0 and
        /// its descendants below. All positions are preview-only: drawGraphical restores the
        /// descendants and the root's coordinates are restored below. It overwrites maxLevel,
        /// maxRight and the other layout fields, which the next Draw resets.
        /// </summary>
        public void drawMoveTree()
        {
            if (mouseMoveStep != null)
            {
                // drawGraphical fucntion relies on flowLines structure, optimal solution  
                iBFlowDrawLine hookLine = new iBFlowDrawLine(0);
                flowLines.Add(hookLine);

                // Set drawGraphical paremeters
                maxLevel = 1;
                maxRight = 20;
                hookLine.LineLeft = 0;
                hookLine.LineRight = 0;
                flowLevelID = 0;
                flowLeft = 20;
                isFlowLevelSons = false;
                flowLastLeft = 0;
                maxLeft = 20;

                // Redraw graphical flow
                drawGraphical(mouseMoveStep.StepID);

                if (isFlowLevelSons)
                {   // Is Actually Drawn Graphical
                    drawPConnLine(0);
                }
                else
                {
                    flowLastLeft = 20;
                }

                float oldXPoint = 0;
                float oldYPoint = 0;
                // Draw root step
                float objXPoint = flowLastLeft;
                float objYPoint = 0;
                oldXPoint = mouseMoveStep.XPoint;
                oldYPoint = mouseMoveStep.YPoint;
                mouseMoveStep.XPoint = objXPoint;
                mouseMoveStep.YPoint = objYPoint;
                mouseMoveStep.Draw();
                mouseMoveStep.XPoint = oldXPoint;
                mouseMoveStep.YPoint = oldYPoint;
            }
            // Cleared even when no step is moving.
            flowLines.Clear();
        }


        /// <summary>
        /// True when moveOnToStep is moveStep itself or any step below it, GoTo steps included,
        /// since BranchListRecursive lists the root first.
        /// </summary>
        public bool CheckStepInBranch(iBStep moveStep, iBStep moveOnToStep)
        {
            List<iBStep> branchList = new List<iBStep>();
            branchList = BranchListRecursive(moveStep, branchList);

            if (branchList.Contains(moveOnToStep))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Takes down the move preview when one is on: removes the move-to line from the flow
        /// canvas and the hint from the grid, drops the overlay references and restores full
        /// opacity and the cursor. IsMouseMoveON is not changed here.
        /// </summary>
        public void InitializeMoveProc()
        {
            if (mouseMoveON)
            {
                if (MouseMoveOnLine != null)
                {
                    if (EditorControl.FlowDrawContainer.Children.Contains(MouseMoveOnLine))
                    {
                        EditorControl.FlowDrawContainer.Children.Remove(MouseMoveOnLine);
                    }
                    MouseMoveOnLine = null;
                }
                if (EditorControl.MyGrid.Children.Contains(mouseMoveText))
                {
                    EditorControl.MyGrid.Children.Remove(mouseMoveText);
                }
                MouseMoveCanvas = null;
                MouseMoveBorder = null;
                EditorControl.FlowDrawContainer.Opacity = 1;
                EditorControl.SetCrsr((int)iBCursorTypes.ctNothing);
            }
        }

        /// <summary>
        /// Builds the italic red hint shown during GoTo and move modes, placed at grid column 1,
        /// row 2, top-left; GoToSourceSave and drawMove add it, and InitializeGoToProc and
        /// InitializeMoveProc remove it.
        /// </summary>
        public System.Windows.Controls.TextBox GetTextTemplate(string displayedText)
        {
            System.Windows.Controls.TextBox txt = new System.Windows.Controls.TextBox();
            txt.Text = displayedText;
            txt.Background = Brushes.Transparent;
            txt.FontSize = 14;
            txt.FontStyle = FontStyles.Italic;
            txt.FontWeight = FontWeights.Bold;
            txt.Foreground = Brushes.IndianRed;
            txt.BorderBrush = Brushes.Transparent;
            txt.SetValue(Grid.ColumnProperty, 1);
            txt.SetValue(Grid.RowProperty, 2);
            txt.SetValue(System.Windows.Controls.TextBox.HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Left);
            txt.SetValue(System.Windows.Controls.TextBox.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Top);
            return txt;
        }



        #endregion


        #region MAIN FLOW FUNCTIONS


        /// <summary>
        /// Builds the runtime steps from the stored data in two passes: regular steps first, so
        /// every GoTo can find its target, then GoTo steps. The step matching RootStepID becomes
        /// RootStep and LastID ends at the highest regular step ID. Triggers are built last. Always
        /// returns true.
        /// </summary>
        public bool Load()
        {
            if (FlowDataObj.Steps.Count > 0)
            {
                foreach (iBStepData stepData in FlowDataObj.Steps)
                {
                    if (!stepData.Properties.isGoTo)
                    {
                        iBStep chart = new iBStep(stepData, this);
                        chart.OnStepDataChanged += new TorriMex.iBolt.Interfaces.DataChangedView(OnStepDataChanged);
                        chart.OnContextMenuClick += new RoutedEventHandler(StepContextMenuHandling);
                        chart.Load();
                        StepsList.Add(chart);
                        if (chart.StepID == FlowDrawProperties.RootStepID)
                        {
                            chart.IsRootStep = true;
                            RootStep = chart;
                        }
                        LastID = chart.StepID;
                    }
                }
                if (StepsList.Count > 0)
                {
                    foreach (iBStepData stepData in FlowDataObj.Steps)
                    {

                        if (stepData.Properties.isGoTo)
                        {
                            // A GoTo's stored ID is matched against StepID of the regular steps to
                            // find its target; GoTo data with no match is skipped and never shown.
                            IEnumerable<iBStep> query = from _QStep in StepsList where _QStep.StepID == stepData.Properties.ID select _QStep;
                            if (query.FirstOrDefault() != null)
                            {
                                iBStep foundStep = (iBStep)query.FirstOrDefault();
                                iBStep referenceTo = CreateGotoStep(stepData, foundStep);
                               
                                if (referenceTo != null)
                                {
                                    referenceTo.CreateStepImage();
                                    stepsList.Add(referenceTo);
                                    referenceTo = null;
                                }
                            }
                        }
                    }
                }
            }
            // HasTrigger is refreshed from the stored triggers, so it is true whenever any exist.
            if (FlowDataObj.Triggers.Count > 0)
            {
                FlowDrawProperties.HasTrigger = true;
                foreach (iBStepData triggerData in FlowDataObj.Triggers)
                {
                    iBStep trigger = new iBStep(triggerData, this);
                    trigger.OnStepDataChanged += new TorriMex.iBolt.Interfaces.DataChangedView(OnStepDataChanged);
                    trigger.OnContextMenuClick += new RoutedEventHandler(StepContextMenuHandling);
                    trigger.IsTrigger = true;
                    trigger.Load();
                    triggersList.Add(trigger);
                }
            }

            return true;
        }

        /// <summary>
        /// Full redraw of the steps: resets the layout fields, lays out the root's descendants,
        /// places the root, then draws GoTo arcs once every position is final. Triggers are drawn
        /// unless re_draw(false) asked to skip them once. The canvas is then sized and repainted.
        /// It adds to the canvas without clearing it; re_draw and Paste_StepBranch clear it first.
        /// </summary>
        public void Draw()
        {
            EditorControl.FlowDrawContainer.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            if (RootStep != null)
            {
                // set oricontal hook line struct in flowLines - index 0
                iBFlowDrawLine _hookLine = new iBFlowDrawLine(0);
                // The hook line at level 0 is the span the root's children stretch;
                // drawPConnLine(0) later turns it into the bar under the root.
                flowLines.Add(_hookLine);

                // Set drawGraphical paremeters
                maxLevel = 1;
                maxRight = 20;
                _hookLine.LineLeft = 0;
                _hookLine.LineRight = 0;
                flowLevelID = 0;
                flowLeft = 20;
                isFlowLevelSons = false;
                flowLastLeft = 0;
                maxLeft = 20;

                // Redraw graphical flow
                drawGraphical(RootStep.StepID);

                // Without children the root sits at x 20; otherwise drawPConnLine has set
                // flowLastLeft so the root is centred over them.
                if (isFlowLevelSons)
                {   // Is Actually Drawn Graphical
                    drawPConnLine(0);
                }
                else
                {
                    flowLastLeft = 20;
                }

                // Draw root step
                float objXPoint = flowLastLeft;
                float objYPoint = 0;
                RootStep.XPoint = objXPoint;
                RootStep.YPoint = objYPoint;
                RootStep.Draw();


                // Draw GoTo Steps and Line
                iBStep goToStep;
                // Loop on GoTo step only
                IEnumerable<iBStep> query = from _QStep in stepsList where _QStep.isStepGoTo select _QStep;
                // GoTo arcs are drawn last because they join two final positions; they always go
                // onto the flow canvas.
                foreach (iBStep stepTemp in query)
                {
                    goToStep = stepTemp;
                    drawGoToLine(goToStep);
                }
            }
            if (isDrawTriggers)
            {
                drawTrigger();
            }
            else
            {
                isDrawTriggers = true;
            }
            flowLines.Clear();
            // Example: a root with two leaf children gives maxLevel 2 and maxRight 105, so the
            // canvas is 150 high and 165 wide.
            EditorControl.FlowDrawContainer.Height = ((maxLevel) * 70) + 10;
            EditorControl.FlowDrawContainer.Width = 35 + 20 + maxRight + 5;
            RepaintFlow();
        }



        /// <summary>
        /// Both MoveTo overloads have empty bodies, so navigation requests to the flow do nothing.
        /// </summary>
        public void MoveTo()
        {
        }

        public void MoveTo(NavigateArgs args)
        {
        }

        #endregion

        #endregion
        #endregion
        #endregion
    }


}
