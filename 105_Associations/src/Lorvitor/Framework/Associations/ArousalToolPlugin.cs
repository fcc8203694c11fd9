/*
 * Opens a modal wizard over the active workspace: the plugin builds an AssociationRuleManager from
 * the active statistics' unfiltered data and the recording's scorings, hands it to
 * ArousalToolWizardDialog, and disposes both once the dialog closes. The wizard's first Finish
 * press applies and swaps its pages for a summary page, and the second press finishes. RuleControl
 * binds one IMarkerRule to a check box and to a description whose marked value opens an edit
 * dialog that can write a new duration into the rule. RuleResultControl and SummaryDialog only
 * display text.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.SystemUtilities;

using BraneRix.DataEngine.Associations;
using BraneRix.Statistics;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;


namespace Lorvitor.Framework.Associations
{
  // Plugin

  public class ArousalToolPlugin : ToolPlugin
  {
    public ArousalToolPlugin() { }

    public override string ID
    { get { return "4F600A02-F89B-429B-AFB9-0206E5277DD6"; } }

    public override string Name
    { get { return Strings.ArousalTool; } }
        
    public override bool IsWorkspacePlugin
    { get { return true; } }


    public override void RunTool(IWorkspace workspace, bool supressUI = false)
    {
      // Both using blocks end after ShowDialog returns, so the manager and the dialog live only
      // for this one modal run.
      using (AssociationRuleManager manager = new AssociationRuleManager(workspace.Statistics.Active.Unfiltered, workspace.Recording.Scorings, true))
      using (ArousalToolWizardDialog dialog = new ArousalToolWizardDialog(manager))
      {
        // The cast to IServiceProvider throws if the workspace does not implement it; if no window
        // service is found, the as cast gives null and the dialog is shown without an explicit
        // owner.
        IWin32Window window = ((IServiceProvider)workspace).GetService(typeof(IWin32Window)) as IWin32Window;
        
        dialog.ShowDialog(window);
      }
    }

  }

  // WizardDialog

  public class ArousalToolWizardDialog : WizardDialog
  {
    /// <summary>
    /// Shared by the welcome page and the summary page, and filled once from the manager in the
    /// constructor.
    /// </summary>
    private readonly ArousalToolWizardSettings wizardSettings;
    /// <summary>
    /// True from a successful first Finish press until the second; OnFinish and OnFormClosing both
    /// branch on it.
    /// </summary>
    private bool summaryShown;
    private System.ComponentModel.IContainer components;

    public ArousalToolWizardDialog(AssociationRuleManager manager)
    {
      InitializeComponent();
      this.Text = Strings.ArousalTool;
      
      ArousalToolWizardSettings settings = new ArousalToolWizardSettings();
      settings.Initialize(manager);
      wizardSettings = settings;

      SetFinishButtonLabel(Strings.Apply);

      Wizard.AddWizardPage(new WelcomeStatisticsRecordingSelectionPage(wizardSettings));
    }

    /// <summary>
    /// Finish works in two presses. On the first, a false result from Apply leaves the wizard
    /// unchanged, while true replaces the pages with a summary page built on the same settings and
    /// relabels the button Finish. On the second, the flag is cleared and the base finish runs.
    /// </summary>
    protected override void OnFinish()
    {
      if (!summaryShown)
      {
        if (!Apply())
          return;
        
        Wizard.RemoveWizardPages();

        SetFinishButtonLabel(Strings.Finish);
        SummaryWizardPage summaryPage = new SummaryWizardPage(wizardSettings);
        Wizard.AddWizardPage(summaryPage);

        Wizard.ActivatePage(summaryPage);
        // Set only after the summary is active, so a failed Apply above leaves it false and the
        // next press tries again.
        summaryShown = true;
        return;
      }

      // Cleared before base.OnFinish so that OnFormClosing does not cancel a close the base finish
      // starts.
      summaryShown = false;

      base.OnFinish();
    }

    /// <summary>
    /// An OK close is cancelled while the summary is showing; closes with any other DialogResult
    /// pass through.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      if (DialogResult == System.Windows.Forms.DialogResult.OK)
      {
        if (summaryShown)
        {
          e.Cancel = true;
          return;
        }
      }

      base.OnFormClosing(e);
    }

    // Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // ArousalToolWizardDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 535);
      this.Name = "ArousalToolWizardDialog";
      this.Text = "ArousalToolWizardDialog";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }

  // Rule Controls

  public class RuleControl : UserControl
  {
    /// <summary>
    /// Null when the parameterless constructor is used, and in that case no handlers are attached.
    /// </summary>
    private BraneRix.DataEngine.Associations.IMarkerRule rule;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox checkBox_Enabled;
    private System.Windows.Forms.Label label_RuleCaption;
    private System.Windows.Forms.LinkLabel linkLabel_Description;

    #region Constructors

    public RuleControl()
    {
      InitializeComponent();
    }

    public RuleControl(BraneRix.DataEngine.Associations.IMarkerRule rule)
    {
      InitializeComponent();
      SetRule(rule);
      
      // Set before CheckedChanged is subscribed below, so this first assignment does not write
      // back to Rule.Enabled.
      checkBox_Enabled.Checked = rule.Enabled;
      label_RuleCaption.Text = Rule.Name;
      linkLabel_Description.Text = Rule.GetDescription();

      linkLabel_Description.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabel_LinkClicked);
      checkBox_Enabled.CheckedChanged += this.CheckBox_CheckedChanged;

      ParseDescriptionLink(linkLabel_Description);
      
      // Run once here because the handler that normally calls it was not attached when Checked was
      // set.
      UpdateAppearance();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Matches Rule.Enabled after construction, because the CheckedChanged handler copies every
    /// toggle into the rule.
    /// </summary>
    public bool RuleEnabled
    {
      get { return checkBox_Enabled.Checked; }
    }

    public BraneRix.DataEngine.Associations.IMarkerRule Rule
    {
      get { return rule; }
    }

    #endregion

    #region Methods

    private void SetRule(BraneRix.DataEngine.Associations.IMarkerRule rule)
    {
      this.rule = rule;
    }

    private void ParseDescriptionLink(LinkLabel linkLabel)
    {
      // The description marks its editable value with "<<" before it and ">>" after it;
      // both markers are removed from the displayed text. Example: "wait <<10>> s"
      // becomes "wait 10 s" and Tag becomes "10".
      string markedText = linkLabel_Description.Text;

      // Cleared first because the method runs again after each edit, and the earlier link would
      // otherwise remain.
      linkLabel.Links.Clear();

      if (markedText.Contains("<<"))
      {
        int start = markedText.IndexOf("<<");
        int end = markedText.IndexOf(">>", start + 1);

        // The link length is end - start - 2, the length of the value between the markers, and its
        // start stays valid because the markers come after it in the text. If no ">>" follows, end
        // is -1 and this or the Substring calls throw.
        linkLabel.Links.Add(start, end - start - 2);

        linkLabel.Text = markedText.Substring(0, start) + markedText.Substring(start + 2, end - (start + 2)) + markedText.Substring(end + 2, markedText.Length - end - 2);
        // Tag keeps the bare value, which LinkLabel_LinkClicked uses to seed the edit dialog.
        linkLabel.Tag = markedText.Substring(start + 2, end - (start + 2));
      }
      else
      {
        // With no marker, an empty link area leaves the whole text unclickable.
        linkLabel.LinkArea = new LinkArea(0, 0);
      }
    }

    private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The value currently in Tag seeds the selection, passed with the PositiveFloat validator
      // and the Float converter.
      ValueSelection valueSelection = new ValueSelection((string)linkLabel_Description.Tag, Lorvitor.ParameterLibrary.Validators.PositiveFloat, Converters.Float);
      ShowValueSelectionDialog(Rule.GetRuleSettings().UID, valueSelection, Strings.SelectDuration, Strings.DurationInSeconds, MethodArgument.ArgType.Integer);
    }

    /// <summary>
    /// Blocks until the dialog closes, and both the Applied handler and the RequestClose handler
    /// close it.
    /// </summary>
    private void ShowValueSelectionDialog(string ruleUid, ValueSelection valueSelection, string caption, string label, MethodArgument.ArgType argType)
    {
      ValueSelectionDialog dialog = new ValueSelectionDialog();
      dialog.StartPosition = FormStartPosition.CenterParent;
      dialog.Initialize(valueSelection, caption, label);

      valueSelection.Applied += delegate(object sender, EventArgs<object> args)
      {
        // Only an AssociatedRule stores the value, read as seconds: 12.5 becomes a 12.5 s
        // duration. The unboxing cast needs args.Data to be a boxed double. Other rule types only
        // get their description refreshed.
        if (Rule is BraneRix.DataEngine.Associations.Rules.AssociatedRule associatedRule)
          associatedRule._duration = TimeSpan.FromSeconds((double)args.Data);
        // The rule's new description carries the markers again, so it is parsed again to strip
        // them and move the link.
        linkLabel_Description.Text = Rule.GetDescription();
        ParseDescriptionLink(linkLabel_Description);
        dialog.Close();
      };

      valueSelection.RequestClose += new EventHandler(delegate(object sender, EventArgs args)
      {
        dialog.Close();
      });

      dialog.ShowDialog();
    }

    private void CheckBox_CheckedChanged(object sender, EventArgs e)
    {
      Rule.Enabled = checkBox_Enabled.Checked;
      UpdateAppearance();
    }

    /// <summary>
    /// A disabled rule is drawn grey and its link is disabled, so its value cannot be edited while
    /// it is off.
    /// </summary>
    private void UpdateAppearance()
    {
      if (checkBox_Enabled.Checked)
      {
        this.ForeColor = Color.Black;
        linkLabel_Description.Enabled = true;
      }
      else
      {
        this.ForeColor = Color.Gray;
        linkLabel_Description.Enabled = false;
      }
    }

    // Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.checkBox_Enabled = new System.Windows.Forms.CheckBox();
      this.label_RuleCaption = new System.Windows.Forms.Label();
      this.linkLabel_Description = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      // 
      // checkBox_Enabled
      // 
      this.checkBox_Enabled.AutoSize = true;
      this.checkBox_Enabled.Location = new System.Drawing.Point(7, 9);
      this.checkBox_Enabled.Name = "ap";
      this.checkBox_Enabled.Size = new System.Drawing.Size(15, 14);
      this.checkBox_Enabled.TabIndex = 0;
      this.checkBox_Enabled.UseVisualStyleBackColor = true;
      // 
      // label_RuleCaption
      // 
      this.label_RuleCaption.AutoSize = true;
      this.label_RuleCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label_RuleCaption.Location = new System.Drawing.Point(26, 4);
      this.label_RuleCaption.Name = "ar";
      this.label_RuleCaption.Size = new System.Drawing.Size(107, 20);
      this.label_RuleCaption.TabIndex = 1;
      this.label_RuleCaption.Text = "Rule Caption";
      // 
      // linkLabel_Description
      // 
      this.linkLabel_Description.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
      this.linkLabel_Description.Location = new System.Drawing.Point(30, 30);
      this.linkLabel_Description.Name = "as";
      this.linkLabel_Description.Size = new System.Drawing.Size(494, 38);
      this.linkLabel_Description.TabIndex = 2;
      this.linkLabel_Description.Text = "Rule description becomes longer and longer<< and spacer time>>. It is like ....";
      // 
      // RuleControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.linkLabel_Description);
      this.Controls.Add(this.label_RuleCaption);
      this.Controls.Add(this.checkBox_Enabled);
      this.Name = "RuleControl";
      this.Size = new System.Drawing.Size(527, 68);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

  }

  /// <summary>
  /// Shows a bold rule name with a result string beside it; both properties read and write the
  /// label text directly.
  /// </summary>
  public class RuleResultControl : UserControl
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label_RuleCaption;
    private System.Windows.Forms.Label label_RuleResult;

    #region Constructors

    public RuleResultControl()
    {
      InitializeComponent();
    }

    #endregion

    #region Public Properties

    public string RuleName
    {
      get { return label_RuleCaption.Text; }
      set { label_RuleCaption.Text = value; }
    }

    public string RuleResult
    {
      get { return label_RuleResult.Text; }
      set { label_RuleResult.Text = value; }
    }

    #endregion

    #region Methods

    // Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.label_RuleCaption = new System.Windows.Forms.Label();
      this.label_RuleResult = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // label_RuleCaption
      // 
      this.label_RuleCaption.AutoSize = true;
      this.label_RuleCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label_RuleCaption.Location = new System.Drawing.Point(7, 7);
      this.label_RuleCaption.Name = "dz";
      this.label_RuleCaption.Size = new System.Drawing.Size(107, 20);
      this.label_RuleCaption.TabIndex = 0;
      this.label_RuleCaption.Text = "Rule Caption";
      // 
      // label_RuleResult
      // 
      this.label_RuleResult.AutoSize = true;
      this.label_RuleResult.Location = new System.Drawing.Point(250, 12);
      this.label_RuleResult.Name = "ea";
      this.label_RuleResult.Size = new System.Drawing.Size(76, 13);
      this.label_RuleResult.TabIndex = 1;
      this.label_RuleResult.Text = "Result Caption";
      // 
      // RuleResultControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.label_RuleResult);
      this.Controls.Add(this.label_RuleCaption);
      this.Name = "RuleResultControl";
      this.Size = new System.Drawing.Size(399, 36);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

  }

  // SummaryDialog

  public class SummaryDialog : Form
  {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Label label_Summary;
    private System.Windows.Forms.TextBox textBox_Result;
    private System.Windows.Forms.Button button_OK;

    public SummaryDialog()
    { InitializeComponent(); }

    /// <summary>
    /// The text goes into a read-only box that Tab skips.
    /// </summary>
    public SummaryDialog(string resultText)
    {
      InitializeComponent();
      textBox_Result.Text = resultText;
      button_OK.Focus();
    }


    /// <summary>
    /// DialogResult is set before Close so a ShowDialog caller sees OK.
    /// </summary>
    private void button_OK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    // Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryDialog));
      label_Summary = new System.Windows.Forms.Label();
      textBox_Result = new System.Windows.Forms.TextBox();
      button_OK = new System.Windows.Forms.Button();
      SuspendLayout();
      // 
      // label_Summary
      // 
      resources.ApplyResources(label_Summary, "ed");
      label_Summary.Name = "ed";
      // 
      // textBox_Result
      // 
      textBox_Result.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(textBox_Result, "ee");
      textBox_Result.Name = "ee";
      textBox_Result.ReadOnly = true;
      textBox_Result.TabStop = false;
      // 
      // button_OK
      // 
      resources.ApplyResources(button_OK, "ef");
      button_OK.Name = "ef";
      button_OK.UseVisualStyleBackColor = true;
      button_OK.Click += this.button_OK_Click;
      // 
      // SummaryDialog
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(button_OK);
      Controls.Add(textBox_Result);
      Controls.Add(label_Summary);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      Name = "SummaryDialog";
      ShowIcon = false;
      ShowInTaskbar = false;
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
