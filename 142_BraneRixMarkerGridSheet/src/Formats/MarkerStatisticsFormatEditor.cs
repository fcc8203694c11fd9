/*
 * Offers the statistics panel only for columns that carry a MarkerStatisticsFormat. Each CreateUI
 * call creates a MarkerStatisticsFormatUI with the workspace, and ApplyChanges forwards to the
 * latest panel. The MarkerFormat property returns the active column's statistics format, or null
 * when no column is active.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
	public class MarkerStatisticsFormatEditor: MarkerGridEditor
	{
		#region Private Members
		private MarkerStatisticsFormatUI _control = null;
		#endregion

		#region MarkerGridEditor interface
		protected override bool IsVisible(MarkerColumn column)
		{
			if (column != null && column.HasFormat(typeof(MarkerStatisticsFormat)))
				return true;
			else
				return false;
		}
		public MarkerStatisticsFormat MarkerFormat
		{
			get
			{
                if (ActiveColumn != null)
                    return (MarkerStatisticsFormat)ActiveColumn.GetFormat(typeof(MarkerStatisticsFormat));
				return null;
			}
		}

		public override string Name
		{
            get { return BraneRix.MarkerGridSheet.Resources.Strings.EventTab; }
		}
		
		public override void ApplyChanges()
		{
			_control.ApplyChanges();
		}
		#endregion
		
		public override UserControl CreateUI(IWorkspace workspace)
		{
			// Replaces any earlier panel, so ApplyChanges reaches only the one created last.
			_control = new MarkerStatisticsFormatUI(this, workspace);

			return _control;
		}
	}
}
