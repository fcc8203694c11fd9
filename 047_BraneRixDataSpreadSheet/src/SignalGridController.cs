using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Signal datasheet controller that interfaces between the datasheet model and the datasheet view.
    /// This is a platform agnostic class, typically associated with the SignalDataSheetEditor.
    /// </summary>
    public class SignalGridController
    {
        private SignalGridModel _model;

        /// <summary>
        /// Construct a new controller associated with the given data sheet model.
        /// </summary>
        /// <param name="model">Data sheet model that this controller is associated with</param>
        public SignalGridController(SignalGridModel model)
        {
            // A controller always needs a model; all of its operations act on it.
            if (model == null)
                throw new ArgumentNullException("model");
            _model = model;   
        }

        /// <summary>
        /// Event that is raised for anything interested in responding to a request to create a column.
        /// </summary>
        public event EventHandler<CreateColumnEventArgs> CreateColumnRequest;

        /// <summary>
        /// Creates a column of the requested type in the datasheet.
        /// </summary>
        /// <param name="columnType">Type of column to create</param>
        public void CreateColumn(ColumnType columnType)
        {
            // With no subscriber nothing is created. Columns the handlers place in the event args
            // are added to the model in list order.
            if (CreateColumnRequest != null)
            {
                CreateColumnEventArgs args = new CreateColumnEventArgs(columnType);
                CreateColumnRequest(this, args);                
                if (args.Columns.Count > 0)
                {
                    foreach (var column in args.Columns)
                    {
                        _model.Add(column);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the currently active column from the signal grid.
        /// </summary>
        public void RemoveActiveColumn()
        {
            // The active column is passed as is, even when none is selected.
            _model.Remove(_model.ActiveColumn);
        }

        /// <summary>
        /// Selects the specified column in the UI.
        /// </summary>
        /// <param name="column">Column to select</param>
        public void SelectColumn(Column column)
        {
            _model.ActiveColumn = column;
        }

        /// <summary>
        /// Signal Gridmodel associated with this controller.
        /// </summary>
        public SignalGridModel Model { get { return _model; } }

        /// <summary>
        /// Toggles whether the timestamp is visible.
        /// </summary>
        public void ToggleTimeStampVisible()
        {
            // Each call flips the current visibility, so two calls restore the original state.
            _model.TimeStampColumnVisible = !_model.TimeStampColumnVisible;
        }
    }
}
