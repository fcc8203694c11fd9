/*
 * Provides the settings panel for the Marker Value report part. The user picks marker types from a
 * filterable, checkable list and sets the graph height, the value-axis high and low, and legend
 * visibility. The host assigns `DataSource` (a `PropertyBag`) and `Workspace` before the control
 * loads. On load, the list is filled and any saved values are copied from the bag into the
 * controls. Each edit raises `DataSourceChanged`, and `ITaskControl.Apply` writes the control
 * values back into the same bag. `_selectedInfos` holds the checked types apart from the list
 * view, so a selection survives a change of search text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Utilities = BraneRix.ComponentModel.Utilities;

namespace BraneRix.ReportingSheets
{
    using CommonStrings = BraneRix.CommonStrings.Strings;

    /// <summary>
    /// Summary description for MarkerValueSubReportEditor.
    /// </summary>
    public partial class MarkerValueSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        #region Schema

        /// <summary>
        /// Key names and default texts for the bag; `MarkerValueSubReport.LoadProperties` reads the
        /// same keys as literal strings, so renaming one here breaks the report.
        /// </summary>
        public class Schema
        {
            /// <summary>
            /// Written by `GetSelectedMarkerTypes` with a trailing separator, so two types give
            /// "first;second;". Readers split with `RemoveEmptyEntries` to drop the empty last
            /// piece.
            /// </summary>
            public const string MarkerTypes = "MarkerTypes"; //string (semi-colon separated eventtypes)
            
            public const string GraphHeight = "GraphHeight"; //int
            public const string AxisHigh = "AxisHigh"; //double
            public const string AxisLow = "AxisLow"; //double
            public const string ShowLegend = "ShowLegend"; //bool

            /// <summary>
            /// The defaults are texts for the boxes and match the report's own field defaults of
            /// 100, 100 and 0.
            /// </summary>
            public const string GraphHeightValue = "100";
            public const string AxisHighValue = "100";
            public const string AxisLowValue = "0";

          
        }

        #endregion

        private IWorkspace _workspace;
        private PropertyBag _properties = new PropertyBag();
        /// <summary>
        /// Is true only while `PopulateMarkerTypes` rebuilds the list. Any `ItemChecked` raised
        /// then is ignored, so the rebuild neither edits `_selectedInfos` nor raises
        /// `DataSourceChanged`.
        /// </summary>
        private bool _isInUpdate = false;
        /// <summary>
        /// Keeps the checked types in check order. Filtering clears and refills the list view, but
        /// this list is left as it is.
        /// </summary>
        private readonly List<IEventType> _selectedInfos = new List<IEventType>();
        public MarkerValueSubReportEditor()
        {
            InitializeComponent();
            // Setting these texts fires `TextChanged` before anyone can subscribe, so no
            // `DataSourceChanged` is raised here. `FillInSavedValues` later replaces them with
            // stored values.
            _graphHeightTextBox.Text = Schema.GraphHeightValue;
            _valueAxisHighTextBox.Text = Schema.AxisHighValue;
            _valueAxisLowTextBox.Text = Schema.AxisLowValue;
            _showLegendCheckBox.Checked = true;
        }

        /// <summary>
        /// Each change of the search text rebuilds the list from all workspace event types.
        /// </summary>
        private void _searchTextBox_TextChanged(object sender, EventArgs e)
        {
            PopulateMarkerTypes();
        }

        #region ITaskControl Members

        public bool HasInfo
        {
            get { return false; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get {return true;}
        }

        public bool CanClose
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }

        /// <summary>
        /// Never blocks closing.
        /// </summary>
        bool ITaskControl.Closing()
        {
            return true;
        }

        /// <summary>
        /// Only texts that parse are stored, and an unparsable box leaves the bag's earlier value
        /// in place. Any parsable height is stored here; the 11–1999 range is checked only in the
        /// `Validating` handler and in `FillInSavedValues`.
        /// </summary>
        void ITaskControl.Apply()
        {
            int graphHeight;
            if (Int32.TryParse(_graphHeightTextBox.Text, out graphHeight))
            {
                _properties[Schema.GraphHeight] = graphHeight;
            }

            double axisHigh;
            if (Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out axisHigh))
            {
                _properties[Schema.AxisHigh] = axisHigh;
            }

            double axisLow;
            if (Utilities.TryParseInvariant(_valueAxisLowTextBox.Text, out axisLow))
            {
                _properties[Schema.AxisLow] = axisLow;
            }
          
            // The legend flag and the marker list are written on every apply. With nothing
            // checked, the list is stored as an empty string.
            _properties[Schema.ShowLegend] = _showLegendCheckBox.Checked;

            _properties[Schema.MarkerTypes] = GetSelectedMarkerTypes();
        }

        /// <summary>
        /// Builds the string from `_selectedInfos`, not from the visible items, so types hidden by
        /// the current filter are kept.
        /// </summary>
        private string GetSelectedMarkerTypes()
        {
            StringBuilder builder = new StringBuilder();
            foreach (IEventType eventType in _selectedInfos)
            {
                builder.Append(eventType.Type.ToString());
                builder.Append(';');
            }
            return builder.ToString();
        }

        public object DataSource
        {
            get
            {
                return _properties;
            }
            set
            {
                // A value that is not a `PropertyBag`, null included, is ignored and the current
                // bag stays. Apply writes into the bag the host passed in.
                if (value is PropertyBag)
                {
                    _properties = value as PropertyBag;
                }
            }
        }

        public IWorkspace Workspace
        {
            get { return this._workspace; }
            set { this._workspace = value; }
        }

        /// <summary>
        /// Raised on every edit rather than on Apply, so the host hears of changes that are not yet
        /// in the bag.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler DataSourceChanged;

        #endregion

        /// <summary>
        /// Does nothing without a workspace, so `Workspace` must be set before the control loads.
        /// The list is filled first; `FillInSavedValues` then fills it again if it restored
        /// selections, so the checks appear.
        /// </summary>
        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                SuspendLayout();
                PopulateMarkerTypes();
                ResumeLayout();

                FillInSavedValues();
            }
        }

        /// <summary>
        /// `Items.Clear` runs even with no workspace, leaving the list empty.
        /// </summary>
        private void PopulateMarkerTypes()
        {
            _markersListView.SuspendLayout();
            _isInUpdate = true;
            _markersListView.Items.Clear();

            if (_workspace != null)
            {
                foreach (IEventType info in _workspace.Application.Events.Types)
                {
                    if (!string.IsNullOrEmpty(_searchTextBox.Text))
                    {
                        // Case-insensitive substring match on the label or the type text. For
                        // example, search text "ar" matches a label containing "AR" or "Ar".
                        if (info.Properties.Label.ToLower().Contains(_searchTextBox.Text.ToLower()) || info.Type.ToString().ToLower().Contains(_searchTextBox.Text.ToLower()))
                        {
                            AddToListView(info);
                        }
                    }
                    else
                    {
                        AddToListView(info);
                    }
                }
            }
            _isInUpdate = false;
            _markersListView.ResumeLayout();
        }

        private void AddToListView(IEventType info)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.Text = info.Properties.Label;
            lvi.SubItems.Add(info.Type.ToString());
            // `Tag` keeps the event type so `ItemChecked` can update `_selectedInfos` from the
            // item.
            lvi.Tag = info;
            if (_selectedInfos.Contains(info))
            {
                lvi.Checked = true;
            }
            _markersListView.Items.Add(lvi);
        }

        /// <summary>
        /// Each value is applied only if the bag holds it with the expected type; otherwise the
        /// control keeps its default. A stored height outside 11–1999, such as 2000, is ignored.
        /// </summary>
        private void FillInSavedValues()
        {
            if (_properties.ValueExists(Schema.ShowLegend, typeof(bool)))
            {
                _showLegendCheckBox.Checked = (bool)_properties[Schema.ShowLegend];
            }

            if (_properties.ValueExists(Schema.GraphHeight, typeof(int)))
            {
                int graphHeight = (int)_properties[Schema.GraphHeight];
                if (graphHeight > 10 && graphHeight < 2000)
                {
                    _graphHeightTextBox.Text = graphHeight.ToString();
                }
            }

            if (_properties.ValueExists(Schema.AxisHigh, typeof(double)))
            {
                double axisHigh = (double)_properties[Schema.AxisHigh];
                _valueAxisHighTextBox.Text = axisHigh.ToString();
            }

            if (_properties.ValueExists(Schema.AxisLow, typeof(double)))
            {
                double axisLow = (double)_properties[Schema.AxisLow];
                _valueAxisLowTextBox.Text = axisLow.ToString();
            }

            if (_properties.ValueExists(Schema.MarkerTypes, typeof(string)))
            {
                string markerTypeString = (string)_properties[Schema.MarkerTypes];
                // Types that the workspace does not return are skipped, so they drop out of the
                // selection at the next Apply.
                string[] types = markerTypeString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string type in types)
                {
                    IEventType eventType = _workspace.Application.Events.Types[MarkerType.Parse(type)];
                    if (eventType != null)
                    {
                        _selectedInfos.Add(eventType);
                    }
                }
                if (_selectedInfos.Count > 0)
                {
                    PopulateMarkerTypes();
                }
            }
        }

        /// <summary>
        /// Accepts 11 to 1999, since both bounds are exclusive. Cancelling keeps focus in the box.
        /// `_errorProvider.Clear` removes the error marks on every box, not just this one.
        /// </summary>
        private void _graphHeightTextBox_Validating(object sender, CancelEventArgs e)
        {
            int graphHeight;
            if (Int32.TryParse(_graphHeightTextBox.Text, out graphHeight))
            {
                if (graphHeight > 10 && graphHeight < 2000)
                {
                    _errorProvider.Clear();
                }
                else
                {
                    _errorProvider.SetError(_graphHeightTextBox, string.Format(CommonStrings.ValueRangeError, 10, 2000));
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_graphHeightTextBox, CommonStrings.InvalidValue);
                e.Cancel = true;
            }
        }

        private void _markersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!_isInUpdate)
            {
                if (e.Item.Checked)
                {
                    // The check against `_selectedInfos` keeps a type from being listed twice if
                    // its item is checked again.
                    if (!_selectedInfos.Contains(e.Item.Tag as IEventType))
                    {
                        _selectedInfos.Add(e.Item.Tag as IEventType);
                    }
                }
                else
                {
                    _selectedInfos.Remove(e.Item.Tag as IEventType);
                }
                RaiseDataSourceChangedEvent();
            }
        }

        private void _showLegendCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _valueAxisHighTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _graphHeightTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Only checks that the text parses; it does not compare the high value with the low one.
        /// </summary>
        private void _valueAxisHighTextBox_Validating(object sender, CancelEventArgs e)
        {
            double axisHigh;
            if (Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out axisHigh))
            {
                _errorProvider.Clear();
            }
            else
            {
                _errorProvider.SetError(_valueAxisHighTextBox, CommonStrings.InvalidValue);
                e.Cancel = true;
            }
        }
    
        private void _valueAxisLowTextBox_Validating(object sender, CancelEventArgs e)
        {
            double axisValue;
            if (Utilities.TryParseInvariant(_valueAxisLowTextBox.Text, out axisValue))
            {
                _errorProvider.Clear();
            }
            else
            {
                _errorProvider.SetError(_valueAxisLowTextBox, CommonStrings.InvalidValue);
                e.Cancel = true;
            }
        }

        private void _valueAxisLowTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }     
    }
}
