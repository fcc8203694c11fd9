using System;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ToolViews
{
    /// <summary>Implements a <see cref="ToolViewPlugin">tool view plugin</see> that shows
    /// details about position and ACT</summary>
    public sealed class PositionToolViewPlugin : ToolViewPlugin {
        /// <summary>
        /// Stays null until CreateUI is called, so the Control property returns null until then.
        /// </summary>
        private PositionControl _control;
        /// <summary>Gets the plugin's ID (constant)</summary>
        public override string ID
        {
            // Kept constant because it is the plugin's ID; changing it makes this a different
            // plugin.
            get { return "TelmeTec.PositionToolView"; }
        }

        /// <summary>Gets the plugin's pretty name (constant)</summary>
        public override string Name {
            get { return Strings.PositionAndActivity; }
        }

        /// <summary>Gets the plugin's version number</summary>
        public override Version Version {
            get { return new Version(1,0,0); }
        }

        /// <summary>Creates a new plugin instance</summary>
        /// <returns>A new plugin instance</returns>
        public override object Clone() {
            // Returns a fresh instance with no control and empty properties, so nothing is shared
            // with this one.
            return new PositionToolViewPlugin();
        }

        /// <summary>Gets the plugin user interface control</summary>
        public override Control Control
        {
            get { return _control; }
        }

        /// <summary>Creates the plugin user interface control and keeps it as
        /// the plugin's control</summary>
        /// <param name="sheet">The signal sheet that should be supervised. May be null</param>
        /// <returns>The created control</returns>
        public override Control CreateUI(ISignalSheet sheet) {
            // Each call builds a new control and replaces the kept one; later sheet changes reach
            // only the newest control.
            _control = new PositionControl(sheet);
            return _control;
        }

        private Lorvitor.ComponentModel.PropertyBag _properties = new Lorvitor.ComponentModel.PropertyBag();
        /// <summary>Gets (sets) the plugin's properties. Properties are optionally
        /// editable at most usage spots and can be saved with the plugin</summary>
        public override Lorvitor.ComponentModel.PropertyBag Properties
        {
            get { return _properties; }
            // Null is stored as given, so callers reading Properties must allow for it.
            set { _properties = value; }
        }

        /// <summary>Notify the actual class that the signal sheet is changed</summary>
        protected override void OwnerSheetChanged() {
            // Before CreateUI runs there is no control yet, so a sheet change is skipped here;
            // CreateUI passes its own sheet to the new control instead.
            if (_control != null)
            {
              _control.SetSignalSheet(this.OwnerSheet);              
            }
        }
    }
}
