using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    // The device picker for a new recording template over the new API, written from ManageRecordingTemplates, which
    // hands it the new application: the devices of the device UI plugins that have templates, the first preselected;
    // Template is a new template for the chosen device (a copy of basedOnTemplate with a new id and no name when one is
    // given).
    internal class AddRecordingTemplateDialog : Form
    {
        private readonly RecordingTemplate _basedOnTemplate;
        private readonly ComboBox _devices = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 15, Top = 35, Width = 290 };

        public AddRecordingTemplateDialog(IApplication application, RecordingTemplate basedOnTemplate)
        {
            _basedOnTemplate = basedOnTemplate;
            Text = Strings.Device;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 110);
            _devices.DisplayMember = nameof(IPlugin.Name);
            foreach (var ui in application?.Plugins.FindByType(PluginType.DeviceUI).OfType<IDeviceUIPlugin>() ?? Enumerable.Empty<IDeviceUIPlugin>())
            {
                if ((ui.Caps & DeviceUICaps.Templates) == DeviceUICaps.Templates && application.Plugins.Find(ui.DeviceID) is IDevicePlugin device)
                    _devices.Items.Add(device);
            }
            if (_devices.Items.Count > 0)
                _devices.SelectedIndex = 0;
            Controls.Add(new Label { Text = Strings.Device, Left = 15, Top = 12, Width = 290 });
            Controls.Add(_devices);
            var ok = new Button { Text = Strings.OK, DialogResult = DialogResult.OK, Left = 140, Top = 72 };
            var cancel = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel, Left = 225, Top = 72 };
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Empty when nothing is selected.</summary>
        public string DeviceId => (_devices.SelectedItem as IDevicePlugin)?.ID ?? string.Empty;

        public RecordingTemplate Template
        {
            get
            {
                var template = new RecordingTemplate();
                var xml = _basedOnTemplate?.ToXML();
                if (!string.IsNullOrEmpty(xml))
                {
                    template = RecordingTemplate.FromXml(xml);
                    template.TemplateID = Guid.NewGuid().ToString();
                    template.Name = string.Empty;
                }
                template.DeviceType = DeviceId;
                return template;
            }
        }
    }
}
