/*
 * Draws a workflow as a chain of rounded task boxes joined by arrows, and marks where each
 * attached runner currently waits with a spinning indicator, its runner index and, where
 * supported, a percentage. Runners are added and removed from any thread under a lock on the
 * runner list, and each change forces a synchronous repaint on the UI thread. Painting runs two
 * passes over the same layout: one draws the boxes, text and links, and the other draws the
 * per-runner overlays on top. A UI timer advances a rotation angle and invalidates the control,
 * which animates every spinner drawn in the overlay pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using BraneRix.Application;
using BraneRix.ComponentModel;
using BraneRix.UI.BatchProcessing.Properties;
using BraneRix.UI.Forms;

namespace BraneRix.UI.BatchProcessing
{
    /// <summary>
    /// Custom control for visualizing the workflows
    /// </summary>
    public class WorkflowVisualizerControl : UserControl
    {
        #region Fields

        private IWorkflowProtocol _workflow;
        /// <summary>
        /// Shared between the UI thread and callers of AddRunner and RemoveRunner, so every access
        /// locks on the list. While a paint is in progress it may briefly hold a null placeholder.
        /// </summary>
        private List<IWorkflowRunner> _runners;
        /// <summary>
        /// Used with BeginInvoke so StartAnimiation and StopAnimation can re-post themselves to the
        /// UI thread.
        /// </summary>
        private delegate void AnimationHandler();
        private System.Windows.Forms.Timer _animationTimer;
        /// <summary>
        /// Current spinner angle in degrees, advanced by the timer tick and read by DrawProgress.
        /// </summary>
        private float _rotationAngle;
        private Image _workflowBackground;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructors

        public WorkflowVisualizerControl()
        {
            _runners = new List<IWorkflowRunner>();
            InitializeComponent();
            // Double buffering stops flicker, because the animation timer repaints the whole
            // control every 60 ms while running.
            this.DoubleBuffered = true;
            // Resizing must repaint because box positions wrap to new rows based on the control
            // width.
            this.ResizeRedraw = true;
            // Set after InitializeComponent, so this font replaces any font applied from the
            // resources.
            this.Font = new Font("Tahoma", 7);
        }

        #endregion

        #region Member Overrides

        /// <summary>
        /// Clears and borders the client area, then calls DrawWorkflowChart twice. The first call
        /// draws the boxes and the second draws the overlays, so the overlays end up on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
			Graphics canvas = e.Graphics;

			//Clear
			using (Brush b = new SolidBrush(this.BackColor)) {
				canvas.FillRectangle(b, this.ClientRectangle);
			}

            // Draw Border
            canvas.DrawRectangle(Pens.LightGray, 0, 0, this.Width - 1, this.Height - 1);

            // Draw Workflow Chart
            DrawWorkflowChart(canvas, true);
            DrawWorkflowChart(canvas, false);

			// DrawProgress and the link drawing leave anti-aliasing switched on, so the mode is
			// reset when painting finishes.
			canvas.SmoothingMode = SmoothingMode.Default;
        }

        /// <summary>
        /// Lays out the tasks left to right from (10,10), wrapping to a new row when a box would
        /// overrun the width. With drawBoxes true it draws fills, gloss, labels and arrows; with
        /// false it draws only the waiting-state overlays. Any exception is swallowed, and the
        /// finally block still removes the placeholder runner.
        /// </summary>
        private void DrawWorkflowChart(Graphics canvas, bool drawBoxes)
        {
            StringFormat stFrm = null;
            try {
                stFrm = new StringFormat();
                stFrm.Alignment = StringAlignment.Center;
                stFrm.LineAlignment = StringAlignment.Center;

                // Add empty runnner
                lock ( _runners) {
                    // With no runners, a null placeholder lets the loop below still lay out the
                    // workflow's own tasks. The finally block removes it again.
                    if(_runners.Count == 0) {
                        _runners.Add(null);
                    }
                }

                // Workflow is Avaliable
                if(_workflow != null) {

                    // Task indexes that already have an overlay, used to stack labels when several
                    // runners wait on the same task.
                    List<int> taskPreviews = new List<int>();

                    IWorkflowRunner[] runners = null;
                    lock ( _runners) {
                        // A snapshot lets the loop run without holding the lock while it draws.
                        runners = _runners.ToArray();
                    }
                    foreach ( IWorkflowRunner runner in runners) {

                        int _y = 10;

                        // Rectangle used to draw connection
                        Rectangle processRect = Rectangle.Empty;

                        // Initial Rect
                        Rectangle initRect = this.ClientRectangle;
                        // Position and size are all assigned afterwards, giving a 140x50 box at
                        // (10,10) for the first task of each runner.
                        initRect.Inflate(-3, -3); // Padding
                        initRect.Height = 50; //Max height of shape
                        initRect.Width = 140; // Max Width of shape
                        initRect.X = 0;
                        initRect.Y = _y;//Padding - top
                        initRect.X = 10;// Padding-left

                        // Runner task count might be different
                        WorkflowTask[] tasks = null; ;
                        // A real runner supplies its own task array, whose length may differ from
                        // the workflow's. The null placeholder falls back to the workflow's tasks.
                        if ( runner != null)
                            tasks = runner.Tasks;
                        else
                            tasks = _workflow.Tasks;

                        // Index -1 is the leading "Initialize" box. It is drawn only for real
                        // runners, because the null placeholder skips it.
                        for ( int i = -1; i < tasks.Length; i++) {
                            if ( i == -1 && runner == null)
                                continue;

                            //IWorkflowTask actual task
                            WorkflowTask task = null;
                            // Task stays null only at index -1, so a null task always means the
                            // Initialize box of a non-null runner.
                            if ( i >= 0)
                                task = tasks[i];

                            //Get rounded rectangle
                            RoundedRectangle rrct = new RoundedRectangle(initRect, .1);

                            using ( GraphicsPath rrctPath = rrct.ToGraphicsPath()) {

                                //Fill baground
                                if (drawBoxes)
                                    canvas.FillPath(Brushes.CornflowerBlue, rrctPath);

                                //highlight
                                Rectangle hlBounds = Rectangle.Truncate(rrctPath.GetBounds());
                                hlBounds.Y += 1;
                                hlBounds.Width += 4;

                                if (drawBoxes) {
                                    // White at alpha 80 fading to transparent, filled over only
                                    // the top half and clipped to the rounded path, gives the box
                                    // a glossy highlight.
                                    using ( LinearGradientBrush br = new LinearGradientBrush(hlBounds, Color.FromArgb(80, Color.WhiteSmoke), Color.Transparent, 90f)) {
                                        br.SetSigmaBellShape(.4f, .2f);
                                        RectangleF originalRect = (RectangleF)hlBounds;
                                        originalRect.Height *= .5f;

                                        //Set Clip
                                        canvas.SetClip(rrctPath);
                                        canvas.FillRectangle(br, originalRect);

                                        // Without resetting, everything drawn later in this paint
                                        // would stay clipped to this box.
                                        canvas.ResetClip();
                                    }
                                }


                                // The 10x10 progress node sits 10 px right of the box and is
                                // centred vertically. For the first box it lands at X 160, Y 10 +
                                // 25 - 5 = 30.
                                Rectangle nodeRect = initRect;
                                nodeRect.X = nodeRect.Right + 10;
                                nodeRect.Height = 10;
                                nodeRect.Width = 10;
                                nodeRect.Y += initRect.Height / 2 - 5;

                                //Text of Node
                                if (drawBoxes) {
                                    using ( Font boldTahoma = new Font("Tahoma", 8, FontStyle.Bold)) {
                                        RectangleF text_box = initRect;
                                        if ( task == null) {
                                            canvas.DrawString("Initialize", boldTahoma, Brushes.White, text_box, stFrm);
                                        } else {
                                            canvas.DrawString(task.Label, boldTahoma, Brushes.White, text_box, stFrm);
                                        }
                                    }
                                }

                                //Chekc active state
                                if ( (task == null && runner.ActiveTask == null) || (task != null && task.Status == TaskState.Waiting) ) {

                                    if ( !drawBoxes) {
                                        //Node & Preview
                                        DrawProgress(canvas, nodeRect);
                                        //Previews
                                        int tPCount = 0;
                                        foreach ( int t in taskPreviews) {
                                            // Counts earlier runners already marked at this task.
                                            // Each one pushes this label 10 px lower; for example,
                                            // the third runner waiting on task 2 draws at Bottom +
                                            // 4 + 20.
                                            if ( t == i)
                                                tPCount++;
                                        }
                                        int tPHeight = tPCount * 10;

                                        //Build Index String
                                        int runnerIdx = runner != null ? runner.RunnerIdx : 0;
                                        // The placeholder runner gets an empty label, and its
                                        // index falls back to 0.
                                        string idxStr = runner != null ? runnerIdx.ToString() : string.Empty;
                                        SizeF pStrSize = SizeF.Empty;

                                        using ( Font idFont = new Font("Tahoma", 8f)) {
                                            canvas.DrawString(idxStr, idFont, Brushes.Black, nodeRect.X, nodeRect.Bottom + 4 + tPHeight);
                                            pStrSize = canvas.MeasureString(idxStr, idFont);
                                        }

                                        //Set Preview String
                                        if ( task != null && task.SupportsProgress) {
                                            // Progress is multiplied by 100 and rounded, so 0.456
                                            // prints as "46%", placed just right of the index text
                                            // using its measured width.
                                            idxStr = string.Format("{0}%", Math.Round(task.CurrentProgress * 100, 0));

                                            using ( Font smallIdFont = new Font("Tahoma", 7f)) {
                                                canvas.DrawString(idxStr, smallIdFont, Brushes.Gray, pStrSize.Width + 4 + nodeRect.X,
                                                                 nodeRect.Bottom + 4 + tPHeight + 2);
                                            }
                                        }
        
                                        //Preview
                                        taskPreviews.Add(i);

                                        //Highlight
                                        using ( Pen tpen = new Pen(Color.FromArgb(140, Color.OrangeRed), 2)) {
                                            tpen.Alignment = PenAlignment.Outset;
                                            canvas.DrawPath(tpen, rrctPath);
                                        }
                                    }


                                } else {
                                    if (drawBoxes) {
                                        // Boxes that are not active get a plain blue outline in
                                        // the first pass.
                                        canvas.DrawPath(Pens.Blue, rrctPath);
                                    }
                                }

                                rrctPath.Dispose();

                                //Draw linking line
                                if (drawBoxes && processRect != Rectangle.Empty) {
                                    using ( Pen pen = new Pen(Color.FromArgb(50, 50, 50), 2)) {
                                        canvas.SmoothingMode = SmoothingMode.AntiAlias;
                                        pen.CustomEndCap = new AdjustableArrowCap(6, 6, true);
                                        // The arrow runs horizontally at the mid-height of the
                                        // previous box, from its right edge to this box's left
                                        // edge.
                                        canvas.DrawLine(pen, processRect.Right, (processRect.Top) + processRect.Height / 2,
                                                        (initRect.Left), (processRect.Top) + processRect.Height / 2);
                                    }
                                }

                                //Set new reference
                                processRect = initRect;

                                if ( task != null && task.SupportsProgress) {
                                    // Tasks that report progress get 60 px of gap instead of 40,
                                    // leaving room for the percentage text beside the node.
                                    initRect.X += (initRect.Width + 60);
                                } else {
                                    initRect.X += (initRect.Width + 40);
                                }

                                //For Next iteration
                                if ( initRect.Right + 40 > this.Width) {
                                    initRect.Y += initRect.Height + 15;
                                    initRect.X = 10;
                                    processRect = Rectangle.Empty;
                                }
                            }
                        }

                        //Draw linking line - end of workflow
                        if(drawBoxes) {
                            using ( Pen pen = new Pen(Color.FromArgb(50, 50, 50), 2)) {
                                canvas.SmoothingMode = SmoothingMode.AntiAlias;
                                canvas.DrawLine(pen, processRect.Right, (processRect.Top) + processRect.Height / 2,
                                                (initRect.Left), (processRect.Top) + processRect.Height / 2);
                                pen.EndCap = LineCap.RoundAnchor;
                                pen.Width = 5;
                                canvas.DrawLine(pen, initRect.Left, (processRect.Top) + processRect.Height / 2,
                                                (initRect.Left + 4), (processRect.Top) + processRect.Height / 2);
                                // This exits the runner loop, so in the boxes pass only the first
                                // runner in the snapshot has its chain drawn.
                                break;
                            }
                        }
                    }
                } else {
                    //No workflow is selected
                    using ( Font tahoma = new Font("Tahoma", 10, FontStyle.Regular)) {
                        // With no workflow assigned, both passes draw a centred resource message
                        // instead of a chart.
                        canvas.DrawString(Properties.Resources.NoWorkflowSelected, tahoma, SystemBrushes.InactiveCaption, (RectangleF)this.ClientRectangle, stFrm);
                    }
                }

                stFrm.Dispose();
            }
            catch { }
            finally {
                // Runs even after a swallowed exception, so the placeholder never outlives a
                // paint.
                lock ( _runners) {
                    // Remove empty runner if added
                    if(_runners.Contains(null)) {
                        _runners.Remove(null);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Registers a runner once, subscribes to its active-task changes, makes sure the animation
        /// timer exists and repaints synchronously.
        /// </summary>
        public void AddRunner(IWorkflowRunner runner)
        {
            lock ( _runners) {

                //Avoid Duplicates
                foreach ( IWorkflowRunner r in _runners) {
                    // The object casts force a reference comparison, so only the identical
                    // instance counts as a duplicate.
                    if ( (object)runner == (object)r)
                        return;
                }

                _runners.Add(runner);
            }

            // The subscription happens outside the lock and only for a runner that was not already
            // present, so a duplicate add never double-subscribes.
            runner.ActiveTaskChanged += OnWorkflowActiveTaskChanged;
            StartAnimiation();
            RedrawAsynch(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unsubscribes before removing, so no redraws come from a detached runner. It then stops
        /// the timer once the list is empty; StartAnimiation is called first and only creates a
        /// timer if none exists.
        /// </summary>
        public void RemoveRunner(IWorkflowRunner runner)
        {
            runner.ActiveTaskChanged -= OnWorkflowActiveTaskChanged;
            lock ( _runners) {
                _runners.Remove(runner);
            }
            StartAnimiation();

            // The count is read without the lock, after the removal above.
            if (_runners.Count == 0)
                StopAnimation();

            RedrawAsynch(this, EventArgs.Empty);
        }

        public void RemoveRunners()
        {
            IWorkflowRunner[] runners;
            lock ( _runners) {
                // The runners are removed from a snapshot, outside the list lock, because
                // RemoveRunner waits for the UI thread to repaint.
                runners = _runners.ToArray();
            }
            foreach ( IWorkflowRunner r in runners) {
                if ( r != null)
                    RemoveRunner(r);
            }
        }

        /// <summary>
        /// Blocks the thread that raised the event for one second before the repaint, so each task
        /// state stays visible for at least that long.
        /// </summary>
        private void OnWorkflowActiveTaskChanged(object sender, EventArgs e)
        {
            //Hold for 1s
            Thread.Sleep(1000);
            RedrawAsynch(this, EventArgs.Empty);
        }

        /// <summary>
        /// Invoke waits for the UI thread, so the caller returns only after Refresh has invalidated
        /// and repainted the control.
        /// </summary>
        private void RedrawAsynch(Object sender, EventArgs args)
        {
            if ( this.InvokeRequired) {
                this.Invoke(new EventHandler(RedrawAsynch), new object[] { sender, EventArgs.Empty });
                return;
            }
            this.Refresh();
        }

        #region Properties

        /// <summary>
        /// Setting the workflow repaints at once through Refresh, with no thread marshalling,
        /// unlike RedrawAsynch.
        /// </summary>
        public IWorkflowProtocol Workflow
        {
            get { return _workflow; }
            set
            {
                _workflow = value;
                this.Refresh();
            }
        }
        #endregion

        /// <summary>
        /// A radius of zero or less yields a plain rectangle, and a radius of half the shorter side
        /// or more yields a capsule. Otherwise four quarter arcs go clockwise from the top-left
        /// corner; a 140x50 rectangle with radius 10 uses 20x20 corner boxes.
        /// </summary>
        private GraphicsPath GetRoundedRect(RectangleF baseRect, float radius)
        {
            if(radius <= 0.0F) {
                GraphicsPath mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }

            // If the corner radius is greater than or equal to 
            // half the width, or height (whichever is shorter) 
            // then return a capsule instead of a lozenge
            if(radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0) {
                return GetCapsule(baseRect);
            }

            // Create the arc for the rectangle sides and declare
            // a graphics path object for the drawing
            SizeF _size = new SizeF(radius * 2, radius * 2);
            RectangleF arc = new RectangleF(baseRect.Location, _size);
            GraphicsPath path = new GraphicsPath();
            path.AddArc(arc, 180, 90);
            // The arc box is moved corner by corner to top-right, bottom-right, then bottom-left,
            // and each arc continues the angle where the previous one ended.
            arc.X = baseRect.Right - (radius * 2);
            path.AddArc(arc, 270, 90);
            arc.Y = baseRect.Bottom - (radius * 2);
            path.AddArc(arc, 0, 90);
            arc.X = baseRect.Left;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Builds a shape with fully rounded ends from two half-circle arcs whose diameter is the
        /// shorter side. A 140x50 rectangle gets 50x50 arcs at X 0 and X 90; a square becomes a
        /// circle. Any exception falls back to an ellipse, and the figure is closed either way.
        /// </summary>
        private GraphicsPath GetCapsule(RectangleF baseRect)
        {
            float diameter;
            RectangleF arc;
            GraphicsPath path = new GraphicsPath();
            try {
                // If the width is greater than the height
                // rotate 90 degrees
                if(baseRect.Width > baseRect.Height) {
                    // Horizontal, rotate 90
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                } else if(baseRect.Width < baseRect.Height) {
                    // Vertical
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                } else {
                    // Circle
                    path.AddEllipse(baseRect);
                }
            }
            catch(Exception) {
                path.AddEllipse(baseRect);
            }
            finally {
                path.CloseFigure();
            }
            return path;
        }

        /// <summary>
        /// Can be called from any thread; off the UI thread it re-posts itself without waiting. It
        /// creates the timer only once, so later calls do nothing while a timer exists.
        /// </summary>
        public void StartAnimiation()
        {
            if (this.InvokeRequired) {
                this.BeginInvoke(new AnimationHandler(StartAnimiation));
                return;
            }

            if(_animationTimer == null) {
                _animationTimer = new System.Windows.Forms.Timer();
                // A 60 ms interval gives roughly 16 frames per second, and this Forms timer ticks
                // on the UI thread.
                _animationTimer.Interval = 60;
                _animationTimer.Tick += OnAnimationTimerTick;
                _animationTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Disposing and clearing the field lets a later StartAnimiation create a fresh timer. The
        /// rotation angle is kept, and Invalidate repaints once more so the view catches up.
        /// </summary>
        public void StopAnimation()
        {
            if (this.InvokeRequired) {
                this.BeginInvoke(new AnimationHandler(StopAnimation));
                return;
            }

            if(_animationTimer != null) {
                _animationTimer.Dispose();
                _animationTimer = null;
                this.Invalidate();
            }
        }

        //Tick Method handler for animating the visualizer 
        private void OnAnimationTimerTick(object sender, EventArgs e)
        {
            // Steps of 10 reach exactly 360, which is not above the limit, so the next tick goes
            // to 370 and resets to 0. One full cycle takes 37 ticks, about 2.2 s.
            _rotationAngle += 10;

            if(_rotationAngle > 360)
                _rotationAngle = 0;

            this.Invalidate();
        }

        /// <summary>
        /// Draws the waiting node: a 15x15 blue square behind a 10x10 area, then two white arcs
        /// with arrow caps rotated by the current angle about the node centre. Errors are swallowed
        /// so a failed spinner does not abort the paint.
        /// </summary>
        private void DrawProgress(Graphics canvas, Rectangle bounds)
        {
            try {
                //Highlight
                Rectangle hBounds = bounds;
                hBounds.Inflate(2, 2);
                hBounds.Width += 1;
                hBounds.Height += 1;
                canvas.FillRectangle(Brushes.CornflowerBlue, hBounds);


                //DrawProgress
                canvas.SmoothingMode = SmoothingMode.AntiAlias;

                Pen pen = new Pen(Brushes.White, 1f);
                Pen pen2 = new Pen(Brushes.WhiteSmoke, 1f);

                pen.CustomEndCap = new AdjustableArrowCap(2, 2, false);
                pen2.CustomEndCap = new AdjustableArrowCap(2, 2, false);
                Rectangle processArcBounds = bounds;

                // Moving the origin to the node centre, rotating, then moving back makes the arcs
                // turn in place rather than around the control origin.
                canvas.TranslateTransform(
                    processArcBounds.Location.X + processArcBounds.Size.Width / 2,
                       processArcBounds.Location.Y + processArcBounds.Size.Height / 2);

                canvas.RotateTransform(_rotationAngle);
                canvas.TranslateTransform(
                    -(processArcBounds.Location.X + processArcBounds.Size.Width / 2),
                     -(processArcBounds.Location.Y + processArcBounds.Size.Height / 2));

                // Two arcs, 160 degrees from 180 and 150 degrees from 0, leave two gaps, which
                // makes the rotation visible.
                canvas.DrawArc(pen, bounds, 180, 160);
                canvas.DrawArc(pen2, bounds, 0, 150);


                //Reset Transformation
                canvas.ResetTransform();
                pen.Dispose();
                pen2.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true, then lets the base class
        /// release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the resources stored for this control, switches to font-based auto scaling, and
        /// suspends layout while doing so.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowVisualizerControl));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "WorkflowVisualizerControl";
            this.ResumeLayout(false);
        }
    }
}
