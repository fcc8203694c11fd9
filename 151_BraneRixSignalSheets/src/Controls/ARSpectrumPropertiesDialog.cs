/*
 * Holds the settings for an AR spectrum: model order, signal window and spectrum size. Typed
 * properties read and write the dialog's controls directly. OK and Cancel close the form through
 * their DialogResult, and the size box is range-checked when it is validated.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.SignalProcessing.Windowing;
using SS = BraneRix.SignalSheets;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Controls
{
    public partial class ARSpectrumPropertiesDialog : Form
    {
        public ARSpectrumPropertiesDialog()
        {
            InitializeComponent();

            // The combo holds boxed WindowType values, which the WindowType getter casts back from
            // SelectedItem.
            _signalWindowComboBox.Items.Add(WindowType.RECTANGULAR);
            _signalWindowComboBox.Items.Add(WindowType.HANNING);
            _signalWindowComboBox.Items.Add(WindowType.HAMMING);
            _signalWindowComboBox.Items.Add(WindowType.BLACKMAN_HARRIS);
            _signalWindowComboBox.Items.Add(WindowType.FLATTOP);

            _signalWindowComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            // With the link hidden, F1 is the only route to help here; KeyPreview lets the form
            // see the key before the focused control does.
            _helpButton.Visible = false;
        }

        public int SpectrumSize
        {
            // Int32.Parse throws on text that isn't an integer; the Validating handler below
            // replaces such text when focus leaves the box.
            get { return Int32.Parse(_spectrumSizeTextBox.Text); }
            set { _spectrumSizeTextBox.Text = value.ToString(); }
        }

        public WindowType WindowType
        {
            get
            {
                // With nothing selected, the getter returns HAMMING instead of casting a null
                // item.
                if (_signalWindowComboBox.SelectedIndex >= 0)
                {
                    return (WindowType)_signalWindowComboBox.SelectedItem;
                }
                return WindowType.HAMMING;                
            }
            set { _signalWindowComboBox.SelectedItem = value; }
        }

        public int AROrder
        {
            get { return (int)_arOrderUpDown.Value; }
            // NumericUpDown rejects values below its Minimum of 2 by throwing, so callers must
            // pass an order of at least 2.
            set { _arOrderUpDown.Value = value; }
        }

        private void PeriodogramPropertiesDialog_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Parseable text is range-checked; text that cannot be parsed is replaced with ten times the AR order.
        /// </summary>
        private void _spectrumSizeTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int value;
            if (int.TryParse(_spectrumSizeTextBox.Text, out value))
            {
                // Out-of-range text is replaced by ten times the AR order, and Cancel keeps focus
                // in the box; for example, text 5 with order 20 becomes 200.
                if (value < 10 || value > 10000)
                {
                    _spectrumSizeTextBox.Text = (_arOrderUpDown.Value * 10).ToString();
                    e.Cancel = true;
                }
            }
            else
            {
                _spectrumSizeTextBox.Text = (_arOrderUpDown.Value * 10).ToString();
                e.Cancel = true;
            }
        }

        private void ShowHelp()
        {
            AppUtilities.ShowHelp(this);
        }

        private void _helpButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowHelp();
        }

        private void ARSpectrumPropertiesDialog_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                ShowHelp();
            }
        }
    }
}
