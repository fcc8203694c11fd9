using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

namespace BraneRix.Devices.ImportExport
{
    // The sensors' export, the other half of Import: the checked sensors are written to the export database.
    public partial class ImportExportSensorsPlugin
    {
        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            var checkedNames = nodes.Children.Where(c => c.Checked).Select(c => c.ID).ToList();
            var sensors = application.DeviceManager.Sensors.Items.Where(s => checkedNames.Contains(s.Name)).Cast<ISensor>().ToList();
            SensorsLocalSettingsProvider.SaveSensorsToExternal(exportDatabase, sensors);
        }
    }
}
