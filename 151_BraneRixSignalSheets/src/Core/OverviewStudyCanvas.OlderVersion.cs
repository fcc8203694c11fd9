using System.Windows.Forms;
using BraneRix.ComponentModel; 
using BraneRix.SignalSheets.Drawing;
using BraneRix.SignalSheets.Layers;
using BraneRix.SignalSheets.Design;
using BraneRix.SignalProcessing.Drawing;
using BraneRix.SignalProcessing;
using System.Timers;
using BraneRix.ApplicationModel;
using BraneRix.ApplicationModel.Preferences;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;
using BraneRix.DataEngine.Views;
using BraneRix.SignalSheets.Drawing.Types;
using BraneRix.SignalSheets.Controls;


namespace BraneRix.SignalSheets.Core
{
    public class OverviewStudyCanvas : SignalCanvas
    {
        public OverviewStudyCanvas()
        {
#if DEBUG
            ensurePropertyCoverage = true;
#endif
        }

        public override void Initialize(ISignalSheet signalSheet)
        {
            base.Initialize(signalSheet);  
        }

        /// <summary>
        /// Loads the markers for the current time range
        /// </summary>
        /// <param name="args">DrawEventArgs</param>
        protected override void LoadVisibleMarkers(BraneRix.SignalSheets.Drawing.DrawEventArgs args)
        {
            //args are unused in our implementation          
        }

        public override bool HScrollEnabled { get { return false; } }

        protected override void AddLayers()
        {
            base.AddLayers();
        }
    }
}
