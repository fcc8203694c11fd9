// Written from its caller (MarkerGridSheetPlugin registers it) and its format (MarkerInfoFormat), as
// the other format editors are: a page with the two choices of the info column (show the label, show the type).
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.MarkerGridSheet.Formats
{
    public class MarkerInfoFormatEditor : MarkerGridEditor
    {
        private CheckBox _showLabel;
        private CheckBox _showType;

        protected override bool IsVisible(MarkerColumn column)
        {
            return column != null && column.HasFormat(typeof(MarkerInfoFormat));
        }

        public MarkerInfoFormat InfoFormat => ActiveColumn != null ? (MarkerInfoFormat)ActiveColumn.GetFormat(typeof(MarkerInfoFormat)) : null;

        public override string Name => nameof(MarkerInfoFormat);

        public override UserControl CreateUI(IWorkspace workspace)
        {
            var control = new UserControl();
            _showLabel = new CheckBox { Text = "Label", Checked = InfoFormat?.ShowLabel ?? true, Top = 8, Left = 8, AutoSize = true };
            _showType = new CheckBox { Text = "Type", Checked = InfoFormat?.ShowType ?? false, Top = 32, Left = 8, AutoSize = true };
            control.Controls.Add(_showLabel);
            control.Controls.Add(_showType);
            return control;
        }

        public override void ApplyChanges()
        {
            if (InfoFormat != null && _showLabel != null)
            {
                InfoFormat.ShowLabel = _showLabel.Checked;
                InfoFormat.ShowType = _showType.Checked;
                InfoFormat.RaisePropertyChanged();
            }
        }
    }
}
