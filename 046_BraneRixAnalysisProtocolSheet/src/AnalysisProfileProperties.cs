/*
 * Edits an analysis protocol's name, category, description and whether any detector failure fails
 * the run, as a task pane control. The name is written to the protocol on every text change, which
 * raises NameChanged and retitles a hosting TaskPaneContainer; the other fields reach the protocol
 * only when Apply runs. Validation compares the typed name, ignoring case, with the last loaded
 * name and with the workspace's other protocols, and blocks leaving the box when they clash. Edits
 * to the other fields raise DataSourceChanged so the host can react.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.AnalysisProtocolSheet.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.AnalysisProtocolSheet
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class AnalysisProfileProperties : UserControl, ITaskPaneActions, ITaskControl
    {
        /// <summary>
        /// The protocol being edited; UpdateProtocol replaces it, and both the name handler and
        /// Apply write to it.
        /// </summary>
        private IAnalysisProtocol _analysisProtocol;
        /// <summary>
        /// Name as last loaded or reported through NameUpdated; a typed name equal to it, ignoring
        /// case, is never flagged as a duplicate.
        /// </summary>
        private string _originalName = string.Empty;
        private IWorkspace _workspace;
        public event EventHandler NameChanged;
        public bool NameReadOnly
        {
            get { return _nameTextBox.ReadOnly; }
            set { _nameTextBox.ReadOnly = value; }
        }
        public string ProtocolName => _nameTextBox.Text;

        public AnalysisProfileProperties(IAnalysisProtocol protocol)
        {
            InitializeComponent();
            UpdateProtocol(protocol);
        }

        #region Events and Event Handlers

        private void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            _errorProvider.Clear();
            // Writes through at once, so the protocol's name follows the box before Validating or
            // Apply run.
            _analysisProtocol.Name = _nameTextBox.Text;

            if (NameChanged != null)
            {
                NameChanged(this, EventArgs.Empty);
            }

            // Only a TaskPaneContainer parent gets the "properties - name" title.
            var container = Parent as TaskPaneContainer;

            if (container != null)
            {
                container.Title = $"{Strings.AnalysisProtocolProperties} - {_analysisProtocol.Name}";
                container.Invalidate();
            }
        }

        #endregion

        #region ITaskPaneActions

        public bool CanClose => false;

        public bool HasInfo => false;

        public int HelpID => 0;

        public bool ShowNumber => true;

        public bool CanCollapse => true;

        #endregion

        #region ITaskControl Members
        public event EventHandler DataSourceChanged;

        bool ITaskControl.Closing()
        {
            return false;
        }

        void ITaskControl.Apply()
        {
            // An empty name box leaves the protocol's name unchanged; the other three fields are
            // always copied.
            if (!string.IsNullOrEmpty(_nameTextBox.Text))
            {
                _analysisProtocol.Name = _nameTextBox.Text;
            }

            _analysisProtocol.Description = _descriptionTextBox.Text;
            _analysisProtocol.Category = _categoryTextBox.Text;
            // Stored inverted: checked means detector failures are not allowed.
            _analysisProtocol.AllowDetectorFailures = !_failOnAnyCheckBox.Checked;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Ignores any value assigned and always returns null.
        /// </summary>
        public object DataSource
        {
            get { return null; }
            set { }
        }

        public IWorkspace Workspace
        {
            get => _workspace;
            set => _workspace = value;
        }

        #endregion

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Takes the given name as the new baseline for duplicate checks and disables the name box.
        /// </summary>
        public void NameUpdated(string name)
        {
            _originalName = name;
            _nameTextBox.Enabled = false;
        }

        private bool ProtocolNameUsed()
        {
            if (_workspace != null)
            {
                foreach (IAnalysisProtocol protocol in _workspace.Application.AnalysisProtocolManager.Protocols.List())
                {
                    // True only for a different protocol object whose name matches the trimmed
                    // text, ignoring case, and only if that trimmed text differs from the
                    // baseline. With baseline "Sleep", text "Resp " and another protocol named
                    // "resp", it is true; text "sleep " gives false. Without a workspace it is
                    // false.
                    if (!ReferenceEquals(protocol, _analysisProtocol) && string.Compare(protocol.Name, _nameTextBox.Text.Trim(),
                        StringComparison.CurrentCultureIgnoreCase) == 0 && string.Compare(_originalName,
                            _nameTextBox.Text.Trim(), StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Description and category edits only signal the host; their values reach the protocol in
        /// Apply.
        /// </summary>
        private void _locationTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Both check boxes are routed here.
        /// </summary>
        private void _failCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _nameTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps focus in the box and shows the error icon. This first test compares
            // the untrimmed text, so "Sleep " against baseline "Sleep" reaches ProtocolNameUsed,
            // which trims and then returns false.
            if (string.Compare(_originalName, _nameTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != 0 &&
                ProtocolNameUsed())
            {
                _errorProvider.SetError(_nameTextBox, Strings.NameAlreadyUsed);
                e.Cancel = true;
            }
            else
            {
                _errorProvider.Clear();
            }
        }

        public void UpdateProtocol(IAnalysisProtocol protocol)
        {
            // The protocol is stored before the name box is set, because setting Text can raise
            // the TextChanged handler, which writes to this protocol and raises NameChanged.
            _analysisProtocol = protocol;
            _originalName = _analysisProtocol.Name;
            _nameTextBox.Text = _analysisProtocol.Name;
            _descriptionTextBox.Text = _analysisProtocol.Description;
            _categoryTextBox.Text = _analysisProtocol.Category;
            // Inverse mapping of AllowDetectorFailures, matching the one in Apply.
            _failOnAnyCheckBox.Checked = !_analysisProtocol.AllowDetectorFailures;
        }

        #region Component Designer Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisProfileProperties));
            this._failCheckBox = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._categoryTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this._descriptionTextBox = new System.Windows.Forms.TextBox();
            this._failOnAnyCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this._layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _failCheckBox
            // 
            resources.ApplyResources(this._failCheckBox, "_failCheckBox");
            this._failCheckBox.Name = "_failCheckBox";
            this._failCheckBox.UseVisualStyleBackColor = true;
            this._failCheckBox.CheckedChanged += new System.EventHandler(this._failCheckBox_CheckedChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _categoryTextBox
            // 
            resources.ApplyResources(this._categoryTextBox, "_categoryTextBox");
            this._categoryTextBox.Name = "_categoryTextBox";
            this._categoryTextBox.TextChanged += new System.EventHandler(this._locationTextBox_TextChanged);
            this._categoryTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._nameTextBox_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _nameTextBox
            // 
            resources.ApplyResources(this._nameTextBox, "_nameTextBox");
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.TextChanged += new System.EventHandler(this._nameTextBox_TextChanged);
            this._nameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._nameTextBox_Validating);
            // 
            // _descriptionTextBox
            // 
            resources.ApplyResources(this._descriptionTextBox, "_descriptionTextBox");
            this._descriptionTextBox.Name = "_descriptionTextBox";
            this._descriptionTextBox.TextChanged += new System.EventHandler(this._locationTextBox_TextChanged);
            // 
            // _failOnAnyCheckBox
            // 
            resources.ApplyResources(this._failOnAnyCheckBox, "_failOnAnyCheckBox");
            this._failOnAnyCheckBox.Name = "_failOnAnyCheckBox";
            this._failOnAnyCheckBox.UseVisualStyleBackColor = true;
            this._failOnAnyCheckBox.CheckedChanged += new System.EventHandler(this._failCheckBox_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _layoutPanel
            // 
            resources.ApplyResources(this._layoutPanel, "_layoutPanel");
            this._layoutPanel.Controls.Add(this.label3, 0, 2);
            this._layoutPanel.Controls.Add(this._failOnAnyCheckBox, 1, 3);
            this._layoutPanel.Controls.Add(this._descriptionTextBox, 1, 2);
            this._layoutPanel.Controls.Add(this._nameTextBox, 1, 0);
            this._layoutPanel.Controls.Add(this.label1, 0, 0);
            this._layoutPanel.Controls.Add(this.label2, 0, 1);
            this._layoutPanel.Controls.Add(this._categoryTextBox, 1, 1);
            this._layoutPanel.Name = "_layoutPanel";
            // 
            // AnalysisProfileProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._layoutPanel);
            this.Name = "AnalysisProfileProperties";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._layoutPanel.ResumeLayout(false);
            this._layoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private CheckBox _failCheckBox;
        private ErrorProvider _errorProvider;
        private TextBox _categoryTextBox;
        private Label label2;
        private Label label1;
        private TextBox _nameTextBox;
        private TextBox _descriptionTextBox;
        /// <summary>
        /// Check box bound to the inverse of AllowDetectorFailures in both UpdateProtocol and
        /// Apply.
        /// </summary>
        private CheckBox _failOnAnyCheckBox;
        private Label label3;
        private TableLayoutPanel _layoutPanel;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Schema

        private static class Schema
        {
            internal const string ContainerTitlePlaceHolder = "{0} - {1}";
        }
        #endregion
    }
}
