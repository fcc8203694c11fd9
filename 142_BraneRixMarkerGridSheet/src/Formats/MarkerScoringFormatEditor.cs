/*
 * Connects a marker column's scoring format to an editing page: shown only for columns carrying a
 * MarkerScoringFormat, it creates a MarkerScoringFormatUI from itself and the workspace and
 * forwards ApplyChanges to it, so CreateUI must run first.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
    public class MarkerScoringFormatEditor : MarkerGridEditor
    {
        private MarkerScoringFormatUI _control;

        protected override bool IsVisible(MarkerColumn column)
        {
            return (column != null && column.HasFormat(typeof(MarkerScoringFormat)));
        }

        public MarkerScoringFormat ScoringFormat
        {
            get
            {
                if (ActiveColumn == null)
                {
                    // No active column means there is no format to edit.
                    return null;
                }
                return (MarkerScoringFormat)ActiveColumn.GetFormat(typeof(MarkerScoringFormat));
            }
        }

        public override string Name => Strings.Scoring;

        public override void ApplyChanges()
        {
            _control.ApplyChanges();
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new MarkerScoringFormatUI(this, workspace);
            return _control;
        }
    }
}
