namespace Lorvitor.Dalbevik.Controls
{
	using System.Drawing;
	using System.Windows.Forms;
	using BraneRix.UI.Forms;

    /// <summary>
    /// Tool strip host around a SearchBox, so the search control can sit directly in a ToolStrip.
    /// </summary>
    public class ToolStripSearchBox : ToolStripControlHost
    {
        private System.ComponentModel.IContainer components;

        public ToolStripSearchBox() : base(new SearchBox())
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is null if Control has been replaced with something other than a SearchBox.
        /// </summary>
        public SearchBox SearchControl
        {
            get
            {
                return this.Control as SearchBox;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "SearchBox";
            this.Size = new System.Drawing.Size(296, 223);
        }
        #endregion
    }
}
