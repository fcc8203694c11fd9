/*
 * A settings page that shows and edits the workspace's subject: name, ID, social security, date of
 * birth, gender, species, height and weight. The constructor reads the unit system and the ID-edit
 * flag from application settings. InitializeSettings fills the controls, converting stored height
 * and weight into display units. Edits to height or weight recompute BMI live. OnApply writes the
 * controls back to ISubjectInfo, converting the numbers back through the same SystemUnits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms.Settings {
    public class SubjectInfoPage : SettingsPage {
        private IWorkspace workspace;
        /// <summary>
        /// When true, the ID stays editable even if the subject reports its ID as read-only.
        /// </summary>
        private bool showIDField;
        private IContainer components;
        private TextBox txtID;
        private TextBox txtFullName;
        private Panel pnlDescription;
        private Panel pnlID;
        private Panel pnlPersonalInfo;
        private DateTimePicker dtDOB;
        private RadioButton rbNA;
        private RadioButton rbMale;
        private RadioButton rbUnknown;
        private RadioButton rbIn;
        private Label lblWeightUnit;
        private Label lblLengthUnit;
        private Label label3;
        private Label lblBMICaption;
        private Label label2;
        private TextBox txbWeight;
        private TextBox txbHeight;
        private Label labelBMI;
        private Panel pnlSpecies;
        private ComboBox cbSpecies;
        private RadioButton rbFemale;
        private GroupBox grpHeightWeight;
        private GroupBox grpDOB;
        private GroupBox grpFullName;
        private GroupBox grpGender;
        private GroupBox grpID;
        private GroupBox grpSpecies;
        private GroupBox grpSocialSecurity;
        private TextBox txtSocialSecurity;
        private FlowLayoutPanel flowGender;
        private Panel pnlSpacer;
        private GroupBox grpExperiment;
        private Label txtExperimentName;
        /// <summary>
        /// Converts between the chosen display unit system and the values stored on the subject;
        /// its system is set in the constructor.
        /// </summary>
        private SystemUnits units = new SystemUnits();

        public SubjectInfoPage(IWorkspace workspace) {
            this.workspace = workspace;
            InitializeComponent();
            if (this.workspace != null) {
                // The setting is stored as an int and cast to the enum; 0 is used when it is
                // absent.
                SystemUnits.UnitSystem system = (SystemUnits.UnitSystem)
                    workspace.Application.Settings.GetIntValue("unitSystem", 0);
                this.units.System = system;
                this.showIDField = workspace.Application.Settings.GetBoolValue("EditSubjectID", false);
            }

            lblLengthUnit.Text = this.units.LengthUnit;
            lblWeightUnit.Text = this.units.WeightUnit;
            // The personal-info panel is hidden, yet its fields are still loaded in
            // InitializeSettings and written in OnApply.
            pnlPersonalInfo.Visible = false;
            pnlDescription.Visible = true;
            pnlSpecies.Visible = true;

            this.AddCustomProperties(this.workspace);
        }

        /// <summary>
        /// Matches either this page's own title or the "Description" group.
        /// </summary>
        public override bool MatchesTabGroup(string tabGroup) {
            return tabGroup == this.Text || tabGroup == "Description";
        }

        public override int HelpID {
            get { return -1; }
        }

        /// <summary>
        /// Runs without awaiting anything. The unknown radio writes a null birth date. Gender falls
        /// through to Female whenever neither NA nor Male is checked. Height and weight are written
        /// only when their text parses, so an empty or invalid box leaves the stored value
        /// unchanged.
        /// </summary>
        public override async System.Threading.Tasks.Task OnApply() {
            ISubjectInfo subject = workspace.SubjectInfo;
            subject.FullName = txtFullName.Text;
            subject.ID = txtID.Text;
            subject.SocialSecurity = txtSocialSecurity.Text;
            if (rbUnknown.Checked) {
                subject.DateOfBirth = null;
            } else {
                subject.DateOfBirth = dtDOB.Value;
            }

            if (rbNA.Checked) {
                subject.Gender = GenderType.NotApplicable;
            } else {
                if (rbMale.Checked) {
                    subject.Gender = GenderType.Male;
                } else {
                    subject.Gender = GenderType.Female;
                }
            }

            subject.Species = (SpeciesType)cbSpecies.SelectedItem;

            double height;
            if (Utilities.TryParseInvariant(txbHeight.Text, out height)) {
                subject.Height = this.units.FromLength(height);
            }
            double weight;
            if (Utilities.TryParseInvariant(txbWeight.Text, out weight)) {
                subject.Weight = this.units.FromWeight(weight);
            }
        }

        public override Image Image {
            get { return ImageResources.Subject; }
        }

        public override string Text {
            get { return Resources.subject; }
        }

        /// <summary>
        /// Picking a date switches the radio to a known date of birth; setting dtDOB.Value in code
        /// triggers this as well.
        /// </summary>
        private void dtDOB_ValueChanged(object sender, EventArgs e) {
            rbIn.Checked = true;
            rbUnknown.Checked = false;
        }

        private void txbHeight_TextChanged(object sender, EventArgs e) {
            UpdateBMIUnsafe();
        }

        /// <summary>
        /// Both boxes must parse as invariant numbers. The values are converted to stored units
        /// before CalculateBMI; otherwise the BMI label is cleared. Also runs when
        /// InitializeSettings sets the box texts.
        /// </summary>
        private void UpdateBMIUnsafe() {
            double heightAsNumber;
            double weightAsNumber;
            if (Utilities.TryParseInvariant(txbHeight.Text, out heightAsNumber) &&
                Utilities.TryParseInvariant(txbWeight.Text, out weightAsNumber)) {
                heightAsNumber = this.units.FromLength(heightAsNumber);
                weightAsNumber = this.units.FromWeight(weightAsNumber);
                labelBMI.Text = (this.workspace.SubjectInfo.CalculateBMI(heightAsNumber, weightAsNumber)).ToString();
            } else {
                labelBMI.Text = string.Empty;
            }
        }

        private void txbWeight_TextChanged(object sender, EventArgs e) {
            UpdateBMIUnsafe();
        }

        /// <summary>
        /// Species defaults to the first entry, then is replaced by the subject's species further
        /// down.
        /// </summary>
        protected override async System.Threading.Tasks.Task InitializeSettings() {
            cbSpecies.Items.Add(SpeciesType.Human);
            cbSpecies.Items.Add(SpeciesType.FunctionalImaging);
            cbSpecies.Items.Add(SpeciesType.Pig);
            cbSpecies.Items.Add(SpeciesType.Dog);
            cbSpecies.Items.Add(SpeciesType.Goat);
            cbSpecies.Items.Add(SpeciesType.Cat);
            cbSpecies.Items.Add(SpeciesType.Horse);
            cbSpecies.Items.Add(SpeciesType.Sheep);
            cbSpecies.Items.Add(SpeciesType.Simulation);
            cbSpecies.Items.Add(SpeciesType.Other);
            cbSpecies.SelectedIndex = 0;

            ISubjectInfo info = this.workspace.SubjectInfo;
            this.txtFullName.Text = info.FullName;
            this.txtID.Text = info.ID;
            // Read-only only when the subject says so and the EditSubjectID setting does not
            // override it.
            this.txtID.ReadOnly = info.IDIsReadOnly && !this.showIDField;
            this.txtSocialSecurity.Text = info.SocialSecurity;
            this.txtExperimentName.Text = info.Experiment;

            // Assigning a picker value can throw if it lies outside the picker's range; the catch
            // leaves the radios as they were.
            try {
                // Null, MinValue and MaxValue all count as an unknown birth date, and the picker
                // gets a fixed placeholder date.
                if (info.DateOfBirth == null ||
                    info.DateOfBirth == DateTime.MinValue ||
                    info.DateOfBirth >= DateTime.MaxValue) {
                    this.dtDOB.Value = new DateTime(1960, 1, 1);
                    // Must follow the value assignment, because that assignment fires
                    // dtDOB_ValueChanged, which would otherwise switch the radio back to a known
                    // date.
                    this.rbUnknown.Checked = true;
                } else {
                    this.dtDOB.Value = info.DateOfBirth.Value;
                    this.rbIn.Checked = true;
                }
            } catch {
                // Unable to get the date of birth
            }

            if (info.Gender == GenderType.NotApplicable) {
                this.rbNA.Checked = true;
            } else if (info.Gender == GenderType.Male) {
                this.rbMale.Checked = true;
            } else {
                this.rbFemale.Checked = true;
            }

            if (info.IsWeightValid) {
                // "F4" shows four decimals, so 70 becomes "70.0000".
                this.txbWeight.Text = units.ToWeight(info.Weight).ToString("F4");
            }
            if (info.IsHeightValid) {
                this.txbHeight.Text = units.ToLength(info.Height).ToString("F4");
            }

            this.cbSpecies.SelectedItem = info.Species;
            if (info.IsHeightValid && info.IsWeightValid) {
                // Overwrites the BMI already computed by the text-change handlers with the
                // subject's stored BMI.
                this.labelBMI.Text = info.BMI.ToString();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubjectInfoPage));
            this.txtID = new TextBox();
            this.txtFullName = new TextBox();
            this.pnlDescription = new Panel();
            this.grpGender = new GroupBox();
            this.flowGender = new FlowLayoutPanel();
            this.rbNA = new RadioButton();
            this.rbMale = new RadioButton();
            this.rbFemale = new RadioButton();
            this.pnlID = new Panel();
            this.grpID = new GroupBox();
            this.pnlPersonalInfo = new Panel();
            this.grpSocialSecurity = new GroupBox();
            this.txtSocialSecurity = new TextBox();
            this.grpFullName = new GroupBox();
            this.grpDOB = new GroupBox();
            this.rbUnknown = new RadioButton();
            this.dtDOB = new DateTimePicker();
            this.rbIn = new RadioButton();
            this.grpHeightWeight = new GroupBox();
            this.label2 = new Label();
            this.lblWeightUnit = new Label();
            this.txbHeight = new TextBox();
            this.lblLengthUnit = new Label();
            this.txbWeight = new TextBox();
            this.label3 = new Label();
            this.lblBMICaption = new Label();
            this.labelBMI = new Label();
            this.pnlSpecies = new Panel();
            this.grpExperiment = new GroupBox();
            this.txtExperimentName = new Label();
            this.grpSpecies = new GroupBox();
            this.cbSpecies = new ComboBox();
            this.pnlSpacer = new Panel();
            this.pnlDescription.SuspendLayout();
            this.grpGender.SuspendLayout();
            this.flowGender.SuspendLayout();
            this.pnlID.SuspendLayout();
            this.grpID.SuspendLayout();
            this.pnlPersonalInfo.SuspendLayout();
            this.grpSocialSecurity.SuspendLayout();
            this.grpFullName.SuspendLayout();
            this.grpDOB.SuspendLayout();
            this.grpHeightWeight.SuspendLayout();
            this.pnlSpecies.SuspendLayout();
            this.grpExperiment.SuspendLayout();
            this.grpSpecies.SuspendLayout();
            this.SuspendLayout();
            //
            // txtID
            //
            resources.ApplyResources(this.txtID, "txtID");
            this.txtID.Name = "txtID";
            //
            // txtFullName
            //
            resources.ApplyResources(this.txtFullName, "txtFullName");
            this.txtFullName.Name = "txtFullName";
            //
            // pnlDescription
            //
            this.pnlDescription.Controls.Add(this.grpGender);
            resources.ApplyResources(this.pnlDescription, "pnlDescription");
            this.pnlDescription.Name = "pnlDescription";
            //
            // grpGender
            //
            resources.ApplyResources(this.grpGender, "grpGender");
            this.grpGender.Controls.Add(this.flowGender);
            this.grpGender.Name = "grpGender";
            this.grpGender.TabStop = false;
            //
            // flowGender
            //
            resources.ApplyResources(this.flowGender, "flowGender");
            this.flowGender.Controls.Add(this.rbNA);
            this.flowGender.Controls.Add(this.rbMale);
            this.flowGender.Controls.Add(this.rbFemale);
            this.flowGender.Name = "flowGender";
            //
            // rbNA
            //
            resources.ApplyResources(this.rbNA, "rbNA");
            this.rbNA.Name = "rbNA";
            this.rbNA.TabStop = true;
            this.rbNA.UseVisualStyleBackColor = true;
            //
            // rbMale
            //
            resources.ApplyResources(this.rbMale, "rbMale");
            this.rbMale.Name = "rbMale";
            this.rbMale.TabStop = true;
            this.rbMale.UseVisualStyleBackColor = true;
            //
            // rbFemale
            //
            resources.ApplyResources(this.rbFemale, "rbFemale");
            this.rbFemale.Name = "rbFemale";
            this.rbFemale.TabStop = true;
            this.rbFemale.UseVisualStyleBackColor = true;
            //
            // pnlID
            //
            this.pnlID.Controls.Add(this.grpID);
            resources.ApplyResources(this.pnlID, "pnlID");
            this.pnlID.Name = "pnlID";
            //
            // grpID
            //
            this.grpID.Controls.Add(this.txtID);
            resources.ApplyResources(this.grpID, "grpID");
            this.grpID.Name = "grpID";
            this.grpID.TabStop = false;
            //
            // pnlPersonalInfo
            //
            this.pnlPersonalInfo.Controls.Add(this.grpSocialSecurity);
            this.pnlPersonalInfo.Controls.Add(this.grpFullName);
            this.pnlPersonalInfo.Controls.Add(this.grpDOB);
            this.pnlPersonalInfo.Controls.Add(this.grpHeightWeight);
            resources.ApplyResources(this.pnlPersonalInfo, "pnlPersonalInfo");
            this.pnlPersonalInfo.Name = "pnlPersonalInfo";
            //
            // grpSocialSecurity
            //
            this.grpSocialSecurity.Controls.Add(this.txtSocialSecurity);
            resources.ApplyResources(this.grpSocialSecurity, "grpSocialSecurity");
            this.grpSocialSecurity.Name = "grpSocialSecurity";
            this.grpSocialSecurity.TabStop = false;
            //
            // txtSocialSecurity
            //
            resources.ApplyResources(this.txtSocialSecurity, "txtSocialSecurity");
            this.txtSocialSecurity.Name = "txtSocialSecurity";
            //
            // grpFullName
            //
            this.grpFullName.Controls.Add(this.txtFullName);
            resources.ApplyResources(this.grpFullName, "grpFullName");
            this.grpFullName.Name = "grpFullName";
            this.grpFullName.TabStop = false;
            //
            // grpDOB
            //
            this.grpDOB.Controls.Add(this.rbUnknown);
            this.grpDOB.Controls.Add(this.dtDOB);
            this.grpDOB.Controls.Add(this.rbIn);
            resources.ApplyResources(this.grpDOB, "grpDOB");
            this.grpDOB.Name = "grpDOB";
            this.grpDOB.TabStop = false;
            //
            // rbUnknown
            //
            resources.ApplyResources(this.rbUnknown, "rbUnknown");
            this.rbUnknown.Name = "rbUnknown";
            this.rbUnknown.TabStop = true;
            this.rbUnknown.UseVisualStyleBackColor = true;
            //
            // dtDOB
            //
            resources.ApplyResources(this.dtDOB, "dtDOB");
            this.dtDOB.Name = "dtDOB";
            this.dtDOB.ValueChanged += new EventHandler(this.dtDOB_ValueChanged);
            //
            // rbIn
            //
            resources.ApplyResources(this.rbIn, "rbIn");
            this.rbIn.Name = "rbIn";
            this.rbIn.TabStop = true;
            this.rbIn.UseVisualStyleBackColor = true;
            //
            // grpHeightWeight
            //
            this.grpHeightWeight.Controls.Add(this.label2);
            this.grpHeightWeight.Controls.Add(this.lblWeightUnit);
            this.grpHeightWeight.Controls.Add(this.txbHeight);
            this.grpHeightWeight.Controls.Add(this.lblLengthUnit);
            this.grpHeightWeight.Controls.Add(this.txbWeight);
            this.grpHeightWeight.Controls.Add(this.label3);
            this.grpHeightWeight.Controls.Add(this.lblBMICaption);
            this.grpHeightWeight.Controls.Add(this.labelBMI);
            resources.ApplyResources(this.grpHeightWeight, "grpHeightWeight");
            this.grpHeightWeight.Name = "grpHeightWeight";
            this.grpHeightWeight.TabStop = false;
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // lblWeightUnit
            //
            resources.ApplyResources(this.lblWeightUnit, "lblWeightUnit");
            this.lblWeightUnit.Name = "lblWeightUnit";
            //
            // txbHeight
            //
            resources.ApplyResources(this.txbHeight, "txbHeight");
            this.txbHeight.Name = "txbHeight";
            this.txbHeight.TextChanged += new EventHandler(this.txbHeight_TextChanged);
            //
            // lblLengthUnit
            //
            resources.ApplyResources(this.lblLengthUnit, "lblLengthUnit");
            this.lblLengthUnit.Name = "lblLengthUnit";
            //
            // txbWeight
            //
            resources.ApplyResources(this.txbWeight, "txbWeight");
            this.txbWeight.Name = "txbWeight";
            this.txbWeight.TextChanged += new EventHandler(this.txbWeight_TextChanged);
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // lblBMICaption
            //
            resources.ApplyResources(this.lblBMICaption, "lblBMICaption");
            this.lblBMICaption.Name = "lblBMICaption";
            //
            // labelBMI
            //
            resources.ApplyResources(this.labelBMI, "labelBMI");
            this.labelBMI.Name = "labelBMI";
            //
            // pnlSpecies
            //
            this.pnlSpecies.Controls.Add(this.grpExperiment);
            this.pnlSpecies.Controls.Add(this.grpSpecies);
            resources.ApplyResources(this.pnlSpecies, "pnlSpecies");
            this.pnlSpecies.Name = "pnlSpecies";
            //
            // grpExperiment
            //
            this.grpExperiment.Controls.Add(this.txtExperimentName);
            resources.ApplyResources(this.grpExperiment, "grpExperiment");
            this.grpExperiment.Name = "grpExperiment";
            this.grpExperiment.TabStop = false;
            //
            // txtExperimentName
            //
            resources.ApplyResources(this.txtExperimentName, "txtExperimentName");
            this.txtExperimentName.Name = "txtExperimentName";
            //
            // grpSpecies
            //
            this.grpSpecies.Controls.Add(this.cbSpecies);
            resources.ApplyResources(this.grpSpecies, "grpSpecies");
            this.grpSpecies.Name = "grpSpecies";
            this.grpSpecies.TabStop = false;
            //
            // cbSpecies
            //
            this.cbSpecies.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSpecies.FormattingEnabled = true;
            resources.ApplyResources(this.cbSpecies, "cbSpecies");
            this.cbSpecies.Name = "cbSpecies";
            //
            // pnlSpacer
            //
            resources.ApplyResources(this.pnlSpacer, "pnlSpacer");
            this.pnlSpacer.Name = "pnlSpacer";
            //
            // SubjectInfoPage
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlSpacer);
            this.Controls.Add(this.pnlDescription);
            this.Controls.Add(this.pnlSpecies);
            this.Controls.Add(this.pnlPersonalInfo);
            this.Controls.Add(this.pnlID);
            this.Name = "SubjectInfoPage";
            this.pnlDescription.ResumeLayout(false);
            this.pnlDescription.PerformLayout();
            this.grpGender.ResumeLayout(false);
            this.grpGender.PerformLayout();
            this.flowGender.ResumeLayout(false);
            this.flowGender.PerformLayout();
            this.pnlID.ResumeLayout(false);
            this.grpID.ResumeLayout(false);
            this.grpID.PerformLayout();
            this.pnlPersonalInfo.ResumeLayout(false);
            this.grpSocialSecurity.ResumeLayout(false);
            this.grpSocialSecurity.PerformLayout();
            this.grpFullName.ResumeLayout(false);
            this.grpFullName.PerformLayout();
            this.grpDOB.ResumeLayout(false);
            this.grpDOB.PerformLayout();
            this.grpHeightWeight.ResumeLayout(false);
            this.grpHeightWeight.PerformLayout();
            this.pnlSpecies.ResumeLayout(false);
            this.grpExperiment.ResumeLayout(false);
            this.grpExperiment.PerformLayout();
            this.grpSpecies.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
