using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Actions;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Represents a plugin for the <see cref="BraneRix.SignalSheets.Core.RecordingPeriodSelectionControl">RecordingPeriodSelectionControl.</see>
    /// </summary>
    public sealed class RecordingPeriodSelectionControlPlugin : TaskWindowPlugin
    {
        /// <summary>
        /// Creates the <see cref="T:System.Windows.Forms.Control" /> user interface
        /// that is associated with this plugin.
        /// </summary>
        /// <param name="workspace">The <see cref="Lorvitor.ApplicationModel.IWorkspace">workspace</see> that contains this plugin.</param>
        /// <returns>
        /// The resulting <see cref="T:System.Windows.Forms.Control" /> that represents
        /// the UI, or <c>null</c>, if the plugin does not user interface at all.
        /// </returns>
        public override Control CreateControl(IWorkspace workspace)
        {
            // A new period selection control is created for each workspace.
            return new RecordingPeriodSelectionControl(workspace);
        }

        /// <summary>
        /// Gets the <see cref="T:System.Drawing.Image" /> that represents this plugin.
        /// </summary>
        /// <value>
        /// The <see cref="T:System.Drawing.Image" /> that represents this plugin.
        /// </value>
        public override System.Drawing.Image Image => Images.DateAndTime;

        /// <summary>
        /// Gets the identifier that identifies this plugin.
        /// </summary>
        /// <value>
        /// The identifier that identifies this plugin.
        /// </value>
        public override string ID => "BraneRix.PeriodSelection";

        /// <summary>
        /// Gets the name that this plugin is known by.
        /// </summary>
        /// <value>
        /// The name that this plugin is known by.
        /// </value>
        public override string Name => Strings.Periods;

        /// <summary>
        /// Gets a value indicating if this plugin is created by default when a new window for
        /// a <see cref="T:Lorvitor.ApplicationModel.TaskWindow" /> is created.
        /// </summary>
        /// <value>
        /// <c>true</c> if this plugin should be created by default; otherwise, <c>false</c>.
        /// </value>
        public override bool Default => false;

        /// <summary>
        /// Gets the order of the plugin inside a <see cref="T:Lorvitor.ApplicationModel.TaskWindow" />.
        /// </summary>
        /// <value>
        /// The order of the plugin. The lower the order, the more up on the list it will be.
        /// </value>
        public override int TaskWindowOrder => 2;
    }
}
