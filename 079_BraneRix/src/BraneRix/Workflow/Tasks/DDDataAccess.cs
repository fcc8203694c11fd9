/*
 * Drives a review step of a recording workflow and the wizard page that edits it.
 * ReviewScoringTask is a checklist step. When it starts, it resets and tracks the workspace's
 * covered intervals. It reports covered and recording time through ICoverageSource. When it
 * completes, it renames the active scoring group and saves the scorings. Its reviewer name,
 * comments, keyword flag and covered time round-trip through Load and Save. ReviewScoringPage
 * binds to one task through Step. Text edits flow into the task's setters, and the task's
 * StateChanged and ErrorsChanged events flow back to lock the text boxes and place error icons.
 */
namespace BraneRix.Workflow.Tasks
{
    using BraneRix.ComponentModel;
    using BraneRix.Workflow.Tasks.Properties;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;

    /// <summary>
    /// Each setter compares the new value with the stored one before assigning, so writing the
    /// current value neither marks the step dirty nor, for ReviewerName, relabels and revalidates.
    /// </summary>
    [Serializable]
    public class ReviewScoringTask : CheckListStep, ICoverageSource
    {
        /// <summary>
        /// A new step starts with the keyword flag on; Load overwrites it from the XML.
        /// </summary>
        private bool _addReviewedKeyword = true;
        /// <summary>
        /// Holds the last covered time read from the workspace. CoveredTimeSpan refreshes it while
        /// running and OnCompleted sets it. It is stored in XML as a tick count.
        /// </summary>
        private TimeSpan _coveredTimeWhileReviewing;
        private bool _lockUserModificationWenDone;
        /// <summary>
        /// Holds the group name given to the active scoring on completion. It comes from resources
        /// and no setter changes it; only the copy constructor copies it across.
        /// </summary>
        private string _reviewedGroupName = Resources.ReviewedGroupName;
        private string _reviewerComments = string.Empty;
        private string _reviewerName = string.Empty;
        /// <summary>
        /// Shared by ValidateReviewerName and ReviewScoringPage, which compares an error's
        /// PropertyName with it to decide where the icon goes.
        /// </summary>
        public static readonly string ReviewerNameErrorKey = Resources.XMLReviewerName;

        /// <summary>
        /// Both constructors set IncludeCompleteStep; the ReviewerName setter writes the label of
        /// the base CompleteStepItem.
        /// </summary>
        public ReviewScoringTask()
        {
            base.IncludeCompleteStep = true;
        }

        /// <summary>
        /// Used by Clone. It assigns fields directly instead of going through the setters, so the
        /// copy is neither marked dirty nor revalidated.
        /// </summary>
        public ReviewScoringTask(ReviewScoringTask other) : base(other)
        {
            this._addReviewedKeyword = other._addReviewedKeyword;
            this._reviewerComments = other.ReviewerComments;
            this._reviewerName = other.ReviewerName;
            this._coveredTimeWhileReviewing = other._coveredTimeWhileReviewing;
            this._reviewedGroupName = other._reviewedGroupName;
            base.IncludeCompleteStep = true;
        }

        public override WorkflowTask Clone()
        {
            return new ReviewScoringTask(this);
        }

        public bool AddReviewedKeyword
        {
            get
            {
                return this._addReviewedKeyword;
            }
            set
            {
                if (this._addReviewedKeyword != value)
                {
                    this._addReviewedKeyword = value;
                    base.MarkDirty();
                }
            }
        }

        /// <summary>
        /// While the step runs, this mirrors the workspace's live covered time; in other states it
        /// returns the stored value.
        /// </summary>
        public TimeSpan CoveredTimeSpan
        {
            get
            {
                // This getter also writes: reading it while Running caches the live value. After
                // the step leaves Running, it returns the last value read or the one OnCompleted
                // stored.
                if (base.Status == TaskState.Running)
                {
                    this._coveredTimeWhileReviewing = base.Instance.Workspace.CoveredIntervals.CoveredTime;
                }
                return this._coveredTimeWhileReviewing;
            }
        }

        public bool LockUserModificationWhenDone
        {
            get
            {
                return this._lockUserModificationWenDone;
            }
            set
            {
                if (this._lockUserModificationWenDone != value)
                {
                    this._lockUserModificationWenDone = value;
                    base.MarkDirty();
                }
            }
        }

        public string ReviewedGroupName
        {
            get
            {
                return this._reviewedGroupName;
            }
        }

        public string ReviewerComments
        {
            get
            {
                return this._reviewerComments;
            }
            set
            {
                if (this._reviewerComments != value)
                {
                    this._reviewerComments = value;
                    base.MarkDirty();
                }
            }
        }

        public string ReviewerName
        {
            get
            {
                return this._reviewerName;
            }
            set
            {
                if (this._reviewerName != value)
                {
                    this._reviewerName = value;
                    // The complete item's label is the Reviewed resource text followed directly by
                    // the name. No separator is added here, so any spacing must already be in the
                    // resource text.
                    base.CompleteStepItem.Text = Resources.Reviewed + this._reviewerName;
                    // Validation runs on every real change, so clearing the name adds the
                    // missing-name error at once.
                    this.ValidateReviewerName();
                    base.MarkDirty();
                }
            }
        }

        TimeSpan ICoverageSource.CoveredSpan
        {
            get
            {
                return this.CoveredTimeSpan;
            }
        }

        TimeSpan ICoverageSource.RecordingSpan
        {
            get
            {
                // An unloaded workspace reports zero. Otherwise the span is stop minus start; for
                // example, a start at 1 h and a stop at 9 h give 8 h.
                if (base.Instance.Workspace.IsLoaded)
                {
                    return base.Instance.Workspace.Recording.StopTime - base.Instance.Workspace.Recording.StartTime;
                }
                return new TimeSpan();
            }
        }

        public override string PluginID
        {
            get
            {
                return string.Empty;
            }
        }

        public override void Load(XmlNode node)
        {
            base.Load(node);
            // Elements are looked up by name, so a missing one yields null and reading its
            // InnerText throws into the catch. Fields read before the failure keep their new
            // values and later ones keep their old ones. Direct field writes skip MarkDirty,
            // validation and the complete-item label.
            try
            {
                this._reviewerName = node[Resources.XMLReviewerName].InnerText;
                this._reviewerComments = node[Resources.XMLReviewerComments].InnerText;
                // Convert.ToBoolean accepts True or False in any letter case, which matches the
                // text Save writes with Convert.ToString; any other text throws into the catch.
                this._addReviewedKeyword = Convert.ToBoolean(node[Resources.XMLAddReviewedKeyword].InnerText);
                // The text is a count of 100-nanosecond ticks; for example, 900000000 becomes 90
                // seconds.
                this._coveredTimeWhileReviewing = new TimeSpan(Convert.ToInt64(node[Resources.XMLCoveredTimeForReview].InnerText));
            }
            catch (Exception exception)
            {
                // The exception is logged only when a workspace is present; otherwise it is
                // dropped without a log entry.
                if (base.Instance.Workspace != null)
                {
                    Utilities.LogException(exception, base.Instance.Logger, Resources.ReviewChecklistLoad);
                }
            }
        }

        /// <summary>
        /// Captures the covered time, labels the active scoring group with the reviewed group name,
        /// saves the scorings through the workspace's ScoringWriter, then reads the covered time
        /// again. The stored value is therefore the one read after the save.
        /// </summary>
        protected override void OnCompleted()
        {
            IWorkspace workspace = base.Instance.Workspace;
            this._coveredTimeWhileReviewing = workspace.CoveredIntervals.CoveredTime;
            workspace.Recording.Scorings.Active.Group.Name = this._reviewedGroupName;
            (workspace.Recording.Scorings as Lorvitor.ScoringEngine.Scorings)?.Save(base.Instance.Workspace.ScoringWriter);
            this._coveredTimeWhileReviewing = workspace.CoveredIntervals.CoveredTime;
        }

        protected override void OnContinue()
        {
        }

        /// <summary>
        /// Turning tracking on and resetting it means covered time counts only what is reviewed
        /// during this step. It returns false, whereas SaveScoringTask and SaveWorkspaceTask return
        /// true.
        /// </summary>
        protected override bool OnStarted()
        {
            IWorkspace workspace = base.Instance.Workspace;
            workspace.CoveredIntervals.IsTracking = true;
            workspace.CoveredIntervals.Reset();
            return false;
        }

        protected override void OnStopped()
        {
        }

        /// <summary>
        /// Writes comments before name, the reverse of Load's order. Load finds elements by name,
        /// so order does not matter. Covered time is written as its tick count.
        /// </summary>
        public override void Save(XmlWriter writer)
        {
            base.Save(writer);
            writer.WriteElementString(Resources.XMLReviewerComments, this._reviewerComments);
            writer.WriteElementString(Resources.XMLReviewerName, this._reviewerName);
            writer.WriteElementString(Resources.XMLAddReviewedKeyword, Convert.ToString(this._addReviewedKeyword));
            writer.WriteElementString(Resources.XMLCoveredTimeForReview, Convert.ToString(this._coveredTimeWhileReviewing.Ticks));
        }

        /// <summary>
        /// Clearing this key first means repeated calls leave at most one missing-name error; an
        /// empty name adds it back.
        /// </summary>
        public void ValidateReviewerName()
        {
            base.ClearError(ReviewerNameErrorKey);
            if (this._reviewerName.Length == 0)
            {
                base.AddError(new Error(ReviewerNameErrorKey, AssetResources.ReviewerNameNotSpecified));
            }
        }
    }

    /// <summary>
    /// Step must be set before any text box event fires, because the handlers wired in
    /// InitializeComponent dereference _task.
    /// </summary>
    public class ReviewScoringPage : UserControl, IWorkflowWizardPage
    {
        private ReviewScoringTask _task;
        /// <summary>
        /// Guards ValidateContent: while a call is in progress, a nested call returns without doing
        /// anything.
        /// </summary>
        private bool _updating;
        private System.ComponentModel.IContainer components = null;
        private ErrorProvider errorProvider;
        private Label lblReviewerComments;
        private Label lblReviewerName;
        private BraneRix.Workflow.Tasks.SingleInputSteps.CheckListControl ListControl;
        private PictureBox pictureBox1;
        private BraneRix.Workflow.Tasks.UI.CoverageProgressControl ProgressControl;
        private TextBox txtReviewerComments;
        private TextBox txtReviewerName;

        public ReviewScoringPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Keeps the progress control 5 pixels below the checklist whenever the checklist resizes;
        /// for example, a checklist bottom at 280 puts the control's top at 285.
        /// </summary>
        private void CheckListControl_SizeChanged(object sender, EventArgs e)
        {
            this.ProgressControl.Top = this.ListControl.Bottom + 5;
        }

        /// <summary>
        /// Builds the controls and wires the name box's Enter, Leave and TextChanged handlers, the
        /// comments TextChanged handler and the checklist SizeChanged handler. It places the
        /// warning picture inside the checklist. Layout is suspended while properties are set and
        /// resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblReviewerName = new Label();
            this.txtReviewerName = new TextBox();
            this.txtReviewerComments = new TextBox();
            this.lblReviewerComments = new Label();
            this.errorProvider = new ErrorProvider(this.components);
            this.pictureBox1 = new PictureBox();
            this.ListControl = new BraneRix.Workflow.Tasks.SingleInputSteps.CheckListControl();
            this.ProgressControl = new BraneRix.Workflow.Tasks.UI.CoverageProgressControl();
            ((System.ComponentModel.ISupportInitialize)this.errorProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
            this.ListControl.SuspendLayout();
            base.SuspendLayout();
            this.lblReviewerName.AutoSize = true;
            this.lblReviewerName.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblReviewerName.Location = new Point(3, 15);
            this.lblReviewerName.Name = "lblReviewerName";
            this.lblReviewerName.Size = new Size(74, 16);
            this.lblReviewerName.TabIndex = 1;
            this.lblReviewerName.Text = Resources.ReviewerName;
            this.txtReviewerName.BackColor = Color.White;
            this.txtReviewerName.Location = new Point(0x54, 11);
            this.txtReviewerName.Margin = new Padding(3, 4, 3, 4);
            this.txtReviewerName.Name = "txtReviewerName";
            this.txtReviewerName.Size = new Size(0x106, 0x17);
            this.txtReviewerName.TabIndex = 0;
            this.txtReviewerName.Enter += new EventHandler(this.txtReviewerName_Enter);
            this.txtReviewerName.Leave += new EventHandler(this.txtReviewerName_Leave);
            this.txtReviewerName.TextChanged += new EventHandler(this.txtReviewerName_TextChanged);
            this.txtReviewerComments.BackColor = Color.White;
            this.txtReviewerComments.Location = new Point(0x54, 0x2b);
            this.txtReviewerComments.Margin = new Padding(3, 4, 3, 4);
            this.txtReviewerComments.Multiline = true;
            this.txtReviewerComments.Name = "txtReviewerComments";
            this.txtReviewerComments.Size = new Size(0x22d, 0x80);
            this.txtReviewerComments.TabIndex = 1;
            this.txtReviewerComments.TextChanged += new EventHandler(this.txtReviewerComments_TextChanged);
            this.lblReviewerComments.AutoSize = true;
            this.lblReviewerComments.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblReviewerComments.Location = new Point(3, 0x2f);
            this.lblReviewerComments.Name = "lblReviewerComments";
            this.lblReviewerComments.Size = new Size(80, 0x10);
            this.lblReviewerComments.TabIndex = 1;
            this.lblReviewerComments.Text = Resources.ReviewerComments;
            this.errorProvider.ContainerControl = this;
            this.pictureBox1.Image = AssetResources.Icons_22x20_warnyellow;
            this.pictureBox1.Location = new Point(0x206, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x21, 0x1b);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.ListControl.Controls.Add(this.pictureBox1);
            this.ListControl.Location = new Point(0x54, 180);
            this.ListControl.Name = "ListControl";
            this.ListControl.Size = new Size(0x22d, 100);
            this.ListControl.TabIndex = 7;
            this.ListControl.TabStop = false;
            this.ListControl.Text = Resources.ReviewChecklist;
            this.ListControl.SizeChanged += new EventHandler(this.CheckListControl_SizeChanged);
            this.ProgressControl.Location = new Point(0x130, 0x11f);
            this.ProgressControl.Margin = new Padding(3, 4, 3, 4);
            this.ProgressControl.Name = "ProgressControl";
            this.ProgressControl.Size = new Size(0x151, 0x1b);
            this.ProgressControl.Source = null;
            this.ProgressControl.TabIndex = 8;
            base.AutoScaleDimensions = new SizeF(7f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0xfb, 0xfb, 0xfb);
            base.Controls.Add(this.ProgressControl);
            base.Controls.Add(this.ListControl);
            base.Controls.Add(this.txtReviewerComments);
            base.Controls.Add(this.txtReviewerName);
            base.Controls.Add(this.lblReviewerComments);
            base.Controls.Add(this.lblReviewerName);
            this.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Margin = new Padding(3, 4, 3, 4);
            base.Name = "ReviewScoringPage";
            base.Size = new Size(0x2bd, 0x174);
            ((System.ComponentModel.ISupportInitialize)this.errorProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
            this.ListControl.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Disposing the components container also disposes the ErrorProvider created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Any state change of the task re-applies the rule for whether the text boxes can be
        /// edited.
        /// </summary>
        private void OnInstanceChanged(object sender, EventArgs e)
        {
            this.ValidateContent();
        }

        /// <summary>
        /// Only the first error in the task's list is shown. A missing reviewer name is flagged on
        /// the checklist control rather than the name box. A checklist error is flagged on the
        /// checkbox whose Tag matches the error's Tag.
        /// </summary>
        private void OnInstanceErrorsChanged(object sender, EventArgs e)
        {
            this.errorProvider.Clear();
            Error[] errors = this._task.Errors;
            if (errors.Length > 0)
            {
                Error error = errors[0];
                if (error.PropertyName == ReviewScoringTask.ReviewerNameErrorKey)
                {
                    this.errorProvider.SetError(this.ListControl, error.Description);
                }
                if (error.PropertyName == CheckListStep.CheckListErrorKey)
                {
                    foreach (Control control in this.ListControl.Controls)
                    {
                        CheckBox box = control as CheckBox;
                        // Casting to object makes == compare references, so only the checkbox
                        // holding that very Tag object matches, not one with an equal value.
                        if ((box != null) && (box.Tag == (object)error.Tag))
                        {
                            this.errorProvider.SetError(box, error.Description);
                        }
                    }
                }
            }
        }

        private void txtReviewerComments_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke reaches the task; the setter's equality check keeps an unchanged
            // value from marking it dirty.
            this._task.ReviewerComments = this.txtReviewerComments.Text;
        }

        /// <summary>
        /// Clears every error icon on the page, not only the name error, while the user types;
        /// leaving the box revalidates the name.
        /// </summary>
        private void txtReviewerName_Enter(object sender, EventArgs e)
        {
            this.errorProvider.Clear();
        }

        private void txtReviewerName_Leave(object sender, EventArgs e)
        {
            this._task.ValidateReviewerName();
        }

        private void txtReviewerName_TextChanged(object sender, EventArgs e)
        {
            // Every change goes through the setter, which relabels the complete item and
            // revalidates the name.
            this._task.ReviewerName = this.txtReviewerName.Text;
        }

        /// <summary>
        /// Both text boxes can be edited only while the task is Waiting; in Running or any other
        /// state they become read-only.
        /// </summary>
        private void ValidateContent()
        {
            if (!this._updating)
            {
                this._updating = true;
                bool waiting = this._task.Status == TaskState.Waiting;
                this.txtReviewerName.ReadOnly = !waiting;
                this.txtReviewerComments.ReadOnly = !waiting;
                this._updating = false;
            }
        }

        public string Description
        {
            get
            {
                return LabelStrings.ReviewScoringDesc;
            }
        }

        public Image Image
        {
            get
            {
                return AssetResources.DocumentReviewScoring;
            }
        }

        public WorkflowTask Step
        {
            get
            {
                return this._task;
            }
            set
            {
                // A null value is ignored and the current binding stays.
                if (value != null)
                {
                    // Detaches from the previous task first so its events no longer drive this
                    // page.
                    if (this._task != null)
                    {
                        this._task.StateChanged -= new EventHandler(this.OnInstanceChanged);
                        this._task.ErrorsChanged -= new EventHandler(this.OnInstanceErrorsChanged);
                    }
                    // The value must be a ReviewScoringTask. Any other type makes _task null, and
                    // the reads of _task below then throw.
                    this._task = value as ReviewScoringTask;
                    this.ProgressControl.Source = this._task;
                    this.ListControl.Step = this._task;
                    // Filling the boxes can raise TextChanged, which writes the same values back;
                    // the setters' equality checks make that a no-op.
                    this.txtReviewerName.Text = this._task.ReviewerName;
                    this.txtReviewerComments.Text = this._task.ReviewerComments;
                    this._task.StateChanged += new EventHandler(this.OnInstanceChanged);
                    this._task.ErrorsChanged += new EventHandler(this.OnInstanceErrorsChanged);
                    // Applies the read-only rule for the current state immediately instead of
                    // waiting for the next StateChanged.
                    this.ValidateContent();
                }
            }
        }

        public string Title
        {
            get
            {
                return LabelStrings.ReviewScoring;
            }
        }
    }
}
