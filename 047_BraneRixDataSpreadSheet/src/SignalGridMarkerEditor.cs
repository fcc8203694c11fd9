using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Data Grid Event Editor
    /// </summary>
    public class SignalGridMarkerEditor : SignalGridEditor
    {
        /// <summary>
        /// the event ui control
        /// </summary>
        private SignalGridMarkerEditorUI _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalGridMarkerEditor" /> class.
        /// </summary>
        public SignalGridMarkerEditor()
        {
        }

        #region Override

        /// <summary>
        /// Gets the event format.
        /// </summary>
        /// <value>The event format.</value>
        public MarkerFormat MarkerFormat
        {
            // Null when there is no active column or the column carries no MarkerFormat.
            get
            {
                ColumnFormat format = null;

                if (ActiveColumn != null)
                {
                    format = ActiveColumn.GetFormat(typeof(MarkerFormat));
                }
                return format as MarkerFormat;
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
            // The editor is offered only for columns that carry a MarkerFormat.
            return column.HasFormat(typeof(MarkerFormat));
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get 
            {
                return Strings.SignalGridEventEditorName;
            }
        }

        /// <summary>
        /// Creates the UI.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <returns>The User Interface</returns>
        public override UserControl CreateUI(IWorkspace workspace)
        {
            // Unlike the formula and identity editors, this UI also receives the workspace.
            _control = new SignalGridMarkerEditorUI(this, workspace);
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
