/*
 * Offers the signal panel only for columns that carry a MarkerSignalFormat. Each CreateUI call
 * hands the workspace to a new MarkerSignalFormatUI, and ApplyChanges forwards to the latest
 * panel, which reads and writes SignalFormat.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
	public class MarkerSignalFormatEditor: MarkerGridEditor
	{
		#region Private Members
		private MarkerSignalFormatUI _control = null;
		#endregion

		#region MarkerGridEditor interface
		protected override bool IsVisible(MarkerColumn column)
		{
			if (column != null && column.HasFormat(typeof(MarkerSignalFormat)))
				return true;
			else
				return false;
		}
		public MarkerSignalFormat SignalFormat
		{
			get
			{
				// Null when no column is active; otherwise the column's format is cast directly to
				// MarkerSignalFormat.
				if (ActiveColumn != null)
					return (MarkerSignalFormat)ActiveColumn.GetFormat(typeof(MarkerSignalFormat));
				return null;
			}
		}

		public override string Name
		{
            get { return BraneRix.MarkerGridSheet.Resources.Strings.Signal; }
		}
		
		public override void ApplyChanges()
		{
			_control.ApplyChanges();
		}
		
		public override UserControl CreateUI(IWorkspace workspace)
		{
			_control = new MarkerSignalFormatUI(this, workspace);

			return _control;
		}
		#endregion
	}
}
