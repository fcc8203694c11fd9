/*
 * Lists every technician note marker of the active scoring as TechnicianNoteControl cards in a
 * top-down flow panel. A context menu shows properties for, or deletes, the card it opened over.
 * Once the recording is loaded, the control subscribes to the active scoring's marker and
 * query-source events and rebuilds the whole list on each change, on the UI thread. Add Note is
 * enabled only while the active sheet is a signal sheet.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using BraneRix.UI.Core;
using System;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Controls
{
  public partial class TechnicianNotesControl : UserControl
  {
    private Lorvitor.ApplicationModel.IWorkspace _workspace;

    private const int UpdateNotesDebounceDelayInMilliseconds = 20;

    private readonly DebounceDispatcher _updateNotesDebounceDispatcher = new DebounceDispatcher();

    /// <summary>
    /// The card the context menu last opened over; Properties and Delete act on it, and each
    /// rebuild clears it because the old cards are removed.
    /// </summary>
    private TechnicianNoteControl _lastSelectedTechnicianNoteControl;

    public TechnicianNotesControl()
    {
      InitializeComponent();

      _notesContextMenuStrip.Opening += OnContextMenuOpening;
      _notesContextMenuStrip.Closing += OnContextMenuClosing;
    }

    public TechnicianNotesControl(IWorkspace workspace) : this()
    {
      // Without a workspace the list stays empty and Add Note stays disabled.
      if (workspace == null) return;

      _workspace = workspace;
      _workspace.ActiveSheetChanged += _workspace_ActiveSheetChanged;
      // Scoring events need a loaded recording, so wiring them and the first fill wait for
      // LoadingFinished if loading is still going on.
      if (_workspace.IsLoaded)
      {
        WireScoringEvents();
        PopulateTechnicianNotes();
      }
      else
      {
        _workspace.LoadingFinished += OnLoadingFinished;
      }

      PopulateTechnicianNotes();

    }

    private void _workspace_ActiveSheetChanged(object sender, SheetChangedArgs e)
    {
      this._addNoteButton.Enabled = e.NewSheet is ISignalSheet;
    }

    private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Hit-tests the cursor against the panel's children, then highlights the card under it and
      // remembers it.
      var controlUnderMouse = _techNotesFlowLayoutPanel.GetChildAtPoint(_techNotesFlowLayoutPanel.PointToClient(Cursor.Position));
      var technicianNoteControl = controlUnderMouse as TechnicianNoteControl;
      if (technicianNoteControl == null) return;
      technicianNoteControl.Selected = true;
      _lastSelectedTechnicianNoteControl = technicianNoteControl;
    }

    private void OnContextMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
    {
      // Closing removes the highlight from every card but keeps the remembered card for the menu
      // item handlers.
      var selectedControls = _techNotesFlowLayoutPanel.Controls.OfType<TechnicianNoteControl>().Where(tnc => tnc.Selected);
      foreach (var selectedControl in selectedControls)
      {
        selectedControl.Selected = false;
      }
    }

    private void OnLoadingFinished(object sender, RecordingArgs e)
    {
      // Unsubscribing means a later load does not wire the scoring events a second time.
      _workspace.LoadingFinished -= OnLoadingFinished;
      WireScoringEvents();
      PopulateTechnicianNotes();
    }

    private void WireScoringEvents()
    {
      _workspace.Recording.Scorings.Active.QuerySourceChanged += OnActiveScoringQuerySourceChanged;
      _workspace.Recording.Scorings.Active.MarkerAdded += OnMarkerAddedDeletedOrModified;
      _workspace.Recording.Scorings.Active.MarkerDeleted += OnMarkerAddedDeletedOrModified;
      _workspace.Recording.Scorings.Active.MarkerModified += OnMarkerAddedDeletedOrModified;
    }

    private void OnActiveScoringQuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
    {
      PopulateTechnicianNotes();
    }

    private void OnMarkerAddedDeletedOrModified(object sender, MarkerEventArgs e)
    {
      // Only markers of the technician note type cause a rebuild.
      if (!Equals(e.Marker.Key.Type, FullTypes.Technician.Note))
      {
        return;
      }

      // Quick bursts of note events go through the debounce dispatcher with a 20 ms delay before
      // the list is rebuilt.
      _updateNotesDebounceDispatcher.Debounce(UpdateNotesDebounceDelayInMilliseconds,
        p =>
        {
          PopulateTechnicianNotes();
        });
    }

    private void PopulateTechnicianNotes()
    {
      // Events can come in on another thread, so the rebuild posts itself to the UI thread.
      if (InvokeRequired)
      {
        BeginInvoke((Action)PopulateTechnicianNotes);
        return;
      }

      // A rebuild that was queued can run after the panel is disposed, and it is then dropped.
      if (_techNotesFlowLayoutPanel.IsDisposed)
      {
          return;
      }

      if (_workspace?.Recording?.Scorings?.Active == null)
      {
        return;
      }

      // Drawing is suspended while all cards are removed and a new card is made for each note
      // marker over any period.
      _techNotesFlowLayoutPanel.SuspendDrawingWhile(() =>
      {
        _lastSelectedTechnicianNoteControl = null;
        _techNotesFlowLayoutPanel.Controls.Clear();

        var markerEnumerable = _workspace.Recording.Scorings.Active.Find(Period.Any, Period.Relation.Intersect, FullTypes.Technician.Note);
        var notes = markerEnumerable.ToMarkers();
        foreach (var marker in notes)
        {
          if (marker.Properties.ContainsKey("notes"))
          {
            var control = new TechnicianNoteControl(_workspace, marker)
            {
              Padding = new Padding(0),
            };

            // Each card is as wide as the panel's client area minus its padding and 6 px more, so
            // a 221 px client area with no padding gives 215 px cards.
            control.Width = _techNotesFlowLayoutPanel.ClientSize.Width -
                            _techNotesFlowLayoutPanel.Padding.Left - _techNotesFlowLayoutPanel.Padding.Right - 6;
            control.ContextMenuStrip = _notesContextMenuStrip;

            _techNotesFlowLayoutPanel.Controls.Add(control);
          }
        }
      });
    }

    private void _techNotesFlowLayoutPanel_SizeChanged(object sender, EventArgs e)
    {
      _techNotesFlowLayoutPanel.SuspendLayoutWhile(() =>
      {
        foreach (Control control in _techNotesFlowLayoutPanel.Controls)
        {
          control.Width = _techNotesFlowLayoutPanel.ClientSize.Width -
                          _techNotesFlowLayoutPanel.Padding.Left - _techNotesFlowLayoutPanel.Padding.Right - 6;
        }
      });
    }

    private void _propertiesMenuItem_Click(object sender, EventArgs e)
    {
      var selectedControl = _lastSelectedTechnicianNoteControl;
      if (selectedControl?.Marker == null)
      {
        return;
      }

      _workspace.Dialogs.Show(DialogID.AddScoringEditor,
        selectedControl.Marker.Key.Type);
    }

    private void _deleteNoteMenuItem_Click(object sender, EventArgs e)
    {
      if (MessageBoxEx.Show(this, Strings.DeleteSelectedTechnicianNote, Strings.DeleteNote,
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
      {
        return;
      }

      var selectedControl = _lastSelectedTechnicianNoteControl;
      if (selectedControl?.Marker == null)
      {
        return;
      }

      // The list is rebuilt right away instead of waiting for the debounced marker event.
      ScoreActionWrapper.Remove(_workspace, selectedControl.Marker);
      PopulateTechnicianNotes();
    }

    private void OnAddNoteMarkerClick(object sender, EventArgs e)
    {
      var noteType = _workspace.Application.Events.Types[FullTypes.Technician.Note];
      // If the note type is not found, the button does nothing.
      if (noteType != null) _workspace.ActiveSignalSheet.SignalCanvas.ScoreType(noteType);
    }
  }
}
