/*
 * Edits ManualPositionDetectorSettings through a grid of numeric text boxes and an upright
 * checkbox. Setting DataSource copies the settings into the controls. Reading DataSource or
 * calling Apply copies the parsed text back into that same settings object. Text edits and
 * checkbox changes raise DataSourceChanged through a privately held handler.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
    public partial class ManualPositionDetectorSettingsPage : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Null until DataSource is given a ManualPositionDetectorSettings; Apply and UpdateUI both
        /// do nothing while it is null.
        /// </summary>
        ManualPositionDetectorSettings task;

        IWorkspace workspace;

        EventHandler taskChanged;

        public ManualPositionDetectorSettingsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds and removes handlers on taskChanged, which RaiseDataSourceChangedEvent invokes.
        /// </summary>
        public event EventHandler DataSourceChanged
        {
            add { taskChanged += value; }
            remove { taskChanged -= value; }
        }

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Text that fails to parse leaves the existing value in place: with "2450" in the left-low
        /// box, LeftLowValue becomes 2450; with "abc", it keeps its old value. The checkbox is
        /// copied unconditionally because it always holds a value.
        /// </summary>
        public void Apply()
        {
            if (task == null)
                return;

            double newValue;

            if (Utilities.TryParseInvariant(leftLowValueTextBox.Text, out newValue))
                task.LeftLowValue = newValue;

            if (Utilities.TryParseInvariant(leftHighValueTextBox.Text, out newValue))
                task.LeftHighValue = newValue;

            if (Utilities.TryParseInvariant(rightLowValueTextBox.Text, out newValue))
                task.RightLowValue = newValue;

            if (Utilities.TryParseInvariant(rightHighValueTextBox.Text, out newValue))
                task.RightHighValue = newValue;

            if (Utilities.TryParseInvariant(supineLowValueTextBox.Text, out newValue))
                task.SupineLowValue = newValue;

            if (Utilities.TryParseInvariant(supineHighValueTextBox.Text, out newValue))
                task.SupineHighValue = newValue;

            if (Utilities.TryParseInvariant(proneLowValueTextBox.Text, out newValue))
                task.ProneLowValue = newValue;

            if (Utilities.TryParseInvariant(proneHighValueTextBox.Text, out newValue))
                task.ProneHighValue = newValue;

            task.ScoreUpright = scoreUprightCheckBox.Checked;

            if (Utilities.TryParseInvariant(uprightLowValueTextBox.Text, out newValue))
                task.UprightLowValue = newValue;

            if (Utilities.TryParseInvariant(uprightHighValueTextBox.Text, out newValue))
                task.UprightHighValue = newValue;
        }

        public object DataSource
        {
            // Reading the property has a side effect: it first pushes the current control text
            // into the settings, then returns that same object.
            get
            {
                this.Apply();
                return task;
            }
            set
            {
                // The as cast yields null for any other type, in which case UpdateUI leaves the
                // controls showing whatever they held before.
                this.task = value as ManualPositionDetectorSettings;
                UpdateUI();
            }
        }

        public IWorkspace Workspace
        {
            get
            {
                return workspace;
            }
            set
            {
                this.workspace = value;
            }
        }

        public void RaiseDataSourceChangedEvent()
        {
            if (taskChanged != null)
                taskChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// A Text or Checked assignment that changes a control fires its change handler, so filling
        /// the page raises DataSourceChanged once per control that changes.
        /// </summary>
        private void UpdateUI()
        {
            if (task != null)
            {
                leftLowValueTextBox.Text = task.LeftLowValue.ToString();
                leftHighValueTextBox.Text = task.LeftHighValue.ToString();
                rightLowValueTextBox.Text = task.RightLowValue.ToString();
                rightHighValueTextBox.Text = task.RightHighValue.ToString();
                supineLowValueTextBox.Text = task.SupineLowValue.ToString();
                supineHighValueTextBox.Text = task.SupineHighValue.ToString();
                proneLowValueTextBox.Text = task.ProneLowValue.ToString();
                proneHighValueTextBox.Text = task.ProneHighValue.ToString();
                scoreUprightCheckBox.Checked = task.ScoreUpright;
                uprightLowValueTextBox.Text = task.UprightLowValue.ToString();
                uprightHighValueTextBox.Text = task.UprightHighValue.ToString();
            }
        }

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return true; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }

        /// <summary>
        /// Keeps the upright bounds editable only while upright scoring is checked, then reports
        /// the change the same way a text edit does.
        /// </summary>
        private void ScoreUpright_Changed(object sender, EventArgs e)
        {
            uprightHighValueTextBox.Enabled = scoreUprightCheckBox.Checked;
            uprightLowValueTextBox.Enabled = scoreUprightCheckBox.Checked;

            this.RaiseDataSourceChangedEvent();
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.RaiseDataSourceChangedEvent();
        }
    }
}
