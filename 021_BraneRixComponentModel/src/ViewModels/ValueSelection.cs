/*
 * Backs a dialog for entering a single value as text. The initial string is turned into an object
 * by the supplied converter, and OK is enabled while Value is not the same object reference as
 * that initial value. Executing OK raises Applied with Value and then RequestClose. The validator
 * and converter are exposed as properties and not called elsewhere in this class.
 */
using System;

namespace BraneRix.ComponentModel.ViewModels
{
	public class ValueSelection
	{
		public Func<string, bool> InputValidator { get; private set; }
		public Func<string, object> InputConverter { get; private set; }

		private readonly object _initialValue;
		private object _value;

		public ValueSelection(string value, Func<string, bool> inputValidator, Func<string, object> inputConverter)
		{
			InputValidator = inputValidator;
			InputConverter = inputConverter;

			// A null or empty string skips the converter and leaves both fields null, so OK stays
			// disabled until Value is set to a non-null object.
			if (String.IsNullOrEmpty(value)) return;

			_initialValue = inputConverter(value);
			_value = _initialValue;
		}

		public object Value
		{
			get { return _value; }
			set
			{
				_value = value;
				OK.RaiseRequerySuggested();
			}
		}

		#region Binding properties
		private RelayCommand _okCmd;
		private RelayCommand _cancelCmd;
		#endregion

        #region Events

		public event EventHandler<EventArgs<object>> Applied;
        public event EventHandler RequestClose;

		public RelayCommand OK
		{
            get
            {
                return _okCmd ?? (_okCmd = new RelayCommand(
                    () =>
                    {
                        RaiseApplied();
                        RaiseRequestClose();
                    },
                    () => !(_value == _initialValue)));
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
			if (Applied != null)
				Applied(this, new EventArgs<object>(_value));
		}

		private void RaiseRequestClose()
		{
			if (RequestClose != null)
				RequestClose(this, new EventArgs());
		}

		#endregion
	}
}
