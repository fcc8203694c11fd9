/*
 * Lets the user pick marker types for the grid in one of two modes. In markers mode, all event
 * types are listed by class. In bouts mode, the scoring types are listed under their event groups.
 * Each mode keeps its own selection list, seeded from the model in the constructor, and the caller
 * reads GetSelectedMarkerTypes, ShowBouts and the extension settings after the dialog closes. A
 * search box filters the list, and rebuilding the list never changes the selections. Check events
 * update the selection lists, with an _inUpdate flag keeping programmatic check changes from
 * feeding back in. The two extension amounts in seconds are checked in Validating handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet.Resources;
using Lorvitor.SystemUtilities;
using UIResources = BraneRix.UI.Core.Resources;


namespace BraneRix.MarkerGridSheet
{
  public partial class MarkerSelectionDialog : Form
  {
    #region Initialization
    public MarkerSelectionDialog(IWorkspace workspace, MarkerModel model)
    {
      InitializeComponent();

      bool showBouts = model.MergeMarkers;

      _markerSearchTextBox.TextChanged += _markerSearchTextBox_TextChanged;

      _workspace = workspace;
      _markerTypes = new List<MarkerType>();
      _boutTypes = new List<MarkerType>();

      // The model's types seed only the list for the mode it was in. The other mode starts with
      // nothing selected.
      if (model.MarkerTypes != null)
      {
        if (showBouts)
          _boutTypes.AddRange(model.MarkerTypes);
        else
          _markerTypes.AddRange(model.MarkerTypes);
      }

      _selectMarkersButton.Checked = !showBouts;
      _selectBoutsButton.Checked = showBouts;

      _exapandMarkerDuration.Checked = model.ExtendMarkers;
      _extendAfter = model.ExtendAfter;
      _extendBefore = model.ExtendBefore;

      _helpButton.Visible = false;
    }
    #endregion

    #region Fields
    private readonly List<MarkerType> _markerTypes;
    private readonly List<MarkerType> _boutTypes;

    private readonly IWorkspace _workspace;

    /// <summary>
    /// Starts true, so ItemChecked events raised while the designer and the first load fill the
    /// list are ignored until UpdateMarkerList finishes.
    /// </summary>
    private bool _inUpdate = true;

    private double _extendBefore = 0; //In Seconds
    private double _extendAfter = 0; //In Seconds

    #endregion

    #region Properties

    public bool ShowBouts
    {
      get { return _selectBoutsButton.Checked; }
    }
    #endregion

    #region Methods
    private void _markerSearchTextBox_TextChanged(object sender, EventArgs e)
    {
      UpdateMarkerList();
    }

    public bool ExtendMarkers
    {
      get { return _exapandMarkerDuration.Checked; }
      set { _exapandMarkerDuration.Checked = value; }
    }
  
    private void MarkerSelectionDialog_Load(object sender, EventArgs e)
    {
      // Uses invariant formatting to match the invariant parse in the Validating handlers, so
      // "1.5" round-trips whatever the user's culture.
      _beforeTextBox.Text = _extendBefore.ToString(CultureInfo.InvariantCulture);
      _afterTextBox.Text = _extendAfter.ToString(CultureInfo.InvariantCulture);
      UpdateMarkerList();
    }

    public double ExtendBefore
    {
      get { return _extendBefore; }
      set
      {
        _extendBefore = value;
        _beforeTextBox.Text = _extendBefore.ToString(CultureInfo.InvariantCulture);

      }
    }

    public double ExtendAfter
    {
      get { return _extendAfter; }
      set
      {
        _extendAfter = value;
        _afterTextBox.Text = _extendAfter.ToString(CultureInfo.InvariantCulture);
      }
    }

    /// <summary>
    /// Rebuilds the whole list for the current mode and search text. Selections live in
    /// _markerTypes and _boutTypes, not in the items, so clearing and refilling loses nothing. With
    /// no workspace the list is left as it is.
    /// </summary>
    private void UpdateMarkerList()
    {
      if (_workspace != null)
      {
        _inUpdate = true;

        _markersListView.BeginUpdate();
        _markersListView.Items.Clear();
        _markersListView.Groups.Clear();

        if (_selectBoutsButton.Checked)
          UpdateBoutsList();
        else
          UpdateMarkersList();

        _markersListView.EndUpdate();

        _inUpdate = false;
      }
    }

    private void UpdateMarkersList()
    {

      List<ListViewItem> items = new List<ListViewItem>();

      var allItemsGroup = new ListViewGroup(Strings.AllEvents);
      var selectedItemsGroup = new ListViewGroup(Strings.SelectedEvents);

      _markersListView.Groups.Add(selectedItemsGroup);
      _markersListView.Groups.Add(allItemsGroup);

      foreach (IEventClass eventClass in _workspace.Application.Events.Classes)
      {
        foreach (IEventType typeInfo in _workspace.Application.Events.Types.Find(eventClass))
          AddMarkerTypeInfoToList(typeInfo, allItemsGroup, allItemsGroup, _markerTypes, items);
      }

      _markersListView.Items.AddRange(items.ToArray());
    }

    private void UpdateBoutsList()
    {
      List<ListViewItem> items = new List<ListViewItem>();

      foreach (IEventGroup eventGroup in _workspace.Application.Events.Groups)
      {
        if (eventGroup.HasScoringEvents)
        {
          // Groups are looked up by event group name, so a group already added in this rebuild is
          // reused rather than duplicated.
          ListViewGroup group = _markersListView.Groups[eventGroup.Name];
          if (group == null)
          {
            group = new ListViewGroup(eventGroup.Name,
                                      string.Format(Strings.EventGroup, eventGroup.Label));
            _markersListView.Groups.Add(group);
          }

          // One type can belong to several groups, so the same type can show up as several items.
          // The check handlers keep those copies in step.
          foreach (IEventType typeInfo in eventGroup.Types)
          {
            if (typeInfo.Class != null && typeInfo.Class.IsScoring)
              AddMarkerTypeInfoToList(typeInfo, group, group, _boutTypes, items);
          }
        }
      }

      _markersListView.Items.AddRange(items.ToArray());
    }

    private void AddMarkerTypeInfoToList(IEventType info, ListViewGroup allgroup, ListViewGroup selectedGroup, List<MarkerType> types, List<ListViewItem> items)
    {
      // Case-insensitive substring match on either the label or the type text. An empty search box
      // matches every type.
      if (!info.Properties.Label.ToLower().Contains(_markerSearchTextBox.Text.ToLower()) &&
        !info.Type.ToString().ToLower().Contains(_markerSearchTextBox.Text.ToLower()))
        return; //Skip markers that don't match search criteria

      var item = new ListViewItem();

      item.Text = info.Properties.Label;
      item.SubItems.Add(info.Type.ToString());
      item.Tag = info.Type;

      // Membership uses IsTheSameTypeAs rather than reference equality, so a type from the model
      // matches the type object of a freshly built item.
      if (TypeIsSelected(info.Type, types))
      {
        item.Group = selectedGroup;
        item.Checked = true;
      }
      else
      {
        item.Group = allgroup;
        item.Checked = false;
      }

      items.Add(item);
    }

    static private bool TypeIsSelected(MarkerType markerType, List<MarkerType> types)
    {
      return types.Find(mt => markerType.IsTheSameTypeAs(mt)) != null;
    }

    /// <summary>
    /// Wired only to the markers button. Because the two radio buttons share a group, this handler
    /// runs on every mode switch.
    /// </summary>
    private void _selectMarkersButton_CheckedChanged(object sender, EventArgs e)
    {
      UpdateMarkerList();
      UpdateControls();
    }

    private void UpdateControls()
    {
      // The extension controls apply only to plain markers, so they are enabled only in markers
      // mode with the expand box checked.
      _expandLabel1.Enabled = _selectMarkersButton.Checked && _exapandMarkerDuration.Checked;
      _expandLabel2.Enabled = _selectMarkersButton.Checked && _exapandMarkerDuration.Checked;
      _expandLabel3.Enabled = _selectMarkersButton.Checked && _exapandMarkerDuration.Checked;

      _exapandMarkerDuration.Enabled = _selectMarkersButton.Checked;

      _beforeTextBox.Enabled = _selectMarkersButton.Checked && _exapandMarkerDuration.Checked;
      _afterTextBox.Enabled = _selectMarkersButton.Checked && _exapandMarkerDuration.Checked;
    }

    /// <summary>
    /// Returns a copy of the current mode's list. The other mode's selections are dropped from the
    /// result.
    /// </summary>
    public MarkerType[] GetSelectedMarkerTypes()
    {
      if (!_selectBoutsButton.Checked)
        return _markerTypes.ToArray();
      else
        return _boutTypes.ToArray();
      
    }

    private void _markersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      if (!_inUpdate)
      {
        if (_selectBoutsButton.Checked)
        {
          // Checking one copy of a bout type checks every other item of that type. _inUpdate makes
          // those extra check events skip, so the type is added to _boutTypes only once.
          if (e.Item.Checked)
          {
            _boutTypes.Add(e.Item.Tag as MarkerType);
            _inUpdate = true;
            CheckSimilar(e.Item.Tag as MarkerType);
            _inUpdate = false;
          }
          else
          {
            // Removes one matching entry and then unchecks the other copies, again with _inUpdate
            // set so the removal isn't repeated.
            RemoveFromMarkerList(e.Item.Tag as MarkerType, _boutTypes);
            _inUpdate = true;
            UncheckSimilar(e.Item.Tag as MarkerType);
            _inUpdate = false;
          }
        }
        else
        {
          if (e.Item.Checked)
          {
            _markerTypes.Add(e.Item.Tag as MarkerType);
            _inUpdate = true;
            e.Item.Checked = true;
            _inUpdate = false;
          }
          else
          {
            RemoveFromMarkerList(e.Item.Tag as MarkerType, _markerTypes);
            _inUpdate = true;
            e.Item.Checked = false;
            _inUpdate = false;
          }
        }
      }
    }

    private void CheckSimilar(MarkerType markerType)
    {
      foreach (ListViewItem item in _markersListView.Items)
      {
        if (!item.Checked)
        {
          if (markerType.IsTheSameTypeAs(item.Tag as MarkerType))
            item.Checked = true;
        }
      }
    }

    private void UncheckSimilar(MarkerType markerType)
    {
      foreach (ListViewItem item in _markersListView.Items)
      {
        if (item.Checked)
        {
          if (markerType.IsTheSameTypeAs(item.Tag as MarkerType))
            item.Checked = false;
        }
      }
    }

    private void RemoveFromMarkerList(MarkerType markerType, List<MarkerType> types)
    {
      // Removes only the first entry that IsTheSameTypeAs matches. When nothing matches, Find
      // gives null and nothing is removed.
      MarkerType mkrFound = types.Find(mt => mt.IsTheSameTypeAs(markerType));
      types.Remove(mkrFound);
    }

    /// <summary>
    /// Pressing the down arrow in the search box moves focus into the list on its first item, when
    /// there is one.
    /// </summary>
    private void _markerSearchTextBox_ArrowKeyDownPressed(object sender, EventArgs e)
    {
      if (_markersListView.Items.Count > 0)
      {
        _markersListView.Items[0].Selected = true;
        _markersListView.Focus();
      }      
    }

    private void MarkerSelectionDialog_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.F1)
        ShowHelp();
    }

    private void _helpButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ShowHelp();
    }

    private void ShowHelp()
    {
      AppUtilities.ShowHelp(this);
    }

    /// <summary>
    /// Runs only while extension is enabled. A negative or unparsable value sets an error and
    /// cancels, which keeps focus in the box and blocks OK. Cancel has CausesValidation off, so the
    /// dialog can still be dismissed. A valid value is stored right away.
    /// </summary>
    private void _beforeTextBox_Validating(object sender, CancelEventArgs e)
    {
      if (_exapandMarkerDuration.Checked)
      {
        double val;
        if (DoubleUtils.TryParseInvariant(_beforeTextBox.Text, out val))
        {
          if (val >= 0)
            _extendBefore = val;
          else
          {
            _errorProvider.SetError(_beforeTextBox, Strings.ExtensionBelowZero);
            e.Cancel = true;
          }
        }
        else
        {
          _errorProvider.SetError(_beforeTextBox, Strings.InvalidValue);
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Same rules as the before box: values of zero or more are kept, and negatives or text that
    /// won't parse cancel validation.
    /// </summary>
    private void _afterTextBox_Validating(object sender, CancelEventArgs e)
    {
      if (_exapandMarkerDuration.Checked)
      {
        double val;
        if (DoubleUtils.TryParseInvariant(_afterTextBox.Text, out val))
        {
          if (val >= 0)
            _extendAfter = val;
          else
          {
            _errorProvider.SetError(_afterTextBox, Strings.ExtensionBelowZero);
            e.Cancel = true;
          }
        }
        else
        {
          _errorProvider.SetError(_afterTextBox, Strings.InvalidValue);
          e.Cancel = true;
        }
      }
    }

    private void _exapandMarkerDuration_CheckedChanged(object sender, EventArgs e)
    {
      UpdateControls();
    }
    #endregion
  }
}
