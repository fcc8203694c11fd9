/*
 * Settings page for user name, initials and email, and company name, address, email and web site,
 * kept in a shared SettingsProperties object. InitializeSettings fills each text box through
 * SetControlValue. OnApply reads the boxes back through GetTextControlValue under the same seven
 * keys. Both methods first set the object's Name to "ApplicationSettings". Both do nothing when
 * the workspace is null.
 */
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.UI.Forms.Settings;

public class UserAndCompanyPage : SettingsPage
{
    /// <summary>
    /// Used only as a null check that gates loading and applying. No member of it is read.
    /// </summary>
    private readonly IWorkspace _workspace;
    /// <summary>
    /// Supplied by the caller. Its Name is reassigned before every load and apply.
    /// </summary>
    private readonly SettingsProperties _applicationSettingsProperties;
    private IContainer components;
    private TextBox _userInitialsTextBox;
    private Label label2;
    private TextBox _userNameTextBox;
    private Label label1;
    private TextBox _userEmailTextBox;
    private Label label3;
    private TextBox _companyEmailTextBox;
    private TextBox _companyWebSiteTextBox;
    private Label label7;
    private Label label6;
    private TextBox _companyAddressTextBox;
    private Label label5;
    private TextBox _companyNameTextBox;
    private Label label4;
    private Label label9;
    private Label label10;
    private LabelWithUnderline _autoSaveLabel;
    private LabelWithUnderline label8;
    public UserAndCompanyPage(IWorkspace workspace, SettingsProperties applicationSettingsProperties)
    {
        // InitializeComponent must run first, because label2 is created there and gets its
        // resource text there. FixTranslationText then rewrites that text.
        InitializeComponent();
        _applicationSettingsProperties = applicationSettingsProperties;
        label2.Text = Utilities.FixTranslationText(label2.Text, string.Empty);
        _workspace = workspace;
        // Applied after the resources have set the size, so the page ends up 200 pixels wider than
        // the designed width.
        Width += 200;
    }

    public override string Heading => Strings.UserAndCompany;

    public override Image Image => Images.Contact_32;

    public override Task OnApply()
    {
        // With a null workspace nothing is written back, but the returned task still completes
        // normally.
        if (_workspace is not null)
        {
            _applicationSettingsProperties.Name = "ApplicationSettings";
            // Each key here must match the key used for the same box in InitializeSettings.
            // Renaming a key on only one side makes that field fail to round-trip.
            _applicationSettingsProperties.GetTextControlValue("CompanyAddress", _companyAddressTextBox);
            _applicationSettingsProperties.GetTextControlValue("CompanyEmail", _companyEmailTextBox);
            _applicationSettingsProperties.GetTextControlValue("CompanyName", _companyNameTextBox);
            _applicationSettingsProperties.GetTextControlValue("CompanyWebSite", _companyWebSiteTextBox);
            _applicationSettingsProperties.GetTextControlValue("UserEmail", _userEmailTextBox);
            _applicationSettingsProperties.GetTextControlValue("UserInitials", _userInitialsTextBox);
            _applicationSettingsProperties.GetTextControlValue("UserName", _userNameTextBox);
        }

        return Task.CompletedTask;
    }

    protected override Task InitializeSettings()
    {
        if (_workspace is not null)
        {
            // Set again here because the object is shared and OnApply assigns the same name.
            // Setting it on each path keeps each method independent of call order.
            _applicationSettingsProperties.Name = "ApplicationSettings";
            // The seven keys and boxes mirror OnApply one for one. Each call also passes
            // string.Empty.
            _applicationSettingsProperties.SetControlValue("CompanyAddress", string.Empty, _companyAddressTextBox);
            _applicationSettingsProperties.SetControlValue("CompanyEmail", string.Empty, _companyEmailTextBox);
            _applicationSettingsProperties.SetControlValue("CompanyName", string.Empty, _companyNameTextBox);
            _applicationSettingsProperties.SetControlValue("CompanyWebSite", string.Empty, _companyWebSiteTextBox);
            _applicationSettingsProperties.SetControlValue("UserEmail", string.Empty, _userEmailTextBox);
            _applicationSettingsProperties.SetControlValue("UserInitials", string.Empty, _userInitialsTextBox);
            _applicationSettingsProperties.SetControlValue("UserName", string.Empty, _userNameTextBox);
        }

        return Task.CompletedTask;
    }

    /// <param name="disposing">
    ///   true if managed resources should be disposed; otherwise, false.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // Only managed components are released when disposing. The base class then finishes
        // cleanup in both cases.
        if (disposing && components is not null) { components.Dispose(); }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    ///   Required method for Designer support - do not modify
    ///   the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAndCompanyPage));
        this.label9 = new System.Windows.Forms.Label();
        this._userEmailTextBox = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this._userInitialsTextBox = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this._userNameTextBox = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this._companyEmailTextBox = new System.Windows.Forms.TextBox();
        this._companyWebSiteTextBox = new System.Windows.Forms.TextBox();
        this.label7 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this._companyAddressTextBox = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this._companyNameTextBox = new System.Windows.Forms.TextBox();
        this.label4 = new System.Windows.Forms.Label();
        this._autoSaveLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
        this.label8 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
        this.SuspendLayout();
        //
        // label9
        //
        resources.ApplyResources(this.label9, "label9");
        this.label9.Name = "label9";
        //
        // _userEmailTextBox
        //
        this._userEmailTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._userEmailTextBox, "_userEmailTextBox");
        this._userEmailTextBox.Name = "_userEmailTextBox";
        //
        // label3
        //
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        //
        // _userInitialsTextBox
        //
        this._userInitialsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._userInitialsTextBox, "_userInitialsTextBox");
        this._userInitialsTextBox.Name = "_userInitialsTextBox";
        //
        // label2
        //
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        //
        // _userNameTextBox
        //
        this._userNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._userNameTextBox, "_userNameTextBox");
        this._userNameTextBox.Name = "_userNameTextBox";
        //
        // label1
        //
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        //
        // label10
        //
        resources.ApplyResources(this.label10, "label10");
        this.label10.Name = "label10";
        //
        // _companyEmailTextBox
        //
        this._companyEmailTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._companyEmailTextBox, "_companyEmailTextBox");
        this._companyEmailTextBox.Name = "_companyEmailTextBox";
        //
        // _companyWebSiteTextBox
        //
        this._companyWebSiteTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._companyWebSiteTextBox, "_companyWebSiteTextBox");
        this._companyWebSiteTextBox.Name = "_companyWebSiteTextBox";
        //
        // label7
        //
        resources.ApplyResources(this.label7, "label7");
        this.label7.Name = "label7";
        //
        // label6
        //
        resources.ApplyResources(this.label6, "label6");
        this.label6.Name = "label6";
        //
        // _companyAddressTextBox
        //
        this._companyAddressTextBox.AcceptsReturn = true;
        this._companyAddressTextBox.BackColor = System.Drawing.SystemColors.Window;
        this._companyAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._companyAddressTextBox, "_companyAddressTextBox");
        this._companyAddressTextBox.Name = "_companyAddressTextBox";
        //
        // label5
        //
        resources.ApplyResources(this.label5, "label5");
        this.label5.Name = "label5";
        //
        // _companyNameTextBox
        //
        this._companyNameTextBox.BackColor = System.Drawing.SystemColors.Window;
        this._companyNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this._companyNameTextBox, "_companyNameTextBox");
        this._companyNameTextBox.Name = "_companyNameTextBox";
        //
        // label4
        //
        resources.ApplyResources(this.label4, "label4");
        this.label4.Name = "label4";
        //
        // _autoSaveLabel
        //
        resources.ApplyResources(this._autoSaveLabel, "_autoSaveLabel");
        this._autoSaveLabel.ForeColor = System.Drawing.SystemColors.GrayText;
        this._autoSaveLabel.Name = "_autoSaveLabel";
        this._autoSaveLabel.UnderlineColor = System.Drawing.Color.LightGray;
        //
        // label8
        //
        resources.ApplyResources(this.label8, "label8");
        this.label8.ForeColor = System.Drawing.SystemColors.GrayText;
        this.label8.Name = "label8";
        this.label8.UnderlineColor = System.Drawing.Color.LightGray;
        //
        // UserAndCompanyPage
        //
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.label10);
        this.Controls.Add(this.label9);
        this.Controls.Add(this._companyEmailTextBox);
        this.Controls.Add(this.label8);
        this.Controls.Add(this._companyWebSiteTextBox);
        this.Controls.Add(this._autoSaveLabel);
        this.Controls.Add(this.label7);
        this.Controls.Add(this.label6);
        this.Controls.Add(this._userEmailTextBox);
        this.Controls.Add(this._companyAddressTextBox);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.label3);
        this.Controls.Add(this._companyNameTextBox);
        this.Controls.Add(this._userInitialsTextBox);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label2);
        this.Controls.Add(this._userNameTextBox);
        this.Name = "UserAndCompanyPage";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion


}
