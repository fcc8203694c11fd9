/*
 * Shows the active signal sheet's recording signals and the application's event groups as a
 * checkable ListView, where checking an item adds it to the sheet and unchecking removes it. The
 * control follows the workspace's ActiveSheetChanged event. SetActiveSheet swaps the sheet, and
 * once the sheet has loaded WireSheet subscribes to sheet and recording events that call
 * PopulateListBox to rebuild the list. _inSignalListUpdate is shared by every handler, so changes
 * the control makes to items or to the sheet are not fed back as user edits. The ItemChecked
 * handler is attached only on an idle pass after the control is visible. Selecting a signal fills
 * the detail table and makes it the sheet's active signal.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core.Actions;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.SignalSheets.Controls
{
    /// <summary>
    /// DesignTimeVisible(false) keeps this control out of the designer toolbox.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class SignalSelectionControl : UserControl
    {
        #region Member Variables

        /// <summary>
        /// Set by SetWorkspace and cleared on dispose. It supplies the recording's signals, the
        /// action manager, the dialogs and the application event groups.
        /// </summary>
        private IWorkspace _workspace;
        /// <summary>
        /// Holds the active sheet only when it is an ISignalSheet, and null otherwise. Null hides
        /// the child controls and makes OnPaint draw the placeholder text.
        /// </summary>
        private ISignalSheet _signalDocument;
        /// <summary>
        /// Re-entrancy flag. It is set while the list is rebuilt, while selection details are
        /// applied and while a check change is pushed to the sheet, so the selection, check and
        /// sheet handlers skip changes this control makes itself.
        /// </summary>
        private bool _inSignalListUpdate;
        /// <summary>
        /// Makes WireSheet and UnwireSheet idempotent, so the sheet and recording handlers are
        /// attached at most once through them.
        /// </summary>
        private bool _isSheetWired;
        /// <summary>
        /// Tracks whether OnSignalCheckedChanged is currently attached to the list's ItemChecked
        /// event.
        /// </summary>
        private bool _signalCheckedHandlerSet;

        #endregion

        #region Controls

        /// <summary>
        /// Designer container disposed in Dispose. It owns the context menu strip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton _checkAllButton;
        /// <summary>
        /// Its top-left corner anchors the detail table in OnLayout.
        /// </summary>
        private InfoPanel _signalProperties;
        private ToolStripButton _uncheckAllButton;
        private LinkLabel _moreInfoLabel;
        private InfoPanel infoPanel1;
        private TableLayoutPanel _signalInfoPanel;
        private Label _channelNumberLabel;
        private Label _durationLabel;
        private Label label11;
        private Label _recordedOnLabel;
        private Label label9;
        private Label _unitLabel;
        private Label label7;
        private Label _samplingRateLabel;
        private Label label5;
        private Label _typeLabel;
        private Label label3;
        private Label _labelLabel;
        private Label label1;
        private LinkLabel _newReferenceLabel;
        private LinkLabel _createDerivedSignalLabel;
        private ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Each item's Tag is an ISignal or an IEventGroup, and its checked state mirrors whether
        /// the sheet contains that object.
        /// </summary>
        private ListView _availableSignals;
        private ColumnHeader _labalColumnHeader;
        /// <summary>
        /// CheckOnClick toggle that chooses which group mapping GroupFromSourceType applies.
        /// Toggling it rebuilds the list.
        /// </summary>
        private ToolStripButton _groupingButton;
        private InfoPanel infoPanel2;
        private ContextMenuStrip _signalActions;
        private ToolStripMenuItem selectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem newDerivedSignalToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripMenuItem removeSignalToolStripMenuItem;
        private Label label2;
        private ToolStripLabel toolStripLabel2;
        /// <summary>
        /// Non-empty text switches PopulateListBox into search mode, and every text change rebuilds
        /// the list.
        /// </summary>
        private ToolStripTextBox _findTextBox;
        private ToolStripSeparator toolStripSeparator2;
        private Label label4;
        /// <summary>
        /// Hidden together with label4 when the selected signal has no source text.
        /// </summary>
        private Label _sourceLabel;
        private Label label6;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the designer controls, hides every child until a signal sheet is assigned, and
        /// registers the named list groups that GroupFromSourceType and AddUsedMarkerTypes later
        /// look up by key.
        /// </summary>
        public SignalSelectionControl()
        {
            _inSignalListUpdate = false;

            InitializeComponent();
            // Lets the user control itself take focus, so Enter fires and selects the search text.
            SetStyle(ControlStyles.Selectable, true);
            // The children stay hidden until SetActiveSheet receives an ISignalSheet. Until then
            // OnPaint draws its message on the control's own surface.
            foreach (Control c in Controls)
            {
                c.Visible = false;
            }
            // The first argument is the key used by Groups[...] lookups and the second is the
            // header shown to the user. Renaming a key here means changing the matching lookups as
            // well.
            _availableSignals.Groups.Add(new ListViewGroup("RawSignals", Strings.RawSignals));
            _availableSignals.Groups.Add(new ListViewGroup("Reference", Strings.ReferencedSignals));
            _availableSignals.Groups.Add(new ListViewGroup("Signals", Strings.Signals));
            _availableSignals.Groups.Add(new ListViewGroup("FilteredSignals", Strings.FilteredSignals));
            _availableSignals.Groups.Add(new ListViewGroup("RereferencedSignals", Strings.ReferencedSignals));
            _availableSignals.Groups.Add(new ListViewGroup("TransformedSignals", Strings.TransformedSignals));
            _availableSignals.Groups.Add(new ListViewGroup("DerivedSignals", Strings.DerivedSignals));
            _availableSignals.Groups.Add(new ListViewGroup("EpochSignals", Strings.EpochSignals));
            _availableSignals.Groups.Add(new ListViewGroup("Epoch3DSignals", Strings.Epoch3DSignals));
            _availableSignals.Groups.Add(new ListViewGroup("Markers", Strings.Events));
            _availableSignals.Groups.Add(new ListViewGroup("MarkerGroups", Strings.EventGroups));
            _availableSignals.Groups.Add(new ListViewGroup("ParameterSignals", Strings.ParameterSignals));
            _availableSignals.Groups.Add(new ListViewGroup("ImpedanceSignals", Strings.ImpedanceSignals));
            // With Sorting set, the ListView orders items with ListViewItemComparer as they are
            // added, so the list order is not the recording order.
            _availableSignals.Sorting = SortOrder.Ascending;
            _availableSignals.ListViewItemSorter = new ListViewItemComparer();

            // Make sure the info panel controls are sane (auto size, no padding, fixed margin)
            foreach (Control c in _signalInfoPanel.Controls)
            {
                // Auto-sized labels let the TableLayoutPanel size each row to its text.
                if (c is Label)
                {
                    ((Label)c).AutoSize = true;
                }

                c.Padding = new Padding(0);
                c.Margin = new Padding(3);
            }

            // Hooks disposal so that every external subscription this control made is released.
            Disposed += OnControlDisposed;
        }

        /// <summary>
        /// Detaches from the workspace, the sheet, the recording and the static Application.Idle
        /// event, so none of them keeps the disposed control reachable or calls into it. Item tags
        /// are cleared so the list drops its references to signals and groups.
        /// </summary>
        private void OnControlDisposed(object sender, EventArgs e)
        {
            this.Disposed -= OnControlDisposed;

            foreach (ListViewItem item in _availableSignals.Items)
            {
                item.Tag = null;
            }
            _availableSignals.Items.Clear();

            // UnwireSheet must run before _signalDocument is nulled because it dereferences the
            // sheet. LoadComplete is also removed directly, because SetActiveSheet subscribes it
            // for an unloaded sheet while _isSheetWired is still false.
            if (_signalDocument != null)
            {
                UnwireSheet();
                _signalDocument.LoadComplete -= OnDocumentLoadComplete;
            }
            // Application.Idle is static, so a handler left attached would outlive the control.
            System.Windows.Forms.Application.Idle -= Application_Idle;
            System.Windows.Forms.Application.Idle -= OnSetIsListeningOnIdleBecauseOfWinFormsBug;

            if (_workspace != null)
                _workspace.ActiveSheetChanged -= OnActiveDocumentChanged;

            _workspace = null;
            _signalDocument = null;
        }

        /// <summary>
        /// Convenience constructor that runs the parameterless constructor and then binds the
        /// workspace.
        /// </summary>
        public SignalSelectionControl(IWorkspace workspace)
            : this()
        {
            SetWorkspace(workspace);
        }

        /// <summary>
        /// Subscribes to active-sheet changes and applies the sheet that is already active. The
        /// workspace must not be null because it is dereferenced immediately.
        /// </summary>
        public void SetWorkspace(IWorkspace workspace)
        {
            _workspace = workspace;
            _workspace.ActiveSheetChanged += OnActiveDocumentChanged;

            // Set current active sheet
            if (workspace.ActiveSheet != null)
                SetActiveSheet(workspace.ActiveSheet);
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Repositions the detail table after every layout pass at 10 px right of and 30 px below
        /// _signalProperties' top-left corner. For example, a panel at (0,200) places the table at
        /// (10,230).
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            _signalInfoPanel.Location = new Point(_signalProperties.Left + 10, _signalProperties.Top + 30);
        }

        /// <summary>
        /// Requires _signalDocument to be set. Recording handlers are attached only if a recording
        /// exists at this moment, and UnwireSheet checks the recording again before detaching them.
        /// </summary>
        private void WireSheet()
        {
            if (!_isSheetWired)
            {
                if (_signalDocument.Workspace.Recording != null)
                {
                    // Subscribes to the scoring that is active at wiring time, so the marker query
                    // source changes of that scoring trigger a rebuild.
                    _signalDocument.Workspace.Recording.Scorings.Active.QuerySourceChanged += new EventHandler<MarkerQuerySourceChangeEventArgs>(MarkersPerspectiveSet);
                    _signalDocument.Workspace.Recording.Signals.SignalAdded += OnSignalAdded;
                    _signalDocument.Workspace.Recording.Signals.SignalRemoved += OnSignalRemoved;
                }

                _signalDocument.LoadComplete += OnDocumentLoadComplete;
                _signalDocument.SignalCollectionChanged += OnSignalCollectionChanged;
                _signalDocument.ActiveSignalChanged += OnDocumentActiveSignalChanged;
                _isSheetWired = true;
            }
        }

        /// <summary>
        /// Rebuilds the list unless this control is mid-update or the sheet is not loaded. The
        /// removed signal is then taken out of every signal sheet in the workspace, not only the
        /// active one, and this step runs even when the rebuild was skipped.
        /// </summary>
        private void OnSignalRemoved(object sender, SignalEventArgs e)
        {
            if (!_inSignalListUpdate && _signalDocument.IsLoaded)
            {
                PopulateListBox();
            }

            foreach (ISheet sheet in _workspace.Sheets)
            {
                ISignalSheet signalSheet = sheet as ISignalSheet;
                if (signalSheet != null)
                {
                    signalSheet.Remove(e.Signal);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list when the recording gains a signal. Off the UI thread the rebuild is
        /// posted with BeginInvoke, so the raising thread does not wait for it.
        /// </summary>
        private void OnSignalAdded(object sender, SignalEventArgs e)
        {
            if (!_inSignalListUpdate && _signalDocument.IsLoaded)
            {
                // Need to protect because we might be calling this from a async thread.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(PopulateListBox));
                }
                else
                {
                    PopulateListBox();
                }
            }
        }

        /// <summary>
        /// Mirror of WireSheet. It has to run while _signalDocument still points at the old sheet,
        /// which is why SetActiveSheet calls it before reassigning the field.
        /// </summary>
        private void UnwireSheet()
        {
            if (_isSheetWired)
            {
                if (_signalDocument.Workspace.Recording != null)
                {
                    _signalDocument.Workspace.Recording.Scorings.Active.QuerySourceChanged -= MarkersPerspectiveSet;
                    _signalDocument.Workspace.Recording.Signals.SignalAdded -= OnSignalAdded;
                    _signalDocument.Workspace.Recording.Signals.SignalRemoved -= OnSignalRemoved;
                }

                _signalDocument.LoadComplete -= OnDocumentLoadComplete;
                _signalDocument.SignalCollectionChanged -= OnSignalCollectionChanged;
                _signalDocument.ActiveSignalChanged -= OnDocumentActiveSignalChanged;
                _isSheetWired = false;
            }
        }

        /// <summary>
        /// Rebuilds the list when the marker query source changes. Off the UI thread the handler
        /// re-posts itself with the same arguments through BeginInvoke.
        /// </summary>
        private void MarkersPerspectiveSet(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerQuerySourceChangeEventArgs>(this.MarkersPerspectiveSet), sender, e);
            }
            else
            {
                PopulateListBox();
            }
        }

        void SetActiveSheet(ISheet sheet)
        {
            // The ItemChecked handler is detached here. It is reattached on the next idle if this
            // control is visible, or else on the first idle after its own VisibleChanged reports
            // it visible. Showing the child controls below does not raise that event.
            RemoveSignalCheckedHandler();
            // Removing before adding leaves exactly one pending idle subscription even when
            // SetActiveSheet runs several times before the next idle.
            if (Visible)
            {
                System.Windows.Forms.Application.Idle -= OnSetIsListeningOnIdleBecauseOfWinFormsBug;
                System.Windows.Forms.Application.Idle += OnSetIsListeningOnIdleBecauseOfWinFormsBug;
            }

            // Detaches from the previous sheet before the field is overwritten.
            if (_signalDocument != null)
            {
                UnwireSheet();
            }

            // A sheet that is not an ISignalSheet, or null, leaves this field null and takes the
            // hide branch below.
            _signalDocument = sheet as ISignalSheet;

            if (_signalDocument != null)
            {
                foreach (Control c in Controls)
                {
                    c.Visible = true;
                }
                // An unloaded sheet gets only LoadComplete here. Full wiring and the first rebuild
                // wait for OnDocumentLoadComplete and the following idle pass.
                if ((!_signalDocument.IsLoaded))
                {
                    _signalDocument.LoadComplete += OnDocumentLoadComplete;
                }
                else
                {
                    WireSheet();
                }

                // A loaded sheet is listed at once. Otherwise the items from the previous sheet
                // are cleared so they are not shown against the new one.
                if (_signalDocument.IsLoaded)
                {
                    PopulateListBox();
                }
                else
                {
                    _availableSignals.Items.Clear();
                }
            }
            else
            {
                // Hide all controls
                foreach (Control c in Controls)
                {
                    c.Visible = false;
                }
            }
        }

        /// <summary>
        /// Forwards the workspace's active-sheet change, which may be null or a sheet that is not a
        /// signal sheet.
        /// </summary>
        void OnActiveDocumentChanged(object sender, SheetChangedArgs args)
        {
            SetActiveSheet(args.NewSheet);
        }

        /// <summary>
        /// Paints only the centred placeholder text, and only while no signal sheet is active.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_signalDocument == null)
            {
                // Centres the text both horizontally and vertically in the client rectangle. The
                // format object is disposed right after drawing.
                StringFormat fmt = new StringFormat();
                fmt.LineAlignment = StringAlignment.Center;
                fmt.Alignment = StringAlignment.Center;
                e.Graphics.DrawString(Strings.NoSignalSheetSelected, Font, Brushes.Gray, ClientRectangle, fmt);
                fmt.Dispose();
            }
        }

        /// <summary>
        /// Standard designer dispose, which releases the components container and so the context
        /// menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Idle fires on the UI message loop, so the rebuild and wiring run on the UI thread once
        /// pending messages are handled. Application_Idle unsubscribes itself, so each load
        /// completion produces one rebuild.
        /// </summary>
        private void OnDocumentLoadComplete(object sender, SignalSheetArgs e)
        {

            // because we are now doing an async load we have to defer the loading of the list box until after the
            // entire load is complete, so we wait till idle.
            System.Windows.Forms.Application.Idle += Application_Idle;
        }

        /// <summary>
        /// One-shot idle handler. The null check covers a sheet cleared before idle arrived, and
        /// PopulateListBox rechecks the loaded state of the workspace and the sheet. The list is
        /// filled before WireSheet attaches its handlers.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Idle -= Application_Idle;
            if (_signalDocument != null)
            {
                PopulateListBox();
                WireSheet();
            }
        }

        /// <summary>
        /// Mirrors the sheet's active signal into the list selection. It is skipped during updates
        /// because the selection handler sets ActiveSignal itself. Because MultiSelect is off, a
        /// later matching item replaces an earlier selection.
        /// </summary>
        private void OnDocumentActiveSignalChanged(object sender, SignalSelectionArgs e)
        {
            if (e.NewSignal != null && !_inSignalListUpdate)
            {
                foreach (ListViewItem item in _availableSignals.Items)
                {
                    ISignal signal = item.Tag as ISignal;
                    if (signal != null && signal.IsMatch(e.NewSignal))
                    {
                        item.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list when the sheet's signal collection changes. Invoke is synchronous, so
        /// a background caller blocks until the UI thread has rebuilt the list. The re-entered call
        /// passes the guards again on the UI thread.
        /// </summary>
        private void OnSignalCollectionChanged(object sender, EventArgs e)
        {
            if (!_inSignalListUpdate && _signalDocument.IsLoaded)
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler(this.OnSignalCollectionChanged), sender, e);
                }
                else
                {
                    PopulateListBox();
                }
            }
        }

        /// <summary>
        /// Records one snapshot action for the sheet before any change and suspends recording, so
        /// the per-item sheet additions made through ItemChecked form a single undo step. Only
        /// signal items are checked, and event-group items keep their state. The changes reach the
        /// sheet only while the ItemChecked handler is attached.
        /// </summary>
        private void _checkAllButton_Click(object sender, EventArgs e)
        {
            _workspace.ActionManager.Add(new SheetSnapshotAction(Strings.AddAllSignals, _workspace.ActiveSheet));
            _workspace.ActionManager.SuspendRecording();
            foreach (ListViewItem item in _availableSignals.Items)
            {
                if (item.Tag is ISignal && !item.Checked)
                {
                    item.Checked = true;
                }
            }
            _workspace.ActionManager.ResumeRecording();
        }

        /// <summary>
        /// Same snapshot-then-suspend pattern as check-all, but every checked item is cleared,
        /// including event groups.
        /// </summary>
        private void _uncheckAllButton_Click(object sender, EventArgs e)
        {
            _workspace.ActionManager.Add(new SheetSnapshotAction(Strings.RemoveAllSignals, _workspace.ActiveSheet));
            _workspace.ActionManager.SuspendRecording();
            foreach (ListViewItem item in _availableSignals.Items)
            {
                if (item.Checked)
                {
                    item.Checked = false;
                }
            }
            _workspace.ActionManager.ResumeRecording();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Rebuilds the list from scratch. It runs only when the workspace and the sheet are
        /// loaded. The flag suppresses check and selection feedback, BeginUpdate batches
        /// repainting, and the detail table is hidden because the selection is lost. With empty
        /// search text the list holds the visible recording signals plus the event groups;
        /// otherwise it holds only the matching signals.
        /// </summary>
        void PopulateListBox()
        {
            // Only proceed if the workspace has loaded
            if (_workspace.IsLoaded && _signalDocument != null && _signalDocument.IsLoaded)
            {
                _inSignalListUpdate = true;
                _availableSignals.BeginUpdate();
                _signalInfoPanel.Visible = false;
                _availableSignals.Items.Clear();
                if (_signalDocument != null)
                {
                    ISignalSheet sheet = _signalDocument;
                    if (string.IsNullOrEmpty(_findTextBox.Text))
                    {
                        // Store list in a list so that we don't see - "Collection was modified; enumeration operation may not execute."
                        // Example: when filtering a signal, a duplicate hidden normalized signal is added to the recording...
                        // Method: IFilteredSignal.Filter => IRecording.DetachSignal => and IRecording.AttachSignal which calls the delegate named SignalAdded
                        var signals = new System.Collections.Generic.List<ISignal>();

                        signals.AddRange(_workspace.Recording.Signals);
                        foreach (ISignal signal in signals)
                        {
                            // Leaves out signals hidden by default, types that
                            // SignalTypes.IsUnipolarExGSignal reports, attachment-sourced signals
                            // and signals for which IsHiddenRerefernceChannelFromR40 returns true.
                            if (!signal.Info.HideByDefault && !SignalTypes.IsUnipolarExGSignal(signal.Info.Type) && signal.Info.SourceType != SourceType.Attachment && !signal.Info.IsHiddenRerefernceChannelFromR40())
                            {
                                AddSignal(signal);
                            }
                        }
                        // Event groups are appended only in the unfiltered mode.
                        if (_signalDocument.LockToWholeRecording)
                        {
                            AddUsedMarkerTypes(sheet);
                        }
                        else
                        {
                            AddUsedMarkerTypes(sheet);
                        }
                    }
                    else
                    {
                        // Matching is a case-insensitive substring test on the label or on the
                        // type's string form, for example "fp" matches a label "Fp1". This mode
                        // applies none of the hiding rules above and adds no event groups.
                        string find = _findTextBox.Text;
                        foreach (ISignal signal in _workspace.Recording.Signals)
                        {
                            if ((signal.Info.Label.IndexOf(find, StringComparison.InvariantCultureIgnoreCase) != -1) ||
                                (signal.Info.Type.ToString().IndexOf(find, StringComparison.InvariantCultureIgnoreCase) != -1))
                            {
                                AddSignal(signal);
                            }
                        }
                    }
                }
                _availableSignals.EndUpdate();
                _inSignalListUpdate = false;
            }
        }

        /// <summary>
        /// Adds a list item for a signal unless an item whose signal IsMatch-es it already exists.
        /// In that case the existing item is only checked when the sheet contains its signal, and
        /// it is never unchecked here.
        /// </summary>
        void AddSignal(ISignal signal)
        {
            // Check to make sure we don't already have the signal...
            foreach (ListViewItem item in _availableSignals.Items)
            {
                ISignal tagSignal = item.Tag as ISignal;
                if (tagSignal != null)
                {
                    if (tagSignal.IsMatch(signal))
                    {
                        if (_signalDocument.Contains(tagSignal))
                            item.Checked = true;

                        return;
                    }
                }
            }

            // Add signal
            ListViewItem li = _availableSignals.Items.Add(signal.Info.Label);
            li.Tag = signal;
            // A null group leaves the item ungrouped, which happens for source types with no
            // mapping in GroupFromSourceType.
            li.Group = GroupFromSourceType(signal.Info.SourceType);

            // Check signal if it is an active signal...
            if (_signalDocument.Contains(signal))
            {
                // The check state reflects sheet membership. The ItemChecked event it raises is
                // ignored while PopulateListBox holds the flag.
                li.Checked = true;
            }

            // Set Selected.
            li.Selected = true;
        }

        /// <summary>
        /// Adds one item per event group in the application's event groups, always under the
        /// MarkerGroups key whatever the grouping toggle says. The label falls back to the group's
        /// Name when its Label is empty, and the checked state comes from sheet.Contains.
        /// </summary>
        void AddUsedMarkerTypes(ISignalSheet sheet)
        {
            foreach (IEventGroup group in _workspace.Application.Events.Groups)
            {
                string labelToShow = group.Label;
                if (string.IsNullOrEmpty(labelToShow))
                {
                    labelToShow = group.Name;
                }
                ListViewItem item = _availableSignals.Items.Add(labelToShow);
                item.Tag = group;
                item.Group = _availableSignals.Groups["MarkerGroups"];
                if (sheet.Contains(group))
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Maps a signal's source type to a list group. With grouping on, each of eight source
        /// types has its own group, for example Filter goes to FilteredSignals. With grouping off,
        /// types are merged: Recording, Filter and Reference go to Signals, and Transform, Epoch
        /// and Epoch3D go to DerivedSignals. Unmapped types return null, including Attachment when
        /// grouping is off.
        /// </summary>
        ListViewGroup GroupFromSourceType(SourceType sourceType)
        {
            ListViewGroup group = null;
            if (_groupingButton.Checked)
            {
                switch (sourceType)
                {
                    case SourceType.Recording:
                        group = _availableSignals.Groups["RawSignals"];
                        break;
                    case SourceType.Parameter:
                        group = _availableSignals.Groups["ParameterSignals"];
                        break;
                    case SourceType.Filter:
                        group = _availableSignals.Groups["FilteredSignals"];
                        break;
                    case SourceType.Reference:
                        group = _availableSignals.Groups["RereferencedSignals"];
                        break;
                    case SourceType.Transform:
                        group = _availableSignals.Groups["TransformedSignals"];
                        break;
                    case SourceType.Epoch:
                        group = _availableSignals.Groups["EpochSignals"];
                        break;
                    case SourceType.Epoch3D:
                        group = _availableSignals.Groups["Epoch3DSignals"];
                        break;
                    case SourceType.Attachment:
                        group = _availableSignals.Groups["ImpedanceSignals"];
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (sourceType)
                {
                    case SourceType.Parameter:
                        group = _availableSignals.Groups["ParameterSignals"];
                        break;
                    case SourceType.Recording:
                    case SourceType.Filter:
                    case SourceType.Reference:
                        group = _availableSignals.Groups["Signals"];
                        break;
                    case SourceType.Transform:
                    case SourceType.Epoch:
                    case SourceType.Epoch3D:
                        group = _availableSignals.Groups["DerivedSignals"];
                        break;
                }
            }
            return group;
        }

        #endregion

        /// <summary>
        /// Fills the detail table from the first selected item when it holds a signal. The flag
        /// blocks re-entry while the sheet's ActiveSignal is set, because that raises the sheet's
        /// ActiveSignalChanged event. An event-group selection leaves the table unchanged, and an
        /// empty selection hides it.
        /// </summary>
        private void _availableSignals_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inSignalListUpdate)
            {
                _inSignalListUpdate = true;
                if (_availableSignals.SelectedItems.Count > 0)
                {
                    ISignal signal = _availableSignals.SelectedItems[0].Tag as ISignal;
                    if (signal != null)
                    {
                        _labelLabel.Text = signal.Info.Label;
                        _typeLabel.Text = signal.Info.Type.FullType;
                        _recordedOnLabel.Text = signal.StartTime.ToString("G");
                        TimeSpan ts = signal.StopTime - signal.StartTime;
                        _durationLabel.Text = TimeSpanUtils.TimespanToFormatText(ts, true);
                        _unitLabel.Text = signal.Info.Unit;
                        _channelNumberLabel.Text = SignalUtility.FormatChannelNumber(signal.Info.ChannelNumber);
                        // The rate comes from the first session, rounded to two decimals, so
                        // 255.9999 shows as "256" followed by the Hz suffix. With no sessions the
                        // previous text stays.
                        if (signal.Sessions.Count > 0)
                        {
                            _samplingRateLabel.Text = Math.Round(signal.Sessions[0].SamplingRate, 2).ToString() + Strings.Hz;
                        }
                        _signalInfoPanel.Visible = true;
                        _moreInfoLabel.Visible = true;
                        if (_signalDocument != null)
                        {
                            // The active signal is replaced only when the sheet already has one
                            // that does not match. A sheet with no active signal is left without
                            // one.
                            if (_signalDocument.ActiveSignal != null)
                            {
                                if (!_signalDocument.ActiveSignal.IsMatch(signal))
                                {
                                    _signalDocument.ActiveSignal = signal;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(signal.Info.Source))
                        {
                            label4.Visible = false;
                            _sourceLabel.Visible = false;
                        }
                        else
                        {
                            label4.Visible = true;
                            _sourceLabel.Visible = true;
                            _sourceLabel.Text = signal.Info.Source;
                        }
                    }
                }
                else
                {
                    _signalInfoPanel.Visible = false;
                    _moreInfoLabel.Visible = false;
                }
                _inSignalListUpdate = false;
            }
        }

        /// <summary>
        /// Selecting the search text on entry lets typing replace the previous filter.
        /// </summary>
        private void SignalSelectionControl_Enter(object sender, EventArgs e)
        {
            _findTextBox.SelectAll();
        }

        private void _moreInfoLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowSignalProperties();
        }

        /// <summary>
        /// Opens the modal signal info dialog for the first selected item. Nothing happens for an
        /// event-group item or an empty selection.
        /// </summary>
        private void ShowSignalProperties()
        {
            if (_availableSignals.SelectedItems.Count > 0)
            {
                ISignal signal = _availableSignals.SelectedItems[0].Tag as ISignal;
                if (signal != null)
                {
                    using (SignalInfoDialog dlg = new SignalInfoDialog(signal))
                    {
                        dlg.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Down arrow in the search box moves the selection to the first item in sorted order and
        /// focuses the list. Nothing happens when the list is empty.
        /// </summary>
        private void _findTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                if (_availableSignals.Items.Count > 0)
                {
                    _availableSignals.Items[0].Selected = true;
                    _availableSignals.Focus();
                }
            }
        }

        /// <summary>
        /// PreviewKeyDown sees Up before the ListView handles it. On the first item, focus returns
        /// to the search box with its text selected, which pairs with the Down arrow handling in
        /// the search box.
        /// </summary>
        private void _availableSignals_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                // Check if top selected set focus to the find text box.
                if (_availableSignals.SelectedIndices.Count > 0 && _availableSignals.SelectedIndices[0] == 0)
                {
                    _findTextBox.SelectAll();
                    _findTextBox.Focus();
                }
            }
        }

        private void _createDerivedSignalLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CreateDerivedSignal(null);
        }

        /// <summary>
        /// Opens the new-filter dialog preset with the given signal, or with none when null, and
        /// rebuilds the list only when the dialog returns OK.
        /// </summary>
        private void CreateDerivedSignal(ISignal signal)
        {
            if (_workspace.Dialogs.Show(DialogID.NewFilter, signal) == DialogResult.OK)
            {
                PopulateListBox();
            }
        }

        /// <summary>
        /// Regroups the items by rebuilding, because GroupFromSourceType reads the toggle only when
        /// items are added.
        /// </summary>
        private void _groupingButton_CheckedChanged(object sender, EventArgs e)
        {
            PopulateListBox();
        }

        /// <summary>
        /// Opens the new-reference dialog and rebuilds the list only on OK.
        /// </summary>
        private void _newReferenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_workspace.Dialogs.Show(DialogID.NewReference) == DialogResult.OK)
            {
                PopulateListBox();
            }
        }

        /// <summary>
        /// Becoming visible queues a one-shot idle pass that attaches the ItemChecked handler.
        /// Becoming hidden cancels that pass and detaches the handler at once, so check changes
        /// made while hidden never reach the sheet.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                System.Windows.Forms.Application.Idle += OnSetIsListeningOnIdleBecauseOfWinFormsBug;
            }
            else
            {
                System.Windows.Forms.Application.Idle -= OnSetIsListeningOnIdleBecauseOfWinFormsBug;
                RemoveSignalCheckedHandler();
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// One-shot idle handler. ItemChecked events raised before this point are not forwarded to
        /// the sheet.
        /// </summary>
        private void OnSetIsListeningOnIdleBecauseOfWinFormsBug(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Idle -= OnSetIsListeningOnIdleBecauseOfWinFormsBug;
            SetSignalCheckedHandler();
        }

        /// <summary>
        /// The flag prevents attaching the same handler twice when several idle passes are queued.
        /// </summary>
        private void SetSignalCheckedHandler()
        {
            if (!_signalCheckedHandlerSet)
            {
                _availableSignals.ItemChecked += OnSignalCheckedChanged;
            }
            _signalCheckedHandlerSet = true;
        }

        /// <summary>
        /// Removing a delegate that is not attached is a no-op, so this can be called in any state.
        /// </summary>
        private void RemoveSignalCheckedHandler()
        {
            _availableSignals.ItemChecked -= OnSignalCheckedChanged;
            _signalCheckedHandlerSet = false;
        }

        /// <summary>
        /// Pushes a user check change into the sheet. Signal items are added or removed, and if
        /// either call throws, the signal is removed from the sheet while the list item keeps its
        /// check mark. MarkerGroups items add or remove their IEventGroup. Items whose group name
        /// equals Strings.Events are handled with a MarkerKey tag. The flag stops the sheet's
        /// change events from rebuilding the list mid-event.
        /// </summary>
        private void OnSignalCheckedChanged(object sender, ItemCheckedEventArgs e)
        {
            if (!_inSignalListUpdate)
            {
                _inSignalListUpdate = true;
                if (_signalDocument != null)
                {
                    ISignal signal = e.Item.Tag as ISignal;
                    if (signal != null)
                    {
                        try
                        {
                            if (e.Item.Checked)
                            {
                                _signalDocument.Add(signal);
                            }
                            else
                            {
                                _signalDocument.Remove(signal);
                            }
                        }
                        catch
                        {
                            _signalDocument.Remove(signal);
                        }
                    }
                    else if (e.Item.Group != null)
                    {
                        switch (e.Item.Group.Name)
                        {
                            case "MarkerGroups":
                                ISignalSheet sheet = _signalDocument;
                                if (e.Item.Checked)
                                {
                                    sheet.Add(e.Item.Tag as IEventGroup);
                                }
                                else
                                {
                                    sheet.Remove(e.Item.Tag as IEventGroup);
                                }
                                break;
                        }
                        if (e.Item.Group.Name == Strings.Events)
                        {
                            ISignalSheet sheet = _signalDocument;
                            MarkerKey key = e.Item.Tag as MarkerKey;
                            if (e.Item.Checked)
                            {
                                sheet.Add(key);
                            }
                            else
                            {
                                sheet.Remove(key);
                            }
                        }
                    }
                }

                _inSignalListUpdate = false;
            }
        }

        /// <summary>
        /// Each keystroke rebuilds the list with the new filter.
        /// </summary>
        private void _findTextBox_TextChanged(object sender, EventArgs e)
        {
            PopulateListBox();
        }

        /// <summary>
        /// Cancels the menu when nothing is selected. Otherwise the select entry mirrors the item's
        /// check state, the signal entries appear only for signals, and the remove entry appears
        /// only for IDerivedSignal items.
        /// </summary>
        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_availableSignals.SelectedItems.Count > 0)
            {
                ListViewItem item = _availableSignals.SelectedItems[0];

                selectToolStripMenuItem.Checked = item.Checked;

                if (item.Tag is ISignal)
                {
                    toolStripSeparator1.Visible = true;
                    propertiesToolStripMenuItem.Visible = true;
                    newDerivedSignalToolStripMenuItem.Visible = true;
                    if (item.Tag is IDerivedSignal)
                    {
                        removeSignalToolStripMenuItem.Visible = true;
                    }
                    else
                    {
                        removeSignalToolStripMenuItem.Visible = false;
                    }
                }
                else
                {
                    toolStripSeparator1.Visible = false;
                    newDerivedSignalToolStripMenuItem.Visible = false;
                    propertiesToolStripMenuItem.Visible = false;
                    removeSignalToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// CheckOnClick has already toggled the menu item before Click fires. Copying that state to
        /// the list item goes through ItemChecked to the sheet.
        /// </summary>
        private void selectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_availableSignals.SelectedItems.Count > 0)
            {
                _availableSignals.SelectedItems[0].Checked = selectToolStripMenuItem.Checked;
            }
        }

        /// <summary>
        /// A non-signal tag yields null here, which opens the filter dialog without a preset
        /// signal.
        /// </summary>
        private void newDerivedSignalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_availableSignals.SelectedItems.Count > 0)
            {
                ISignal signal = _availableSignals.SelectedItems[0].Tag as ISignal;
                CreateDerivedSignal(signal);
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSignalProperties();
        }

        /// <summary>
        /// Only a derived signal that the recording actually removes is taken out of the list and
        /// out of the sheet.
        /// </summary>
        private void removeSignalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_availableSignals.SelectedItems.Count > 0)
            {
                ListViewItem item = _availableSignals.SelectedItems[0];
                if (item.Tag is IDerivedSignal && _workspace.Recording.Signals.Remove((ISignal)item.Tag))
                {
                    item.Remove();
                    _signalDocument.Remove(item.Tag as ISignal);
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer code that creates the controls, applies their resource-based layout and text,
        /// and wires their event handlers. The components container is given the context menu
        /// strip, and the Suspend/ResumeLayout pairs batch layout until every child has been added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalSelectionControl));
            this.toolStrip1 = new ToolStrip();
            this._checkAllButton = new ToolStripButton();
            this._uncheckAllButton = new ToolStripButton();
            this.toolStripLabel1 = new ToolStripLabel();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this._groupingButton = new ToolStripButton();
            this._findTextBox = new ToolStripTextBox();
            this.toolStripLabel2 = new ToolStripLabel();
            this._moreInfoLabel = new LinkLabel();
            this._signalInfoPanel = new TableLayoutPanel();
            this.label4 = new Label();
            this._channelNumberLabel = new Label();
            this.label2 = new Label();
            this._durationLabel = new Label();
            this.label11 = new Label();
            this._recordedOnLabel = new Label();
            this.label9 = new Label();
            this._unitLabel = new Label();
            this.label7 = new Label();
            this._samplingRateLabel = new Label();
            this.label5 = new Label();
            this._typeLabel = new Label();
            this.label3 = new Label();
            this._labelLabel = new Label();
            this.label1 = new Label();
            this._sourceLabel = new Label();
            this._newReferenceLabel = new LinkLabel();
            this._createDerivedSignalLabel = new LinkLabel();
            this._signalActions = new ContextMenuStrip(this.components);
            this.selectToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.newDerivedSignalToolStripMenuItem = new ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new ToolStripMenuItem();
            this.removeSignalToolStripMenuItem = new ToolStripMenuItem();
            this._availableSignals = new ListView();
            this._labalColumnHeader = new ColumnHeader();
            this.infoPanel2 = new InfoPanel();
            this._signalProperties = new InfoPanel();
            this.infoPanel1 = new InfoPanel();
            this.label6 = new Label();
            this.toolStrip1.SuspendLayout();
            this._signalInfoPanel.SuspendLayout();
            this._signalActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this._checkAllButton,
                this._uncheckAllButton,
                this.toolStripLabel1,
                this.toolStripSeparator2,
                this._groupingButton,
                this._findTextBox,
                this.toolStripLabel2});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.Professional;
            this.toolStrip1.Stretch = true;
            // 
            // _checkAllButton
            // 
            this._checkAllButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._checkAllButton.Image = Images.Checked;
            resources.ApplyResources(this._checkAllButton, "_checkAllButton");
            this._checkAllButton.Name = "_checkAllButton";
            this._checkAllButton.Click += new EventHandler(this._checkAllButton_Click);
            // 
            // _uncheckAllButton
            // 
            this._uncheckAllButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._uncheckAllButton.Image = Images.UnChecked;
            resources.ApplyResources(this._uncheckAllButton, "_uncheckAllButton");
            this._uncheckAllButton.Name = "_uncheckAllButton";
            this._uncheckAllButton.Click += new EventHandler(this._uncheckAllButton_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // _groupingButton
            // 
            this._groupingButton.CheckOnClick = true;
            this._groupingButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._groupingButton.Image = Images.Grouping;
            resources.ApplyResources(this._groupingButton, "_groupingButton");
            this._groupingButton.Name = "_groupingButton";
            this._groupingButton.CheckedChanged += new EventHandler(this._groupingButton_CheckedChanged);
            // 
            // _findTextBox
            // 
            this._findTextBox.Alignment = ToolStripItemAlignment.Right;
            this._findTextBox.Name = "_findTextBox";
            resources.ApplyResources(this._findTextBox, "_findTextBox");
            this._findTextBox.KeyUp += new KeyEventHandler(this._findTextBox_KeyUp);
            this._findTextBox.TextChanged += new EventHandler(this._findTextBox_TextChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Alignment = ToolStripItemAlignment.Right;
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // _moreInfoLabel
            // 
            resources.ApplyResources(this._moreInfoLabel, "_moreInfoLabel");
            this._moreInfoLabel.BackColor = Color.White;
            this._moreInfoLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            this._moreInfoLabel.Name = "_moreInfoLabel";
            this._moreInfoLabel.TabStop = true;
            this._moreInfoLabel.UseCompatibleTextRendering = true;
            this._moreInfoLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._moreInfoLabel_LinkClicked);
            // 
            // _signalInfoPanel
            // 
            resources.ApplyResources(this._signalInfoPanel, "_signalInfoPanel");
            this._signalInfoPanel.BackColor = Color.White;
            this._signalInfoPanel.Controls.Add(this.label4, 0, 7);
            this._signalInfoPanel.Controls.Add(this._channelNumberLabel, 1, 6);
            this._signalInfoPanel.Controls.Add(this.label2, 0, 6);
            this._signalInfoPanel.Controls.Add(this._durationLabel, 1, 5);
            this._signalInfoPanel.Controls.Add(this.label11, 0, 5);
            this._signalInfoPanel.Controls.Add(this._recordedOnLabel, 1, 4);
            this._signalInfoPanel.Controls.Add(this.label9, 0, 4);
            this._signalInfoPanel.Controls.Add(this._unitLabel, 1, 3);
            this._signalInfoPanel.Controls.Add(this.label7, 0, 3);
            this._signalInfoPanel.Controls.Add(this._samplingRateLabel, 1, 2);
            this._signalInfoPanel.Controls.Add(this.label5, 0, 2);
            this._signalInfoPanel.Controls.Add(this._typeLabel, 1, 1);
            this._signalInfoPanel.Controls.Add(this.label3, 0, 1);
            this._signalInfoPanel.Controls.Add(this._labelLabel, 1, 0);
            this._signalInfoPanel.Controls.Add(this.label1, 0, 0);
            this._signalInfoPanel.Controls.Add(this._sourceLabel, 1, 7);
            this._signalInfoPanel.Name = "_signalInfoPanel";
            // 
            // label4
            // 
            this.label4.AutoEllipsis = true;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _channelNumberLabel
            // 
            this._channelNumberLabel.AutoEllipsis = true;
            resources.ApplyResources(this._channelNumberLabel, "_channelNumberLabel");
            this._channelNumberLabel.Name = "_channelNumberLabel";
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _durationLabel
            // 
            this._durationLabel.AutoEllipsis = true;
            resources.ApplyResources(this._durationLabel, "_durationLabel");
            this._durationLabel.Name = "_durationLabel";
            // 
            // label11
            // 
            this.label11.AutoEllipsis = true;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // _recordedOnLabel
            // 
            this._recordedOnLabel.AutoEllipsis = true;
            resources.ApplyResources(this._recordedOnLabel, "_recordedOnLabel");
            this._recordedOnLabel.Name = "_recordedOnLabel";
            // 
            // label9
            // 
            this.label9.AutoEllipsis = true;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // _unitLabel
            // 
            this._unitLabel.AutoEllipsis = true;
            resources.ApplyResources(this._unitLabel, "_unitLabel");
            this._unitLabel.Name = "_unitLabel";
            // 
            // label7
            // 
            this.label7.AutoEllipsis = true;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // _samplingRateLabel
            // 
            this._samplingRateLabel.AutoEllipsis = true;
            resources.ApplyResources(this._samplingRateLabel, "_samplingRateLabel");
            this._samplingRateLabel.Name = "_samplingRateLabel";
            // 
            // label5
            // 
            this.label5.AutoEllipsis = true;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _typeLabel
            // 
            this._typeLabel.AutoEllipsis = true;
            resources.ApplyResources(this._typeLabel, "_typeLabel");
            this._typeLabel.Name = "_typeLabel";
            // 
            // label3
            // 
            this.label3.AutoEllipsis = true;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _labelLabel
            // 
            this._labelLabel.AutoEllipsis = true;
            resources.ApplyResources(this._labelLabel, "_labelLabel");
            this._labelLabel.BackColor = Color.Transparent;
            this._labelLabel.Name = "_labelLabel";
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _sourceLabel
            // 
            resources.ApplyResources(this._sourceLabel, "_sourceLabel");
            this._sourceLabel.Name = "_sourceLabel";
            // 
            // _newReferenceLabel
            // 
            resources.ApplyResources(this._newReferenceLabel, "_newReferenceLabel");
            this._newReferenceLabel.BackColor = Color.White;
            this._newReferenceLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            this._newReferenceLabel.Name = "_newReferenceLabel";
            this._newReferenceLabel.TabStop = true;
            this._newReferenceLabel.UseCompatibleTextRendering = true;
            this._newReferenceLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._newReferenceLabel_LinkClicked);
            // 
            // _createDerivedSignalLabel
            // 
            resources.ApplyResources(this._createDerivedSignalLabel, "_createDerivedSignalLabel");
            this._createDerivedSignalLabel.BackColor = Color.White;
            this._createDerivedSignalLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            this._createDerivedSignalLabel.Name = "_createDerivedSignalLabel";
            this._createDerivedSignalLabel.TabStop = true;
            this._createDerivedSignalLabel.UseCompatibleTextRendering = true;
            this._createDerivedSignalLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._createDerivedSignalLabel_LinkClicked);
            // 
            // _signalActions
            // 
            this._signalActions.Items.AddRange(new ToolStripItem[] {
                this.selectToolStripMenuItem,
                this.toolStripSeparator1,
                this.newDerivedSignalToolStripMenuItem,
                this.propertiesToolStripMenuItem,
                this.removeSignalToolStripMenuItem});
            this._signalActions.Name = "_signalActions";
            resources.ApplyResources(this._signalActions, "_signalActions");
            this._signalActions.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.CheckOnClick = true;
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            resources.ApplyResources(this.selectToolStripMenuItem, "selectToolStripMenuItem");
            this.selectToolStripMenuItem.Click += new EventHandler(this.selectToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // newDerivedSignalToolStripMenuItem
            // 
            this.newDerivedSignalToolStripMenuItem.Image = Images.Line_Graph_with_Markers;
            this.newDerivedSignalToolStripMenuItem.Name = "newDerivedSignalToolStripMenuItem";
            resources.ApplyResources(this.newDerivedSignalToolStripMenuItem, "newDerivedSignalToolStripMenuItem");
            this.newDerivedSignalToolStripMenuItem.Click += new EventHandler(this.newDerivedSignalToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = Images.Properties;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // removeSignalToolStripMenuItem
            // 
            this.removeSignalToolStripMenuItem.Image = Images.Red_Delete_16;
            this.removeSignalToolStripMenuItem.Name = "removeSignalToolStripMenuItem";
            resources.ApplyResources(this.removeSignalToolStripMenuItem, "removeSignalToolStripMenuItem");
            this.removeSignalToolStripMenuItem.Click += new EventHandler(this.removeSignalToolStripMenuItem_Click);
            // 
            // _availableSignals
            // 
            resources.ApplyResources(this._availableSignals, "_availableSignals");
            this._availableSignals.BorderStyle = BorderStyle.None;
            this._availableSignals.CheckBoxes = true;
            this._availableSignals.Columns.AddRange(new ColumnHeader[] {
                this._labalColumnHeader});
            this._availableSignals.ContextMenuStrip = this._signalActions;
            this._availableSignals.FullRowSelect = true;
            this._availableSignals.HeaderStyle = ColumnHeaderStyle.None;
            this._availableSignals.HideSelection = false;
            this._availableSignals.MultiSelect = false;
            this._availableSignals.Name = "_availableSignals";
            this._availableSignals.UseCompatibleStateImageBehavior = false;
            this._availableSignals.View = View.Details;
            this._availableSignals.SelectedIndexChanged += new EventHandler(this._availableSignals_SelectedIndexChanged);
            this._availableSignals.PreviewKeyDown += new PreviewKeyDownEventHandler(this._availableSignals_PreviewKeyDown);
            // 
            // _labalColumnHeader
            // 
            resources.ApplyResources(this._labalColumnHeader, "_labalColumnHeader");
            // 
            // infoPanel2
            // 
            resources.ApplyResources(this.infoPanel2, "infoPanel2");
            this.infoPanel2.BackColor = Color.Transparent;
            this.infoPanel2.Name = "infoPanel2";
            // 
            // _signalProperties
            // 
            resources.ApplyResources(this._signalProperties, "_signalProperties");
            this._signalProperties.BackColor = Color.Transparent;
            this._signalProperties.Name = "_signalProperties";
            // 
            // infoPanel1
            // 
            resources.ApplyResources(this.infoPanel1, "infoPanel1");
            this.infoPanel1.BackColor = Color.Transparent;
            this.infoPanel1.Name = "infoPanel1";
            // 
            // label6
            // 
            this.label6.AutoEllipsis = true;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // SignalSelectionControl
            // 
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.label6);
            this.Controls.Add(this._availableSignals);
            this.Controls.Add(this._createDerivedSignalLabel);
            this.Controls.Add(this._moreInfoLabel);
            this.Controls.Add(this._signalInfoPanel);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.infoPanel2);
            this.Controls.Add(this._signalProperties);
            this.Controls.Add(this._newReferenceLabel);
            this.Controls.Add(this.infoPanel1);
            this.Name = "SignalSelectionControl";
            resources.ApplyResources(this, "$this");
            this.Enter += new EventHandler(this.SignalSelectionControl_Enter);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this._signalInfoPanel.ResumeLayout(false);
            this._signalInfoPanel.PerformLayout();
            this._signalActions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
