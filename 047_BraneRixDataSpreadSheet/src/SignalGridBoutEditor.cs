using Lorvitor.ApplicationModel;
using BraneRix.DataSpreadSheet.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.DataSpreadSheet
{
    #region SignalGridBoutEditor

    /// <summary>
    /// Signal Grid Bout Editor.
    /// </summary>
    public class SignalGridBoutEditor : SignalGridEditor
    {
        private SignalGridBoutEditorUI _control;

        /// <summary>
        /// Creates a new <see cref="SignalGridBoutEditor"/>.
        /// </summary>
        public SignalGridBoutEditor() { }

        /// <summary>
        /// Gets the Bout Format.
        /// </summary>
        public BoutFormat BoutFormat
        {
            // This returns null when there is no active column or when the column has no
            // BoutFormat.
            get { return ActiveColumn?.GetFormat(typeof(BoutFormat)) as BoutFormat; }
        }

        /// <summary>
        /// Determines whether or not the specified column has a Bout Format.
        /// </summary>
        /// <param name="column">Column to check visibility for.</param>
        /// <returns>True if visible, false otherwise.</returns>
        protected override bool IsVisible(Column column)
        {
            // The column must not be null, since no null check is made before HasFormat.
            return column.HasFormat(typeof(BoutFormat));
        }

        /// <summary>
        /// Gets the Name of this Editor.
        /// </summary>
        public override string Name
        {
            get { return Strings.SignalGridBoutEditorName; }
        }

        /// <summary>
        /// Creates the UI.
        /// </summary>
        /// <param name="workspace">Lorvitor Workspace.</param>
        /// <returns>A <see cref="UserControl"/>.</returns>
        public override UserControl CreateUI(IWorkspace workspace)
        {
            // Each call replaces the stored control, so ApplyChanges acts on the most recently
            // created UI.
            _control = new SignalGridBoutEditorUI(this, workspace);
            return _control;
        }

        /// <summary>
        /// Applies any user changes made in this format editor.
        /// </summary>
        public override void ApplyChanges()
        {
            // CreateUI must have run first, otherwise _control is still null.
            _control.ApplyChanges();
        }
    }
    #endregion SignalGridBoutEditor
}
