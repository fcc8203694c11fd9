/*
 * Settings page that shows and edits the current workspace's subject information: a text box bound
 * to FirstName, an ID text box, a species list and a read-only experiment label. The constructor
 * stores the workspace and reads two application settings, the unit system and whether a read-only
 * ID may still be edited. InitializeSettings then fills the species list and copies the subject's
 * values into the controls, and OnApply writes the edited values back to the same ISubjectInfo.
 * InitializeComponent takes control layout and text from the form's resources.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Provides a means to override the solution in respect to a setting page to be apart of <see cref="SettingsDialog"/>.
    /// </summary>
    public class AnimalSubjectInfoPage : SettingsPage
    {
        #region Private Declarations

        private BraneRix.ComponentModel.IWorkspace context;
        /// <summary>
        /// Unit-system holder; the constructor sets its System from the "SystemUnit" setting, which
        /// defaults to 0.
        /// </summary>
        private BraneRix.ComponentModel.SystemUnits settingValues = new SystemUnits();
        /// <summary>
        /// Value of the "EditModeAccessable" setting, default false; when true, the ID box stays
        /// editable even for a read-only ID.
        /// </summary>
        private bool settingValue;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TextBox textBoxSpeciesId;
        private System.Windows.Forms.Panel panel43;
        private System.Windows.Forms.Panel panel92;
        private System.Windows.Forms.ComboBox comboBoxSpecies;
        private System.Windows.Forms.GroupBox groupBoxBirthDate;
        private System.Windows.Forms.GroupBox groupBoxSubjectID;
        private System.Windows.Forms.Panel panel42;
        private System.Windows.Forms.GroupBox groupBoxSpecies;
        private System.Windows.Forms.TextBox textBoxSubjectDepth;
        private System.Windows.Forms.GroupBox groupBoxExperient;
        private System.Windows.Forms.Label lblExperiment;
        
        #endregion
        #region Interface

        /// <summary>
        /// Initializes a new instance of the <see cref="AnimalSubjectInfoPage"/> class.
        /// </summary>
        public AnimalSubjectInfoPage(BraneRix.ComponentModel.IWorkspace workspace)
        {
            this.context = workspace;

            InitializeComponent();

            // With a null workspace the settings are not read, and both fields keep their initial
            // values.
            if (context != null)
            {
                BraneRix.ComponentModel.SystemUnits.UnitSystem unitSystem = (BraneRix.ComponentModel.SystemUnits.UnitSystem)
                    context.Application.Settings.GetIntValue("SystemUnit", 0);

                // First init units system
                settingValues.System = unitSystem;

                // Init whether the subject ID may be edited
                this.settingValue = context.Application.Settings.GetBoolValue("EditModeAccessable", false);
            }

            // Runs whether or not there is a workspace, passing it on as given.
            AddCustomProperties(context);
        }

        #endregion

        #region Public Members
        /// <summary>
        /// Determines if a page should be placed within the tabing group.
        /// </summary>
        /// <param name="tabGroup">Radio button click group</param>
        /// <returns></returns>
        public override bool MatchesTabGroup(string tabGroup)
        {            
            // Matches either this page's own Text, which is Strings.General, or
            // Strings.AnimalSubjectInfo.
            return tabGroup == (this.Text) || tabGroup == Strings.AnimalSubjectInfo; 
        }

        /// <summary>
        /// Gets the integer identifier.
        /// </summary>
        public override System.Int32 HelpID
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// Called when changes should be applied.
        /// </summary>
        public override async System.Threading.Tasks.Task OnApply()
        {
            // Copies the text boxes and the chosen species into the workspace's ISubjectInfo;
            // textBoxSubjectDepth feeds FirstName and textBoxSpeciesId feeds ID.
            ISubjectInfo info = this.context.SubjectInfo;

            info.FirstName = textBoxSubjectDepth.Text;
            info.ID = textBoxSpeciesId.Text;
            // SelectedItem is one of the SpeciesType values that InitializeSettings added.
            info.Species = (BraneRix.ComponentModel.SpeciesType)comboBoxSpecies.SelectedItem;
        }

        /// <summary>
        /// Gets the image to represent a <see cref="SettingPage"/> within the <see cref="SettingDialog"/>.
        /// </summary>
        /// <value></value>
        public override System.Drawing.Image Image
        {
            get
            {
                return BraneRix.UI.Forms.Settings.Properties.Resources.TISettings;
            }
        }

        /// <summary>
        /// Gets or sets the text associated with this <see cref="SettingPage"/>.
        /// </summary>
        /// <value></value>
        public override System.String Text
        {
            get
            {
                return BraneRix.CommonStrings.Strings.General; 
            }
        }
        #endregion
        #region Settings

        /// <summary>
        /// Initializes the settings.
        /// </summary>
        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            // The species list is built here each time settings are initialized, and the first
            // species is then selected so that a value shows even without a workspace.
            comboBoxSpecies.Items.Add(SpeciesType.Mouse);
            comboBoxSpecies.Items.Add(SpeciesType.Rat);
            comboBoxSpecies.Items.Add(SpeciesType.Rabbit);
            comboBoxSpecies.Items.Add(SpeciesType.Monkey);
            comboBoxSpecies.Items.Add(SpeciesType.Ape);
            comboBoxSpecies.Items.Add(SpeciesType.Human);
            comboBoxSpecies.Items.Add(SpeciesType.Dog);
            comboBoxSpecies.Items.Add(SpeciesType.Cat);
            comboBoxSpecies.Items.Add(SpeciesType.Guinea);
            comboBoxSpecies.Items.Add(SpeciesType.NonSpecific);

            comboBoxSpecies.SelectedIndex = 0;

            if (this.context == null)
                return;

            ISubjectInfo info = this.context.SubjectInfo;

            textBoxSubjectDepth.Text = info.FirstName;
            textBoxSpeciesId.Text = info.ID;
            // The ID is locked only when the subject marks it read-only and the edit setting is
            // off.
            textBoxSpeciesId.ReadOnly = info.IDIsReadOnly && !settingValue;

            comboBoxSpecies.SelectedItem = info.Species;

            lblExperiment.Text = info.Experiment;
        }
 
        #endregion
        #region Designer

        /// <summary>
        /// Disposes up any resources used by <see cref="AnimalSubjectInfoPage"/>.
        /// </summary>
        /// <param name="disposing">TRUE if disposing; FALSE if not</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, then hands over to the base class.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: ApplyResources sets each control's text, size and position from the
        /// resource file, and SuspendLayout/ResumeLayout hold back layout until every control has
        /// been added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnimalSubjectInfoPage));
            this.textBoxSpeciesId = new System.Windows.Forms.TextBox();
            this.panel43 = new System.Windows.Forms.Panel();
            this.groupBoxSubjectID = new System.Windows.Forms.GroupBox();
            this.textBoxSubjectDepth = new System.Windows.Forms.TextBox();
            this.groupBoxBirthDate = new System.Windows.Forms.GroupBox();
            this.panel92 = new System.Windows.Forms.Panel();
            this.groupBoxSpecies = new System.Windows.Forms.GroupBox();
            this.comboBoxSpecies = new System.Windows.Forms.ComboBox();
            this.panel42 = new System.Windows.Forms.Panel();
            this.groupBoxExperient = new System.Windows.Forms.GroupBox();
            this.lblExperiment = new System.Windows.Forms.Label();
            this.panel43.SuspendLayout();
            this.groupBoxSubjectID.SuspendLayout();
            this.groupBoxBirthDate.SuspendLayout();
            this.panel92.SuspendLayout();
            this.groupBoxSpecies.SuspendLayout();
            this.groupBoxExperient.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxSpeciesId
            // 
            resources.ApplyResources(this.textBoxSpeciesId, "textBoxSpeciesId");
            this.textBoxSpeciesId.Name = "textBoxSpeciesId";
            // 
            // panel43
            // 
            this.panel43.Controls.Add(this.groupBoxSubjectID);
            this.panel43.Controls.Add(this.groupBoxBirthDate);
            resources.ApplyResources(this.panel43, "panel43");
            this.panel43.Name = "panel43";
            // 
            // groupBoxSubjectID
            // 
            this.groupBoxSubjectID.Controls.Add(this.textBoxSubjectDepth);
            resources.ApplyResources(this.groupBoxSubjectID, "groupBoxSubjectID");
            this.groupBoxSubjectID.Name = "groupBoxSubjectID";
            this.groupBoxSubjectID.TabStop = false;
            // 
            // textBoxSubjectDepth
            // 
            resources.ApplyResources(this.textBoxSubjectDepth, "textBoxSubjectDepth");
            this.textBoxSubjectDepth.Name = "textBoxSubjectDepth";
            // 
            // groupBoxBirthDate
            // 
            this.groupBoxBirthDate.Controls.Add(this.textBoxSpeciesId);
            resources.ApplyResources(this.groupBoxBirthDate, "groupBoxBirthDate");
            this.groupBoxBirthDate.Name = "groupBoxBirthDate";
            this.groupBoxBirthDate.TabStop = false;
            // 
            // panel92
            // 
            this.panel92.Controls.Add(this.groupBoxExperient);
            this.panel92.Controls.Add(this.groupBoxSpecies);
            resources.ApplyResources(this.panel92, "panel92");
            this.panel92.Name = "panel92";
            // 
            // groupBoxSpecies
            // 
            this.groupBoxSpecies.Controls.Add(this.comboBoxSpecies);
            resources.ApplyResources(this.groupBoxSpecies, "groupBoxSpecies");
            this.groupBoxSpecies.Name = "groupBoxSpecies";
            this.groupBoxSpecies.TabStop = false;
            // 
            // comboBoxSpecies
            // 
            this.comboBoxSpecies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpecies.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSpecies, "comboBoxSpecies");
            this.comboBoxSpecies.Name = "comboBoxSpecies";
            // 
            // panel42
            // 
            resources.ApplyResources(this.panel42, "panel42");
            this.panel42.Name = "panel42";
            // 
            // groupBoxExperient
            // 
            this.groupBoxExperient.Controls.Add(this.lblExperiment);
            resources.ApplyResources(this.groupBoxExperient, "groupBoxExperient");
            this.groupBoxExperient.Name = "groupBoxExperient";
            this.groupBoxExperient.TabStop = false;
            // 
            // lblExperiment
            // 
            resources.ApplyResources(this.lblExperiment, "lblExperiment");
            this.lblExperiment.Name = "lblExperiment";
            // 
            // AnimalSubjectInfoPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel42);
            this.Controls.Add(this.panel92);
            this.Controls.Add(this.panel43);
            this.Name = "AnimalSubjectInfoPage";
            this.panel43.ResumeLayout(false);
            this.groupBoxSubjectID.ResumeLayout(false);
            this.groupBoxSubjectID.PerformLayout();
            this.groupBoxBirthDate.ResumeLayout(false);
            this.groupBoxBirthDate.PerformLayout();
            this.panel92.ResumeLayout(false);
            this.groupBoxSpecies.ResumeLayout(false);
            this.groupBoxExperient.ResumeLayout(false);
            this.groupBoxExperient.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
