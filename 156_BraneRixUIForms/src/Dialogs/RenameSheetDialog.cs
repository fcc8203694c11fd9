using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// Renaming dialog
    /// </summary>
	public partial class RenameSheetDialog : Form
	{
		public RenameSheetDialog()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Raises the load event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The name box gets focus so the user can type at once.
            _sheetNameBox.Focus();
        }

        /// <summary>
        /// Gets or sets the name of the sheet.
        /// </summary>
        public string SheetName
        {
            get { return _sheetNameBox.Text; }
            set { _sheetNameBox.Text = value; }
        }

        private void _sheetNameBox_TextChanged(object sender, EventArgs e)
        {
            // Whitespace counts as a name. Setting SheetName raises TextChanged, so the OK state
            // follows the initial value.
            if (!String.IsNullOrEmpty(_sheetNameBox.Text))
            {
           		_okButton.Enabled = true;
            }
            else
            {
            	_okButton.Enabled = false;
            }
        }
    }
}
