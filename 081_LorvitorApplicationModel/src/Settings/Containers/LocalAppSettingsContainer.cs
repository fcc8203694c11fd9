/*
 * Groups the three per-user settings sections so they serialize together as one JSON object. The
 * constructor fills each section, so none starts out null.
 */
namespace Lorvitor.ApplicationModel.Settings.Containers
{
    public class LocalAppSettingsContainer
    {
        public LocalAppSettingsContainer()
        {
            AppSettings = new AppSettings();
            MainWindow = new MainWindow();
            RecordingLibrary = new RecordingLibrary();
        }

        public AppSettings AppSettings { get; set; }
        public MainWindow MainWindow { get; set; }
        public RecordingLibrary RecordingLibrary { get; set; }
    }
}
