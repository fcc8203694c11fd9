/*
 * Edits an ActivitySettings object through three numeric text boxes. Setting DataSource copies the
 * settings into the boxes. Apply parses the box text back into the settings. Text edits and
 * validation raise DataSourceChanged so the host can react. Reading DataSource runs Apply first,
 * so the caller gets any pending edits. The event's backing delegate is updated with
 * compare-and-swap loops instead of a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities;

namespace BraneRix.RodentDetectors
{
    public partial class ActivityPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        #region Private Fields

        /// <summary>
        /// The object being edited; it stays null until DataSource is given an ActivitySettings,
        /// and every method that touches it checks for null first.
        /// </summary>
        ActivitySettings settings;
        IWorkspace workspace;

        /// <summary>
        /// Backing delegate for DataSourceChanged; it is changed only through the accessors below
        /// and read by RaiseDataSourceChangedEvent.
        /// </summary>
        EventHandler dataSourceChangedEvent;

        #endregion

        #region Public Interface

        public ActivityPropertyPage()
        {
            InitializeComponent();
        }

        public event EventHandler DataSourceChanged
        {
            // Builds the combined delegate from a snapshot and installs it only if the field still
            // holds that snapshot. If another thread changed the field in between, CompareExchange
            // returns the newer value and the loop retries with it.
            add
            {
                EventHandler handler = dataSourceChangedEvent;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newEvent = (EventHandler)System.Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref dataSourceChangedEvent, newEvent, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }

            // Same retry loop as add; removing a handler that is not subscribed leaves the list as
            // it was.
            remove
            {
                EventHandler handler = dataSourceChangedEvent;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newEvent = (EventHandler)System.Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref dataSourceChangedEvent, newEvent, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// The page never blocks closing.
        /// </summary>
        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Each box is parsed on its own with the invariant culture, and a box that fails to parse
        /// leaves its property unchanged. For example, "abc" in the join box keeps the old
        /// JoinInterval while the other two still update.
        /// </summary>
        public void Apply()
        {
            double value; // this is used to store results of Utilities.TryParseInvariant

            if (settings != null)
            {
                if (DoubleUtils.TryParseInvariant(minimumDuration.Text, out value))
                    settings.MinimumDuration = value;

                if (DoubleUtils.TryParseInvariant(joinInterval.Text, out value))
                    settings.JoinInterval = value;

                if (DoubleUtils.TryParseInvariant(activityAmplitude.Text, out value))
                    settings.ActivityAmplitude = value;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Each Text assignment fires the boxes' TextChanged handler, so loading settings raises
        /// DataSourceChanged up to three times.
        /// </summary>
        private void UpdatePropertyPage()
        {
            if (settings != null)
            {
                minimumDuration.Text = settings.MinimumDuration.ToString();
                joinInterval.Text = settings.JoinInterval.ToString();
                activityAmplitude.Text = settings.ActivityAmplitude.ToString();
            }
        }

        #endregion

        #region Event Handlers

        private void activity_NumericTextBox_Validating(object sender, EventArgs e)
        {
            Apply();
            RaiseDataSourceChangedEvent();
        }

        #endregion

        /// <summary>
        /// Wired to the Validating event of all three boxes. It commits the text to settings before
        /// notifying and never sets Cancel, so focus can always leave the box.
        /// </summary>
        private void componentsDistance_Validating(object sender, CancelEventArgs e)
        {
            Apply();
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Only notifies listeners; the settings object is not updated until validation or the next
        /// DataSource read.
        /// </summary>
        private void componentsDistance_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        #region ITaskControl Members

        public object DataSource
        {
            // Apply runs first so the returned object reflects text that has not yet been
            // validated.
            get
            {
                Apply();
                return settings;
            }
            set
            {
                // Reference comparison: assigning the same object again does not reload the boxes.
                if (settings != value)
                {
                    // A value that is not an ActivitySettings makes settings null, and the boxes
                    // then keep their previous text.
                    settings = value as ActivitySettings;
                    UpdatePropertyPage();
                }
            }
        }

        public IWorkspace Workspace
        {
            get { return workspace; }
            set { workspace = value; }
        }

        #endregion

        #region ITaskActions Members

        /// <summary>
        /// Reads the field once and invokes it; with no subscribers the field is null and nothing
        /// happens.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            if (dataSourceChangedEvent != null)
                dataSourceChangedEvent(this, EventArgs.Empty);
        }

        #endregion

        #region ITaskPaneActions Members

        public bool CanClose
        {
            get { return true; }
        }

        public bool ShowNumber { get { return true; } }
        public bool CanCollapse { get { return true; } }
        public bool HasInfo
        {
            get { return true; }
        }

        public int HelpID
        {
            get { return 1701; }
        }

        #endregion
    }
}
