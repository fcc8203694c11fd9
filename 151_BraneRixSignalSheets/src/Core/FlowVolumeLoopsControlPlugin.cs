/*
 * Keeps the settings of a flow-volume loops tool view (window length, two angle display flags and
 * graph axes) and exchanges them with the host through one property bag. CreateUI builds the
 * control for a sheet and links it back to this plugin, so the Properties getter can have the
 * control refresh settings before they are saved.
 */
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Model;
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Core
{
	public class FlowVolumeLoopsControlPlugin : ToolViewPlugin
	{
        FlowVolumeLoopsControl _control;

        /// <summary>
        /// These defaults remain for any key that a loaded bag lacks or stores with another type.
        /// </summary>
        public FlowVolumeLoopsControlPlugin()
        {
            WindowDuration = TimeSpan.FromSeconds(20);
            ShowGraphAngle = true;
            ShowRIPPhaseAngle = false;
        }

		public TimeSpan WindowDuration { get; set; }

		public bool ShowGraphAngle { get; set; }

		public bool ShowRIPPhaseAngle { get; set; }

		private GraphAxes<double, double> _axes = new GraphAxes<double, double>();
		public GraphAxes<double, double> Axes 
        {
			get { return _axes; }
		} 

		public override Lorvitor.ComponentModel.PropertyBag Properties
		{
			get
			{
				if (_control != null) _control.UpdateProperties(); // make sure changes are reflected.
				PropertyBag bag = new PropertyBag();
				bag["WindowDuration"] = WindowDuration;
				bag["ShowGraphAngle"] = ShowGraphAngle;
				bag["ShowRIPPhaseAngle"] = ShowRIPPhaseAngle;
				// The axes write into the same bag as the three scalar keys, so one bag holds the
				// whole saved state.
				_axes.Save(bag);
				return bag;
			}
			set
			{
				if (value != null)
				{					
					// A key is applied only when it is present with the expected type. For
					// example, a bag holding WindowDuration as a string leaves the 20-second
					// default in place.
					if (value.ValueExists("WindowDuration", typeof(TimeSpan)))
					{
						WindowDuration = (TimeSpan)value["WindowDuration"];
					}

					if (value.ValueExists("ShowGraphAngle", typeof(bool)))
					{
						ShowGraphAngle = (bool)value["ShowGraphAngle"];
					}

					if (value.ValueExists("ShowRIPPhaseAngle", typeof(bool)))
					{
						ShowRIPPhaseAngle = (bool)value["ShowRIPPhaseAngle"];
					}

                    _axes.Load(value);
				}
			}
		}

		public override Control Control
		{
			// Null until CreateUI has run.
			get { return (Control)_control; }
		}
		
		public override Control CreateUI(ISignalSheet sheet)
		{
            _control = new FlowVolumeLoopsControl(sheet);
			_control.ToolView = this;
            return (Control)_control;	
		}

		public override string ID
		{
			get
			{
				return "BraneRix.FlowVolumeLoops";
			}
		}

		public override string Name
		{
			get
			{
                return Strings.FlowVolumeLoops;
			}
		}

		public override Version Version
		{
			get { return new System.Version(1, 0, 0); }
		}

		/// <summary>
		/// The new instance gets constructor defaults, not this instance's settings or axes.
		/// </summary>
		public override object Clone()
		{
			return new FlowVolumeLoopsControlPlugin();
		}

		protected override void OwnerSheetChanged()
		{
		}
    }
}
