/*
 * Event data naming a clicked combo box item and its checked state.
 */
using System;

namespace BraneRix.UI.Forms.Controls
{
    public class ComboBoxItemClickedArgs : EventArgs
    {
        public object Item { set; get; }
        public bool Checked { set; get; }
    }
}
