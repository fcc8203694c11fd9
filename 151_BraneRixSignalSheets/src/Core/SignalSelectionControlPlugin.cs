using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using BraneRix.SignalSheets.Controls;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    ///     A specialization of <see cref="TaskWindowPlugin"/> that provides UI for
    ///     editing <see cref="Recording.Channels"/> of the current 
    ///     <see cref="IWorkspace"/>.
    /// </summary>
    public sealed class SignalSelectionControlPlugin : TaskWindowPlugin
    {
        #region TaskWindowPlugin Abstract Methods

        /// <summary>
        ///     Creates the <see cref="Control"/> user interface that is associated with this plugin.
        /// </summary>
        /// <param name="workspace">The <see cref="IWorkspace"/> that contains this plugin.</param>
        /// <returns>
        ///     The resulting <see cref="Control"/> that represents the UI, or <c>null</c>, if
        ///     the plugin does not user interface at all.
        /// </returns>
        public override Control CreateControl(IWorkspace workspace)
        {
            // A new signal selection control is created for each workspace.
            return new SignalSelectionControl(workspace);
        }

        /// <summary>
        ///     Gets the <see cref="Image"/> that represents this plugin.
        /// </summary>
        /// <value>
        ///     The <see cref="Image"/> that represents this plugin.
        /// </value>
        public override Image Image
        {
            get { return Images.Signals; }
        }

        /// <summary>
        ///     Gets the identifier that identifies this plugin.
        /// </summary>
        /// <value>
        ///     The identifier that identifies this plugin.
        /// </value>
        public override string ID
        {
            get { return "BraneRix.SelectSignals"; }
        }

        /// <summary>
        ///     Gets the name that this plugin is known by.
        /// </summary>
        /// <value>
        ///     The name that this plugin is known by.
        /// </value>
        public override string Name
        {
            get { return Strings.SignalsAndData; }
        }

        /// <summary>
        ///     Gets a value indicating if this plugin is created by default when a new window for
        ///     a <see cref="TaskWindow"/> is created.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this plugin should be created by default; otherwise, <c>false</c>.
        /// </value>
        public override bool Default
        {
            get { return false; }
        }

        /// <summary>
        ///     Gets the order of the plugin inside a <see cref="TaskWindow"/>.
        /// </summary>
        /// <value>
        ///     The task window order.
        /// </value>
        public override int TaskWindowOrder
        {
            // Order 4 places signals and data last of these task window plugins.
            get { return 4;}
        }


        #endregion
    }
}
