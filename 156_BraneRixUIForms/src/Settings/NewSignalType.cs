/*
 * A dialog for defining a signal type through the supplied manager, either from one full type
 * string or from separate main, sub and reference parts. On load it fills the main-type list and
 * the full-type autocomplete list from the manager. Editing the main type refills the other two
 * lists from the manager's matches. The OK click builds the type, and the caller reads it from
 * SignalType once ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
    public partial class NewSignalType : Form
    {
        private SignalType _signalType;
        private ISignalTypeManager _signalTypeManager;

        public NewSignalType( ISignalTypeManager manager )
        {
            InitializeComponent();

            this._signalTypeManager = manager;
        }

        public SignalType SignalType
        {
            get { return this._signalType; }
            set { this._signalType = value; }
        }

        private void _okButton_Click( object sender, EventArgs e )
        {
            // A non-blank full type takes precedence and the three combo boxes are ignored; if
            // both it and the main type are blank, _signalType keeps whatever value it already
            // held.
            string fullType = _fullTypeTextBox.Text.Trim();
            if ( !string.IsNullOrEmpty( fullType ) )
            {
                _signalType = _signalTypeManager.CreateType( fullType );
            }
            else
            {
                if ( !string.IsNullOrEmpty( _mainTypeComboBox.Text.Trim() ) )
                {
                    _signalType = _signalTypeManager.CreateType( _mainTypeComboBox.Text.Trim(),
                                                                 _subTypeComboBox.Text.Trim(),
                                                                 _referenceComboBox.Text.Trim() );
                }
            }
        }


        private void _fullTypeTextBox_TextChanged( object sender, EventArgs e )
        {
            // Trimmed texts are joined, so the result is empty only when both are blank; the
            // sub-type and reference boxes also call this but their text never affects the OK
            // button.
            if ( string.IsNullOrEmpty( _fullTypeTextBox.Text.Trim() + _mainTypeComboBox.Text.Trim() ) ) this._okButton.Enabled = false;
            else this._okButton.Enabled = true;
        }

        private void NewSignalType_Load( object sender, EventArgs e )
        {
            foreach (string mainType in _signalTypeManager.MainTypes)
            {
                this._mainTypeComboBox.Items.Add( mainType );
            }

            // The array is sized from Types.Length and filled in enumeration order by the counter
            // i, then added to the autocomplete source in one call.
            string[] listItems = new string[this._signalTypeManager.Types.Length];
            int i = 0;
            foreach ( SignalType type in this._signalTypeManager.Types )
            {
                listItems[i] = type.FullType;
                i++;
            }
            lock ( this._fullTypeTextBox.AutoCompleteCustomSource.SyncRoot )
            {
                this._fullTypeTextBox.AutoCompleteCustomSource.AddRange( listItems );
            }
        }

        private void _mainTypeComboBox_TextChanged( object sender, EventArgs e )
        {
            // The main type counts toward enabling OK, so the button state is re-evaluated first.
            _fullTypeTextBox_TextChanged( sender, e );

            // Both lists are cleared even when the main type is blank, so stale entries from an
            // earlier main type never remain.
            _subTypeComboBox.Items.Clear();
            _referenceComboBox.Items.Clear();
            if ( !string.IsNullOrEmpty( _mainTypeComboBox.Text.Trim() ) )
            {
                foreach ( SignalType type in _signalTypeManager.FindFromMainType( _mainTypeComboBox.Text ) )
                {
                    this._subTypeComboBox.Items.Add( type.SubType );
                    this._referenceComboBox.Items.Add( type.SubType );
                }
            }

        }
    }
}
