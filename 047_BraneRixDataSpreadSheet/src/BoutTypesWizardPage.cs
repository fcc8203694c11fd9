/*
 * Lets the user check scoring event types and pick how a bout relates to the interval. Load fills
 * a grouped, checkable list from the workspace's scoring event classes, and OnApply writes the
 * chosen relation and the checked types into the shared BoutFormat. The page is valid only while
 * an item is checked, and each check change raises a status change.
 */
using System;
using System.Windows.Forms;

using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.DataSpreadSheet.Resources;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace BraneRix.DataSpreadSheet
{
    public partial class BoutTypesWizardPage : WizardPage
    {
        readonly IWorkspace _workspace;
        readonly BoutFormat _boutFormat;

        public BoutTypesWizardPage(IWorkspace workspace, BoutFormat boutFormat)
        {
            InitializeComponent();

            _workspace = workspace;
            _boutFormat = boutFormat;

            Title = Strings.BoutTypesWizardPageTitle;
            Description = Strings.BoutTypesWizardPageDescription;

            // Replaces the designer's "Events:" text with a resource string.
            _markerFilterDescriptionUI.Label = Strings.Bouts;
        }

        #region WizardPage Members

        public override void OnApply()
        {
            _boutFormat.Relation = GetRelation();

            var markerTypes = new List<MarkerType>();
            foreach (ListViewItem item in _sleepStagesListView.CheckedItems)
            {
                // Each tag was set in the Load handler to the event type's Type; `as` yields null
                // for a tag of any other type.
                markerTypes.Add(item.Tag as MarkerType);
            }

            _boutFormat.Types = markerTypes.ToArray();
        }

        /// <summary>
        /// Checks run in a fixed order, and StartsIn is the fallback whenever none of the other
        /// three buttons is checked, including before any button has been set.
        /// </summary>
        Period.Relation GetRelation()
        {
            if (_endsinCheckBox.Checked)
            {
                return Lorvitor.ComponentModel.Period.Relation.EndsIn;
            }
            else if (_overlapsIntervalButton.Checked)
            {
                return Lorvitor.ComponentModel.Period.Relation.Overlaps;
            }
            else if (_liesInCheckBox.Checked)
            {
                return Lorvitor.ComponentModel.Period.Relation.LiesWithin;
            }
            else
            {
                return Lorvitor.ComponentModel.Period.Relation.StartsIn;
            }
        }

        public override bool IsValid
        {
            get
            {
                return MarkersAreSelected();
            }
        }

        bool MarkersAreSelected()
        {
            return _sleepStagesListView.CheckedItems.Count > 0;
        }

        #endregion

        void MarkerTypesWizardPage_Load(object sender, EventArgs e)
        {
            // Without a workspace or recording the list stays empty and no button is checked, so
            // IsValid stays false.
            if (_workspace != null && _workspace.Recording != null)
            {
                foreach (var eventclass in _workspace.Application.Events.Classes)
                {
                    if (eventclass.IsScoring)
                    {
                        var group = _sleepStagesListView.Groups.Add(eventclass.Name, eventclass.Name);

                        // Keying by the type's string form sorts each group's items; a second type
                        // with the same string would make Add throw.
                        var sortedlist = new SortedList<string, IEventType>();
                        foreach (var type in _workspace.Application.Events.Types.Find(eventclass))
                        {
                            sortedlist.Add(type.Type.ToString(), type);
                        }
                        foreach (var eventtype in sortedlist.Values)
                        {
                            var item = new ListViewItem();
                            item.Text = eventtype.Properties.Label;
                            item.SubItems.Add(eventtype.Type.ToString());
                            item.Tag = eventtype.Type;
                            item.Group = group;
                            _sleepStagesListView.Items.Add(item);
                        }
                    }
                }
                // Fires OnCheckChanged, which pushes Overlaps into the description control.
                _overlapsIntervalButton.Checked = true;
            }

            Done = false;
        }

        void _sleepStagesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            RaiseStatusChanged();
        }

        /// <summary>
        /// Runs for each radio button whose state changes; the last call sees the final selection.
        /// </summary>
        void OnCheckChanged(object sender, EventArgs e)
        {
            _markerFilterDescriptionUI.Relation = GetRelation();
        }
    }
}
