using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Detectors.Position;
using Lorvitor.SystemUtilities;

namespace Lorvitor.DetectorUI.Position
{
    /// <summary>
    /// User interface for manual position detector.
    /// </summary>
    public partial class ManualPositionDetectorSettingsPage : UserControl, ITaskControl, ITaskPaneActions
    {
        private ManualPositionDetectorSettings _settings;
        private IWorkspace _workspace;
        private EventHandler _dataSourceChangedEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualPositionDetectorSettingsPage"/> class.
        /// </summary>
        public ManualPositionDetectorSettingsPage()
        {
            InitializeComponent();
        }

        #region ITaskControl Members

        /// <summary>
        /// Occurs when [data source changed].
        /// </summary>
        public event EventHandler DataSourceChanged
        {
            add { _dataSourceChangedEvent += value; }
            remove { _dataSourceChangedEvent -= value; }
        }

        /// <summary>
        /// Closings this instance.
        /// </summary>
        /// <returns></returns>
        public bool Closing()
        {
            // The page never blocks closing; unparsed text is simply not applied.
            return true;
        }

        /// <summary>
        /// Applies this instance.
        /// </summary>
        public void Apply()
        {
            // With no settings bound there is nothing to write back, so typed values are dropped.
            if (_settings == null)
            {
                return;
            }

            double value;

            // A box whose text does not parse leaves its stored limit unchanged. No
            // lower-versus-upper ordering is checked, so a lower limit above the upper one is
            // stored as typed.
            if (DoubleUtils.TryParseInvariant(leftLower.Text, out value))
            {
                _settings.LeftLowValue = value;
            }

            if (DoubleUtils.TryParseInvariant(leftHigher.Text, out value))
            {
                _settings.LeftHighValue = value;
            }

            if (DoubleUtils.TryParseInvariant(rightLower.Text, out value))
            {
                _settings.RightLowValue = value;
            }

            if (DoubleUtils.TryParseInvariant(rightHigher.Text, out value))
            {
                _settings.RightHighValue = value;
            }

            if (DoubleUtils.TryParseInvariant(supineLower.Text, out value))
            {
                _settings.SupineLowValue = value;
            }

            if (DoubleUtils.TryParseInvariant(supineHigher.Text, out value))
            {
                _settings.SupineHighValue = value;
            }

            if (DoubleUtils.TryParseInvariant(proneLower.Text, out value))
            {
                _settings.ProneLowValue = value;
            }

            if (DoubleUtils.TryParseInvariant(proneHigher.Text, out value))
            {
                _settings.ProneHighValue = value;
            }

            // The upright flag and both upright limits are stored even when scoring is off; the
            // check box only decides whether the limits are used and editable.
            _settings.ScoreUpright = UprightCheckBox.Checked;
            if (DoubleUtils.TryParseInvariant(UprightLowerTextBox.Text, out value))
            {
                _settings.UprightLowValue = value;
            }

            if (DoubleUtils.TryParseInvariant(UprightHigherTextBox.Text, out value))
            {
                _settings.UprightHighValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public object DataSource
        {
            get
            {
                // Reading the data source first commits whatever is typed in the boxes, so callers
                // always get settings that reflect the current edits.
                Apply();
                return _settings;
            }
            set
            {
                // Anything that is not a ManualPositionDetectorSettings becomes null, and the
                // boxes then keep their previous text.
                _settings = value as ManualPositionDetectorSettings;
                // Each Text assignment in UpdateUI fires TextChanged, so loading settings raises
                // DataSourceChanged once per box that changes.
                UpdateUI();
            }
        }

        /// <summary>
        /// Gets or sets the workspace.
        /// </summary>
        /// <value>The workspace.</value>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        /// <summary>
        /// Raises the data source changed event.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            // The explicit add/remove accessors keep handlers in this field, and it stays null
            // until someone subscribes, so the check avoids a null invocation.
            if (_dataSourceChangedEvent != null)
            {
                _dataSourceChangedEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Copies every stored limit into its box. With no settings bound, the boxes keep whatever
        /// they already show.
        /// </summary>
        private void UpdateUI()
        {
            if (_settings != null)
            {
                leftLower.Text = _settings.LeftLowValue.ToString();
                leftHigher.Text = _settings.LeftHighValue.ToString();

                rightLower.Text = _settings.RightLowValue.ToString();
                rightHigher.Text = _settings.RightHighValue.ToString();

                supineLower.Text = _settings.SupineLowValue.ToString();
                supineHigher.Text = _settings.SupineHighValue.ToString();

                proneLower.Text = _settings.ProneLowValue.ToString();
                proneHigher.Text = _settings.ProneHighValue.ToString();

                UprightCheckBox.Checked = _settings.ScoreUpright;
                UprightLowerTextBox.Text = _settings.UprightLowValue.ToString();
                UprightHigherTextBox.Text = _settings.UprightHighValue.ToString();
            }
        }

        #endregion

        #region ITaskPaneActions Members

        /// <summary>
        /// Gets a value indicating whether this instance can close.
        /// </summary>
        /// <value><c>true</c> if this instance can close; otherwise, <c>false</c>.</value>
        public bool CanClose
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has info.
        /// </summary>
        /// <value><c>true</c> if this instance has info; otherwise, <c>false</c>.</value>
        public bool HasInfo
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the help ID.
        /// </summary>
        /// <value>The help ID.</value>
        public int HelpID
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets a value indicating whether [show number].
        /// </summary>
        /// <value><c>true</c> if [show number]; otherwise, <c>false</c>.</value>
        public bool ShowNumber
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can collapse.
        /// </summary>
        /// <value><c>true</c> if this instance can collapse; otherwise, <c>false</c>.</value>
        public bool CanCollapse
        {
            get { return true; }
        }

        /// <summary>
        /// The upright limit boxes are editable only while upright scoring is on, and toggling
        /// counts as an edit.
        /// </summary>
        private void UprightCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UprightHigherTextBox.Enabled = UprightCheckBox.Checked;
            UprightLowerTextBox.Enabled = UprightCheckBox.Checked;

            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Shared TextChanged handler for all eight position limit boxes and both upright limit
        /// boxes. Any keystroke counts as an edit, whether or not the text parses.
        /// </summary>
        private void InputWindowControl_Changed(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        #endregion
    }
}
