using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;

namespace BraneRix.UI.Forms.Controls
{
	public class TextProgressControl : UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private string _label = string.Empty;
				
		public TextProgressControl()
		{
			InitializeComponent();
		}

        public string Label 
        {
            get 
            {
                return _label;
            }
            set 
            {
                _label = value;
                // Repaints immediately on every assignment.
                Refresh();
            }
        }

        /// <summary>
        /// base.OnPaint is not called, so handlers attached to the Paint event are not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on explicit disposal; the base is always
			// disposed.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextProgressControl));
            this.SuspendLayout();
            // 
            // TextProgressControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TextProgressControl";
            this.ResumeLayout(false);

		}
		#endregion
    }

}
