using System.Windows.Forms;
using Lorvitor.ApplicationModel;



namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Format editor for <see cref="TimeStampColumn"/>.
    /// </summary>
    public class SignalGridTimeStampEditor : SignalGridEditor
    {
        private SignalGridTimeStampEditorUI _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalGridTimeStampEditor"/> class.
        /// </summary>
        public SignalGridTimeStampEditor()
        {
        }

        /// <summary>
        /// Gets the time stamp format of the active column. Returns <c>null</c>
        /// otherwise.
        /// </summary>
        public TimeStampFormat TimeStampFormat
        {
            get
            {
                if (ActiveColumn != null)
                {
                    // Returns null when no column is active or it carries no TimeStampFormat.
                    // IsVisible offers the editor only for columns that have one.
                    return ActiveColumn.GetFormat(typeof(TimeStampFormat)) as TimeStampFormat ;
                }
                return null;
            }
        }

        /// <summary>
        /// Determines whether the format is visible for given column.
        /// </summary>
        /// <param name="column">Target column.</param>
        /// <returns>True if property is applicable for column.</returns>
        protected override bool IsVisible(Column column)
        {
            return column.HasFormat(typeof(TimeStampFormat));
        }

        /// <summary>
        /// Create the UI for the format editor.
        /// </summary>
        /// <param name="workspace">Handle IWorkspace</param>
        /// <returns>
        /// user control.
        /// </returns>
        public override UserControl CreateUI(IWorkspace workspace)
        {
            // The last created UI is kept, and ApplyChanges forwards to it. CreateUI must
            // therefore run before ApplyChanges.
            _control = new SignalGridTimeStampEditorUI(this);
            return _control;
        }

        /// <summary>
        /// Gets the (invariant) name of the editor.
        /// </summary>
        public override string Name
        {
            get
            { 
                return Resources.Strings.SignalGridTimeStampEditorName; }
        }

        /// <summary>
        /// Called when changes to a user control should be applied.
        /// </summary>
        public override void ApplyChanges()
        {
            _control.ApplyChanges() ;
        }
    }
}
