/*
 * A dialog that produces a signal type string, either typed whole into the full-type box or
 * assembled from main type, sub type and reference joined with "-". On load it fills the main-type
 * list and the full-type suggestions. Changing the main type refills the other two lists from the
 * matching entries. The OK button is enabled whenever the full type or the main type is non-blank,
 * and the result is read from SignalType after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    public partial class SelectSignalType2 : Form
    {
        List<SignalTypeInfo> _types;
        public SelectSignalType2(List<SignalTypeInfo> types)
        {
            InitializeComponent(); 
            _types = types;
        }
        string _signalType = string.Empty;
        public string SignalType
        {
            get { return _signalType; }
            set { _signalType = value; }
        }

        /// <summary>
        /// The full-type text takes priority. Otherwise, for example, main "EEG", sub "C3" and an
        /// empty reference give "EEG-C3". If both are blank, SignalType keeps its earlier value.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            string fullType = _fullTypeTextBox.Text.Trim();
            if (!string.IsNullOrEmpty(fullType))
            {
                _signalType = _fullTypeTextBox.Text.Trim();
            }
            else if (!string.IsNullOrEmpty(_mainTypeComboBox.Text.Trim()))
            {
                string mainType = _mainTypeComboBox.Text.Trim();
                string subType = _subTypeComboBox.Text.Trim();
                string reference = _referenceComboBox.Text.Trim();

                if (!string.IsNullOrEmpty(mainType))
                {
                    _signalType = mainType;
                    if (!string.IsNullOrEmpty(subType))
                    {
                        _signalType = _signalType + "-" + subType;
                    }
                    if (!string.IsNullOrEmpty(reference))
                    {
                        _signalType = _signalType + "-" + reference;
                    }
                }
            }
        }

        /// <summary>
        /// The designer wires this handler to the full-type box and to the sub and reference boxes,
        /// and the main-type handler calls it too. The joined string is empty only when both
        /// trimmed texts are empty.
        /// </summary>
        private void _fullTypeTextBox_TextChanged(object sender, EventArgs e)
        {
            string fullType = _fullTypeTextBox.Text.Trim() + _mainTypeComboBox.Text.Trim();
            if (string.IsNullOrEmpty(fullType))
            {
                _okButton.Enabled = false;
            }
            else
            {
                _okButton.Enabled = true;
            }
        }

        private void NewSignalType_Load(object sender, EventArgs e)
        {
            foreach (string mainType in SignalTypeInfo.GetMainTypes(_types))
            { 
                _mainTypeComboBox.Items.Add(mainType);
            } 
            foreach (SignalTypeInfo info in _types)
            { 
                _fullTypeTextBox.AutoCompleteCustomSource.Add(info.Type.FullType);
            }
        }

        /// <summary>
        /// Both dependent lists are cleared first so entries from the previous main type do not
        /// remain, and they are refilled only when the main text is not blank.
        /// </summary>
        private void _mainTypeComboBox_TextChanged(object sender, EventArgs e)
        {
            _fullTypeTextBox_TextChanged(sender, e);
            _subTypeComboBox.Items.Clear();
            _referenceComboBox.Items.Clear();

            if (!string.IsNullOrEmpty(_mainTypeComboBox.Text.Trim()))
            {
                SignalTypeInfo[] info = SignalTypeInfo.FindFromMainType(_mainTypeComboBox.Text,_types);
                foreach (SignalTypeInfo item in info)
                {
                    _subTypeComboBox.Items.Add(item.Type.SubType);
                    _referenceComboBox.Items.Add(item.Type.SubType);
                }
            }
        }
    }
}
