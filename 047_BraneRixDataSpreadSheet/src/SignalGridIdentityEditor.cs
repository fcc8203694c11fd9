using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Data Grid Identity Editor
    /// </summary>
    public class SignalGridIdentityEditor : SignalGridEditor
    {
        /// <summary>
        /// the identity ui control
        /// </summary>
        private SignalGridIdentityEditorUI _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalGridIdentityEditor" /> class.
        /// </summary>
        public SignalGridIdentityEditor()
        {
        }

        #region Override

        /// <summary>
        /// Gets the IDentity format.
        /// </summary>
        /// <value>The IDentity format.</value>
        public IdentityFormat IdentityFormat
        {
            // Null when there is no active column or the column carries no IdentityFormat.
            get
            {
                ColumnFormat format = null;

                if (ActiveColumn != null)
                {
                    format = ActiveColumn.GetFormat(typeof(IdentityFormat));
                }
                return format as IdentityFormat;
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
            // The editor is offered only for columns that carry an IdentityFormat.
            return column.HasFormat(typeof(IdentityFormat));
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get 
            {
                return Strings.SignalGridIdentidyEditorName;
            }
        }

        /// <summary>
        /// Creates the UI.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <returns>The User Interface</returns>
        public override UserControl CreateUI(IWorkspace workspace)
        {
            // Each call replaces the kept control. UpdateUI and ApplyChanges act on the most
            // recent one.
            _control = new SignalGridIdentityEditorUI(this);
            return _control;
        }

        /// <summary>
        /// Applies the temporary changes.
        /// </summary>
        public override void ApplyChanges()
        {
            // Requires CreateUI to have run first. Unlike UpdateUI, this does not check for a
            // missing control.
            _control.ApplyChanges();
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        public override void UpdateUI()
        {
            // May be called before any UI exists. In that case there is nothing to refresh and the
            // call is ignored.
            if (_control != null)
            {
                _control.UpdateUI();
            }
        }
        #endregion
    }
}
