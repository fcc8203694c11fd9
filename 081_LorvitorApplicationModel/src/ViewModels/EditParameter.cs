/*
 * Sets up a view model for creating or editing a custom parameter, and a save command that writes
 * it to the parameter library. Initialize wraps the parameter in a CustomParameterVm, and each
 * property change on it re-queries the command's CanSave check. In edit mode a copy of the
 * incoming parameter is kept and passed to SaveParameter with the edited one. Initialize must run
 * before Save is first read, because the command is built from ParameterVm.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using System.ComponentModel;
using RelayCommand = BraneRix.ComponentModel.ViewModels.RelayCommand;

namespace Lorvitor.ApplicationModel.ViewModels
{
    public class EditParameter
    {
        private CustomParameter _inputParameter;
        private RelayCommand _saveCmd;
        private IParameters _parameters;

        public void Initialize(IEventManager eventManager, ISignalTypeManager signalTypeManager, IParameters parameters)
        {
            Initialize(eventManager, signalTypeManager, parameters, new CustomParameter(), false);
        }
        public void Initialize(IEventManager eventManager, ISignalTypeManager signalTypeManager, IParameters parameters, CustomParameter parameter, bool inEditMode)
        {
            _parameters = parameters;

            // Did the user pass in a parameter for editing?
            if (inEditMode && parameter != null && !string.IsNullOrEmpty(parameter.Name.Value))
            {
                // Copy taken before any edits through the view model; it stays null for a new
                // parameter, and it is the second argument to SaveParameter.
                _inputParameter = parameter.Clone(false);
            }

            // The view model wraps the passed parameter itself, not the copy.
            ParameterVm =  new CustomParameterVm(parameter);
            ParameterVm.Initialize(eventManager, signalTypeManager);

            ParameterVm.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Save.RaiseRequerySuggested();
        }

        public CustomParameterVm ParameterVm { get; private set; }


        /// <summary>
        /// The command is created on first access and bound to ParameterVm.CanSave.
        /// </summary>
        public RelayCommand Save => _saveCmd ?? (_saveCmd = new RelayCommand(ExecuteSave, ParameterVm.CanSave));

        private void ExecuteSave()
        {
            // The document's description text is copied into the parameter before it is saved.
            ParameterVm.Parameter.Description = ParameterVm.Document.Description.TextDescription;

            // Save it to the library
            _parameters.SaveParameter(ParameterVm.Parameter, _inputParameter);
        }
    }

}
