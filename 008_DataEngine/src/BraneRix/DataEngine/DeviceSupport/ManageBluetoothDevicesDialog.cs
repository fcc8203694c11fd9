/*
 * Dialog with one setting: a single check box item in a list, tied to the EtCO2 application
 * preference. The constructor builds the controls before setting ETCO2, because ETCO2 reads and
 * writes the first list item. The item is checked when the stored value equals EtCO2Priority; a
 * missing value defaults to EtCO2Standard and leaves it unchecked. OnClosing writes the check
 * state back on every close, so the choice is saved whether the dialog ends with OK or Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class ManageBluetoothDevicesDialog : Form
    {
        #region Constructors

        public ManageBluetoothDevicesDialog(IWorkspace workspace)
        {
            _workspace = workspace;

            InitializeComponent();

            // Initialize ETCO2 mode
            ETCO2 = (_workspace.Application.Settings.GetStringValue(StringTable.GetString(-1347863145), LorvitorPreference.EtCO2Standard.ToString()) == LorvitorPreference.EtCO2Priority.ToString());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Uses Items[0], the single item that InitializeComponent loads from the form's resources;
        /// it throws if used before that item exists.
        /// </summary>
        public bool ETCO2
        {
            get
            {
                return this.listViewExtended1.Items[0].Checked;
            }
            set
            {
                this.listViewExtended1.Items[0].Checked = value;
            }
        }

        #endregion

        #region Overridden Methods

        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.listViewExtended1.Items[0].Checked)
            {
                _workspace.Application.Settings.SetStringValue(StringTable.GetString(-1347863145), LorvitorPreference.EtCO2Priority.ToString());
            }
            else
            {
                _workspace.Application.Settings.SetStringValue(StringTable.GetString(-1347863145), LorvitorPreference.EtCO2Standard.ToString());
            }

            base.OnClosing(e);
        }

        #endregion

        #region Eventhandlers
        /// <summary>
        /// Both buttons set DialogResult and close the form, and closing runs OnClosing, which
        /// saves the preference.
        /// </summary>
        void OnOKButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        void OnCancelButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Support

        /// <summary>
        /// ControlBox is turned off, so the dialog closes through its buttons, through Enter as the
        /// AcceptButton, or through Escape as the CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageBluetoothDevicesDialog));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.listViewExtended1 = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.okButton, StringTable.GetString(-1347862944));
            this.okButton.Name = StringTable.GetString(-1347862944);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOKButtonClick);

            resources.ApplyResources(this.cancelButton, StringTable.GetString(-1347862960));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = StringTable.GetString(-1347862960);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);

            resources.ApplyResources(this.flowLayoutPanel1, StringTable.GetString(-1347862972));
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Controls.Add(this.okButton);
            this.flowLayoutPanel1.Name = StringTable.GetString(-1347862972);

            resources.ApplyResources(this.listViewExtended1, StringTable.GetString(-1347862981));
            this.listViewExtended1.CheckBoxes = true;
            this.listViewExtended1.FullRowSelect = true;
            System.Windows.Forms.ListViewItem listViewItem1 = (System.Windows.Forms.ListViewItem)resources.GetObject(StringTable.GetString(-1347863022));
            this.listViewExtended1.Items.AddRange(new System.Windows.Forms.ListViewItem[] { listViewItem1 });
            this.listViewExtended1.Name = StringTable.GetString(-1347862981);
            this.listViewExtended1.UseCompatibleStateImageBehavior = false;
            this.listViewExtended1.View = System.Windows.Forms.View.List;

            resources.ApplyResources(this.label1, StringTable.GetString(-1347863025));
            this.label1.Name = StringTable.GetString(-1347863025);

            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, StringTable.GetString(-1347862788));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listViewExtended1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = StringTable.GetString(-1347862808);
            this.ShowInTaskbar = false;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Fields

        private IWorkspace _workspace;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ListView listViewExtended1;
        private System.Windows.Forms.Label label1;

        #endregion

    } // end class ManageBluetoothDevicesDialog
} // end namespace BraneRix.DataEngine.DeviceSupport
