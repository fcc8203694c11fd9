/*
 * A progress window for a workspace analysis. A 500 ms timer polls the analysis progress into a
 * percentage label. The window closes when the analysis ends, when the workspace closes, when the
 * user clicks the start-working link, or after the cancel link has stopped the analysis.
 * Initialize must be called to connect the workspace events, and OnClosed disconnects them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.PelmeRel
{
    public class RunAnalysisDialog : Form
    {        
        private IWorkspace _workspace;
        private Timer _timer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _analysingLabel;
        private System.Windows.Forms.LinkLabel _startWorkingLinkLabel;
        private System.Windows.Forms.LinkLabel _cancelButton;
        private System.Windows.Forms.Label _progressLabel;

        public RunAnalysisDialog()
        {
            InitializeComponent();
            _cancelButton.AutoSize = false;
            
            // After these lines the cancel link is 300 pixels wide, and its right edge sits 8
            // pixels left of where it was, with the text right-aligned.
            _cancelButton.Left = _cancelButton.Right - 300 - 8;
            _cancelButton.Width = 300;
            _cancelButton.TextAlign = ContentAlignment.MiddleRight;
            _timer = new Timer();
            _timer.Interval = 500;
            // The timer starts here, before Initialize has set the workspace. Any exception from
            // those early ticks is caught inside UpdateProgress.
            _timer.Enabled = true;
            _timer.Tick += new EventHandler(OnTimerTick);
        }
  
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    if (_timer != null)
                    {
                        // The timer is disabled before it is disposed, so it raises no tick during
                        // teardown.
                        _timer.Enabled = false;
                        _timer.Dispose();
                        _timer = null;
                    }
                }
                catch
                {
                }
            }
            base.Dispose(disposing);
        }

        public void Initialize(IWorkspace workspace)
        {
            _workspace = workspace;
            _workspace.Closing += new EventHandler<WorkspaceArgs>(OnWorkspaceClosing);
            _workspace.Analysis.AnalysisEnded += new EventHandler<AnalysisEventArgs>(OnWorkspaceAnalysisEnded);
            // Each call widens the form by 30 pixels and removes a trailing "..." from the label
            // text.
            this.Width += 30;
            if (_analysingLabel.Text.EndsWith("..."))
            {
                _analysingLabel.Text = _analysingLabel.Text.Replace("...", "");
            }
        }

        private void OnWorkspaceClosing(object sender, WorkspaceArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The workspace is set to null after unsubscribing, so later closes skip this block.
            if (_workspace != null)
            {
                _workspace.Analysis.AnalysisEnded -= new EventHandler<AnalysisEventArgs>(OnWorkspaceAnalysisEnded);
                _workspace.Closing -= new EventHandler<WorkspaceArgs>(OnWorkspaceClosing);
                _workspace = null;
            }
            base.OnClosed(e);
        }		

        public void InitializeDone(IWorkspace workspace)
        {
            Initialize(workspace);
        }
                
        private void OnWorkspaceAnalysisEnded(object sender, AnalysisEventArgs e)
        {
            // Invoke runs DoneAnalysing on the form's own thread, which is where its controls must
            // be updated.
            this.Invoke(new VoidDelegate(DoneAnalysing));
        }        

        delegate void VoidDelegate();

        private void DoneAnalysing()
        {
            _progressLabel.Text = "100%";
            Close();
        }

        private void UpdateProgress()
        {
            try
            {
                // Progress is scaled by 100 and truncated. For example, 0.456 becomes 45.6, which
                // shows as "45%".
                int progress = (int)(_workspace.Analysis.Progress * 100);
                _progressLabel.Text = progress.ToString() + "%";
            }
            catch (Exception)
            {
            }
        }

        private void StartWorkingLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                UpdateProgress();
            }
            catch
            { }
        }


        private void _cancelButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The analysis is stopped before the window closes.
            _workspace.Analysis.Stop();
            Close();
        }

        private void OnPaintContent(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, Bottom - 25, Width, Bottom - 25);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunAnalysisDialog));
            this._analysingLabel = new System.Windows.Forms.Label();
            this._startWorkingLinkLabel = new System.Windows.Forms.LinkLabel();
            this._cancelButton = new System.Windows.Forms.LinkLabel();
            this._progressLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _analysingLabel
            // 
            resources.ApplyResources(this._analysingLabel, "_analysingLabel");
            this._analysingLabel.Name = "_analysingLabel";
            // 
            // _startWorkingLinkLabel
            // 
            resources.ApplyResources(this._startWorkingLinkLabel, "_startWorkingLinkLabel");
            this._startWorkingLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._startWorkingLinkLabel.LinkColor = System.Drawing.Color.RoyalBlue;
            this._startWorkingLinkLabel.Name = "_startWorkingLinkLabel";
            this._startWorkingLinkLabel.TabStop = true;
            this._startWorkingLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.StartWorkingLinkClicked);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._cancelButton.LinkColor = System.Drawing.Color.RoyalBlue;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.TabStop = true;
            this._cancelButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._cancelButton_LinkClicked);
            // 
            // _progressLabel
            // 
            resources.ApplyResources(this._progressLabel, "_progressLabel");
            this._progressLabel.Name = "_progressLabel";
            // 
            // RunAnalysisDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ControlBox = false;
            this.Controls.Add(this._startWorkingLinkLabel);
            this.Controls.Add(this._progressLabel);
            this.Controls.Add(this._analysingLabel);
            this.Controls.Add(this._cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RunAnalysisDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintContent);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
