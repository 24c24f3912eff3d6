/*
 * Shows one flow step as a WPF picture with a name label, and handles its canvas interaction
 * through the shared flow object reached as iBStepRef.FlowRef. Clicking the picture makes this
 * control the editor's focused step and gives it a pulsing red border. The previously focused step
 * is reset first, and a GoTo step also pulses its target blue. While FlowRef.IsGoToProcess is set,
 * hovering a step draws a dashed preview line from the GoTo source step, and leaving removes it;
 * the line is held on the source step's control. Grid presses record drag-start state in the flow
 * object, and the draw methods add dashed lines the flow object keeps.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.NodeTypes.Flow
{
    /// <summary>
    /// Interaction logic for iBStep.xaml
    /// </summary>
    public partial class iBoltStep : UserControl
    {
        /// <summary>
        /// Leaves iBStepRef null, so every handler that reaches through iBStepRef.FlowRef depends
        /// on the iBStep constructor being used instead.
        /// </summary>
        public iBoltStep()
        {
            InitializeComponent();

            this.Initialized += new EventHandler(iBoltStep_Initialized);
        }

        #region Members

        /// <summary>
        /// Signature shared by MouseClick and MouseRightClick, which forward the original WPF
        /// sender and event args unchanged.
        /// </summary>
        public delegate void MouseEvent(object sender, MouseButtonEventArgs e);
        /// <summary>
        /// Raised on a left press on the picture and also on a right-button release over the grid.
        /// </summary>
        public event MouseEvent MouseClick;
        /// <summary>
        /// Raised only on a right-button release, after MouseClick has already run for the same
        /// release.
        /// </summary>
        public event MouseEvent MouseRightClick;
        /// <summary>
        /// Backing value for StepName; the label texts are set from it only in the setter.
        /// </summary>
        private string stepName;
        private string imagePath;
        /// <summary>
        /// Model step this control draws; focus, GoTo and drawing logic all go through its FlowRef,
        /// XPoint, YPoint and GoTo fields.
        /// </summary>
        private iBStep iBStepRef;
        /// <summary>
        /// Preview line for a GoTo. It is stored on the source step's control, not the hovered one,
        /// so clear_GoToProcess on any step can find and remove it.
        /// </summary>
        private Line goToDrawLine;
        
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;

                #region Image Template

                // BeginInit and EndInit must bracket the UriSource assignment; the image is loaded
                // from the URI when EndInit runs.
                BitmapImage bi3 = new BitmapImage();

                bi3.BeginInit();
                // UriKind.Absolute makes the Uri constructor throw UriFormatException for a
                // relative path, so callers must pass a full path or URI.
                bi3.UriSource = new Uri(value, UriKind.Absolute);
                bi3.EndInit();

                this.picture.Stretch = Stretch.Fill;
                this.picture.Source = bi3;

                #endregion
            }
        }
        public string StepName
        {
            get
            {
                return stepName;
            }
            set
            {
                stepName = value;

                // Both the display label and the edit box get the same text, so switching their
                // visibility later never shows a stale name.
                this.blTextName.Text = value;
                this.edTextName.Text = value;
            }
        }

        public iBoltStep(iBStep currentStep)
        {
            // Set before InitializeComponent so the model reference is in place before any
            // XAML-wired handler can run.
            iBStepRef = currentStep;
            
            InitializeComponent();

            this.Initialized += new EventHandler(iBoltStep_Initialized);
        }

        #endregion

        #region Methods

        private void iBoltStep_Initialized(object sender, EventArgs e)
        {
            // Starts in display mode: the read-only label is shown and the edit box is hidden.
            this.blTextName.Visibility = Visibility.Visible;
            this.edTextName.Visibility = Visibility.Hidden;
        }

        private void TextEdit_LostFocus(object sender, RoutedEventArgs e)
        {
           
        }

        private void TextEdit_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void blTextName_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void picture_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Focus is set before the focus highlight is applied and MouseClick is raised, so
            // subscribers see this step as already focused.
            picture.Focus();
            picture_SetRemoveFocus(true);
            if (MouseClick != null)
                MouseClick(sender, e);
        }

        private void picture_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
        }

        /// <summary>
        /// With true, it moves the highlight to this step and registers it as
        /// EditorControl.FocusedStep. With false, it clears whichever step is currently focused,
        /// which may be a different control than this one, along with its GoTo target.
        /// </summary>
        public void picture_SetRemoveFocus(bool setFocus)
        {
            // Reads the editor's current focus before changing anything, so the old highlight can
            // be undone.
            iBoltStep focuedStep = null;
            if (iBStepRef.FlowRef.EditorControl != null && 
                iBStepRef.FlowRef.EditorControl.FocusedStep != null)
            {
                focuedStep = iBStepRef.FlowRef.EditorControl.FocusedStep;
            }

            // The old focus's GoTo target is found here because its highlight must be reset along
            // with the old focus.
            iBoltStep stepGoToControl = null;
            if (focuedStep != null && focuedStep.iBStepRef.isStepGoTo)
            {
                stepGoToControl = focuedStep.iBStepRef.StepRefGoTo.iBoltStepControl;
            }

            if (setFocus)
            {
                // When this step is already focused, nothing is reset; its own border and its GoTo
                // target are simply highlighted again below.
                if (focuedStep != null && focuedStep != this)
                {
                    // A new transparent brush replaces the animated one, and the thickness goes
                    // back to 1 from the 3 used while focused.
                    focuedStep.ControlBorder.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                    focuedStep.ControlBorder.BorderThickness = new Thickness(1);
                    // Passing null to BeginAnimation removes any animation on the Border's
                    // BorderBrush property.
                    focuedStep.ControlBorder.BeginAnimation(System.Windows.Controls.Border.BorderBrushProperty, null);

                    if (stepGoToControl != null)
                    {
                        stepGoToControl.ControlBorder.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                        stepGoToControl.ControlBorder.BorderThickness = new Thickness(1);
                        stepGoToControl.ControlBorder.BeginAnimation(System.Windows.Controls.Border.BorderBrushProperty, null);
                    }
                }

                #region Animation

                SolidColorBrush myBrush = new SolidColorBrush();
                ColorAnimation myColorAnimation = new ColorAnimation();
                myColorAnimation.From = System.Windows.Media.Colors.LightPink;
                myColorAnimation.To = System.Windows.Media.Colors.Red;
                myColorAnimation.Duration = new Duration(TimeSpan.FromSeconds(1));
                // AutoReverse with Forever makes the colour cycle pink→red→pink every 2 seconds
                // until the brush is replaced.
                myColorAnimation.AutoReverse = true;
                myColorAnimation.RepeatBehavior = RepeatBehavior.Forever;
                myBrush.BeginAnimation(SolidColorBrush.ColorProperty, myColorAnimation);

                #endregion

                ControlBorder.BorderBrush = myBrush;
                ControlBorder.BorderThickness = new Thickness(3);
                // Registers this control so the next call, from any step, can find and reset it.
                iBStepRef.FlowRef.EditorControl.FocusedStep = this;

                // In case of GoTo
                if (iBStepRef.isStepGoTo)
                {
                    // Uses this step's own GoTo target, overwriting the old focus's target found
                    // above.
                    stepGoToControl = iBStepRef.StepRefGoTo.iBoltStepControl;

                    #region Animation

                    SolidColorBrush myBrush2 = new SolidColorBrush();
                    ColorAnimation myColorAnimation2 = new ColorAnimation();
                    myColorAnimation2.From = System.Windows.Media.Colors.LightBlue;
                    myColorAnimation2.To = System.Windows.Media.Colors.Blue;
                    myColorAnimation2.Duration = new Duration(TimeSpan.FromSeconds(1));
                    myColorAnimation2.AutoReverse = true;
                    myColorAnimation2.RepeatBehavior = RepeatBehavior.Forever;
                    myBrush2.BeginAnimation(SolidColorBrush.ColorProperty, myColorAnimation2);

                    #endregion

                    // Blue marks the GoTo target and red marks the focused step, so the two can be
                    // told apart on the canvas.
                    stepGoToControl.ControlBorder.BorderBrush = myBrush2;
                    stepGoToControl.ControlBorder.BorderThickness = new Thickness(3);
                }
            }
            else
            {
                // Without a focused step nothing changes, so calling with false when nothing is
                // focused does nothing.
                if (focuedStep != null)
                {
                    if (stepGoToControl != null)
                    {
                        stepGoToControl.ControlBorder.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                        stepGoToControl.ControlBorder.BorderThickness = new Thickness(1);
                        stepGoToControl.ControlBorder.BeginAnimation(System.Windows.Controls.Border.BorderBrushProperty, null);
                    }

                    focuedStep.ControlBorder.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                    focuedStep.ControlBorder.BeginAnimation(System.Windows.Controls.Border.BorderBrushProperty, null);
                    focuedStep.ControlBorder.BorderThickness = new Thickness(1);
                    // Cleared last, after both borders are reset.
                    iBStepRef.FlowRef.EditorControl.FocusedStep = null;
                }
            }
        }

        /// <summary>
        /// Returns this same instance typed as Control.
        /// </summary>
        public Control getControl()
        {
            return this;
        }

        /// <summary>
        /// A right release focuses the step the same way a left press on the picture does, then
        /// raises MouseClick followed by MouseRightClick.
        /// </summary>
        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                this.picture.Focus();

                this.picture_SetRemoveFocus(true);
                if (MouseClick != null)
                    MouseClick(sender, e);

                if (MouseRightClick != null)
                    MouseRightClick(sender, e);
            }
        }

        private void picture_MouseOver(object sender, MouseEventArgs e)
        {
            // Hover only acts while a GoTo connection is being made.
            if (iBStepRef.FlowRef.IsGoToProcess)
            {
                // Only an ordinary step can be a GoTo target. Triggers and steps that are
                // themselves GoTo steps get the no-permit cursor instead.
                if (!iBStepRef.IsTrigger && !iBStepRef.isStepGoTo)
                {
                    float startX, startY, endX, endY;
                    iBStep sourceStep = iBStepRef.FlowRef.GoToSourceStep;

                    // Each point is offset by 17.5 on both axes from the step's XPoint/YPoint.
                    startX = sourceStep.XPoint + 17.5f;
                    startY = sourceStep.YPoint + 17.5f;
                    endX = iBStepRef.XPoint + 17.5f;
                    endY = iBStepRef.YPoint + 17.5f;
                    // Ensures the line starts at the point with the larger Y. Example: source at
                    // (0,100) and target at (0,200) give start (17.5,117.5) and end (17.5,217.5);
                    // since 217.5 > 117.5 they swap, and the line runs from (17.5,217.5) to
                    // (17.5,117.5).
                    if (endY > startY)
                    {
                        float swapX, swapY;
                        swapX = startX; swapY = startY;
                        startX = endX; startY = endY;
                        endX = swapX; endY = swapY;
                    }

                    Line line1 = getLineTemplate();
                    line1.X1 = startX;
                    line1.Y1 = startY;
                    line1.X2 = endX;
                    line1.Y2 = endY;
                    // Stored on the source step's control so clear_GoToProcess can remove it no
                    // matter which step's MouseOut fires.
                    sourceStep.iBoltStepControl.goToDrawLine = line1;

                    iBStepRef.FlowRef.EditorControl.FlowDrawContainer.Children.Add(line1);
                }
                else
                {
                    // Refusing here only changes the cursor; no line is drawn.
                    iBStepRef.FlowRef.EditorControl.SetCrsr(CURSORS.CROSS_NO_PERMIT);
                }
            }
        }

        private void picture_MouseOut(object sender, MouseEventArgs e)
        {
            if (iBStepRef.FlowRef.IsGoToProcess)
            {
                // Removes the preview line before the cursor is set, so leaving a step always
                // takes its preview away.
                this.clear_GoToProcess();


                // A trigger keeps the no-permit cursor; any other step, including a GoTo step,
                // gets the GoTo-from arrow back.
                if (iBStepRef.IsTrigger)
                    iBStepRef.FlowRef.EditorControl.SetCrsr(CURSORS.CROSS_NO_PERMIT);
                else
                    iBStepRef.FlowRef.EditorControl.SetCrsr(CURSORS.ARROW_GOTO_FROM);
            }
        }

        /// <summary>
        /// Clear goto process
        /// </summary>
        public void clear_GoToProcess()
        {
            // Does nothing outside a GoTo process, so it can be called on any step without
            // checking state first.
            if (iBStepRef.FlowRef.IsGoToProcess)
            {
                iBStep sourceStep = iBStepRef.FlowRef.GoToSourceStep;
                // Works from the flow's GoToSourceStep rather than this step, so any step control
                // can clear the shared preview.
                if (sourceStep != null && sourceStep.iBoltStepControl.goToDrawLine != null)
                {
                    // The Contains check lets a line already taken off the canvas be cleared
                    // without error.
                    if (iBStepRef.FlowRef.EditorControl.FlowDrawContainer.Children.Contains(sourceStep.iBoltStepControl.goToDrawLine))
                        iBStepRef.FlowRef.EditorControl.FlowDrawContainer.Children.Remove(sourceStep.iBoltStepControl.goToDrawLine);

                    // Nulled so a later call finds no line and leaves the canvas alone.
                    sourceStep.iBoltStepControl.goToDrawLine = null;
                }
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Drag tracking starts only when no GoTo or post-GoTo process is active, so a press
            // during connection does not also start a move.
            if (!iBStepRef.FlowRef.IsGoToProcess &&
                !iBStepRef.FlowRef.IsPostGoToProcess)
            {
                iBStepRef.FlowRef.IsMouseDown = true;
                // The position is taken relative to FlowDrawContainer, the same canvas the draw
                // methods add their lines to.
                iBStepRef.FlowRef.MouseDownPos = Mouse.GetPosition(iBStepRef.FlowRef.EditorControl.FlowDrawContainer);
                // Records which step the press started on; this handler only stores state in the
                // flow object.
                iBStepRef.FlowRef.MouseMoveStep = iBStepRef;
            }
        }

        /// <summary>
        /// Returns a new Line on each call, so each drawn line has its own styling and coordinates.
        /// </summary>
        public Line getLineTemplate()
        {
            Line template_line = new Line();
            template_line.Stroke = System.Windows.Media.Brushes.IndianRed;
            template_line.StrokeThickness = 2;
            // Dash and gap lengths 1 and 2 are in multiples of StrokeThickness, giving short
            // dashes with twice-as-long gaps.
            template_line.StrokeDashArray.Add(1D);
            template_line.StrokeDashArray.Add(2D);
            template_line.StrokeDashCap = PenLineCap.Round;

            return template_line;
        }

        /// <summary>
        /// Draws a dashed line between the flow's current mouse position and this step, and keeps
        /// it in FlowRef.MouseMoveOnLine. Each call adds a new Line to the canvas.
        /// </summary>
        public void draw_MoveToLine()
        {
            float lineStartX, lineStartY, lineEndX, lineEndY;
            lineStartX = (float) iBStepRef.FlowRef.MouseCurrPos.X;
            lineStartY = (float)iBStepRef.FlowRef.MouseCurrPos.Y;
            lineEndX = iBStepRef.XPoint + 17.5F;
            lineEndY = iBStepRef.YPoint + 17.5F;
            // Same ordering as the hover line: whichever end has the larger Y becomes X1/Y1.
            if (lineEndY > lineStartY)
            {
                float swapX, swapY;
                swapX = lineStartX; swapY = lineStartY;
                lineStartX = lineEndX; lineStartY = lineEndY;
                lineEndX = swapX; lineEndY = swapY;
            }

            Line template = getLineTemplate();
            // Thicker than the 2 in the template, so move and drop lines stand out from the GoTo
            // preview line.
            template.StrokeThickness = 2.5;
            template.X1 = lineStartX;
            template.Y1 = lineStartY;
            template.X2 = lineEndX;
            template.Y2 = lineEndY;

            // The flow object keeps this reference, and it is the only handle to the line after
            // this method returns.
            iBStepRef.FlowRef.MouseMoveOnLine = template;
            iBStepRef.FlowRef.EditorControl.FlowDrawContainer.Children.Add(template);
        }

        /// <summary>
        /// Works like draw_MoveToLine, but starts from FlowRef.DropCurrPos and stores the line in
        /// FlowRef.DropLine.
        /// </summary>
        public void draw_DropLine()
        {
            float lineStartX, lineStartY, lineEndX, lineEndY;
            lineStartX = (float)iBStepRef.FlowRef.DropCurrPos.X;
            lineStartY = (float)iBStepRef.FlowRef.DropCurrPos.Y;
            lineEndX = iBStepRef.XPoint +  17.5F;
            lineEndY = iBStepRef.YPoint + 17.5F;
            if (lineEndY > lineStartY)
            {
                float swapX, swapY;
                swapX = lineStartX; swapY = lineStartY;
                lineStartX = lineEndX; lineStartY = lineEndY;
                lineEndX = swapX; lineEndY = swapY;
            }

            Line template = getLineTemplate();
            template.StrokeThickness = 2.5;
            template.X1 = lineStartX;
            template.Y1 = lineStartY;
            template.X2 = lineEndX;
            template.Y2 = lineEndY;

            // The stored reference is the only handle to this line once the method returns.
            iBStepRef.FlowRef.DropLine = template;
            iBStepRef.FlowRef.EditorControl.FlowDrawContainer.Children.Add(template);
        }

        #endregion
    }
}
