/*
 * Owns the commands for one workspace and refreshes all of them in four cases: when loading
 * starts, when loading finishes, when the active sheet changes, and when a newly activated signal
 * sheet finishes loading. Add attaches a command to this manager and refreshes it at once. Close
 * detaches the workspace handlers and closes every command.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
    public class CommandManager
    {
        IWorkspace _workspace;
        ToolStrip _toolstrip;
        List<Command> _commandEntries = new List<Command>();

        public CommandManager(IWorkspace workspace)
        {
            _workspace = workspace;
            // The two loading handlers remove themselves when they fire, so each runs at most once
            // for this manager.
            _workspace.LoadingFinished += OnLoadingFinished;
            _workspace.LoadingStarted += OnLoadingStarted;
            _workspace.ActiveSheetChanged += OnActiveSheetChanged;
        }

        public void Close()
        {
            if (_workspace != null)
            {
                _workspace.LoadingFinished -= OnLoadingFinished;
                _workspace.LoadingStarted -= OnLoadingStarted;
                _workspace.ActiveSheetChanged -= OnActiveSheetChanged;
            }

            foreach (Command commandEntry in _commandEntries)
            {
                commandEntry.Close();
            }
        }

        public ToolStrip Toolstrip
        {
            get { return _toolstrip; }
            set { _toolstrip = value; }
        }


        void OnActiveSheetChanged(object sender, SheetChangedArgs args)
        {
            ISignalSheet signalSheet = args.NewSheet as ISignalSheet;
            // An unloaded signal sheet gets a one-shot LoadComplete handler so commands refresh
            // once its data is in; a loaded sheet needs none.
            if ((signalSheet != null) && (!signalSheet.IsLoaded))
			    signalSheet.LoadComplete += OnDocumentLoaded;

            foreach (Command commandEntry in _commandEntries)
            {
                commandEntry.ActiveDocumentChanged(args.NewSheet, args.OldSheet);
            }
        }

        void OnDocumentLoaded(object sender, SignalSheetArgs args)
        {
            args.SignalSheet.LoadComplete -= OnDocumentLoaded;
            UpdateCommands();
        }

        public void Add(Command command)
        {
            _commandEntries.Add(command);
            // Set before UpdateUI, because UpdateUI reads Manager.Workspace.
            command.Manager = this;
            command.UpdateUI();
        }

        public Command FindCommand(Type type)
        {
            foreach (Command command in _commandEntries)
            {
                // Matches the exact type only, so subclasses are not found; the first match wins
                // and null means none.
                if (command.GetType() == type)
                    return command;
            }

            return null;
        }

        public void UpdateCommands()
        {
            foreach (Command commandEntry in _commandEntries)
            {
                commandEntry.UpdateUI();
            }
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
        }


        void OnLoadingFinished(object sender, RecordingArgs args)
        {
            _workspace.LoadingFinished -= OnLoadingFinished;
            UpdateCommands();
        }

        void OnLoadingStarted(object sender, EventArgs e)
        {
            _workspace.LoadingStarted -= OnLoadingStarted;
            UpdateCommands();
        }
    }
}
