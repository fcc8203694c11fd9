using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.AnalysisProtocolSheet
{
    /// <summary>
    /// The base properties control for <see cref="IAnalysisProtocol"/>objects.
    /// </summary>
    public partial class AnalysisProfileProperties : UserControl, ITaskPaneActions, ITaskControl
    {
        private IAnalysisProtocol _protocol;
        private IWorkspace _workspace;
        private string _oldName;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisProfileProperties"/> class with the specified protocol.
        /// </summary>
        /// <param name="protocol">The protocol to show properties for.</param>
        public AnalysisProfileProperties(IAnalysisProtocol protocol)
        {
            _oldName = string.Empty;  
            InitializeComponent();

            _protocol = protocol;
            // The name at load time is kept so validation can accept the unchanged name without
            // reporting it as a duplicate of the protocol itself.
            _oldName = _protocol.Info.Name;
            _txtName.Text = _protocol.Info.Name;
            _txtDescription.Text = _protocol.Description;
            _txtCategory.Text = _protocol.Category;
            // The checkbox is inverted: checked means detector failures are not allowed. Apply
            // reverses it the same way, so both lines must change together.
            _chkAdvancedMenus.Checked = !_protocol.AllowDetectorFailures;
            // Subject wins over recording when both IDs are set, so a protocol carrying both shows
            // as subject-associated.
            if (!string.IsNullOrEmpty(_protocol.Info.SubjectID))
                _radAssociateSubject.Checked = true;
            else if (!string.IsNullOrEmpty(_protocol.Info.RecordingID))
                _radAssociateRecording.Checked = true;
            else
                _radNoAssociation.Checked = true;
        }

        /// <summary>
        /// Occurs when <see cref="IComponentModelInfo.Name"/> has been changed to point to a new name.
        /// </summary>
        public event EventHandler NameChanged;

        /// <summary>
        /// Gets or sets a value indicating whether the component’s name
        /// can be changed.
        /// </summary>
        public bool NameReadOnly
        {
            get { return _txtName.ReadOnly; }
            set { _txtName.ReadOnly = value; }
        }

        /// <summary>
        /// Gets the profile name text.
        /// </summary>
        public string ProtocolName { get { return _txtName.Text; } }

        bool ITaskControl.Closing() { return false; }

        /// <summary>
        /// Applies the changes to the protocol.
        /// </summary>
        void ITaskControl.Apply()
        {
            // An empty name box leaves the existing name untouched instead of blanking it.
            if(!string.IsNullOrEmpty(_txtName.Text))
                _protocol.Info.Name = _txtName.Text;
            _protocol.Description = _txtDescription.Text;
            _protocol.Category = _txtCategory.Text;
            _protocol.AllowDetectorFailures = !_chkAdvancedMenus.Checked;
            if(_radNoAssociation.Checked)
            {
                _protocol.Info.SubjectID = string.Empty;
                _protocol.Info.RecordingID = string.Empty;
            }
            else if(_radAssociateRecording.Checked && (_workspace != null) && _workspace.IsLoaded)
            {
                _protocol.Info.SubjectID = string.Empty;
                // Needs a workspace with a loaded recording; the Workspace setter disables these
                // two options when none is loaded.
                _protocol.Info.RecordingID = _workspace.Recording.Info.RecID;
            }
            else if(_radAssociateSubject.Checked && (_workspace != null) && _workspace.IsLoaded)
            {
                // Stores the subject ID of the current recording, and clears the recording ID so
                // only one association is kept.
                _protocol.Info.SubjectID = _workspace.Recording.Info.SubjectInfo.ID;
                _protocol.Info.RecordingID = string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control can be closed.
        /// </summary>
        public bool CanClose
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the user interface has any extra information.
        /// </summary>
        public bool HasInfo { get { return false; } }

        /// <summary>
        /// Gets an ID that identifies a help topic.
        /// </summary>
        public int HelpID { get { return 0; } }

        /// <summary>
        /// Gets or sets the object that is managed by this component.
        /// </summary>
        public object DataSource { get { return null; } set { } }

        /// <summary>
        /// Gets or sets the workspace associated with this item
        /// </summary>
        public IWorkspace Workspace
        {
            set
            {

                _workspace = value;
                // A null or unloaded workspace disables the recording and subject options, leaving
                // only no association selectable.
                if ((_workspace == null) || (!_workspace.IsLoaded))
                {
                    _radAssociateRecording.Enabled = false;
                    _radAssociateSubject.Enabled = false;
                }
                else
                {
                    _radAssociateRecording.Enabled = true;
                    _radAssociateSubject.Enabled = true;
                }
            }
            get
            {
                return _workspace;
            }
        }

        /// <summary>
        /// Occurs when <see cref="DataSource"/> has been changed to point to a new object.
        /// </summary>
        public event EventHandler DataSourceChanged;

        /// <summary>
        /// Raises the <see cref="DataSourceChanged"/> event.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        #region Private Event Members

        private void _txtName_TextChanged(object sender, EventArgs e)
        {
            _errorProvider.Clear();
            // The protocol name is written on every keystroke, before validation runs, so a
            // duplicate name reaches the protocol until Validating cancels focus loss.
            _protocol.Info.Name = _txtName.Text;
            if (NameChanged != null)
            {
                NameChanged(this, EventArgs.Empty);
            }

            // update title, if used
            TaskPaneContainer container = this.Parent as TaskPaneContainer;
            if (container != null)
            {
                // Title takes the form "<sheet title> - <protocol name>" and is only set when the
                // parent is a TaskPaneContainer.
                container.Title= String.Format("{0} - {1}", Resources.AnalysisProtocolSheet, _protocol.Info.Name);
                container.Invalidate();
            }
        }

        private bool IsNameUsed()
        {
            if (_workspace != null)
            {
                // Each other protocol name is compared against the trimmed text, case-insensitively;
                // the protocol's own entry is skipped.
                foreach (IAnalysisProtocol protocol in _workspace.AnalysisProtocols.List())
                {
                    if (protocol != _protocol && string.Compare(protocol.Info.Name, _txtName.Text.Trim(), StringComparison.CurrentCultureIgnoreCase) == 0)
                       return true;
                }
            }
            return false;
        }

        private void _txtDescription_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
            // Description, category, checkbox and radio changes also raise NameChanged, so
            // listeners refresh on any edit, not only renames.
            if (NameChanged != null)
            {
                NameChanged(this, EventArgs.Empty);
            }
        }

        private void _chkAllowFailures_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
            if (NameChanged != null)
            {
                NameChanged(this, EventArgs.Empty);
            }
        }

        private void _radRecording_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
            if (NameChanged != null)
            {
                NameChanged(this, EventArgs.Empty);
            }
        }

        private void _txtName_Validating(object sender, CancelEventArgs e)
        {
            // Only a name that differs from the loaded name, ignoring case, is checked for
            // duplicates; renaming "Sleep" to "SLEEP" passes. This handler is also wired to the
            // category box, where it still checks the name text.
            if((string.Compare(_oldName, _txtName.Text, StringComparison.CurrentCultureIgnoreCase) != 0) && IsNameUsed())
            {
                _errorProvider.SetError(_txtName, Resources.YouHaveEnteredADuplicateName);
                // Cancelling keeps focus in the box until the duplicate is resolved.
                e.Cancel = true;
            }
            else
            {
                _errorProvider.Clear();
            }
        }

        #endregion

    }

}
