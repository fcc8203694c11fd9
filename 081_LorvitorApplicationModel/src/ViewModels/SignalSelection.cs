using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using RelayCommand = BraneRix.ComponentModel.ViewModels.RelayCommand;

namespace Lorvitor.ApplicationModel.ViewModels
{
    /// <summary>
    /// Chooses one signal group id; OK is enabled only while the id differs from the one passed in.
    /// </summary>
    public class SignalSelection
    {
        private readonly BraneRix.ComponentModel.ValueHolder<string> _selected;
        private readonly ISignalTypeManager _manager;
        private RelayCommand _okCmd;
        private RelayCommand _cancelCmd;

        public SignalSelection(ISignalTypeManager typeManager, string selectedGroup)
        {
            _manager = typeManager;
            _selected = new BraneRix.ComponentModel.ValueHolder<string>(selectedGroup);
        }

        public string ActiveGroupId
        {
            get { return _selected.Value; }
            set
            {
                _selected.Value = value;
                OK.RaiseRequerySuggested();
            }
        }

        public event EventHandler<EventArgs<string>> Applied;
        public event EventHandler RequestClose;

        /// <summary>Applied comes before RequestClose, so listeners read the choice before the view closes.</summary>
        public RelayCommand OK => _okCmd ?? (_okCmd = new RelayCommand(() => { Applied?.Invoke(this, new EventArgs<string>(_selected.Value)); RaiseRequestClose(); }, () => _selected.IsModified));

        public RelayCommand Cancel => _cancelCmd ?? (_cancelCmd = new RelayCommand(RaiseRequestClose, () => true));

        private void RaiseRequestClose()
        {
            RequestClose?.Invoke(this, new EventArgs());
        }

        /// <summary>Read from the manager on every access, so the list shows its current groups.</summary>
        public IEnumerable<ISignalGroup> Groups => _manager.Groups;
    }
}
