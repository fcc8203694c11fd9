/*
 * Connects a marker column's duration format to an editing page: the editor appears only for
 * columns carrying a MarkerDurationFormat, builds a MarkerDurationFormatUI that reads and writes
 * that format through DurationFormat, and forwards ApplyChanges to it, so CreateUI must run before
 * ApplyChanges.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
    public class MarkerDurationFormatEditor : MarkerGridEditor
    {
        private MarkerDurationFormatUI _control;

        protected override bool IsVisible(MarkerColumn column)
        {
            return (column != null && column.HasFormat(typeof(MarkerDurationFormat)));
        }

        public MarkerDurationFormat DurationFormat
        {
            get
            {
                // With no active column there is no format to edit, so null is returned.
                if (ActiveColumn == null)
                {
                    return null;
                }
                return (MarkerDurationFormat)ActiveColumn.GetFormat(typeof(MarkerDurationFormat));
            }
        }

        public override string Name => Strings.Duration;
        public override void ApplyChanges()
        {
            _control.ApplyChanges();
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new MarkerDurationFormatUI(this);
            return _control;
        }
    }
}
