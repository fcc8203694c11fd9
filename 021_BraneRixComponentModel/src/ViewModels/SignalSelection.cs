/*
 * Backs a dialog for choosing a signal group by id, listing the groups from the supplied type
 * manager. The selected id lives in a ValueHolder, and OK is enabled only while that holder
 * reports a change; executing it raises Applied with the selected id and then RequestClose.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel.ViewModels
{
	public class SignalSelection
	{
		private ValueHolder<string> _selected;
		private readonly ISignalTypeManager _manager;
		private RelayCommand _okCmd;
		private RelayCommand _cancelCmd;

		public SignalSelection(ISignalTypeManager typeManager, string selectedGroup)
		{
			_manager = typeManager;
			_selected = new ValueHolder<string>(selectedGroup);
		}

		public string ActiveGroupId
		{
			get { return _selected.Value; }
			set
			{
				_selected.Value = value;
				// Requery so the bound OK button re-reads IsModified after each new selection.
				OK.RaiseRequerySuggested();
			}
		}

		#region Events

		public event EventHandler<EventArgs<string>> Applied;
		public event EventHandler RequestClose;

		public RelayCommand OK
		{
			get
			{
				return _okCmd ??
				       (_okCmd = new RelayCommand(
					       () =>
						       {
							       RaiseApplied();
							       RaiseRequestClose();
						       },
					       () => _selected.IsModified));
			}
		}

		public RelayCommand Cancel
		{
			get
			{
				return _cancelCmd ?? (_cancelCmd = new RelayCommand(RaiseRequestClose, () => true));
			}
		}

		private void RaiseApplied()
		{
			if (Applied != null) Applied(this, new EventArgs<string>(_selected.Value));
		}

		private void RaiseRequestClose()
		{
			if (RequestClose != null) RequestClose(this, new EventArgs());
		}

		#endregion

		public IEnumerable<ISignalGroup> Groups
		{
			// Read from the manager on each access; nothing is cached here.
			get { return _manager.Groups; }
		}
	}
}
