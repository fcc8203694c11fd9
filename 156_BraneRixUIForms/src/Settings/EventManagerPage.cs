/*
 * Hosts the event settings: it loads the EventType, EventClass and EventGroup property sets for
 * the current user, refreshes their labels from the application's live event model, and hands the
 * same objects to two sub-pages. Because the editors get these shared instances, their changes are
 * what OnApply writes out. Applying saves all three sets and then reloads the application's
 * events.
 */
using System;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using System.Windows.Forms;

using CommonImages = Lorvitor.CommonImages.Images;

namespace BraneRix.UI.Forms.Settings
{
    using CommonStrings = Lorvitor.CommonStrings.Strings;
    public partial class EventManagerPage : SettingsSubControl
    {
        readonly IApplication _application;
        /// <summary>
        /// One property set each for event types, classes and groups; each set serves many names
        /// through its Name selector.
        /// </summary>
        readonly SettingsProperties _eventTypeProperties, _eventClassProperties, _eventGroupProperties;

        public EventManagerPage(IApplication application)
        {
            InitializeComponent();
            _application = application;
            _eventTypeProperties = SettingsPropertiesManager.Load("EventType", Constants.Settings.UserName);
            _eventClassProperties = SettingsPropertiesManager.Load("EventClass", Constants.Settings.UserName);
            _eventGroupProperties = SettingsPropertiesManager.Load("EventGroup", Constants.Settings.UserName);

            // Runs before the editors are built, so they start from the refreshed labels.
            UpdateNames();

            // The class set goes to both editors, so category changes made in one are seen by the
            // other.
            AddPage(new EventTypeEditor(application, _eventTypeProperties, _eventClassProperties));
            AddPage(new EventGroupEditor(_eventTypeProperties, _eventClassProperties, _eventGroupProperties));
        }

        private void UpdateNames()
        {
            // In admin mode the stored labels are overwritten even when they are not defaults, and
            // the third argument to UpdateValue is false; otherwise it is true.
            var forceUpdate = Constants.Settings.AdminMode;

            foreach (var name in _eventTypeProperties.GetNames())
            {
                // Name is set first so the calls that follow address this entry of the set.
                _eventTypeProperties.Name = name;

                var nameType = _application.Events.Types[name];

                // A name with no matching type in the application is left alone, as is a label
                // that has been changed from its default, unless admin mode is on.
                if (nameType != null && (_eventTypeProperties.IsDefaultValue("Label") || Constants.Settings.AdminMode))
                    _eventTypeProperties.UpdateValue("Label", nameType.Properties.Label, !forceUpdate);

                // The short label comes from the type's ShortLabel, but it is stored under the key
                // "SmallLabel".
                if (nameType != null && (_eventTypeProperties.IsDefaultValue("SmallLabel") || Constants.Settings.AdminMode))
                    _eventTypeProperties.UpdateValue("SmallLabel", nameType.Properties.ShortLabel, !forceUpdate);
            }

            foreach (var name in _eventClassProperties.GetNames())
            {
                _eventClassProperties.Name = name;

                var className = _application.Events.Classes[name];

                if (className != null && (_eventClassProperties.IsDefaultValue("Label") || Constants.Settings.AdminMode))
                    _eventClassProperties.UpdateValue("Label", className.Label, !forceUpdate);
            }

            foreach (var name in _eventGroupProperties.GetNames())
            {
                _eventGroupProperties.Name = name;

                var groupName = _application.Events.Groups[name];

                if (groupName != null && (_eventGroupProperties.IsDefaultValue("Label") || Constants.Settings.AdminMode))
                    _eventGroupProperties.UpdateValue("Label", groupName.Label, !forceUpdate);
            }
        }

        public override Task OnApply()
        {
            // The base task is not awaited; all work here runs synchronously before the completed
            // task is returned.
            base.OnApply();

            SettingsPropertiesManager.Save(_eventClassProperties);
            SettingsPropertiesManager.Save(_eventTypeProperties);
            SettingsPropertiesManager.Save(_eventGroupProperties);

            // Saving comes first so the reload sees the new values.
            _application.Events.Load();

            return Task.CompletedTask;
        }

        private void ResetLabels()
        {
            foreach (var name in _eventTypeProperties.GetNames())
            {
                _eventTypeProperties.Name = name;
                _eventTypeProperties.SetValue("Label", String.Empty);
                _eventTypeProperties.SetValue("SmallLabel", String.Empty);
            }

            foreach (var name in _eventClassProperties.GetNames())
            {
                _eventClassProperties.Name = name;
                _eventClassProperties.SetValue("Label", String.Empty);
            }

            foreach (var name in _eventGroupProperties.GetNames())
            {
                _eventGroupProperties.Name = name;
                _eventGroupProperties.SetValue("Label", String.Empty);
            }
        }

        public override string ID
        {
            get { return "TelmeTec.EventManagerPage"; }
        }

        public override string Heading
        {
            get { return CommonStrings.EventManagement; }
        }

        public override System.Drawing.Image Image
        {
            get { return CommonImages.Gantt_Chart_32; }
        }
    }
}
