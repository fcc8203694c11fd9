/*
 * Editor that wraps a custom parameter in a CustomParameterVm and saves it to a data store, and
 * Initialize must run before Save is used. When an existing named parameter is edited, a clone of
 * it is kept so that saving first deletes that stored copy and then writes the edited one. Every
 * property change on the view model asks the save command to re-query its enabled state.
 */
using System.ComponentModel;
using BraneRix.ParameterLibrary.Models;

namespace BraneRix.ComponentModel.ViewModels
{
    public class EditParameter
    {
        #region Properties

        public CustomParameterVm ParameterVm { get; private set; }

        public RelayCommand Save
        {
            // Created once and cached, with CanSave bound to the view model present at that first
            // read, so a later Initialize does not rebind the command.
            get { return _saveCmd ?? (_saveCmd = new RelayCommand(ExecuteSave, ParameterVm.CanSave)); }
        }

        #endregion

        #region Commands

        private void ExecuteSave()
        {
            // Deletes by the clone, which keeps the original values that the in-place edits no
            // longer match.
            if (_inputParameter != null)
                _saveData.Delete(_inputParameter);
            ParameterVm.Write(_saveData);
        }

        #endregion

        #region Variables

        private CustomParameter _inputParameter;
        private RelayCommand _saveCmd;

        private IData _saveData;

        #endregion

        #region construction

        public void Initialize(IEventManager eventManager, ISignalTypeManager signalTypeManager, IData data)
        {
            Initialize(eventManager, signalTypeManager, data, new CustomParameter(), false);
        }

        public void Initialize(IEventManager eventManager, ISignalTypeManager signalTypeManager, IData data, CustomParameter parameter, bool inEditMode)
        {
            // A new parameter, or one without a name, leaves _inputParameter null, so saving only
            // writes.
            if (inEditMode && parameter != null && !string.IsNullOrEmpty(parameter.Name.Value))
            {
                // Cloned because the view model edits the given parameter in place.
                _inputParameter = parameter.Clone();
            }
            ParameterVm = new CustomParameterVm(parameter);
            ParameterVm.Initialize(eventManager, signalTypeManager);
            ParameterVm.PropertyChanged += OnPropertyChanged;
            _saveData = data;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Save.RaiseRequerySuggested();
        }

        #endregion
    }
}
