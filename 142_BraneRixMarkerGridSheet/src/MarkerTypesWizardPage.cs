/*
 * A wizard page that lets the user choose which marker types to include and how each marker's
 * period must relate to a time range. Both choices are written into the shared
 * MarkerStatisticsFormat only when OnApply runs. On Load, the "show all" checkbox is set, which
 * fills the checked list either with every event type the application knows or only with the types
 * used by the active scoring. The page counts as valid only while at least one list item is
 * checked. Changing a relation radio button updates the filter description control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet
{
    public partial class MarkerTypesWizardPage : WizardPage
    {
        private IWorkspace _workspace;
        private MarkerStatisticsFormat _markerFormat;

        public MarkerTypesWizardPage(IWorkspace workspace, MarkerStatisticsFormat markerFormat)
        {
            InitializeComponent();
            
            _workspace = workspace;
            _markerFormat = markerFormat;

            Title = Strings.EventTypesWizardPageTitle;
            Description = Strings.EventTypesWizardPageDescription;
            markerFilterDescriptionUI1.Label = Strings.Events;
        }

        /// <summary>
        /// Builds the marker type array from the checked items in list order, reading each
        /// MarkerType back from the Tag that AddMarkerTypes stored.
        /// </summary>
        public override void OnApply()
        {
            _markerFormat.Relation = GetRelation();
            List<MarkerType> types = new List<MarkerType>();
            foreach (ListViewItem item in _markerListView.CheckedItems)
            {
                types.Add(item.Tag as MarkerType);
            }
            _markerFormat.MarkerTypes = types.ToArray();
        }

        /// <summary>
        /// Tests the radio buttons in a fixed order and returns the first one that is checked.
        /// Touches is returned when none of the other four is checked. The designer checks Overlaps
        /// by default.
        /// </summary>
        private Period.Relation GetRelation()
        {
            if (_overlapsCheckbox.Checked)
                return Period.Relation.Overlaps;

            if (_startsinCheckBox.Checked)
                return Period.Relation.StartsIn;

            if (_endsinCheckBox.Checked)
                return Period.Relation.EndsIn;

            if (_lieswithingCheckbox.Checked)
                return Period.Relation.LiesWithin;

            return Period.Relation.Touches;
        }


        public override bool IsValid
        {
            get {
                bool markersSelected = MarkersAreSelected();

                if (markersSelected)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// IsValid depends on this count, so the page becomes invalid again when the last item is
        /// unchecked.
        /// </summary>
        private bool MarkersAreSelected()
        {
            return _markerListView.CheckedItems.Count > 0;
        }

        private void MarkerTypesWizardPage_Load(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                // Show-all is turned on when no recording is loaded or the active scoring has zero
                // marker keys. The short-circuit means Recording is read only when the workspace
                // is loaded.
                _showAllMarkersCheckBox.Checked = !_workspace.IsLoaded || ((IMarkerQuery)_workspace.Recording.Scorings.Active).MarkerKeys.Length == 0;
                // CheckedChanged fires only when the value actually changes, and the box starts
                // unchecked. Leaving it false would therefore never fill the list, so the handler
                // is called directly here.
                if (!_showAllMarkersCheckBox.Checked)
                    _showAllMarkersCheckBox_CheckedChanged(this, EventArgs.Empty);
            }
            else
                _showAllMarkersCheckBox.Checked = true;

            Done = false;
        }

        private void AddMarkerTypes(List<MarkerType> types)
        {
            _markerListView.Items.Clear();

            foreach (MarkerType type in types)
            {
                ListViewItem item = new ListViewItem();

                // Items normally show the registered event type's label. Types with no
                // registration fall back to their Classification expression.
                IEventType types2 = _workspace.Application.Events.Types[type];
                item.Name = type.ToString();

                if (types2 != null)
                    item.Text = types2.Properties.Label;
                else
                {
                    StringExpression exp = type.Classification;
                    item.Text = exp;
                }
                item.SubItems.Add(type.ToString());
                item.Tag = type;
                // If adding an item throws, that item is skipped and the loop continues with the
                // next type.
                try
                {
                    _markerListView.Items.Add(item);
                }
                catch { }
            }
        }

        private void _markerListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Raised after every check toggle because IsValid depends on the number of checked
            // items.
            RaiseStatusChanged();
        }

        private void OnCheckChanged(object sender, EventArgs e)
        {
            markerFilterDescriptionUI1.Relation = GetRelation();
        }

        private void _showAllMarkersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                List<MarkerType> types = new List<MarkerType>();

                // The full application list is also used when the workspace is not loaded, even if
                // show-all is unchecked.
                if (_workspace.IsLoaded && !_showAllMarkersCheckBox.Checked)
                {
                    // Keeps one entry per distinct type. For example, keys of types A, A, B give
                    // the list A, B, compared with IsTheSameTypeAs.
                    foreach (MarkerKey markerKey in ((IMarkerQuery)_workspace.Recording.Scorings.Active).MarkerKeys)
                    {
                        MarkerKey markerKeyI = markerKey;

                        if (types.Find((MarkerType tt) =>
                            { return markerKeyI.Type.IsTheSameTypeAs(tt); }) == null)
                            types.Add(markerKey.Type);
                    }
                }
                else
                {
                    foreach (IEventType type in _workspace.Application.Events.Types)
                    {
                        types.Add(type.Type);
                    }
                }
                AddMarkerTypes(types);
            }
        }
    }
}
