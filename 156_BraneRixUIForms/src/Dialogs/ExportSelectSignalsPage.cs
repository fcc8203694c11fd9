/*
 * Shows what the chosen exporter can take (signals, parameter signals and event types) in one
 * checked list view grouped by kind, and writes the checked items into the shared bridge. The list
 * is rebuilt when the page is shown for an exporter ID other than the last one, or when Show all
 * is toggled. Each item's initial check is read from application settings keyed by its label, and
 * leaving or applying saves every check state back under the same key. The page is valid when at
 * least one item is checked and, if the exporter forces it, all checked signals share one sampling
 * rate.
 */
using System;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;

namespace BraneRix.UI.Forms.Dialogs
{
	public class ExportSelectSignalsPage : WizardPage
	{
        private readonly IWorkspace _workspace;
        private readonly ExportBridge _bridge;
        /// <summary>
        /// ID of the exporter the list was last built for; it starts empty so the first activation
        /// with a real exporter builds the list.
        /// </summary>
        private string _exportID = string.Empty;
        /// <summary>
        /// Lower-cased main types the exporter accepts; an empty list means no main-type filtering.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _mainTypeFilters = new System.Collections.Generic.List<string>();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView _dataListView;
        private System.Windows.Forms.ColumnHeader _labelHeader;
        private System.Windows.Forms.ColumnHeader _typeHeader;
        private System.Windows.Forms.CheckBox _selectCheckBox;
        private System.Windows.Forms.CheckBox _showAllCheckBox;

        public ExportSelectSignalsPage(IWorkspace workspace,ExportBridge bridge)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			_showAllCheckBox.Text = Lorvitor.CommonStrings.Strings.Export_ShowAllSignals;


			_bridge=bridge;
			_workspace = workspace;

			this.Title=Strings.ExportSelectSignals;
			this.Description=Strings.ExportSelectSignalsDescription;

            _dataListView.Groups.Add(new System.Windows.Forms.ListViewGroup("signals", Strings.Signals));
            _dataListView.Groups.Add(new System.Windows.Forms.ListViewGroup("markers", Strings.Events));
            _dataListView.Groups.Add(new System.Windows.Forms.ListViewGroup("parameters", Strings.Parameters));
		}

        public override bool IsValid
		{
			get 
			{
                bool atleastonechecked = false;
                foreach (System.Windows.Forms.ListViewItem item in _dataListView.Items)
                {
                    if (item.Checked)
                    {
                        atleastonechecked = true; break;
                    }
                }
                
                // Needs at least one checked item from any group, then the sampling-rate test.
                atleastonechecked &= TestSamplingRates();
                return atleastonechecked;
			}
		}

        /// <summary>
        /// The first checked signal item, parameter signals included, sets the reference rate, and
        /// each later checked one must match it; with 256, 256 and 512 Hz checked, the third fails.
        /// A rate of 0.0 doubles as "not set", so a signal at 0 does not fix the reference. Event
        /// items carry a MarkerType tag and are ignored.
        /// </summary>
        private bool TestSamplingRates()
        {
            // do nothing if we don't force same sampling rates
            if (!_bridge.Export.ForceSameSamplingRates)
                return true;

            double samplingrate = 0.0;
            foreach (System.Windows.Forms.ListViewItem item in _dataListView.Items)
            {
                if (item.Checked && (item.Tag is ISignal)) 
                {
                    if (samplingrate == 0.0)
                    {
                        samplingrate = ((ISignal)item.Tag).Info.SamplingRate;
                    }
                    else if (((ISignal)item.Tag).Info.SamplingRate != samplingrate)
                    {
                        return false; // test failed
                    }                    
                }
            }
            return true;
        }

		public override void OnApply()
		{
			System.Collections.Generic.List<ISignal> signalCollection=new System.Collections.Generic.List<ISignal>();
            System.Collections.Generic.List<MarkerType> collection = new System.Collections.Generic.List<MarkerType>();

            foreach (System.Windows.Forms.ListViewItem item in _dataListView.Items)
			{
                if (item.Checked && (item.Tag is ISignal)) signalCollection.Add((ISignal)item.Tag);
                if (item.Checked && (item.Tag is MarkerType)) collection.Add((MarkerType)item.Tag);
                // Every item's state, checked or not, is saved under the prefix plus its shown
                // label, so items with the same label share one setting.
                _workspace.Application.Settings.SetBoolValue(SignalPrefix + item.Text, item.Checked);
			}

			_bridge.Signals=signalCollection.ToArray();
            _bridge.MarkerTypes = collection.ToArray();
		}

        public override void OnKillActive()
        {
            // Leaving the page pushes the selection into the bridge so later pages see it.
            OnApply();
        }

        private void PopulateMarkers()
        {
            // Entries come from the recording's active scoring. The label is looked up by event
            // type, and the type itself becomes the tag that OnApply collects.
            IMarkerQuery markers = _workspace.Recording.Scorings.Active;
            foreach (MarkerKey a in markers.MarkerKeys)
            {
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
                string lbl = _workspace.Application.Events.Types[a.Type].Properties.Label;
                item.Text = lbl;


                item.SubItems.Add(a.Type.ToString());
                item.Tag = a.Type;
                item.Group = _dataListView.Groups["markers"];

                item.Checked = _workspace.Application.Settings.GetBoolValue(SignalPrefix + lbl, false);
                
                _dataListView.Items.Add(item);
            }
        }

        private void PopulateSignals()
        {
            // With the DerivedSignalsOnly capability, signals that implement IDerivedSignal are
            // left out.
            bool signalExportOnly = ((_bridge.Export.Caps & RecordingExportCaps.DerivedSignalsOnly) == RecordingExportCaps.DerivedSignalsOnly);
            foreach (ISignal i in _workspace.Recording.Signals)
            {
                SourceType sourceType=i.GetSource().Info.SourceType;
                // Signals whose own source type is Unknown, or whose source reports Parameters,
                // are skipped; the latter are listed by PopulateParameters.
                if (i.Info.SourceType == SourceType.Unknown || sourceType==SourceType.Parameters) continue;
                if (signalExportOnly == true && i is IDerivedSignal)  continue;

                // pre-filter signal tupe if exporter specified a main-type
                if (_showAllCheckBox.Checked == false && _mainTypeFilters.Count > 0)
                {
                    // Both sides are lower-cased, so a filter "EEG" keeps a signal of main type
                    // "eeg"; checking Show all bypasses the filter.
                    if (_mainTypeFilters.Contains(i.Info.Type.MainType.ToLower()) == false) continue;
                }

                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem() { Text = i.Info.Label };
                item.SubItems.Add(i.Info.Type.ToString());
                item.Tag = i;
                item.Group = _dataListView.Groups["signals"];                
                // With no saved setting, signals start checked while parameters and events start
                // unchecked.
                item.Checked = _workspace.Application.Settings.GetBoolValue(SignalPrefix + i.Info.Label, true);
                _dataListView.Items.Add(item);
            }
        }

        private void PopulateParameters()
        {
            foreach (ISignal i in _workspace.Recording.Signals)
            {
                SourceType sourceType = i.GetSource().Info.SourceType;
                if (i.Info.SourceType != SourceType.Unknown && sourceType==SourceType.Parameters)
                {
                    System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem() { Text = i.Info.Label };
                    item.SubItems.Add(i.Info.Type.ToString());
                    item.Tag = i;
                    item.Group = _dataListView.Groups["parameters"];
                    item.Checked = _workspace.Application.Settings.GetBoolValue(SignalPrefix + i.Info.Label, false);
                    _dataListView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Fires for each item changed, including every item flipped by the select-all box.
        /// </summary>
        private void _dataListView_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            UpdateSelectAllCheckBox();
            RaiseStatusChanged();

        }

        /// <summary>
        /// Set while the select-all box is updated from the items, so its CheckedChanged handler
        /// does not push that state back onto every item.
        /// </summary>
        private bool _inUpdate = false;
        private void UpdateSelectAllCheckBox()
        {
            _inUpdate = true;
            int count = 0;
            foreach (System.Windows.Forms.ListViewItem item in _dataListView.Items)
            {
                if (item.Checked) count++;
            }
            // For example, 3 of 5 checked gives Indeterminate; an empty list counts as zero and
            // gives Unchecked.
            if (count == 0) _selectCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
            else if (count == _dataListView.Items.Count) _selectCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            else _selectCheckBox.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            _inUpdate = false;
        }

        private const string SignalPrefix = "ExportRecording_SignalSelected_";

        public override void OnSetActive()
        {
            if (_bridge != null && _bridge.Export != null)
            {
                // Returning with the same exporter keeps the current checks instead of reloading
                // them.
                if (_exportID != _bridge.Export.ID)
                {
                    _mainTypeFilters.Clear();
                    // Show all is offered only when the exporter declares main-type filters.
                    _showAllCheckBox.Visible = _bridge.Export.MainTypeFilters != null && _bridge.Export.MainTypeFilters.Length > 0;
                    if (_bridge.Export.MainTypeFilters != null)
                    {
                        foreach (string mainType in _bridge.Export.MainTypeFilters)
                        {
                            _mainTypeFilters.Add(mainType.ToLower());
                        }
                    }
                    PopulateData();
                }
                _exportID = _bridge.Export.ID;
			}
		}

        private void PopulateData()
        {
            if (_workspace != null && _workspace.IsLoaded && _bridge.Export != null)
            {
                _dataListView.BeginUpdate();
                // The rebuild takes each check from settings, not from the previous list; groups
                // follow in the order signals, parameters, events, each only if the capabilities
                // include it.
                _dataListView.Items.Clear();
                
                if ((_bridge.Export.Caps & RecordingExportCaps.Signals) == RecordingExportCaps.Signals) PopulateSignals();
                if ((_bridge.Export.Caps&RecordingExportCaps.Parameters)==RecordingExportCaps.Parameters) PopulateParameters();
                if ((_bridge.Export.Caps&RecordingExportCaps.Markers)==RecordingExportCaps.Markers) PopulateMarkers();

                _dataListView.EndUpdate();
            }
            // Runs even when nothing was filled, so the select-all box matches the list.
            UpdateSelectAllCheckBox();
        }

        private void _selectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_inUpdate == false)
            {
                _dataListView.BeginUpdate();
                // Every item takes the box's Checked value, which is true for both the Checked and
                // Indeterminate states.
                bool ok = _selectCheckBox.Checked;
                foreach (System.Windows.Forms.ListViewItem item in _dataListView.Items)
                {
                    item.Checked = ok;
                }
                _dataListView.EndUpdate();
            }
        }

        private void _showAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds with or without the main-type filter; checks are reloaded from settings.
            PopulateData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a details-view list with check boxes, sorted ascending by label, plus the
        /// select-all and show-all boxes, and wires their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSelectSignalsPage));
            this._dataListView = new System.Windows.Forms.ListView();
            this._labelHeader = new System.Windows.Forms.ColumnHeader();
            this._typeHeader = new System.Windows.Forms.ColumnHeader();
            this._selectCheckBox = new System.Windows.Forms.CheckBox();
            this._showAllCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _dataListView
            // 
            resources.ApplyResources(this._dataListView, "_dataListView");
            this._dataListView.CheckBoxes = true;
            this._dataListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelHeader,
            this._typeHeader});
            this._dataListView.FullRowSelect = true;
            this._dataListView.MultiSelect = false;
            this._dataListView.Name = "_dataListView";
            this._dataListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._dataListView.UseCompatibleStateImageBehavior = false;
            this._dataListView.View = System.Windows.Forms.View.Details;
            this._dataListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._dataListView_ItemChecked);
            // 
            // _labelHeader
            // 
            resources.ApplyResources(this._labelHeader, "_labelHeader");
            // 
            // _typeHeader
            // 
            resources.ApplyResources(this._typeHeader, "_typeHeader");
            // 
            // _selectCheckBox
            // 
            resources.ApplyResources(this._selectCheckBox, "_selectCheckBox");
            this._selectCheckBox.Name = "_selectCheckBox";
            this._selectCheckBox.UseVisualStyleBackColor = true;
            this._selectCheckBox.CheckedChanged += new System.EventHandler(this._selectCheckBox_CheckedChanged);
            // 
            // _showAllCheckBox
            // 
            resources.ApplyResources(this._showAllCheckBox, "_showAllCheckBox");
            this._showAllCheckBox.Name = "_showAllCheckBox";
            this._showAllCheckBox.UseVisualStyleBackColor = true;
            this._showAllCheckBox.CheckedChanged += new System.EventHandler(this._showAllCheckBox_CheckedChanged);
            // 
            // ExportSelectSignalsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._showAllCheckBox);
            this.Controls.Add(this._selectCheckBox);
            this.Controls.Add(this._dataListView);
            this.Name = "ExportSelectSignalsPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
