/*
 * Backs a dialog for choosing a named statistical period. The choices start with a blank template
 * whose Named is null, followed by the library's statistical templates. The constructor parses the
 * incoming content and falls back to the blank entry when the string is empty or yields no named
 * period. Changes to ActiveItem pass through IsDifferent, and Ok is enabled only when a real
 * period differing from the original is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BraneRix.ParameterLibrary.Periods;

namespace BraneRix.ComponentModel.ViewModels
{
	public class SelectPeriod : INotifyPropertyChanged
	{
		private NamedPeriodTemplate _active;
		private readonly NamedPeriodTemplate _originallyActive;
		private List<NamedPeriodTemplate> _availablePeriods;
		private RelayCommand _ok, _cancel;

		public event EventHandler<EventArgs<NamedPeriod>> Applied;
		public event EventHandler RequestClose;
        public event PropertyChangedEventHandler PropertyChanged;

		public SelectPeriod(string active)
		{
			_availablePeriods = new List<NamedPeriodTemplate> {new NamedPeriodTemplate(null, "", "")};
			_availablePeriods.AddRange(NamedPeriodTemplates.ListStatPeriodTemplates());

			NamedPeriodTemplate initial = null;
			if (!String.IsNullOrEmpty(active))
				initial = NamedPeriodTemplates.AsDescription(NamedPeriods.FromContent(active));

		    // Falling back to index 0 keeps _active non-null, which RaiseApplied and
		    // CheckIfCanApply rely on when they read Named.
		    if (initial == null || initial.Named == null)
		        initial = _availablePeriods[0];

			_originallyActive = initial;
			_active = initial;
		}

		public NamedPeriodTemplate ActiveItem
		{
			get { return _active; }
			set
			{
				if (IsDifferent(_active, value))
				{
					_active = value;
				    OK.RaiseRequerySuggested();
					RaisePropertyChanged("Active");
				}
			}
		}

	    private void RaisePropertyChanged(string propertyName)
	    {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
	    }

	    private bool IsDifferent(NamedPeriodTemplate first, NamedPeriodTemplate second)
		{
		    // Two nulls count as equal and one null against a value counts as different; otherwise
		    // CompareTo decides, so distinct instances that compare as 0 are treated as the same
		    // period.
		    if (second == null && first == null)
				return false;

            return second == null || first == null || second.CompareTo(first) != 0;
		}

		public IEnumerable<NamedPeriodTemplate> AvailablePeriods { get { return _availablePeriods; } }



		public RelayCommand OK
		{
			get
			{
				return _ok ?? (_ok = new RelayCommand(
					() =>
						{
							RaiseApplied();
							RaiseRequestClose();
						}, CheckIfCanApply));
			}
		}

		public RelayCommand Cancel
		{
			get
			{
				return _cancel ?? (_cancel = new RelayCommand(RaiseRequestClose, () => true));
			}
		}

		private void RaiseApplied()
		{
			if (Applied != null)
			{
                Applied(this, new EventArgs<NamedPeriod>(_active.Named));
			}
		}

		private void RaiseRequestClose()
		{
			if (RequestClose != null)
				RequestClose(this, new EventArgs());
		}
        private bool CheckIfCanApply()
        {
			// The blank placeholder can never be applied, even when it differs from the original
			// selection.
			if (_active.Named == null) 
                return false;

           return IsDifferent(_active, _originallyActive);
        }
	}
}
