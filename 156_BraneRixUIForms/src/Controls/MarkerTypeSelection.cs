using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;

    namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
        /// User control for selecting marker types
        /// </summary>
        public class MarkerTypeSelection : BaseUserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public MarkerTypeSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and only holds what the designer adds
            // to it. Disposing it here, before the base call, releases those items together with
            // the control.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
