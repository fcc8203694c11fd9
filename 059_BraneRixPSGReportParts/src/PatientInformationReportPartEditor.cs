using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.PSGReportParts
{
    public partial class PatientInformationReportPartEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Holds the property bag keys, so the editor reads and writes the same key.
        /// </summary>
        private static class Schema
        {
            internal const String LastNameFirst = "LastNameFirst";
        }

        private PropertyBag _properties;
        private IWorkspace _workspace;

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientInformationReportPartEditor"/> class.
        /// </summary>
        public PatientInformationReportPartEditor()
        {
            InitializeComponent();
            _properties = new PropertyBag();
            // Default so a freshly created bag always holds a Boolean for this key, even before
            // any Apply.
            _properties[Schema.LastNameFirst] = false;
        }

        #region IWorkAreaControl Members

        /// <summary>
        /// Gets a value indicating whether this instance can close.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This is unique to normal workspaces.
        /// </remarks>
        public Boolean CanClose
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether [has info].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [has info]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This is unique to normal workspaces. Normal workspaces do not have info.
        /// </remarks>
        public Boolean HasInfo
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the help ID.
        /// </summary>
        /// <value>
        /// The help ID.
        /// </value>
        public Int32 HelpID
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets a value indicating whether [show number].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show number]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This is not necessary for normal workspaces.
        /// </remarks>
        public Boolean ShowNumber
        {
            get { return true; }
        }

        #endregion

        #region ITaskWorkspace Members

        /// <summary>
        /// Gets a value indicating whether this instance can collapse.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can collapse; otherwise, <c>false</c>.
        /// </value>
        public Boolean CanCollapse
        {
            get { return true; }
        }

        /// <summary>
        /// Occurs when [data source changed].
        /// </summary>
        public event EventHandler DataSourceChanged;
     
        Boolean ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            // The checkbox value reaches the bag only here. Until Apply runs, the bag keeps its
            // previous value even though DataSourceChanged has already fired.
            _properties[Schema.LastNameFirst] = _lastNameFirstCheckBox.Checked;
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>
        /// The data source.
        /// </value>
        public Object DataSource
        {
            get
            {
                // Returns the live bag, not a copy, so callers see later Apply writes.
                return _properties;
            }
            set
            {
                // Null or any other type is ignored and the current bag is kept, so the getter
                // never returns null.
                if (value is PropertyBag)
                {
                    _properties = value as PropertyBag;
                }
            }
        }

        /// <summary>
        /// Gets or sets the workspace.
        /// </summary>
        /// <value>
        /// The workspace.
        /// </value>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Raises the data source changed event.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Runs on Load, so DataSource must be set before the control is shown for the stored value
        /// to appear.
        /// </summary>
        private void PlaceHolderEditor_Load(object sender, EventArgs e)
        {
            // A bag supplied through DataSource may lack the key or hold a different type. In that
            // case the box falls back to unchecked rather than throwing on the cast.
            if (_properties.ValueExists(Schema.LastNameFirst, typeof(Boolean)))
            {
                _lastNameFirstCheckBox.Checked = (Boolean)_properties[Schema.LastNameFirst];
            }
            else
            {
                _lastNameFirstCheckBox.Checked = false;
            }
        }

        private void _lastNameFirstCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Fires on every toggle, including the one set during Load, telling the host that
            // settings have changed. The bag itself is not updated until Apply.
            RaiseDataSourceChangedEvent();
        }
    }
}
