using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Event arguments for the new sheet added to the workspace event.
    /// </summary>
    public class WorkspaceArgs : EventArgs
    {
        private IWorkspace _workspace;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workspace"></param>
        public WorkspaceArgs(IWorkspace workspace)
        {
            _workspace = workspace;
        }

        /// <summary>
        /// The new workspace.
        /// </summary>
        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
        }
    }
    /// <summary>
    /// Event arguments that contain a Workflow Runner object.
    /// </summary>
    public class WorkflowRunArgs : EventArgs
    {
        private IWorkflowRunner _runner;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="runner"></param>
        public WorkflowRunArgs(IWorkflowRunner runner)
        {
            _runner = runner;
        }

        /// <summary>
        /// Gets the Workflow Runner.
        /// </summary>
        public IWorkflowRunner Runner
        {
            get
            {
                return _runner;
            }
        }
    }
    /// <summary>
    /// Event arguments for signal collections manipulated in the client.
    /// </summary>
    public class SignalsArgs : EventArgs
    {
        private IEnumerable<ISignal> _signals;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="signals"></param>
        public SignalsArgs(IEnumerable<ISignal> signals)
        {
            // The sequence is kept as given, not copied, so enumerating it later sees the caller's
            // current contents.
            _signals  = signals;
        }

        /// <summary>
        /// The signal collection being manipulated.
        /// </summary>
        public IEnumerable<ISignal> Signals
        {
            get
            {
                return _signals;
            }
        }
    }
    /// <summary>
    /// Event arguments that contail a recording.
    /// </summary>
    public class RecordingArgs : EventArgs
    {
        private IRecording _recording;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="recording"></param>
        public RecordingArgs(IRecording recording)
        {
            _recording = recording;
        }

        /// <summary>
        /// Gets the recording.
        /// </summary>
        public IRecording Recording
        {
            get
            {
                return _recording;
            }
        }

    }
    /// <summary>
    /// Arguments for scroll change events.
    /// </summary>
    public class ScrollOffsetArgs : EventArgs
    {
        private long _xDiff;
        private long _yDiff;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xDiff"></param>
        /// <param name="yDiff"></param>
        public ScrollOffsetArgs(long xDiff, long yDiff)
        {
            // Both values are differences from the previous offset, not absolute positions, and
            // may be negative.
            _xDiff = xDiff;
            _yDiff = yDiff;
        }

        /// <summary>
        /// Gets the offset change in time.
        /// </summary>
        public long XDiff
        {
            get
            {
                return _xDiff;
            }
        }

        /// <summary>
        /// Gets the offset change in position.
        /// </summary>
        public long YDiff
        {
            get
            {
                return _yDiff;
            }
        }

    }
    /// <summary>
    /// Arguments for tool view events.
    /// </summary>
    public class ToolViewArgs : EventArgs
    {
        private IToolViewPlugin _toolView;
        private bool _isNew;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="toolView"></param>
        /// <param name="isNew"></param>
        public ToolViewArgs(IToolViewPlugin toolView, bool isNew)
        {
            _isNew = isNew;
            _toolView = toolView;
        }

        /// <summary>
        /// If true, this is a new toolview, and the UI has not been created.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return _isNew;
            }
        }

        /// <summary>
        /// The new tool view.
        /// </summary>
        public IToolViewPlugin ToolView
        {
            get
            {
                return _toolView;
            }
        }
    }
    /// <summary>
    /// Argument for events that use a signal sheet.
    /// </summary>
    public class SignalSheetArgs : EventArgs
    {
        private ISignalSheet _signalSheet;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="signalSheet"></param>
        public SignalSheetArgs(ISignalSheet signalSheet)
        {
            _signalSheet = signalSheet;
        }

        /// <summary>
        /// The new signal sheet.
        /// </summary>
        public ISignalSheet SignalSheet
        {
            get
            {
                return _signalSheet;
            }
        }
    }
    /// <summary>
    /// Arguments for the remove and add signal event.
    /// </summary>
    public class SignalItemsArgs : EventArgs
    {
        private ISignal[] _signals;
        private IEventGroup[] _markerGroups;
        private MarkerKey[] _markerKeys;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="signals">List of signals added to view.</param>
        /// <param name="markerGroups">List of markers of markers associatied with the signal added to the view.</param>
        /// <param name="markerKeys">List of the markers added to view.</param>
        public SignalItemsArgs(ISignal[] signals, IEventGroup[] markerGroups, MarkerKey[] markerKeys)
        {
            // The three arrays are stored as given without copies; handlers share them with the
            // raiser.
            _signals = signals;
            _markerGroups = markerGroups;
            _markerKeys = markerKeys;
        }

        /// <summary>
        /// The new signals added to the signal plot.
        /// </summary>
        public ISignal[] Signals
        {
            get
            {
                return _signals;
            }
        }

        /// <summary>
        /// The new markers added to the marker plot.
        /// </summary>
        public IEventGroup[] MarkerGroups
        {
            get
            {
                return _markerGroups;
            }
        }

        /// <summary>
        /// The new markers added to the marker plot.
        /// </summary>
        public MarkerKey[] MarkerKeys
        {
            get
            {
                return _markerKeys;
            }
        }
    }
    /// <summary>
    /// Event arguments for events that change selection.
    /// </summary>
    public class SignalSelectionArgs : EventArgs
    {
        private ISignal _oldSignal;
        private ISignal _newSignal;
        private bool _isInplace;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="newSignal"></param>
        /// <param name="oldSignal"></param>
        public SignalSelectionArgs(ISignal newSignal, ISignal oldSignal)
            : this(newSignal, oldSignal, false)
        {
        }

        /// <summary>
        /// Constructor with inplace parameter set.
        /// </summary>
        /// <param name="newSignal"></param>
        /// <param name="oldSignal"></param>
        /// <param name="isinplace"></param>
        public SignalSelectionArgs(ISignal newSignal, ISignal oldSignal, bool isinplace)
        {
            _newSignal = newSignal;
            // The new signal comes first in the parameter order, the reverse of the field order;
            // either may be null.
            _oldSignal = oldSignal;
            _isInplace = isinplace;
        }

        /// <summary>
        /// The previously selected signal.
        /// </summary>
        public ISignal OldSignal
        {
            get
            {
                return _oldSignal;
            }
        }

        /// <summary>
        /// The currently selected signal.
        /// </summary>
        public ISignal NewSignal
        {
            get
            {
                return _newSignal;
            }
        }

        /// <summary>
        /// If true, the selection was due to user purposely clicking.
        /// </summary>
        /// <remarks>
        /// Default is false.
        /// </remarks>
        public bool IsInplace
        {
            get
            {
                return _isInplace;
            }
        }
    }
    /// <summary>
    /// Event arguments for the sheet exported event.
    /// </summary>
    public class SheetExportArgs : EventArgs
    {

        private string _fileName;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileName"></param>
        public SheetExportArgs(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Full path of the exported file.
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
        }
    }
    /// <summary>
    /// Event arguments for sheet navigation events.
    /// </summary>
    public class NavigationArgs : EventArgs
    {
        private INavigationSheet _sheet;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sheet"></param>
        public NavigationArgs(INavigationSheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// The sheet navigated to.
        /// </summary>
        public INavigationSheet NavigationSheet
        {
            get
            {
                return _sheet;
            }
        }
    }
    /// <summary>
    /// Event arguments that contain a sheet collection.
    /// </summary>
    public class SheetsArgs : EventArgs
    {

        private ISheet[] _sheets;

        private ISheet _activateSheet;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sheets"></param>
        public SheetsArgs(ISheet[] sheets)
        {
            _sheets = sheets;
            // With this constructor no sheet is chosen for activation; handlers must accept null.
            _activateSheet = null;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sheets"></param>
        /// <param name="sheetToActivate"></param>
        public SheetsArgs(ISheet[] sheets, ISheet sheetToActivate)
        {
            _sheets = sheets;
            _activateSheet = sheetToActivate;
        }

        /// <summary>
        /// Gets the sheets.
        /// </summary>
        public ISheet[] Sheets
        {
            get
            {
                return _sheets;
            }
        }

        /// <summary>
        /// Gets the new sheet to activate.
        /// </summary>
        public ISheet SheetToActivate
        {
            get
            {
                return _activateSheet;
            }
        }
    }
    /// <summary>
    /// Event arguments for the sheet changed event.
    /// </summary>
    public class SheetChangedArgs : EventArgs
    {

        private ISheet _newSheet;

        private ISheet _oldSheet;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="newSheet">Workspace object moved to.</param>
        /// <param name="oldSheet">Workspace object moved from.</param>
        public SheetChangedArgs(ISheet newSheet, ISheet oldSheet)
        {
            _newSheet = newSheet;
            _oldSheet = oldSheet;
        }

        /// <summary>
        /// New sheet activated.
        /// </summary>
        public ISheet NewSheet
        {
            get
            {
                return _newSheet;
            }
        }

        /// <summary>
        /// Old sheet.
        /// </summary>
        public ISheet OldSheet
        {
            get
            {
                return _oldSheet;
            }
        }


    }

    /// <summary>
    /// This argument is returned in the NameChanged event to indicate that the
    /// name of a sheet object has been changed.
    /// </summary>
    public class SheetNameChangeArgs : EventArgs
    {
        private ISheet _sheet;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sheet"></param>
        public SheetNameChangeArgs(ISheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// Gets the reference to the sheet.
        /// </summary>
        public ISheet Sheet
        {
            get
            {
                return _sheet;
            }
        }

        /// <summary>
        /// Gets the new name.
        /// </summary>
        public string Name
        {
            get
            {
                // Reads the sheet when the property is read, not when the event was raised, so a
                // later rename shows the newer name.
                return _sheet.DisplayName;
            }
        }
    }
}
