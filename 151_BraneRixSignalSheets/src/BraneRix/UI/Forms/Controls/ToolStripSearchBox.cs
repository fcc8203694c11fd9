/*
 * Hosts a SearchBox inside a tool strip so the search control can sit on menus and toolbars. The
 * hosted control is created in the constructor and exposed typed through SearchControl, and the
 * designer routine then sets the host's name and size.
 */
using System.Drawing;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using BraneRix.UI.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class ToolStripSearchBox : ToolStripControlHost
    { 
        private IContainer components;

        #region Standard constructors

        /// <summary>
        /// The SearchBox is passed to the base constructor, so the host already owns its control
        /// when InitializeComponent sets Name and Size.
        /// </summary>
        public ToolStripSearchBox() : 
            // Call the base constructor passing in a SearchBox instance.
            base(new BraneRix.UI.Forms.SearchBox())
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        // Declare the SearchControl property to return the Control.Control 
        // cast to its true type.
        public SearchBox SearchControl
        {
            get
            {
                // The as-cast yields null rather than throwing if Control holds anything other
                // than a SearchBox.
                return Control as SearchBox;
            }
        }

        #endregion

        #region Protected methods and event handlers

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

        #endregion

        #region Designer

        private void InitializeComponent()
        {
           this.Name = "SearchBox";
            this.Size = new System.Drawing.Size(296, 223);
        }
        #endregion
    }
}
