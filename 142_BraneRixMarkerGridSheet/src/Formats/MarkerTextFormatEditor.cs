/*
 * Editor page for a column's text format: it is visible only on columns carrying a
 * MarkerTextFormat, creates a MarkerTextFormatUI bound to itself, and hands ApplyChanges to that
 * control, which reads and writes the format returned by TextFormat.
 */
using Lorvitor.ApplicationModel;
using System.Windows.Forms;

namespace BraneRix.MarkerGridSheet.Formats
{
    public class MarkerTextFormatEditor : MarkerGridEditor
    {
        /// <summary>
        /// Assigned by CreateUI, and ApplyChanges uses it, so CreateUI has to be called first.
        /// </summary>
        private MarkerTextFormatUI _control;

        protected override bool IsVisible(MarkerColumn column)
        {
            return column != null && column.HasFormat(typeof(MarkerTextFormat));
        }

        public MarkerTextFormat TextFormat
        {
            get
            {
                if (ActiveColumn != null)
                {
                    return (MarkerTextFormat)ActiveColumn.GetFormat(typeof(MarkerTextFormat));
                }
                return null;
            }
        }


        public override string Name
        {
            get { return Resources.Strings.Text; }
        }

        public override void ApplyChanges()
        {
            _control.ApplyChanges();
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new MarkerTextFormatUI(this);
            return _control;
        }
    }
}
