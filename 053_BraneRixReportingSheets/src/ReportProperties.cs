/*
 * Shows and edits a report's name and category inside a task pane, writing the values back to the
 * ReportEditorSheet the control was built with. Typing in either box runs the same TextChanged
 * handler. That handler copies the name text into the sheet and its report description at once,
 * raises NameChanged and retitles a parent TaskPaneContainer. Leaving the name box runs a
 * validation against the workspace's report manager. Apply copies both values again but skips an
 * empty name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.ReportingSheets.Properties;

namespace BraneRix.ReportingSheets
{
    public partial class ReportProperties : UserControl, ITaskPaneActions, ITaskControl
    {
        #region Members

        /// <summary>
        /// Name the report had when the control was built. Validation only looks for a clash when
        /// the typed name differs from it, ignoring case, so keeping the original name passes.
        /// </summary>
        readonly string _originalName = string.Empty;
        private readonly ReportEditorSheet _sheet;
        private IWorkspace _workspace;

        #endregion

        public ReportProperties( ReportEditorSheet sheet )
            : base()
        {
            InitializeComponent();
            _sheet = sheet;

            // A null sheet or null description leaves both boxes and the original name empty.
            if( _sheet != null && _sheet.ReportDescription != null )
            {
                _originalName = _sheet.ReportDescription.Name;
                _nameTextBox.Text = _sheet.ReportDescription.Name;
                _categoryTextBox.Text = _sheet.ReportDescription.Category;
            }
        }

        #region ITaskPaneActions Members

        public event EventHandler NameChanged;

        public bool NameReadOnly

        {
            get{return _nameTextBox.ReadOnly;}
            set{_nameTextBox.ReadOnly = value;}
        }

        public string ReportName
        {
            get{return _nameTextBox.Text;}
        }

        bool ITaskControl.Closing()
        {
            return false;
        }

        void ITaskControl.Apply()
        {
            // An empty name box leaves the stored name unchanged, while the category is copied
            // even when it is empty.
            if( string.IsNullOrEmpty( _nameTextBox.Text ) == false )
                _sheet.ReportDescription.Name = _nameTextBox.Text;

            _sheet.ReportDescription.Category = _categoryTextBox.Text;
        }

        public bool CanClose
        {
            get{return false;}
        }

        public bool HasInfo
        {
            get{return false;}
        }

        public int HelpID
        {
            get{return 0;}
        }

        public bool ShowNumber
        {
            get{return true;}
        }

        public bool CanCollapse
        {
            get{return true;}
        }

        #endregion

        #region ITaskControl Members

        public event EventHandler DataSourceChanged;

        public object DataSource
        {
            get{return null;}

            set
            {
            }
        }

        public IWorkspace Workspace
        {
            get{return _workspace;}
            set{_workspace = value;}
        }

        public void RaiseDataSourceChangedEvent()
        {
            if( DataSourceChanged != null )
                DataSourceChanged( this, EventArgs.Empty );
        }

        #endregion

        /// <summary>
        /// Both text boxes share this handler, so a category edit also pushes the current name text
        /// to the sheet and retitles the pane.
        /// </summary>
        private void _nameTextBox_TextChanged( object sender, EventArgs e )
        {
            _errorProvider.Clear();
            if( _sheet != null )
            {
                _sheet.Name = _nameTextBox.Text;
                if( _sheet.ReportDescription != null )
                    _sheet.ReportDescription.Name = _nameTextBox.Text;
            }
            if( NameChanged != null )
                NameChanged( this, EventArgs.Empty );

            UI.Forms.TaskPaneContainer taskPaneContainer = this.Parent as UI.Forms.TaskPaneContainer;

            if( taskPaneContainer != null )
            {
                taskPaneContainer.Title = string.Format( Resources.TitleHolder, CommonStrings.Strings.ReportProperties, _nameTextBox.Text );

                taskPaneContainer.Invalidate();
            }
        }

        /// <summary>
        /// Checks the name and category as a pair. With no workspace set there is nothing to check
        /// against, so the name counts as free.
        /// </summary>
        private bool ReportNameUsed()
        {
            if( _workspace == null )
                return false;

            return _workspace.Application.ReportManager.ReportExists( _nameTextBox.Text, _categoryTextBox.Text );
        }

        private void _nameTextBox_Validating( object sender, CancelEventArgs e )
        {
            // Example: with original name "Sales", typing "sales" compares equal and skips the
            // lookup. Typing "Sales Q2" is looked up; if that name is taken in the current
            // category, the error icon is set and Cancel keeps focus in the box.
            if( string.Compare( _originalName, _nameTextBox.Text, StringComparison.CurrentCultureIgnoreCase ) != 0 )
            {
                if( ReportNameUsed() == true )
                {
                    _errorProvider.SetError( _nameTextBox, CommonStrings.Strings.NameAlreadyUsed );
                    e.Cancel = true;
                    return;
                }
            }

            _errorProvider.Clear();
        }
    }
}
