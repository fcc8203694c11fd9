using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ReportingSheets.Subreports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using System.IO;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// A user control that allows the user to choose what to show in the Signal Overview sub-report.
    /// </summary>
    public partial class SignalOverviewSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        private IWorkspace _workspace;
        private PropertyBag _properties = new PropertyBag();
        private ListViewItem _selectedItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalOverviewSubReportEditor"/> class.
        /// </summary>
        public SignalOverviewSubReportEditor()
        {
            InitializeComponent();
            // Widened after InitializeComponent so the resource-applied width is the base; setting
            // it earlier would be overwritten.
            splitButton1.Width += 15;
            // The light/dark indicator entry stays hidden, so users cannot add a
            // LightDarkIndicator graph from the menu.
            nightTimeIndicatorToolStripMenuItem.Visible = false;
            // Overrides the resource text for this item with the shared localized string.
            positionToolStripMenuItem.Text = Strings.PositionGraph;
        }

        /// <summary>
        /// Gets a value indicating whether the task control can be closed.
        /// </summary>
        public bool CanClose
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the task control has AcceptButton functionality.
        /// </summary>
        /// <value>True if has accept button functionality, otherwise false.</value>
        public bool HasInfo
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the help ID.
        /// </summary>
        public int HelpID
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the title of the pane should display a numeric index.
        /// </summary>
        /// <value><c>true</c> if display number; otherwise, <c>false</c>.</value>
        public bool ShowNumber
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this task pane can be collapsed/expanded.
        /// </summary>
        public bool CanCollapse
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Occurs when the data source for the control changes due to editing within the task control.
        /// </summary>
        public event EventHandler DataSourceChanged;

        #region ITaskControl Implementation
        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            // Pull the open property control's edits into the selected entry first, or the last
            // unapplied changes would be missing from the saved XML.
            ApplySelectedItem();

            StringWriter sw = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            // The root and element names must match what the Load handler and the report read
            // back: a "TrendOverview" root with one "Graph" child per entry.
            writer.WriteStartElement("TrendOverview");

            // List order is saved as graph order, so move up/down directly changes the report
            // layout.
            foreach (ListViewItem item in _graphsListView.Items)
            {
                // Items without a GraphEntry tag are skipped rather than written as empty Graph
                // elements.
                if (item.Tag is GraphEntry)
                {
                    GraphEntry graphEntry = (GraphEntry)item.Tag;

                    // This fragment is expected to carry the "Properties" element the Load handler
                    // looks for.
                    string properties = graphEntry.Properties.ToXml();

                    writer.WriteStartElement("Graph");
                    writer.WriteElementString("Type", graphEntry.Type.ToString());
                    // Written raw, so the fragment must already be well-formed XML or the stored
                    // document will not load.
                    writer.WriteRaw(properties);
                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();

            // Stored under the same key the Load handler checks; the bag is the shared data
            // source, so the caller sees the update.
            _properties["TrendOverview"] = sw.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public object DataSource
        {
            get
            {
                return _properties;
            }
            set
            {
                // Values of any other type, including null, are ignored and the current bag is
                // kept.
                if (value is PropertyBag)
                {
                    _properties = value as PropertyBag;
                }
            }
        }

        /// <summary>
        /// Gets or sets the workspace that this task control works with.
        /// </summary>
        /// <value>The workspace.</value>
        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            set
            {
                _workspace = value;
            }
        }
        #endregion

        /// <summary>
        /// Raise the DataSourceChanged event.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the Load event of the SignalOverviewSubReportEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            // Nothing is loaded until a workspace is set and a string value exists, so DataSource
            // and Workspace must be assigned before the control loads.
            if (_workspace is object && _properties is object && _properties.ValueExists("TrendOverview", typeof(string)))
            {
                XmlDocument doc = new XmlDocument();
                // No resolver, so external entities or DTDs in the stored XML are never fetched.
                doc.XmlResolver = null;
                doc.LoadXml((string)_properties["TrendOverview"]);

                if (doc.DocumentElement != null && doc.DocumentElement.ChildNodes.Count > 0)
                {
                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        // Nodes lacking a Type or Properties child are skipped silently.
                        if (node["Type"] is object && node["Properties"] is object)
                        {
                            // A bad entry, such as an unknown type name, is dropped on its own and
                            // the remaining graphs still load.
                            try
                            {
                                // Enum.Parse is case-sensitive here, so the saved text must match
                                // the enum member name exactly.
                                GraphEntry.GraphType type = (GraphEntry.GraphType)Enum.Parse(typeof(GraphEntry.GraphType), node["Type"].InnerText);

                                // A null result means this type has no entry class, and the node
                                // is skipped.
                                GraphEntry graphEntry = GraphEntry.CreateFromType(type);

                                if (graphEntry is object)
                                {
                                    PropertyBag bag = new PropertyBag();
                                    bag.ReadXml(node["Properties"]);

                                    graphEntry.Properties = bag;

                                    // Loading adds items without raising DataSourceChanged, so
                                    // opening the editor does not count as an edit.
                                    AddEntryToListView(graphEntry);
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the signalGraphToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void signalGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // AddEntry returns null when no entry can be created for the type, and then this line
            // throws.
            AddEntry(GraphEntry.GraphType.SignalGraph).Selected = true;
        }

        /// <summary>
        /// Adds a new entry of the given type and reports the change; returns null without changing
        /// anything if the type yields no entry.
        /// </summary>
        private ListViewItem AddEntry(GraphEntry.GraphType graphType)
        {
            GraphEntry graphEntry = GraphEntry.CreateFromType(graphType);

            if (graphEntry is null)
            {
                return null;
            }
            else
            {
                ListViewItem item = AddEntryToListView(graphEntry);

                RaiseDataSourceChangedEvent();

                return item;
            }
        }

        private ListViewItem AddEntryToListView(GraphEntry entry)
        {
            ListViewItem item = new ListViewItem();

            // The entry fills in the item's columns for type, details and height.
            entry.FormatListItem(ref item);

            // The tag is how Apply and the selection code find the entry behind a row.
            item.Tag = entry;

            _graphsListView.Items.Add(item);

            return item;
        }

        /// <summary>
        /// Handles the Click event of the markerGraphToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void markerGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddEntry(GraphEntry.GraphType.MarkerGraph).Selected = true;
        }

        /// <summary>
        /// Handles the Click event of the hypnogramToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void hypnogramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddEntry(GraphEntry.GraphType.Hypnogram).Selected = true;
        }

        /// <summary>
        /// Handles the Click event of the _removeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _removeButton_Click(object sender, EventArgs e)
        {
            if (_graphsListView.SelectedItems.Count > 0)
            {
                // Cleared first so the deselect caused by removal does not apply the old control's
                // values to a row that is gone.
                if (_graphsListView.SelectedItems[0] == _selectedItem)
                {
                    _selectedItem = null;
                }

                // Only the first selected item is removed; MultiSelect is off, so that is the only
                // one.
                _graphsListView.SelectedItems[0].Remove();

                UpdateButtonStatus();
            }

            // Raised even when nothing was selected.
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Handles the Click event of the _moveUpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _moveUpButton_Click(object sender, EventArgs e)
        {
            if (_graphsListView.SelectedItems.Count > 0)
            {
                ListViewItem item = _graphsListView.SelectedItems[0];
                int index = _graphsListView.Items.IndexOf(item);

                _graphsListView.Items.Remove(item);
                // At index 0 the item is reinserted at 0, so moving up the top row leaves it in
                // place.
                _graphsListView.Items.Insert(Math.Max(0, index - 1), item);
            }

            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Handles the Click event of the _moveDownButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _moveDownButton_Click(object sender, EventArgs e)
        {
            if (_graphsListView.SelectedItems.Count > 0)
            {
                ListViewItem item = _graphsListView.SelectedItems[0];
                int index = _graphsListView.Items.IndexOf(item);

                _graphsListView.Items.Remove(item);
                // Count is read after removal; the last row is reinserted at the end, so it stays
                // last.
                _graphsListView.Items.Insert(Math.Min(_graphsListView.Items.Count, index + 1), item);
            }

            RaiseDataSourceChangedEvent();
        }

        private void _graphsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonStatus();
            // Buttons first; UpdateSelectedIndex then swaps the property control for the new
            // selection.
            UpdateSelectedIndex();
        }

        /// <summary>
        /// Shows the property control for the selected entry and saves the previous control's
        /// values back into the entry they belonged to.
        /// </summary>
        private void UpdateSelectedIndex()
        {
            if (_graphsListView.SelectedItems.Count > 0)
            {
                GraphEntry graphEntry = _graphsListView.SelectedItems[0].Tag as GraphEntry;

                if (graphEntry is object)
                {
                    Control control = graphEntry.CreatePropertyControl();
                    // Each selection change builds a new control; the old one is removed from the
                    // group box but not disposed here.
                    control.Dock = DockStyle.Fill;
                    ((ITaskControl)control).Workspace = _workspace;
                    ((ITaskControl)control).DataSource = graphEntry.Properties;
                    ((ITaskControl)control).DataSourceChanged += new EventHandler(SignalOverviewSubReportEditor_DataSourceChanged);

                    // Found before the new control is added, so this is still the previous entry's
                    // control.
                    ITaskControl oldTaskControl = FindTaskControl(_propertiesGroupBox.Controls);

                    if (oldTaskControl is object)
                    {
                        // Must run while _selectedItem still points at the previous row, so edits
                        // go to that entry and not to the newly selected one.
                        ApplySelectedItem();

                        oldTaskControl.DataSourceChanged -= new EventHandler(SignalOverviewSubReportEditor_DataSourceChanged);
                        _propertiesGroupBox.Controls.Remove((Control)oldTaskControl);
                    }

                    _selectedItem = _graphsListView.SelectedItems[0];

                    // Refreshes the row text from the entry's current properties.
                    graphEntry.FormatListItem(ref _selectedItem);

                    _propertiesGroupBox.Controls.Add(control);
                    _graphLabel.Visible = false;
                }
            }
            else
            {
                ITaskControl oldTaskControl = FindTaskControl(_propertiesGroupBox.Controls);

                // Applies the old control's values and refreshes the row text, since no new
                // selection will do it.
                if (_selectedItem is object && oldTaskControl is object)
                {
                    oldTaskControl.Apply();
                    ((GraphEntry)_selectedItem.Tag).Properties = oldTaskControl.DataSource as PropertyBag;
                    ((GraphEntry)_selectedItem.Tag).FormatListItem(ref _selectedItem);
                }

                if (oldTaskControl is object)
                {
                    // Applies a second time; with _selectedItem null after a removal this does
                    // nothing.
                    ApplySelectedItem();

                    oldTaskControl.DataSourceChanged -= new EventHandler(SignalOverviewSubReportEditor_DataSourceChanged);
                    _propertiesGroupBox.Controls.Remove((Control)oldTaskControl);
                }

                _graphLabel.Visible = true;
                _selectedItem = null;
            }
        }

        /// <summary>
        /// Returns the first ITaskControl among the direct children, or null; only one property
        /// control is hosted at a time.
        /// </summary>
        private static ITaskControl FindTaskControl(Control.ControlCollection controlCollection)
        {
            foreach (Control control in controlCollection)
            {
                if (control is ITaskControl)
                {
                    return control as ITaskControl;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the hosted control's applied values into the selected entry; does nothing if no
        /// row or no control is present.
        /// </summary>
        private void ApplySelectedItem()
        {
            if (_selectedItem is object)
            {
                ITaskControl oldTaskControl = FindTaskControl(_propertiesGroupBox.Controls);

                if (oldTaskControl is object)
                {
                    oldTaskControl.Apply();
                    ((GraphEntry)_selectedItem.Tag).Properties = oldTaskControl.DataSource as PropertyBag;
                }
            }
        }

        private void SignalOverviewSubReportEditor_DataSourceChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Move and remove need a selected row; the buttons are disabled when there is none.
        /// </summary>
        private void UpdateButtonStatus()
        {
            bool selected = _graphsListView.SelectedItems.Count > 0;
            _moveDownButton.Enabled = selected;
            _moveUpButton.Enabled = selected;
            _removeButton.Enabled = selected;
        }

        private void markerBarGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddEntry(GraphEntry.GraphType.MarkerBarGraph).Selected = true;
        }

        private void _applyButton_Click(object sender, EventArgs e)
        {
            // Re-runs the selection update: this commits the current edits and rebuilds the
            // control for the same row.
            UpdateSelectedIndex();
        }

        private void nightTimeIndicatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddEntry(GraphEntry.GraphType.LightDarkIndicator).Selected = true;
        }

        private void markerValueGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddEntry(GraphEntry.GraphType.MarkerValueGraph).Selected = true;
        }

        private void positionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddEntry(GraphEntry.GraphType.PositionGraph).Selected = true;
        }

    }
}
