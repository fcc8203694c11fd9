/*
 * Subclasses the shared hypnogram control for report sheets. It hands an optional Period to the
 * base constructor and overrides CreateHandle with an empty body, so calls to CreateHandle create
 * no native window handle for it.
 */
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.ParameterLibrary.Models;
using System.ComponentModel;
using Newtonsoft.Json;
using TXTextControl.DataVisualization;
using TXTextControl;
using SLReport;
using System.Windows.Forms.DataVisualization.Charting;

namespace BraneRix.TXReportingSheets
{
    public class HypnogramViewControl : BraneRix.UI.Forms.Controls.HypnogramViewControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void CreateHandle()
        {
        }


        public HypnogramViewControl()
        {
        }

        /// <summary>
        /// The period goes to the base constructor unchanged; the parameterless constructor leaves
        /// the base defaults in place.
        /// </summary>
        public HypnogramViewControl(Period period)
            : base(period)
        {
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // SignalViewControl
            //
            BackColor = Color.WhiteSmoke;
            Name = "SignalViewControl";
            Size = new System.Drawing.Size(331, 129);

            this.ResumeLayout(false);
        }
    }
}
