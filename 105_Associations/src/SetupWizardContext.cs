/*
 * Provides three wizard pages over a shared rule or signal holder: one edits marker rules, and two
 * run a batch job on a BackgroundWorker while showing accumulated progress. RulesSettingsPage
 * fills a panel with one RuleControl per rule, and OnApply saves them with the enable flag through
 * the AssociationRuleManager in a RuleManagerHolder. ProgressResultsPage runs that manager's batch
 * process and lists each rule's result. SignalRunPage runs the PLMAssociationManager over the
 * signals in a SignalSelection. Each run page reports IsValid only after its worker finishes
 * without error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Associations.Core.Models;
using Associations.Engine;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.Framework.Associations.Arousals;
using BraneRix.UI.Forms;

/// <summary>
/// Lets several pages share one AssociationRuleManager that can be set after the pages are built.
/// </summary>
internal sealed class RuleManagerHolder
{
    private AssociationRuleManager ruleManager;

    public RuleManagerHolder()
    {
    }

    public AssociationRuleManager GetRuleManager()
    {
        return ruleManager;
    }

    public void SetRuleManager(AssociationRuleManager value)
    {
        ruleManager = value;
    }

    /// <summary>
    /// Returns false both when no manager is set and when its IsAutomatic is false.
    /// </summary>
    public bool HasAutomaticRules()
    {
        return GetRuleManager()?.IsAutomatic ?? false;
    }
}

internal sealed partial class ProgressResultsPage : WizardPage
{
    private readonly object progressLock = new object();
    private readonly RuleManagerHolder ruleHolder;
    /// <summary>
    /// Set on the worker thread by Worker_DoWork and read in Worker_RunWorkerCompleted, so it is
    /// only valid after a run without error.
    /// </summary>
    private List<(string Name, int Result)> results;
    /// <summary>
    /// Running total of reported increments, clamped to 1.0 by AccumulateProgress.
    /// </summary>
    private double progress;
    private bool completed;
    private IContainer components;
    private ProgressBar progressBar;
    private BackgroundWorker worker;
    private FlowLayoutPanel resultsPanel;
    private Label statusLabel;

    public ProgressResultsPage(RuleManagerHolder sm)
    {
        InitializeComponent();
        Title = Strings.ArousalTool;
        Description = Strings.Results;
        ruleHolder = sm;
    }

    public override bool IsValid => completed;

    public override bool CanCancel => false;

    /// <summary>
    /// Handlers are detached before they are added on each activation, so activating the page again
    /// does not attach them a second time.
    /// </summary>
    public override void OnSetActive()
    {
        ShowDescriptionTitle();
        worker.DoWork -= Worker_DoWork;
        worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
        worker.DoWork += Worker_DoWork;
        worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        if (!worker.IsBusy)
        {
            worker.RunWorkerAsync();
        }
    }

    private void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
        // The Progress callback can arrive on threads other than the UI thread, which is why
        // AccumulateProgress locks.
        Progress<double> progress = new Progress<double>(p => AccumulateProgress(p));
        results = ruleHolder.GetRuleManager().RunBatchProcess(progress);
    }

    private void Worker_RunWorkerCompleted(object sender2, RunWorkerCompletedEventArgs e)
    {
        // On failure the page stays invalid and the progress controls stay visible; results is not
        // read.
        if (e.Error != null)
        {
            completed = false;
            RaiseStatusChanged();
            MessageBox.Show(this, e.Error.Message);
            return;
        }

        statusLabel.Visible = false;
        progressBar.Visible = false;
        // Layout is suspended so adding one control per result does not relayout the panel each
        // time.
        resultsPanel.SuspendLayout();
        resultsPanel.Controls.Clear();

        // Each (name, count) pair becomes one RuleResultControl, in the order the batch process
        // returned them.
        foreach ((string ar, int count) in results)
        {
            RuleResultControl val = new RuleResultControl
            {
                RuleName = ar,
                RuleResult = string.Format(StringTable.GetString(1100891329), count, Strings.Events.ToLower(CultureInfo.CurrentUICulture))
            };
            resultsPanel.Controls.Add(val);
        }

        resultsPanel.ResumeLayout();
        completed = true;
        RaiseStatusChanged();
    }

    /// <summary>
    /// Wraps the value and page in a ProgressState and passes its Apply to InvokeIfRequired.
    /// </summary>
    public void ReportProgress(double progress)
    {
        ProgressState ff = new ProgressState();
            ff.Value = progress;
            ff.Page = this;
        this.InvokeIfRequired(ff.Apply);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        progressBar = new ProgressBar();
        worker = new BackgroundWorker();
        resultsPanel = new FlowLayoutPanel();
        statusLabel = new Label();
        SuspendLayout();
        progressBar.Location = new System.Drawing.Point(34, 43);
        progressBar.MarqueeAnimationSpeed = 10;
        progressBar.Name = StringTable.GetString(1100891379);
        progressBar.Size = new Size(256, 23);
        progressBar.TabIndex = 0;
        resultsPanel.Location = new System.Drawing.Point(34, 77);
        resultsPanel.Name = StringTable.GetString(1100891360);
        resultsPanel.Size = new Size(406, 198);
        resultsPanel.TabIndex = 2;
        statusLabel.AutoSize = true;
        statusLabel.Location = new System.Drawing.Point(28, 25);
        statusLabel.Name = StringTable.GetString(1100891269);
        statusLabel.Size = new Size(138, 13);
        statusLabel.TabIndex = 3;
        statusLabel.Text = StringTable.GetString(1100891323);
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(statusLabel);
        Controls.Add(resultsPanel);
        Controls.Add(progressBar);
        Name = StringTable.GetString(1100891206);
        Size = new Size(563, 408);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Treats each reported value as an increment, not a total: reports of 0.4, 0.4 and 0.4 give
    /// 0.4, 0.8, then 1.0 because 1.2 is clamped.
    /// </summary>
    private void AccumulateProgress(double progress)
    {
        lock (progressLock)
        {
            this.progress += progress;
            if (this.progress > 1.0)
            {
                this.progress = 1.0;
            }

            ReportProgress(this.progress);
        }
    }

    private sealed partial class ProgressState
    {
        public double Value;
        public ProgressResultsPage Page;

        public ProgressState()
        {
        }
    }
}

internal sealed partial class SignalRunPage : WizardPage
{
    private readonly object progressLock = new object();
    private readonly SignalSelection selection;
    private double progress;
    private bool completed;
    private IContainer components;
    private Label statusLabel;
    private ProgressBar progressBar;
    private BackgroundWorker worker;
    private Label doneLabel;

    public SignalRunPage(SignalSelection sm)
    {
        InitializeComponent();
        Description = Strings.Results;
        selection = sm;
    }

    /// <summary>
    /// Becomes true only in Worker_RunWorkerCompleted after a run without error.
    /// </summary>
    public override bool IsValid => completed;

    public override bool CanCancel => false;

    public override void OnSetActive()
    {
        ShowDescriptionTitle();
        worker.DoWork -= Worker_DoWork;
        worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
        worker.DoWork += Worker_DoWork;
        worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        if (!worker.IsBusy)
        {
            worker.RunWorkerAsync();
        }
    }

    private void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
        // With no signals selected the manager is never called, yet the run still counts as
        // completed and the done label is shown.
        if (selection.GetSignals().Length == 0)
        {
            return;
        }

        Progress<double> progress = new Progress<double>(p => AccumulateProgress(p));
        // The signal array is copied into a new list for the call.
        selection.GetManager().Run(selection.GetSignals().ToList(), progress);
    }

    /// <summary>
    /// Unlike ProgressResultsPage there is no per-item output; success only swaps the progress
    /// controls for doneLabel.
    /// </summary>
    private void Worker_RunWorkerCompleted(object sender2, RunWorkerCompletedEventArgs e)
    {
        if (e.Error != null)
        {
            completed = false;
            RaiseStatusChanged();
            MessageBox.Show(this, e.Error.Message);
            return;
        }

        statusLabel.Visible = false;
        progressBar.Visible = false;
        doneLabel.Visible = true;
        completed = true;
        RaiseStatusChanged();
    }

    public void ReportProgress(double progress)
    {
        SignalProgressState ff = new SignalProgressState();
            ff.Value = progress;
            ff.Page = this;
        this.InvokeIfRequired(ff.Apply);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        statusLabel = new Label();
        progressBar = new ProgressBar();
        worker = new BackgroundWorker();
        doneLabel = new Label();
        SuspendLayout();
        statusLabel.AutoSize = true;
        statusLabel.Location = new System.Drawing.Point(29, 25);
        statusLabel.Name = StringTable.GetString(1100892061);
        statusLabel.Size = new Size(143, 13);
        statusLabel.TabIndex = 0;
        statusLabel.Text = StringTable.GetString(1100892081);
        progressBar.Location = new System.Drawing.Point(38, 44);
        progressBar.Name = StringTable.GetString(1100891379);
        progressBar.Size = new Size(240, 23);
        progressBar.TabIndex = 1;
        doneLabel.AutoSize = true;
        doneLabel.Location = new System.Drawing.Point(32, 74);
        doneLabel.Name = StringTable.GetString(1100891999);
        doneLabel.Size = new Size(117, 13);
        doneLabel.TabIndex = 2;
        doneLabel.Text = StringTable.GetString(1100892020);
        doneLabel.Visible = false;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(doneLabel);
        Controls.Add(progressBar);
        Controls.Add(statusLabel);
        Name = StringTable.GetString(1100892009);
        Size = new Size(461, 413);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Same clamped accumulation as ProgressResultsPage: increments of 0.6 and 0.6 report 0.6, then
    /// 1.0.
    /// </summary>
    private void AccumulateProgress(double progress)
    {
        lock (progressLock)
        {
            this.progress += progress;
            if (this.progress > 1.0)
            {
                this.progress = 1.0;
            }

            ReportProgress(this.progress);
        }
    }

    private sealed partial class SignalProgressState
    {
        public double Value;
        public SignalRunPage Page;

        public SignalProgressState()
        {
        }
    }
}

internal sealed partial class RulesSettingsPage : WizardPage
{
    private readonly RuleManagerHolder ruleHolder;
    /// <summary>
    /// Holds the state of the enable button that OnApply passes to Save.
    /// </summary>
    private bool enabled;
    private EnableButton enableButton;
    private IContainer components;
    private System.Windows.Forms.Label descriptionLabel;
    private FlowLayoutPanel rulesPanel;

    public RulesSettingsPage(RuleManagerHolder sm)
    {
        InitializeComponent();
        Title = Strings.ArousalTool;
        Description = Strings.SettingsCaption;
        descriptionLabel.Text = Strings.ArousalToolDescriptionText;
        ruleHolder = sm;
        // Taken from the manager before the rules are loaded, so it matches the button that
        // LoadRules adds.
        enabled = ruleHolder.HasAutomaticRules();
        LoadRules();
    }

    /// <summary>
    /// Rebuilds the panel from the manager's current rules, with the enable button added after all
    /// rule controls.
    /// </summary>
    private void LoadRules()
    {
        rulesPanel.SuspendLayout();
        rulesPanel.Controls.Clear();
        ruleHolder.GetRuleManager().Rules.ForEach(r => AddRule(r));
        AddEnableButton(ruleHolder.HasAutomaticRules());
        rulesPanel.ResumeLayout();
    }

    public override void OnApply()
    {
        // Only RuleControl children are collected, so the enable button is skipped; the selector
        // delegate is created once and kept in a static field.
        global::System.Collections.Generic.List<IMarkerRule> rules = rulesPanel.Controls.OfType<RuleControl>().Select(RuleSelectorCache.Selector ?? (RuleSelectorCache.Selector = RuleSelectorCache.Instance.SelectRule)).ToList();
        ruleHolder.GetRuleManager().Save(rules, enabled);
    }

    public override bool CanRestoreDefaults => true;

    public override void RestoreDefaults(bool confirm)
    {
        LoadRules();
        rulesPanel.Controls.Clear();
        enableButton.CheckChanged -= EnableButton_CheckChanged;
        enableButton?.Dispose();
        ruleHolder.GetRuleManager().DefaultRules.ForEach(r2 => AddDefaultRule(r2));
        // After defaults are restored the page starts with the automatic option off until the
        // button is toggled.
        enabled = false;
        AddEnableButton(enabled);
    }

    /// <summary>
    /// The parameter shadows the field; the button starts in the given state, and the field changes
    /// only through CheckChanged.
    /// </summary>
    private void AddEnableButton(bool enabled)
    {
        enableButton = new EnableButton(enabled);
        enableButton.CheckChanged += EnableButton_CheckChanged;
        rulesPanel.Controls.Add(enableButton);
    }

    private void EnableButton_CheckChanged(object sender3, global::Lorvitor.SystemUtilities.EventArgs<bool> e)
    {
        enabled = e.Data;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        descriptionLabel = new Label();
        rulesPanel = new FlowLayoutPanel();
        SuspendLayout();
        descriptionLabel.Location = new System.Drawing.Point(3, 0);
        descriptionLabel.Name = StringTable.GetString(1100891257);
        descriptionLabel.Size = new Size(542, 43);
        descriptionLabel.TabIndex = 0;
        rulesPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        rulesPanel.FlowDirection = FlowDirection.TopDown;
        rulesPanel.Location = new System.Drawing.Point(0, 46);
        rulesPanel.Name = StringTable.GetString(1100891153);
        rulesPanel.Size = new Size(548, 347);
        rulesPanel.TabIndex = 1;
        rulesPanel.WrapContents = false;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(rulesPanel);
        Controls.Add(descriptionLabel);
        Name = StringTable.GetString(1100891189);
        Size = new Size(548, 393);
        ResumeLayout(false);
    }

    private void AddRule(IMarkerRule r)
    {
        rulesPanel.Controls.Add(new RuleControl(r));
    }

    private void AddDefaultRule(IMarkerRule r)
    {
        rulesPanel.Controls.Add(new RuleControl(r));
    }

    [Serializable]
    private sealed partial class RuleSelectorCache
    {
        public static Func<RuleControl, IMarkerRule> Selector;
        public static readonly RuleSelectorCache Instance = new RuleSelectorCache();

        public RuleSelectorCache()
        {
        }
    }
}
