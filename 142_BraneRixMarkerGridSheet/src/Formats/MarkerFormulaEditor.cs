/*
 * Connects a marker grid column's formula format to an editing panel: the editor is offered only
 * for columns that carry a MarkerFormulaFormat, CreateUI builds a MarkerFormulaEditorUI bound to
 * this editor, and ApplyChanges forwards to that panel, which reads and writes the formula through
 * FormulaFormat.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
	public class MarkerFormulaEditor: MarkerGridEditor
	{
		#region Private Members
		private MarkerFormulaEditorUI _control = null;
		#endregion

		#region MarkerGridEditor interface
		/// <summary>
		/// Null when there is no active column, or when the column's format is not a
		/// MarkerFormulaFormat, because the lookup uses an as cast.
		/// </summary>
		public MarkerFormulaFormat FormulaFormat
		{
			get
			{
                if (ActiveColumn != null)
                    return ActiveColumn.GetFormat(typeof(MarkerFormulaFormat)) as MarkerFormulaFormat;
				return null;
			}
		}
		
		protected override bool IsVisible(MarkerColumn column)
		{
			return column.HasFormat(typeof(MarkerFormulaFormat));
		}

		public override string Name
		{
            get { return BraneRix.MarkerGridSheet.Resources.Strings.EventFormulaEditorName; }
		}
		
		public override UserControl CreateUI(IWorkspace workspace)
		{
			// Each call builds a new panel and replaces the stored one, so ApplyChanges reaches
			// only the latest.
			_control = new MarkerFormulaEditorUI(this);

			return _control;
		}
		
		public override void ApplyChanges()
		{
			_control.ApplyChanges();
		}
		#endregion
	}
}
