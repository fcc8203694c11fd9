using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace BraneRix.TrendViews
{


    partial class LavaViewControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BraneRix.UI.Forms.RibbonControl _ribbon;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LavaViewControl));
            this._ribbon = new BraneRix.UI.Forms.RibbonControl();
            this.SuspendLayout();
            // 
            // _ribbon
            // 
            this._ribbon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._ribbon, "_ribbon");
            this._ribbon.Name = "_ribbon";
            this._ribbon.ItemCheckChanged += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemCheckChanged);
            this._ribbon.ItemHoover += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemHoover);
            this._ribbon.ItemClicked += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemClicked);
            // 
            // LavaViewControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._ribbon);
            this.Name = "PeriodogramControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion
    }
}
