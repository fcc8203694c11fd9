/*
 * Settings page for the technician full name and notes held on the workspace recording.
 * InitializeSettings copies both values into the text boxes, OnApply writes the box texts back,
 * and each method clears IsDirty when it finishes. Typing in either box sets IsDirty through
 * handlers wired in InitializeComponent. The constructor builds the controls first and then hides
 * the name row in full-cloud or air-gap mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Mode = Lorvitor.ComponentModel.Mode;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.UI.Forms.Settings;

public class TechnicianInfoPage : SettingsPage
{
    readonly IWorkspace _workspace;

    private IContainer components;
    private TextBox _techNameContent;
    private Label _techNameLabel;
    private RichTextBox _techNameNotesContent;
    private Label _techNotesLabel;
    private FlowLayoutPanel flowPanelMain;
    private Panel panelTechName;
    private Panel panelTechNotes;

    public TechnicianInfoPage(IWorkspace workspace)
    {
        _workspace = workspace;
        InitializeComponent();
        AddCustomProperties(_workspace, _workspace.SubjectInfo.SubjectGuid);

        // Only the name panel, its label and its box are hidden here, so the notes stay editable.
        // OnApply still writes whatever text the hidden name box holds.
        if (Constants.Settings.CloudMode is Mode.CloudMode.FullCloudMode or Mode.CloudMode.AirGapMode)
        {
            panelTechName.Visible = false;
            _techNameLabel.Visible = false;
            _techNameContent.Visible = false;
        }
    }

    public override string Heading => Strings.Technician;

    /// <summary>
    /// Matches either the localized heading or the literal "Technician", so a lookup by the
    /// untranslated name also finds this page.
    /// </summary>
    public override bool MatchesTabGroup(string tabGroup) => Heading == tabGroup || tabGroup == "Technician";

    public override Image Image => Images.White_Coat_Female_32;

    public override Task OnApply()
    {
        base.OnApply();
        _workspace.Recording.Info.TechnicianInfo.FullName = _techNameContent.Text;
        _workspace.Recording.Info.TechnicianInfo.Notes = _techNameNotesContent.Text;
        // Cleared after the write-back so the page reads as unchanged until the next edit.
        IsDirty = false;

        return Task.CompletedTask;
    }

    protected override Task InitializeSettings()
    {
        _techNameContent.Text = _workspace.Recording.Info.TechnicianInfo.FullName;
        _techNameNotesContent.Text = _workspace.Recording.Info.TechnicianInfo.Notes;
        // Setting Text above raises TextChanged, which sets IsDirty to true, so this reset must
        // come after both assignments. Otherwise the page would look edited straight after
        // loading.
        IsDirty = false;

        return Task.CompletedTask;
    }

    /// <summary>
    /// Both handlers only mark the page dirty. The values are read from the boxes in OnApply.
    /// </summary>
    private void _techNameNotesContent_TextChanged(object sender, EventArgs e)
    {
        IsDirty = true;
    }

    private void _techNameContent_TextChanged(object sender, EventArgs e)
    {
        IsDirty = true;
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// true if managed resources should be disposed; otherwise, false.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) { components.Dispose(); }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnicianInfoPage));
        this._techNameContent = new System.Windows.Forms.TextBox();
        this._techNameLabel = new System.Windows.Forms.Label();
        this._techNameNotesContent = new System.Windows.Forms.RichTextBox();
        this._techNotesLabel = new System.Windows.Forms.Label();
        this.flowPanelMain = new System.Windows.Forms.FlowLayoutPanel();
        this.panelTechName = new System.Windows.Forms.Panel();
        this.panelTechNotes = new System.Windows.Forms.Panel();
        this.flowPanelMain.SuspendLayout();
        this.panelTechName.SuspendLayout();
        this.panelTechNotes.SuspendLayout();
        this.SuspendLayout();
        //
        // _techNameContent
        //
        this._techNameContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._techNameContent, "_techNameContent");
        this._techNameContent.Name = "_techNameContent";
        this._techNameContent.TextChanged += new System.EventHandler(this._techNameContent_TextChanged);
        //
        // _techNameLabel
        //
        resources.ApplyResources(this._techNameLabel, "_techNameLabel");
        this._techNameLabel.Name = "_techNameLabel";
        //
        // _techNameNotesContent
        //
        this._techNameNotesContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._techNameNotesContent, "_techNameNotesContent");
        this._techNameNotesContent.Name = "_techNameNotesContent";
        this._techNameNotesContent.TextChanged += new System.EventHandler(this._techNameNotesContent_TextChanged);
        //
        // _techNotesLabel
        //
        resources.ApplyResources(this._techNotesLabel, "_techNotesLabel");
        this._techNotesLabel.Name = "_techNotesLabel";
        //
        // flowPanelMain
        //
        resources.ApplyResources(this.flowPanelMain, "flowPanelMain");
        this.flowPanelMain.BackColor = System.Drawing.SystemColors.Window;
        this.flowPanelMain.Controls.Add(this.panelTechName);
        this.flowPanelMain.Controls.Add(this.panelTechNotes);
        this.flowPanelMain.Name = "flowPanelMain";
        //
        // panelTechName
        //
        this.panelTechName.Controls.Add(this._techNameLabel);
        this.panelTechName.Controls.Add(this._techNameContent);
        resources.ApplyResources(this.panelTechName, "panelTechName");
        this.panelTechName.Name = "panelTechName";
        //
        // panelTechNotes
        //
        this.panelTechNotes.Controls.Add(this._techNameNotesContent);
        this.panelTechNotes.Controls.Add(this._techNotesLabel);
        resources.ApplyResources(this.panelTechNotes, "panelTechNotes");
        this.panelTechNotes.Name = "panelTechNotes";
        //
        // TechnicianInfoPage
        //
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.Controls.Add(this.flowPanelMain);
        this.Name = "TechnicianInfoPage";
        this.flowPanelMain.ResumeLayout(false);
        this.panelTechName.ResumeLayout(false);
        this.panelTechName.PerformLayout();
        this.panelTechNotes.ResumeLayout(false);
        this.panelTechNotes.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
