/*
 * Editor page for a column's time format: it is visible only on columns carrying a
 * MarkerTimeFormat, creates a MarkerTimeFormatUI bound to itself, and passes ApplyChanges to that
 * control, which reads and writes the format returned by TimeFormat.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.MarkerGridSheet.Formats
{
    public class MarkerTimeFormatEditor : MarkerGridEditor
    {
        /// <summary>
        /// Assigned by CreateUI, and ApplyChanges uses it, so CreateUI has to be called first.
        /// </summary>
        private MarkerTimeFormatUI _control;
        protected override bool IsVisible(MarkerColumn column)
        {
            return column != null && column.HasFormat(typeof (MarkerTimeFormat));
        }

        public MarkerTimeFormat TimeFormat
        {
            get
            {
                if(ActiveColumn != null)
                {
                    return (MarkerTimeFormat)ActiveColumn.GetFormat(typeof(MarkerTimeFormat));
                }
                return null;
            }
        }

        
        public override string Name
        {
            get { return Resources.Strings.Time; }
        }

        public override void ApplyChanges()
        {
            _control.ApplyChanges();
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new MarkerTimeFormatUI(this);
            return _control;
        }
    }
}
