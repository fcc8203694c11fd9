/*
 * Edits an ordered list of summary graphs, each a ListViewItem whose Tag holds its
 * SummaryGraphBase. Load rebuilds the list from an XML string stored under "Graphs" in the
 * PropertyBag, and Apply writes the list back in the same shape in list order. Selecting an item
 * swaps that graph's own editor control into the group box; before the swap, UpdateCurrentPage
 * applies the shown editor and stores its bag in the graph it belongs to. _currentGraphItem
 * records that owning item and must stay in step with the page in the group box. Change events
 * from the embedded editor and list edits are forwarded as DataSourceChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace BraneRix.ReportingSheets
{
    using BraneRix.UI.Forms;
    using BraneRix.ComponentModel;
    using BraneRix.ComponentModel.Serialization;
    using BraneRix.ApplicationModel;
    using System.Xml;
    using System.Xml.Serialization;
    using BraneRix.ReportEngine;
    [DesignerCategoryAttribute("User")]
    public partial class SignalOverviewSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        PropertyBag _dataSource;
        /// <summary>
        /// Item whose graph owns the editor now in the group box; null when no editor is shown,
        /// which makes UpdateCurrentPage a no-op.
        /// </summary>
        ListViewItem _currentGraphItem;

        public SignalOverviewSubReportEditor()
        {
            // Created before InitializeComponent so DataSource is never null, even if the host
            // never supplies a bag.
            _dataSource = new PropertyBag();
            InitializeComponent();
            //Resize the button as its otherwise not wide enough for the text
            SplitButton DummyButton = _buttonAddGraph;
            DummyButton.Width = DummyButton.Width + 15;
        }

        #region ITaskControl Members

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return false; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public event EventHandler DataSourceChanged;

        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            //Make sure the current page is updated first
            UpdateCurrentPage();

            // Produces <Graphs><Graph><Type>name</Type>content</Graph>...</Graphs>; Load reads a
            // "Content" child, so the graph content's XML has to be that element for it to load
            // again.
            StringWriter sw;
            XmlTextWriter wr;
            sw = new StringWriter();
            wr = new XmlTextWriter(sw);

            wr.WriteStartElement("Graphs");
            // List order is the saved order, so the move buttons decide the order of graphs on
            // reload.
            foreach (ListViewItem item in _listViewGraphs.Items)
            {
                // Items without a SummaryGraphBase tag are left out of the saved XML.
                if (item.Tag is SummaryGraphBase)
                {
                    SummaryGraphBase g = (SummaryGraphBase)item.Tag;
                    string s = g.GetContent().ToXml();
                    wr.WriteStartElement("Graph");
                    wr.WriteElementString("Type", g.GetGraphType().ToString());
                    // WriteRaw inserts the content without escaping, so it must already be
                    // well-formed XML.
                    wr.WriteRaw(s);
                    wr.WriteEndElement();
                }
            }
            wr.WriteEndElement();
            _dataSource["Graphs"] = sw.GetStringBuilder().ToString();
        }

        [Browsable(false), XmlIgnore]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                // Null or non-bag values are ignored and the current bag is kept.
                if (value is PropertyBag)
                {
                    _dataSource = value as PropertyBag;
                }
            }
        }

        IWorkspace _workspace;

        [Browsable(false), XmlIgnore]
        public IWorkspace Workspace
        {
            set
            {
                _workspace = value;
            }
            get { return _workspace; }
        }

        #endregion

        #region ITaskPaneActions Members

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            { DataSourceChanged(this, EventArgs.Empty); }
        }
        #endregion

        #region Script Initialization
        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            // Nothing is loaded unless a workspace is set before the control first loads.
            if ((_workspace != null) && (_dataSource != null))
            {
                if (_dataSource.ValueExists("Graphs", typeof(string)))
                {
                    XmlDocument xd = new XmlDocument();
                    // With no resolver, external entities or DTDs are not fetched while parsing.
                    xd.XmlResolver = null;
                    xd.LoadXml((string)_dataSource["Graphs"]);
                    if (xd.DocumentElement != null &&
                        xd.DocumentElement.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode xn in xd.DocumentElement.ChildNodes)
                        {
                            // Child nodes missing either "Type" or "Content" are skipped.
                            if ((xn["Type"] != null) && (xn["Content"] != null))
                            {
                                // Any exception here, such as Enum.Parse on an unknown type name,
                                // skips only that entry; the loop goes on with the next.
                                try
                                {
                                    SummaryGraphBase graph;
                                    SummaryGraphBase.GraphType type = (SummaryGraphBase.GraphType)Enum.Parse(typeof(SummaryGraphBase.GraphType), xn["Type"].InnerText);

                                    graph = SummaryGraphBase.Create(type);
                                    if (graph != null)
                                    {
                                        PropertyBag bag;
                                        bag = new PropertyBag();
                                        bag.ReadXml(xn["Content"]);
                                        graph.SetContent(bag);
                                        // Loading uses the overload that raises no
                                        // DataSourceChanged, so a freshly loaded list does not
                                        // signal a change.
                                        AddGraph(graph);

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

        }
        #endregion

        #region Signal Graph Page Functions
        private void addSignalOverviewMenuItem_Click(object sender, EventArgs e)
        {
            // Selecting the new item fires SelectedIndexChanged, which shows its editor through
            // SwapPage.
            AddGraph(SummaryGraphBase.GraphType.SignalGraph).Selected = true;
        }

        #endregion

        #region Marker Graph Page Functions
        private void addEventMarkerMenuItem_Click(object sender, EventArgs e)
        {
            AddGraph(SummaryGraphBase.GraphType.MarkerGraph).Selected = true;
        }
        private void addStageMenuItem_Click(object sender, EventArgs e)
        {
            AddGraph(SummaryGraphBase.GraphType.Hypnogram).Selected = true;
        }
        #endregion

        #region List And Page shared Functions


        /// <summary>
        /// Creates a graph of the given type and adds it to the list box
        /// </summary>
        /// <param name="type"></param>
        private ListViewItem AddGraph(SummaryGraphBase.GraphType type)
        {
            SummaryGraphBase graph;
            ListViewItem item;

            graph = SummaryGraphBase.Create(type);
            if (graph == null)
            { return null; }
            // Unlike loading, a user-added graph does signal a change.
            item = AddGraph(graph);
            RaiseDataSourceChangedEvent();
            return item;
        }
        /// <summary>
        /// Adds an existing SummaryGraphBase to the RPT
        /// </summary>
        /// <param name="graph"></param>
        private ListViewItem AddGraph(SummaryGraphBase graph)
        {
            ListViewItem item;

            item = new ListViewItem();

            // The graph fills the item's columns; the same call refreshes them after each edit.
            graph.SetListItem(ref item);
            // This Tag link is what Apply, SwapPage and UpdateCurrentPage use to reach the graph.
            item.Tag = graph;

            _listViewGraphs.Items.Add(item);

            return item;
        }

        #endregion

        #region Graph List Functions
        /// <summary>
        /// Remove the selected item and associated page from the list view
        /// and page panel
        /// </summary>
        private void removeToolStripButton_Click(object sender, EventArgs e)
        {
            if (_listViewGraphs.SelectedItems.Count > 0)
            {
                // Cleared before removal so that the following SwapPage does not store the shown
                // page into the removed graph.
                if (_listViewGraphs.SelectedItems[0] == _currentGraphItem)
                { _currentGraphItem = null; }

                _listViewGraphs.SelectedItems[0].Remove();
                UpdateFormForPageType();
            }
            // Raised even when nothing was selected and nothing changed.
            RaiseDataSourceChangedEvent();
        }
        /// <summary>
        /// Swaps the selected item in the list box with the one above it
        /// </summary>
        private void moveUpButton_Click(object sender, EventArgs e)
        {
            if (_listViewGraphs.SelectedItems.Count > 0)
            {
                ListViewItem item;
                int index;

                item = _listViewGraphs.SelectedItems[0];
                index = _listViewGraphs.Items.IndexOf(item);

                _listViewGraphs.Items.Remove(item);
                // Example: index 3 is reinserted at 2; index 0 gives Max(0, -1) = 0, so the top
                // item stays put.
                _listViewGraphs.Items.Insert(Math.Max(0, index - 1), item);
            }
            RaiseDataSourceChangedEvent();
        }
        /// <summary>
        /// Swaps the selected item in the list box with the one below it
        /// </summary>
        private void moveDownButton_Click(object sender, EventArgs e)
        {
            if (_listViewGraphs.SelectedItems.Count > 0)
            {
                ListViewItem item;
                int index;

                item = _listViewGraphs.SelectedItems[0];
                index = _listViewGraphs.Items.IndexOf(item);

                _listViewGraphs.Items.Remove(item);
                // Count is already one lower after Remove; with 5 items and the last at index 4,
                // Min(4, 5) = 4 keeps it last, while index 1 moves to 2.
                _listViewGraphs.Items.Insert(Math.Min(_listViewGraphs.Items.Count, index + 1), item);
            }
            RaiseDataSourceChangedEvent();
        }
        /// <summary>
        /// Change the page when the selection in the list box changes
        /// </summary>
        private void _listViewGraphs_SelectedIndexChanged(object sender, EventArgs e)
        {

            UpdateFormForPageType();
            SwapPage();
        }
        #endregion

        #region Swapping Pages

        /// <summary>
        /// Shows the editor of the selected graph, or clears the editor area when nothing is
        /// selected, saving the outgoing page into its graph first.
        /// </summary>
        void SwapPage()
        {
            if (_listViewGraphs.SelectedItems.Count > 0)
            {
                SummaryGraphBase graph = _listViewGraphs.SelectedItems[0].Tag as SummaryGraphBase;
                if (graph != null)
                {
                    // Save the shown page first, so a page for the same graph gets its latest edits.
                    UpdateCurrentPage();
                    // The editor receives the workspace and the graph's current bag, and its
                    // change events are forwarded before it is added.
                    Control page = graph.GetEditor();
                    page.Dock = DockStyle.Fill;
                    ((ITaskControl)page).Workspace = _workspace;

                    ((ITaskControl)page).DataSource = graph.GetContent();
                    ((ITaskControl)page).DataSourceChanged += new EventHandler(SignalOverviewSubReportEditor_DataSourceChanged);

                    ITaskControl oldpage;
                    // This page still belongs to _currentGraphItem, so its edits go into that
                    // graph before it is removed.
                    oldpage = GetPage(_groupBoxEditGraph.Controls);
                    if (oldpage != null)
                    {
                        UpdateCurrentPage();
                        oldpage.DataSourceChanged -= new EventHandler(SignalOverviewSubReportEditor_DataSourceChanged);
                        _groupBoxEditGraph.Controls.Remove((Control)oldpage);
                    }

                    // Must follow the save above; moving it earlier would store the old page's bag
                    // into the newly selected graph.
                    _currentGraphItem = _listViewGraphs.SelectedItems[0];
                    graph.SetListItem(ref _currentGraphItem);
                    _groupBoxEditGraph.Controls.Add(page);
                    _labelEmptyEditorNotice.Visible = false;
                }
            }
            else //Nothing is selected
            {
                ITaskControl oldpage;
                oldpage = GetPage(_groupBoxEditGraph.Controls);
                // With nothing selected, the old page's bag is stored in its graph and the item's
                // columns refreshed before the page is taken away.
                if (_currentGraphItem != null && oldpage != null)
                {
                    //This needs to be called first
                    oldpage.Apply();
                    //Apply the PropertyBag to the graph
                    ((SummaryGraphBase)_currentGraphItem.Tag).SetContent(oldpage.DataSource as PropertyBag);
                    //Apply the graph to the ListViewItem
                    ((SummaryGraphBase)_currentGraphItem.Tag).SetListItem(ref _currentGraphItem);
                }


                if (oldpage != null)
                {
                    UpdateCurrentPage();
                    oldpage.DataSourceChanged -= new EventHandler(SignalOverviewSubReportEditor_DataSourceChanged);
                    _groupBoxEditGraph.Controls.Remove((Control)oldpage);
                }
                _labelEmptyEditorNotice.Visible = true;
                _currentGraphItem = null;
            }
        }
        #region  Get reference to subpage in panel
        /// <summary>
        /// Returns the first child implementing ITaskControl, or null; the notice label and enlarge
        /// button are plain WinForms controls and are passed over.
        /// </summary>
        static ITaskControl GetPage(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                if (c is ITaskControl)
                { return (c as ITaskControl); }
            }
            return null;
        }


       #endregion

        #endregion
        /// <summary>
        /// Updates the information available from the current page in the graphs table
        /// </summary>
        void UpdateCurrentPage()
        {
            if (_currentGraphItem == null)
            { return; }
            ITaskControl oldpage;
            oldpage = GetPage(_groupBoxEditGraph.Controls);
            if (oldpage == null)
            { return; }

            // Apply comes first so the page writes its UI into its own bag, which then becomes the
            // graph's content.
            oldpage.Apply();
            ((SummaryGraphBase)_currentGraphItem.Tag).SetContent(oldpage.DataSource as PropertyBag);
        }
        /// <summary>
        /// Forward the dataSourceChanged event of the panel page
        /// </summary>
        void SignalOverviewSubReportEditor_DataSourceChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }


        /// <summary>
        /// Updates the state of the edit buttons depending on what is selected in the list view
        /// </summary>
        void UpdateFormForPageType()
        {
            // Move and remove buttons are enabled only while an item is selected.
            bool somethingSelected = _listViewGraphs.SelectedItems.Count > 0;

            _removeToolStripButton.Enabled = somethingSelected;
            _moveUpButton.Enabled = somethingSelected;
            _moveDownButton.Enabled = somethingSelected;
        }
        private void addMarkerGraphMenuItem_Click(object sender, EventArgs e)
        {
            AddGraph(SummaryGraphBase.GraphType.MarkerBarGraph).Selected = true;
        }
        private void _buttonGraphEditorEnlarge_Click(object sender, EventArgs e)
        {
            // With a selection, saves the shown page and puts back the editor GetEditor returns
            // for the same graph; with none, clears the editor area.
            SwapPage();
        }
        private void addLightDarkIndicatorMenuItem_Click(object sender, EventArgs e)
        {
            AddGraph(SummaryGraphBase.GraphType.LightDarkIndicator).Selected = true;
        }
        private void addMarkerValuePageEditorMenuItem_Click(object sender, EventArgs e)
        {
            AddGraph(SummaryGraphBase.GraphType.MarkerValueGraph).Selected = true;
        }
    }
}
