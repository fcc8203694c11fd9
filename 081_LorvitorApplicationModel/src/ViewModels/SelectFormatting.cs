// Written for this build (from its callers): the new model's twin of 021's SelectFormatting view model.
using System;
using System.Collections.Generic;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.SystemUtilities;
using RelayCommand = BraneRix.ComponentModel.ViewModels.RelayCommand;

namespace Lorvitor.ApplicationModel.ViewModels
{
    /// <summary>
    /// Written for this build (from its callers SelectFormattingDialog and ParametersEditControl, 156): 021's
    /// SelectFormatting over this model's MethodModel (113). OK is enabled only while the format Uid differs
    /// from the method's own.
    /// </summary>
    public class SelectFormatting
    {
        private readonly BraneRix.ComponentModel.ValueHolder<string> _formatting;
        private RelayCommand _okCmd;
        private RelayCommand _cancelCmd;

        public SelectFormatting(MethodModel method)
        {
            Method = method;
            _formatting = new BraneRix.ComponentModel.ValueHolder<string>(method.Arguments.FormatUid);
        }

        public MethodModel Method { get; private set; }

        public string ActiveFormat
        {
            get { return _formatting.Value; }
            set
            {
                _formatting.Value = value;
                Ok.RaiseRequerySuggested();
            }
        }

        /// <summary>Worked out on every read from the method's current OutputType.</summary>
        public IEnumerable<MethodFormat> AvailableFormats => MethodFormats.ApplicableTo(Method.OutputType);

        public event EventHandler<EventArgs<string>> Applied;
        public event EventHandler RequestClose;

        /// <summary>Applied comes before RequestClose, so listeners read the choice before the view closes.</summary>
        public RelayCommand Ok => _okCmd ?? (_okCmd = new RelayCommand(() => { Applied?.Invoke(this, new EventArgs<string>(ActiveFormat)); RaiseRequestClose(); }, () => _formatting.IsModified));

        public RelayCommand Cancel => _cancelCmd ?? (_cancelCmd = new RelayCommand(RaiseRequestClose, () => true));

        private void RaiseRequestClose()
        {
            RequestClose?.Invoke(this, new EventArgs());
        }
    }
}
