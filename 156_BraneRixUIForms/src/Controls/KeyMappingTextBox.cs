/*
 * Shows one key combination as text. Releasing a letter, digit, numpad or function key stores the
 * full key data, modifiers included. Delete or Backspace clears it. The shown text is always
 * rebuilt from the stored mapping, not from typed characters.
 */
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class KeyMappingTextBox : TextBox
    {
        private Keys _keyMapping;

        public Keys KeyMapping
        {
            get
            {
                return _keyMapping;
            }
            set
            {
                _keyMapping = value;
                base.Text = ParseKeyData(_keyMapping);
                this.Refresh();
            }
        }

        /// <summary>
        /// Adds modifier prefixes in fixed Ctrl, Alt, Shift order, then the enum name of the masked
        /// key code. For example, Control|Shift|A gives "Ctrl+Shift+A", and the 5 key gives "D5".
        /// </summary>
        public static string ParseKeyData(Keys keys)
        {
            string shift = "";
            if (( keys & Keys.Control ) == Keys.Control)
            {
                shift += "Ctrl+";
            }

            if ((keys & Keys.Alt) == Keys.Alt)
            {
                shift += "Alt+";
            }

            if ((keys & Keys.Shift) == Keys.Shift)
            {
                shift += "Shift+";
            }

            string key = (keys & Keys.KeyCode).ToString();
            return shift + key;
        }

        /// <summary>
        /// Reading Text always returns the formatted mapping, and assigned values are discarded.
        /// </summary>
        public override string Text
        {
            get
            {
                return ParseKeyData(_keyMapping);
            }
            set
            {
                
            }
        }
        
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if ( e.KeyCode >=  Keys.D0 && e.KeyCode <=  Keys.Z || e.KeyCode >=  Keys.NumPad0 && e.KeyCode <= Keys.F24 )
            {
                this.KeyMapping = e.KeyData;
            }
            else if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                this.KeyMapping = Keys.None;
            }
            base.Text = ParseKeyData(this.KeyMapping);
            
            
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // KeyMappingTextBox
            // 
            this.ResumeLayout(false);

        }




    }
}
