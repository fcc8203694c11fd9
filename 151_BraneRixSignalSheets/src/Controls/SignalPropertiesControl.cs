/*
 * Lets a user edit a signal view's display settings and writes them back only on request. The
 * constructor loads the current values from the editor's SignalView into the controls. The
 * designer-wired change handlers then record edits in nullable pending fields, and ApplyValues
 * copies every non-null pending field onto the SignalView. Pressing Enter in the label box calls
 * ApplyValues; otherwise the owner of the control has to call it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Lorvitor.ParameterLibrary;

using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Controls
{
    [DesignTimeVisible(false)]
    public partial class SignalPropertiesControl : System.Windows.Forms.UserControl
    {
		#region Private Fields

		/// <summary>
		/// Source of the initial values and target of ApplyValues; UpdateUI dereferences its
		/// SignalView during construction, so it must not be null.
		/// </summary>
		private BaseSignalFormattingEditor _editor = null;

		/// <summary>
		/// A null pending field means no change was recorded, so ApplyValues leaves that SignalView
		/// property untouched.
		/// </summary>
		private Color? _signalColor = null;
		private string _name= null;
		private bool? _clipSignal = null;
		private bool? _showValues = null;
		private bool? _drawAsStepPlot = null;
		private bool? _fillSignal = null;
		private bool? _drawSampleSymbols = null;
		private int? _signalValueFontSize= null;

		#endregion



		#region Constructor / Destructor

		public SignalPropertiesControl(BaseSignalFormattingEditor editor)
		{
			_editor = editor;

			// InitializeComponent must run first because it creates the controls and wires the
			// handlers that UpdateUI's assignments then fire. Any control whose value differs from
			// its designer default therefore already fills its pending field during construction;
			// for example, the label text going from empty to the view's label sets _name.
			InitializeComponent();

			UpdateUI();
		}
		
		private void UpdateUI()
        {
			// Update the UI
	        _signalTypeTextBox.Text = _editor.SignalView.Signal.Info.Type.FullType; 
			_signalLabelTextBox.Text = _editor.SignalView.Label;
	        _clipTraceCheckbox.Checked = _editor.SignalView.ClipTrace;
	        _signalColorButton.SelectedColor = _editor.SignalView.SignalColor;
	        _drawAsStepPlotCheckbox.Checked = _editor.SignalView.DrawAsStepPlot;
	        _fillSignalCheckBox.Checked = _editor.SignalView.FillPlot;
	        _showValuesCheckbox.Checked = _editor.SignalView.ShowValues;
	        _signalValueFontSizeComboBox.SelectedItem = _editor.SignalView.SignalValueFontSize.ToString();

			// If source type is Reduced some of the options are disabled.
			if (_editor.SignalView.Signal.Info.SourceType == SourceType.Reduced)
			{
				_clipTraceCheckbox.Enabled = false;
				_showValuesCheckbox.Enabled = false;
				_drawAsStepPlotCheckbox.Enabled = false;
			}
			else
			{
				_clipTraceCheckbox.Enabled = true;
				_showValuesCheckbox.Enabled = true;
				_drawAsStepPlotCheckbox.Enabled = true;
			}

			// The font size only matters when values are shown, so the combo box is enabled only
			// while Show Values is checked, both here and in OnShowValuesChanged.
			_signalValueFontSizeComboBox.Enabled = _showValuesCheckbox.Checked;
		}

		#endregion Constructor / Destructor

		#region Public Methods

		/// <summary>
		/// Applies values to underlying signal
		/// </summary>
		public void ApplyValues()
		{
			// Apply each value to the signal view using the nullable properties rather than updating every time something changes
			if (_name != null)
			{
				// This writes the text box's current text; _name only marks that the label was
				// edited.
				_editor.SignalView.Label = _signalLabelTextBox.Text;	
			}

			if (_clipSignal != null)
			{
				_editor.SignalView.ClipTrace = _clipSignal.Value;	
			}

			if (_showValues != null)
			{
				_editor.SignalView.ShowValues = _showValues.Value;
			}

			if (_signalColor != null)
			{
                _editor.SignalView.SignalColor = _signalColor.Value;	
			}

			if (_drawAsStepPlot != null)
			{
				_editor.SignalView.DrawAsStepPlot = _drawAsStepPlot.Value;	
			}

			if (_fillSignal != null)
			{
                _editor.SignalView.FillPlot = _fillSignal.Value;
			}

			if (_drawSampleSymbols != null)
			{
				_editor.SignalView.DrawSampleSymbols = _drawSampleSymbols.Value;	
			}

			if (_signalValueFontSize != null)
			{
				_editor.SignalView.SignalValueFontSize = _signalValueFontSize.Value;	
			}
		}

		#endregion Public Methods


		#region Event Handlers

		private void OnSignalLabelTextChanged(object sender, EventArgs e)
		{
			_name = _signalLabelTextBox.Text;
		}

		private void OnSignalClipChanged(object sender, EventArgs e)
		{
			_clipSignal = _clipTraceCheckbox.Checked;	
		}

		private void OnSignalColorChanged(object sender, EventArgs args)
		{
			_signalColor = _signalColorButton.SelectedColor;	
		}

		private void OnShowValuesChanged(object sender, EventArgs e)
		{
			_showValues = _showValuesCheckbox.Checked;
			_signalValueFontSizeComboBox.Enabled = _showValuesCheckbox.Checked;
		}

		private void OnEditKeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the label box commits all pending values at once, not only the label.
			if ( e.KeyCode == Keys.Enter)
			{
				ApplyValues();
			}
		}

		private void OnEditKeyPress(object sender, KeyPressEventArgs e)
		{
			// Marking the carriage return as handled stops the single-line text box from
			// processing the Enter key further once OnEditKeyDown has applied the values.
			if( e.KeyChar == '\r' )
			{
				e.Handled = true;
			}	
		}

		private void OnDrawSamplesSymbolChanged(object sender, EventArgs e)
		{
			_drawSampleSymbols = ((CheckBox)sender).Checked;
		}

		private void OnDrawAsStepPlotChanged(object sender, EventArgs e)
		{
			_drawAsStepPlot = _drawAsStepPlotCheckbox.Checked;
		}

		private void OnFillPlotChanged(object sender, EventArgs e)
		{
			_fillSignal = _fillSignalCheckBox.Checked;
		}

		private void OnSignalValueFontSizeChanged(object sender, EventArgs e)
		{
			// SelectedItem is null when nothing is selected, and null or non-numeric text fails to
			// parse; in either case the pending size keeps its previous value. Selecting "12", for
			// example, stores 12.
			if (int.TryParse(_signalValueFontSizeComboBox.SelectedItem as string, out var size))
			{
				_signalValueFontSize = size;
			}
			
		}

		#endregion Event Handlers
	}
}
