/*
 * Backs a dialog for picking a method's output format, starting from the method's current format
 * uid. ActiveFormat edits a ValueHolder and requeries Ok, which stays enabled only while the
 * holder reports a modification; executing Ok raises Applied with the chosen format and then
 * RequestClose.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ParameterLibrary.Models;

namespace BraneRix.ComponentModel.ViewModels
{
	public class SelectFormatting
	{
		private RelayCommand _okCmd;
		private RelayCommand _cancelCmd;
		private ValueHolder<string> _formatting;

		public SelectFormatting(MethodModel method)
		{
			Method = method;
			_formatting = new ValueHolder<string>(method.Arguments.FormatUid);
		}

		public MethodModel Method { get; private set; }

		public string ActiveFormat
		{
			get { return _formatting.Value; }
			set
			{
				_formatting.Value = value;
				// Without this requery, the bound Ok button would keep its old enabled state after
				// a new format is picked.
				Ok.RaiseRequerySuggested();
			}
		}

		public IEnumerable<MethodFormat> AvailableFormats
		{
			// Recomputed on every read from the method's output type rather than cached.
			get { return MethodFormats.ApplicableTo(Method.OutputType); }
		}

		public event EventHandler<EventArgs<string>> Applied;
		public event EventHandler RequestClose;

		public RelayCommand Ok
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
					       () => IsModified));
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
			{
				Applied(this, new EventArgs<string>(ActiveFormat));
			}
		}

		private void RaiseRequestClose()
		{
			if (RequestClose != null)
				RequestClose(this, new EventArgs());
		}
		
        private bool IsModified
        {
            get { 
				return _formatting.IsModified;
			}
        }
	}

}
