/*
 * Lets the user pick one signal group as the scoring location in a DetectorSettings object, shown
 * as a checked list of the application's signal groups. On load it fills the list and checks the
 * group named in the settings. Each later check writes the chosen group's name back to the
 * settings and notifies the task control that its data changed. The check handler keeps only one
 * item checked by unchecking the previously checked index.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.AnalysisProtocolSheet
{
    public partial class ScoringLocationControl : UserControl
    {
        private readonly IWorkspace _workspace;
        private readonly ITaskControl _taskControl;
        private readonly DetectorSettings _settings;
        /// <summary>
        /// True while Load fills the list, so that check events raised by this setup do not notify
        /// the task control.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// A value of -1 means no item has been checked yet.
        /// </summary>
        private int _lastCheckedIndex = -1;
        public ScoringLocationControl()
        {
            InitializeComponent();
        }

        public ScoringLocationControl(IWorkspace workspace, ref DetectorSettings settings, ITaskControl taskControl) : this()
        {
            _workspace = workspace;
            _settings = settings;
            _taskControl = taskControl;
        }

        private void ScoringLocationControl_Load(object sender, EventArgs e)
        {
            _isLoading = true;
            if (_workspace != null)
            {
                _scoringLocationsCheckedListBox.DataSource = _workspace.Application.SignalTypes.Groups.ToList();
                _scoringLocationsCheckedListBox.DisplayMember = "Label";
                if (_settings.ScoringLocationGroup != null)
                {
                    // The stored name is resolved to a group object and compared with each list
                    // item by Equals; if nothing matches, no item is checked.
                    ISignalGroup scoringGroup = _workspace.Application.SignalTypes.Groups.Find(_settings.ScoringLocationGroup);

                    for (int i = 0; i < _scoringLocationsCheckedListBox.Items.Count; i++)
                    {
                        if (_scoringLocationsCheckedListBox.Items[i].Equals(scoringGroup))
                        {
                            _scoringLocationsCheckedListBox.SetItemCheckState(i, CheckState.Checked);
                        }
                    }
                }
            }


            _isLoading = false;
        }

        private void scoringLocationsCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            //list box allows 1 item/location. uncheck previous
            if (e.Index != _lastCheckedIndex)
            {
                if (_lastCheckedIndex != -1)
                {
                    // This uncheck raises ItemCheck again for the old index, which equals
                    // _lastCheckedIndex, so that nested call only reaches UpdateStatus.
                    _scoringLocationsCheckedListBox.SetItemCheckState(_lastCheckedIndex, CheckState.Unchecked);
                }
                _lastCheckedIndex = e.Index;
                if (e.NewValue == CheckState.Checked)
                {
                    ISignalGroup item = (ISignalGroup)_scoringLocationsCheckedListBox.Items[e.Index];
                    _settings.ScoringLocationGroup = item.Name;
                }
            }

            UpdateStatus();
        }

        private void UpdateStatus()
        {
            if (_taskControl != null && !_isLoading)
                _taskControl.RaiseDataSourceChangedEvent();
        }
    }
}
