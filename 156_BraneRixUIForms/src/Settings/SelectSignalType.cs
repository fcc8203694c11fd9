/*
 * A dialog that lets the user pick a signal type, either as free text or through three combo
 * boxes. On load, the primary box is filled with the main types and the text box's autocomplete
 * with full type names. Changing the primary text refills both lower boxes with subtypes that
 * match it. OK is enabled only when the primary box or the text box has text. Clicking OK builds
 * SignalType, which the caller reads after the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms.Settings {
    public class SelectSignalType : Form {
        private List<SignalTypeInfo> types;
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox cbPrimary;
        private ComboBox cbSecondary;
        private ComboBox cbTertiary;
        private Label label4;
        private Button cancelButton;
        private Button okButton;
        private Label label5;
        private TextBox txtBox;
        private Label label6;
        /// <summary>
        /// Stays empty unless the OK click handler assigns it.
        /// </summary>
        private String signalType = string.Empty;

        public SelectSignalType(List<SignalTypeInfo> types) {
            InitializeComponent();
            this.types = types;
        }

        public String SignalType {
            get { return signalType; }
            set { signalType = value; }
        }

        /// <summary>
        /// Typed text wins over the combo boxes. Otherwise the parts are joined with ":" and empty
        /// parts are skipped. For example, an empty text box with primary "ECG", empty secondary
        /// and tertiary "II" gives "ECG:II".
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
            string typeText = this.txtBox.Text.Trim();
            if (string.IsNullOrEmpty(typeText) == false) {
                signalType = this.txtBox.Text.Trim();
                return;
            }

            if (string.IsNullOrEmpty(cbPrimary.Text.Trim()) == false) {
                string primaryText = cbPrimary.Text.Trim();
                string secondaryText = cbSecondary.Text.Trim();
                string tertiaryText = cbTertiary.Text.Trim();
                if (string.IsNullOrEmpty(primaryText) == false) {
                    signalType = primaryText;
                    if (string.IsNullOrEmpty(secondaryText) == false) {
                        signalType += ":" + secondaryText;
                    }

                    if (string.IsNullOrEmpty(tertiaryText) == false) {
                        signalType += ":" + tertiaryText;
                    }
                }
            }
        }

        /// <summary>
        /// Joining the two trimmed texts makes OK enabled if either is non-empty; text in the
        /// secondary or tertiary box alone does not enable it.
        /// </summary>
        private void selTypeChanged(object sender, EventArgs e) {
            string primaryText = cbPrimary.Text.Trim() + this.txtBox.Text.Trim();
            if (string.IsNullOrEmpty(primaryText)) {
                okButton.Enabled = false;
            } else {
                okButton.Enabled = true;
            }
        }

        /// <summary>
        /// Both lists are cleared before refilling so subtypes from the previous primary do not
        /// remain; both boxes get the same subtype list.
        /// </summary>
        private void primary_TextChanged(object sender, EventArgs e) {
            selTypeChanged(sender, e);
            cbSecondary.Items.Clear();
            cbTertiary.Items.Clear();

            if (string.IsNullOrEmpty(cbPrimary.Text.Trim()) == false) {
                // Find matches for secondary and tertiary
                SignalTypeInfo[] basicTypes = SignalTypeInfo.FindFromMainType(cbPrimary.Text, types);
                foreach (SignalTypeInfo info in basicTypes) {
                    cbSecondary.Items.Add(info.Type.SubType);
                    cbTertiary.Items.Add(info.Type.SubType);
                }
            }
        }

        /// <summary>
        /// Relies on the types list passed to the constructor.
        /// </summary>
        private void SelectSignalType_Load(object sender, EventArgs e) {
            foreach (string primaryType in SignalTypeInfo.GetMainTypes(types)) {
                cbPrimary.Items.Add(primaryType);
            }

            foreach (SignalTypeInfo info in types) {
                txtBox.AutoCompleteCustomSource.Add(info.Type.FullType);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectSignalType));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.cbPrimary = new ComboBox();
            this.cbSecondary = new ComboBox();
            this.cbTertiary = new ComboBox();
            this.label4 = new Label();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.label5 = new Label();
            this.txtBox = new TextBox();
            this.label6 = new Label();
            this.SuspendLayout();
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // cbPrimary
            //
            this.cbPrimary.AutoCompleteMode = AutoCompleteMode.Append;
            this.cbPrimary.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbPrimary.FormattingEnabled = true;
            resources.ApplyResources(this.cbPrimary, "cbPrimary");
            this.cbPrimary.Name = "cbPrimary";
            this.cbPrimary.Sorted = true;
            this.cbPrimary.TextChanged += new EventHandler(this.primary_TextChanged);
            //
            // cbSecondary
            //
            this.cbSecondary.AutoCompleteMode = AutoCompleteMode.Append;
            this.cbSecondary.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbSecondary.FormattingEnabled = true;
            resources.ApplyResources(this.cbSecondary, "cbSecondary");
            this.cbSecondary.Name = "cbSecondary";
            this.cbSecondary.Sorted = true;
            this.cbSecondary.TextChanged += new EventHandler(this.selTypeChanged);
            //
            // cbTertiary
            //
            this.cbTertiary.AutoCompleteMode = AutoCompleteMode.Append;
            this.cbTertiary.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbTertiary.FormattingEnabled = true;
            resources.ApplyResources(this.cbTertiary, "cbTertiary");
            this.cbTertiary.Name = "cbTertiary";
            this.cbTertiary.Sorted = true;
            this.cbTertiary.TextChanged += new EventHandler(this.selTypeChanged);
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // cancelButton
            //
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            //
            // okButton
            //
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            //
            // label5
            //
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            //
            // txtBox
            //
            this.txtBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.txtBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.txtBox, "txtBox");
            this.txtBox.Name = "txtBox";
            this.txtBox.TextChanged += new EventHandler(this.selTypeChanged);
            //
            // label6
            //
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            //
            // SelectSignalType
            //
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.txtBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbTertiary);
            this.Controls.Add(this.cbSecondary);
            this.Controls.Add(this.cbPrimary);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectSignalType";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.SelectSignalType_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
