using Lorvitor.ApplicationModel;
using BraneRix.DataSpreadSheet.Resources;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Editor for controlling the duration units.
    /// </summary>
    public class SignalGridDurationFormatEditor : SignalGridEditor
    {
        private SignalGridDurationFormatUI _control;

        /// <summary>
        /// Gets the DurationFormat associated with the sheet.
        /// </summary>
        public DurationFormat DurationFormat
        {
            // This returns null when there is no active column or when the column has no
            // DurationFormat.
            get { return (ActiveColumn != null) ? ActiveColumn.GetFormat(typeof(DurationFormat)) as DurationFormat : null; }
        }

        /// <summary>
        /// Controls what names show up in properties on the property grid.
        /// </summary>
        public override string Name
        {
            get { return Strings.Duration; }
        }

        /// <summary>
        /// Commits any changes.
        /// </summary>
        public override void ApplyChanges()
        {
            // CreateUI must have run first, otherwise _control is still null.
            _control.ApplyChanges();
        }

        /// <summary>
        /// Creates duration format UI inside the property grid.
        /// </summary>
        /// <param name="workspace">Lorvitor workspace.</param>
        /// <returns>User control used for this editor.</returns>
        public override UserControl CreateUI(IWorkspace workspace)
        {
            // Each call replaces the stored control, so ApplyChanges acts on the most recently
            // created UI.
            _control = new SignalGridDurationFormatUI(this);
            return _control;
        }

        /// <summary>
        /// Determines whether the duration properties are visible.
        /// </summary>
        /// <param name="column">Dummy EditColumn used to find the bound column.</param>
        /// <returns>True if the column has a duration format, false otherwise.</returns>
        protected override bool IsVisible(Column column)
        {
            // A null column counts as not visible.
            if (column != null && column.HasFormat(typeof(DurationFormat)))
                return true;

            return false;
        }
    }
}
