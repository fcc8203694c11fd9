using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Controls;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    ///     A <see cref="ToolViewPlugin"/> that displays a higher level perspective of the signals
    ///     in the <see cref="ISignalSheet"/> that owns this tool view. 
    /// </summary>
    public sealed class SignalOverviewToolViewPlugin : ToolViewPlugin
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance.
        /// </summary>
        public SignalOverviewToolViewPlugin()
        {
            // The overview tool view opens maximized.
            IsMaximized = true;
        }

        #endregion

        #region IToolViewPlugin Interface

        /// <summary>
        ///     Gets the id for this plugin.
        /// </summary>
        /// <value>
        ///     The id for this plugin.
        /// </value>
        public override string ID => "BraneRix.SignalOverview";

        /// <summary>
        ///     Gets the name for this plugin.
        /// </summary>
        /// <value>
        ///     The name for this plugin.
        /// </value>
        public override string Name => Strings.SignalOverview;

        /// <summary>
        ///     Gets the version for this plugin.
        /// </summary>
        /// <value>
        ///     The version for this plugin.
        /// </value>
        public override Version Version => new Version(2, 0, 0);

        /// <summary>
        ///     Creates a copy of the current <see cref="ToolViewPlugin"/> and returns that copy
        ///     as a new <see cref="ToolViewPlugin"/>.
        /// </summary>
        /// <returns>
        ///     A clone of this instance.
        /// </returns>
        public override object Clone()
        {
            // A clone carries no control or saved properties; it starts fresh.
            return new SignalOverviewToolViewPlugin();
        }

        /// <summary>
        ///     Gets or sets the <see cref="PropertyBag"/> that contains all the properties data that is
        ///     needed to properly reconstruct this plugin for restore purposes.
        ///     Can be null or empty.
        /// </summary>
        /// <value>
        ///     The current <see cref="PropertyBag"/>.
        /// </value>
        public override PropertyBag Properties
        {
            // Before the UI exists the getter returns the properties stored by the setter, or an
            // empty bag.
            get { return _control != null ? _control.Properties : _properties ?? new PropertyBag(); }
            set
            {
                // Properties set before CreateUI are kept and applied when the control is created.
                if (_control != null) _control.Properties = value;
                else
                {
                    _properties = value;
                }
            }
        }

        public override bool CanMaximize
        {
            get { return true; }
        }

        public override bool StartMaximized
        {
            get { return true; }
        }

        #endregion

        #region ToolViewPlugin Protected Methods

        /// <summary>
        ///     Gets the <see cref="Control"/> that represents the UI for this plugin.
        /// </summary>
        /// <value>
        ///     The current <see cref="Control"/>.
        /// </value>
        public override Control Control
        {
            get { return _control; }
        }

        /// <summary>
        ///     Creates the user interface that is used when hosted inside the <see cref="ISignalSheet"/>.
        /// </summary>
        /// <param name="sheet">
        ///     The <see cref="ISignalSheet"/> that contains this plugin.
        /// </param>
        /// <returns>
        ///     The resulting <see cref="Control"/> that represents the UI.
        /// </returns>
        public override Control CreateUI(ISignalSheet sheet)
        {
            // Each call replaces the control, and the pending properties are applied to it.
            _control = new SignalOverViewControlContainer(sheet);
            if (_properties != null) _control.Properties = _properties;
            return _control;
        }

        /// <summary>
        ///     Called after the <see cref="ToolViewPlugin.OwnerSheet"/> property has changed.
        /// </summary>
        protected override void OwnerSheetChanged()
        {
            // A sheet change before the UI exists is not passed on; CreateUI takes its sheet as a
            // parameter.
            if (_control != null)
                _control.SetSignalSheet(OwnerSheet);
        }
        #endregion

        #region Private Fields

        private SignalOverViewControlContainer _control;
        private PropertyBag _properties;

        #endregion
    }
}
