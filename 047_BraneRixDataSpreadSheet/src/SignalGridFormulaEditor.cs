using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.DataSpreadSheet.Resources;
using BraneRix.SignalProcessing.FunctionParsing;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Data Grid Formula Editor
    /// </summary>
    public class SignalGridFormulaEditor : SignalGridEditor
    {
        /// <summary>
        /// the formula ui control
        /// </summary>
        private SignalGridFormulaEditorUI _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalGridFormulaEditor" /> class.
        /// </summary>
        public SignalGridFormulaEditor()
        {
        }

        #region Override

        /// <summary>
        /// Gets the formula format.
        /// </summary>
        /// <value>The formula format.</value>
        public FormulaFormat FormulaFormat
        {
            // Null when there is no active column or the column carries no FormulaFormat.
            get
            {
                ColumnFormat format = null;

                if (ActiveColumn != null)
                {
                    format = ActiveColumn.GetFormat(typeof(FormulaFormat));
                }
                return format as FormulaFormat;
            }
        }


        /// <summary>
        /// Determines whether the specified column is visible.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>
        ///     <c>true</c> if the specified column is visible; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsVisible(Column column)
        {
            // The editor is offered only for columns that carry a FormulaFormat.
            return column.HasFormat(typeof(FormulaFormat));
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get 
            {
                return Strings.SignalGridFormulaEditorName;
            }
        }

        /// <summary>
        /// Creates the UI.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <returns>The User Interface</returns>
        public override UserControl CreateUI(IWorkspace workspace)
        {
            // Each call replaces the kept control. ApplyChanges always acts on the most recent
            // one.
            _control = new SignalGridFormulaEditorUI(this);
            return _control;
        }

        /// <summary>
        /// Applies the temporary changes.
        /// </summary>
        public override void ApplyChanges()
        {
            // Requires CreateUI to have run first, because _control is only set there.
            _control.ApplyChanges();
        }
        #endregion
    }
}
