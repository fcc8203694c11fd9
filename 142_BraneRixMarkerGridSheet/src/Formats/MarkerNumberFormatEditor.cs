/*
 * Editor page for a column's number format: it is shown only for columns carrying a
 * MarkerNumberFormat, builds a MarkerNumberFormatUI bound to itself, and forwards ApplyChanges to
 * that control, which writes into the format returned by NumberFormat.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.MarkerGridSheet.Formats
{
    public class MarkerNumberFormatEditor:MarkerGridEditor
    {
        /// <summary>
        /// Assigned by CreateUI, and ApplyChanges uses it, so CreateUI has to run first.
        /// </summary>
        private MarkerNumberFormatUI _control;
        protected override bool IsVisible(MarkerColumn column)
        {
            return column != null && column.HasFormat(typeof (MarkerNumberFormat));
        }

        public MarkerNumberFormat NumberFormat
        {
            get
            {
                if(ActiveColumn != null)
                {
                    return (MarkerNumberFormat) ActiveColumn.GetFormat(typeof (MarkerNumberFormat));
                }
                return null;
            }
        }


        public override string Name
        {
            get { return Resources.Strings.Number; }
        }

        public override void ApplyChanges()
        {
            _control.ApplyChanges();
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new MarkerNumberFormatUI(this);
            return _control;
        }
    }
}
