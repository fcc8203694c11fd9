/*
 * Hosts three editor sub-pages for signal types, signal groups and signal templates. All three
 * share the settings sets loaded for the current user, and every editor gets the signal type set.
 * Under a language other than "en", group labels that are still at their default are replaced with
 * the labels the application holds. Apply saves all three sets and then reloads the application's
 * signal types, groups and templates from storage.
 */
namespace BraneRix.UI.Forms.Settings
{
    using Lorvitor.ApplicationModel;
    using Lorvitor.ComponentModel;
    using Lorvitor.CommonImages;
    using Lorvitor.CommonStrings;
    using Data = BraneRix.DataEngine.SignalTyping;
    using System.Drawing;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public class SignalManagerPage : SettingsSubControl
    {
        readonly IApplication _application;
        readonly SettingsProperties _signalTypeProperties;
        readonly SettingsProperties _signalGroupProperties;
        readonly SettingsProperties _signalTemplateProperties;
        System.ComponentModel.IContainer components;

        public SignalManagerPage(IApplication application)
        {
            InitializeComponent();
            _application = application;
            _signalTypeProperties = SettingsPropertiesManager.Load("SignalType", Lorvitor.ComponentModel.Constants.Settings.UserName);
            _signalGroupProperties = SettingsPropertiesManager.Load("SignalGroup", Lorvitor.ComponentModel.Constants.Settings.UserName);
            _signalTemplateProperties = SettingsPropertiesManager.Load("SignalTemplate", Lorvitor.ComponentModel.Constants.Settings.UserName);
            // The labels are updated before the editors that receive these properties are created.
            UpdateLabels();
            AddPage(new SignalTypeEditor(application, _signalTypeProperties));
            AddPage(new SignalGroupEditor(_signalTypeProperties, _signalGroupProperties));
            AddPage(new SignalTemplateEditor(application, _signalTypeProperties, _signalTemplateProperties));
        }

        void UpdateLabels()
        {
            // The comparison is exact, so only the exact string "en" skips the update.
            if (AppUtilities.GetLanguageID() == "en")
                return;

            foreach (string groupName in _signalGroupProperties.GetNames())
            {
                _signalGroupProperties.Name = groupName;
                var group = _application.SignalTypes.Groups.Find(groupName);
                // Only a group that the application knows and whose Label is still the default
                // gets a new default. Labels the user has edited stay as they are.
                if (group != null && _signalGroupProperties.IsDefaultValue(nameof(group.Label)))
                {
                    _signalGroupProperties.UpdateDefaultValue(nameof(group.Label), group.Label);
                }
            }
        }

        public override Task OnApply()
        {
            // The base task is discarded without awaiting it, and saving goes ahead at once.
            _ = base.OnApply();
            SettingsPropertiesManager.Save(_signalTypeProperties);
            SettingsPropertiesManager.Save(_signalGroupProperties);
            SettingsPropertiesManager.Save(_signalTemplateProperties);

            // The reload runs after the saves, so the application picks up the data just written.
            _application.SignalTypes.Load(Data.SignalTypeDataManager.LoadSignalTypes(null), Data.SignalTypeDataManager.LoadSignalGroups(null));
            _application.SignalTemplates.Load();
            return Task.CompletedTask;
        }

        public override string Heading => Strings.SignalManagement;

        public override string ID => "TelmeTec.SignalManagerPage";

        public override Image Image => Images.Line_Graph_32;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "SignalManagerPage";
            this.Size = new Size(699, 295);
            this.ResumeLayout(false);
        }
    }
}
