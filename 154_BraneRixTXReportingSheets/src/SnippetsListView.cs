/*
 * Lists report snippets grouped by category and, optionally, charts from a TXCharts collection,
 * for insertion into a report editor. The two Initialize overloads wire the snippet manager and
 * the chart collection. Both subscribe to change events that rebuild the whole list through
 * UpdateItems, and Dispose removes those handlers. Double-click inserts a snippet's content or a
 * chart placeholder into the editor. Dropping RTF saves a new snippet, while in-place rename and
 * the Delete key go through the snippet manager. UpdateItems reads the snippet manager without a
 * check, so the snippet overload must run before any rebuild.
 */
namespace BraneRix.TXReportingSheets
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Charts;
    using Lorvitor.ApplicationModel;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using ReportEngine;
    using Lorvitor.SystemUI;
    using Lorvitor.SystemUtilities;
    using Lorvitor.SystemUtilities.Extensions;
    using UI.Forms;

    internal sealed class SnippetsListView : ListViewX
    {
        private ISnippetManager _snippetManager;
        private WordReportEditorControl _textControl;
        private bool _useOnlyInterpretationNotes;
        private bool _includeCharts;
        private TXCharts _charts;

        internal SnippetsListView()
        {
            // A single image serves every row, which is why each item is given ImageIndex 0.
            ImageList images = new ImageList { TransparentColor = Color.Transparent };
            images.Images.Add((Image) Lorvitor.CommonImages.Images.Snippet);

            AllowDrop = true;
            AutoSizeLastColumn = true;
            Columns.Add(new ColumnHeader { Text = Strings.Name, Width = 275 });
            Dock = DockStyle.Fill;
            Font = new Font("Tahoma", 9.75F);
            FullRowSelect = true;
            LabelEdit = true;
            OwnerDraw = true;
            SmallImageList = images;
            TabIndex = 0;
            UseCompatibleStateImageBehavior = false;
            ShowGroups = true;
            View = View.Details;
            AutoSizeLastColumn = true;
        }

        /// <summary>
        /// Only wires things up and does not fill the list. Rows appear after the next
        /// SnippetsChanged event, a filter property change, or an explicit UpdateItems call.
        /// </summary>
        public void Initialize(ISnippetManager snippetManager, WordReportEditorControl textControl, bool useOnlyInterpretation)
        {
            _useOnlyInterpretationNotes = useOnlyInterpretation;
            _snippetManager = snippetManager;
            _textControl = textControl;
            snippetManager.SnippetsChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Unsubscribing stops the manager and the chart collection from calling UpdateItems on a
        /// disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_snippetManager != null)
            {
                _snippetManager.SnippetsChanged -= OnCollectionChanged;
            }
            if (_charts != null)
            {
                _charts.CollectionChanged -= OnCustomChartCollectionChanged;
            }

            base.Dispose(disposing);
        }

        protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
        {
            SnippetEntry snippetEntry = Items[e.Item].Tag as SnippetEntry;
            // Rows with no SnippetEntry tag, such as charts, along with global or legacy snippets,
            // can never be renamed.
            bool isReadOnly = snippetEntry == null || snippetEntry.IsGlobal || snippetEntry.IsLegacy;
            if (isReadOnly)
            {
                e.CancelEdit = true;
            }
        }

        protected override void OnAfterLabelEdit(LabelEditEventArgs e)
        {
            SnippetEntry snippetEntry = Items[e.Item].Tag as SnippetEntry;
            if (snippetEntry != null)
            {
                // The edit is cancelled by default. Only a successful rename clears the flag, so
                // any rejection leaves the old name on screen.
                e.CancelEdit = true;

                // The new name must have content and must come back unchanged from
                // GetValidFileName. A name that sanitising would alter is rejected without a
                // message.
                if (e.Label.HasContent() && FileSystemUtils.GetValidFileName(e.Label, "_") == e.Label)
                {
                    // The General group stands for the empty category in the manager, so duplicate
                    // checks for General snippets pass "".
                    if (_snippetManager.SnippetExists(e.Label, snippetEntry.Category == Strings.General ? "" : snippetEntry.Category))
                    {
                        MessageBoxEx.Show(this, Strings.ErrorNameAlreadyExists + "!", Strings.SnippetRenameFail, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (_snippetManager.Rename(snippetEntry, e.Label))
                    {
                        e.CancelEdit = false;
                    }
                }
            }

            base.OnAfterLabelEdit(e);
        }

        private void OnCollectionChanged(object sender, EventArgs args)
        {
            UpdateItems();
        }

        public void Initialize(TXCharts charts, WordReportEditorControl textControl)
        {
            _charts = charts;
            _textControl = textControl;
            _charts.CollectionChanged += OnCustomChartCollectionChanged;
        }

        /// <summary>
        /// Chart collection changes rebuild the same combined list as snippet changes do.
        /// </summary>
        private void OnCustomChartCollectionChanged(object sender, EventArgs e)
        {
            UpdateItems();
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            // Only RTF data is accepted, matching the format OnDragDrop reads.
            if (e.Data.GetDataPresent(DataFormats.Rtf))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Rtf))
            {
                string rtfText = e.Data.GetData(DataFormats.Rtf).ToString();

                EditSnippetDialog dialog = new EditSnippetDialog(Strings.ReportPartName, _snippetManager, _useOnlyInterpretationNotes);
                // Nothing is saved unless the dialog returns OK. The dropped RTF is converted to
                // binary before it is stored.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _snippetManager.Save(dialog.Content, dialog.Category, TXUtilities.ConvertToBinary(rtfText));
                }
            }
        }

        [Browsable(false)]
        public bool UseOnlyInterpNotes
        {
            get { return _useOnlyInterpretationNotes; }
            set
            {
                // The list is rebuilt only on a real change and only once a snippet manager
                // exists, since UpdateItems depends on it.
                if (_useOnlyInterpretationNotes != value)
                {
                    _useOnlyInterpretationNotes = value;
                    if (_snippetManager != null)
                    {
                        UpdateItems();
                    }
                }
            }
        }

        public bool ContainsInterpretationNotes
        {
            get
            {
                if (_snippetManager != null)
                {
                    // Looks at every snippet in the manager, whatever filter is in effect. Before
                    // Initialize it returns false.
                    return _snippetManager.Snippets.Any(s => s.IsInterpretation);
                }
                return false;
            }
        }

        [Browsable(false)]
        public bool IncludeCharts
        {
            get { return _includeCharts; }
            set
            {
                // The list is rebuilt only when a chart collection has been wired.
                if (_includeCharts != value)
                {
                    _includeCharts = value;
                    if (_charts != null)
                    {
                        UpdateItems();
                    }
                }
            }
        }

        /// <summary>
        /// Clears and rebuilds every group and row between BeginUpdate and EndUpdate. When only
        /// interpretation notes are wanted, other snippets are left out and charts are skipped.
        /// </summary>
        public void UpdateItems()
        {
            BeginUpdate();
            Groups.Clear();
            Items.Clear();

            List<string> categories = _snippetManager.Categories;
            // General is added first so that it sits at index 0, the fallback that FindGroup
            // returns.
            ListViewGroup defaultCategory = new ListViewGroup(Strings.General);
            Groups.Add(defaultCategory);
            foreach (string category in categories)
            {
                ListViewGroup group = new ListViewGroup();
                // A blank category gets no group, so its snippets fall back to General through
                // FindGroup.
                if (category.HasContent())
                {
                    group.Header = category;
                    Groups.Add(group);
                }
            }

            foreach (SnippetEntry snippet in _snippetManager.Snippets)
            {
                if (_useOnlyInterpretationNotes)
                {
                    if (snippet.IsInterpretation)
                    {
                        Items.Add(new ListViewItem(snippet.Name)
                        {
                            Group = FindGroup(snippet.Category, Groups),
                            Tag = snippet,
                            ImageIndex = 0
                        });
                    }
                }
                else
                {
                    Items.Add(new ListViewItem(snippet.Name)
                    {
                        Group = FindGroup(snippet.Category, Groups),
                        Tag = snippet,
                        ImageIndex = 0
                    });
                }
            }

            // Custom charts
            if (_charts != null && _includeCharts && !_useOnlyInterpretationNotes)
            {
                // Chart categories are appended after the snippet ones. If a chart category
                // matches a snippet category, a second group with the same header is added, but
                // FindGroup returns the first match, so those charts land in the snippet group.
                foreach (string category in _charts.Categories)
                {
                    Groups.Add(new ListViewGroup
                    {
                        Header = category
                    });
                }

                foreach (TXChart customChart in _charts.Items)
                {
                    Items.Add(new ListViewItem(customChart.Label)
                    {
                        Group = FindGroup(customChart.Category, Groups),
                        Tag = customChart,
                        ImageIndex = 0
                    });
                }
            }

            EndUpdate();
        }

        /// <summary>
        /// Matches a header by ordinal, case-insensitive comparison, so "reports" finds "Reports".
        /// A null or unmatched label returns groups[0], which UpdateItems ensures is General.
        /// </summary>
        private ListViewGroup FindGroup(string label, ListViewGroupCollection groups)
        {
            if (label == null)
            {
                return groups[0];
            }

            foreach (ListViewGroup group in groups)
            {
                if (label.Equals(group.Header, StringComparison.OrdinalIgnoreCase))
                {
                    return group;
                }
            }
            return groups[0];
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Acts only when exactly one row is selected. The snippet and chart checks run
            // separately against that row's tag.
            if (SelectedItems.Count == 1)
            {
                ListViewItem item = SelectedItems[0];
                SnippetEntry snippetEntry = item.Tag as SnippetEntry;
                if (snippetEntry != null)
                {
                    try
                    {
                        // Any exception while fetching or inserting the snippet shows a message
                        // instead of propagating.
                        ISnippetDescription description = _snippetManager.GetSnippet(snippetEntry);
                        _textControl.AddBinaryText(description.Content, false, false, true);
                        _textControl.Focus();
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, Strings.AddingReportPartFailed, Strings.AddingReportPartFailed + "!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                TXChart tag = item.Tag as TXChart;
                if (tag != null)
                {
                    TXTextControl.DataVisualization.ChartFrame graph = tag.CreatePlaceholderChart(_textControl.EditorControl);
                    if (graph != null)
                    {
                        // Clearing the selected text first puts the chart in place of the
                        // selection.
                        _textControl.EditorControl.Selection.Text = "";
                        _textControl.EditorControl.Charts.Add(graph, -1);
                    }

                    // Width fitting and default height come from the chart type.
                    // CumulativePressureChart, for example, asks for both, with a height of 150.
                    if (tag.AutoFitToWidth)
                    {
                        _textControl.FitChartToPageWidth(graph);
                    }

                    if (tag.DefaultHeight != null)
                    {
                        _textControl.SetChartHeight(graph, tag.DefaultHeight.Value);
                    }
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only the first selected row is handled, even when several are selected. Global
            // snippets and charts are never removed, and the row leaves the list only after the
            // manager reports success.
            if (e.KeyCode == Keys.Delete && SelectedItems.Count > 0)
            {
                ListViewItem item = SelectedItems[0];

                SnippetEntry snippetEntry = item.Tag as SnippetEntry;
                if (snippetEntry != null)
                {
                    if (!snippetEntry.IsGlobal && _snippetManager.Remove(snippetEntry))
                    {
                        item.Remove();
                    }
                }
            }
        }
    }
}
