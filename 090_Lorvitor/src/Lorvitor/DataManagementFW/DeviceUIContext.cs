/*
 * Provides device UI code with one recording configuration plus access to application services. It
 * keeps the workspace and the application that workspace had at construction. Each service
 * property reads from that application through ?., so it returns null when there was no
 * application. The constructor sets the inherited DataExchange and SubjectInfo, the configuration
 * version and an empty PropertyBag, and the recording template is stored as a clone.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine;

namespace Lorvitor.DataManagementFW
{
    public class DeviceUIContext : RecordingConfig
    {
        private RecordingTemplate template;
        private readonly IApplication application;
        private readonly IWorkspace workspace;

        #region Private Methods

        private IApplication GetApplication()
        {
            return application;
        }

        #endregion

        #region Private Properties

        private readonly PropertyBag properties;
        private SetupParserVersion configurationVersion;
        private string deviceId;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of DeviceUIContext.
        /// </summary>
        public DeviceUIContext( IWorkspace workspace, IDataExchange dataExchange, SetupParserVersion configurationVersion )
        {
            this.workspace = workspace;
            // The application is read once here, so a later change to workspace.Application is not
            // seen. A null workspace throws here.
            this.application = workspace.Application;

            // DataExchange and SubjectInfo are set on RecordingConfig, and SubjectInfo starts as a
            // new, empty instance.
            DataExchange = dataExchange;
            SubjectInfo = new SubjectInfo();

            ConfigurationVersion = configurationVersion;

            // The bag is created once and is readonly, so every caller of Properties shares this
            // same instance.
            properties = new PropertyBag();
        }

        #endregion

        #region Public Properties

        public IDeviceManager DeviceManager
        {
            // This property and the other service properties return null instead of throwing when
            // no application was captured.
            get { return GetApplication()?.DeviceManager; }
        }

        public IBioCalibrationManager BioCalibrationManager
        {
            get { return GetApplication()?.BioCalibrationManager; }
        }

        /// <summary>
        /// Gets the current application's settings.
        /// </summary>
        public IAppSettings AppSettings
        {
            get { return GetApplication()?.Settings; }
        }

        /// <summary>
        /// Gets the current application's language.
        /// </summary>
        public string Language
        {
            get
            {
                return GetApplication()?.Language;
            }
        }

        public IRecordingIndexer RecordingIndexer
        {
            get { return GetApplication()?.RecordingIndexer; }
        }

        public ISignalTypeManager SignalTypes
        {
            get { return GetApplication()?.SignalTypes; }
        }

        public IWorkspace Workspace
        {
            get { return workspace; }
        }

        public PropertyBag Properties
        {
            get { return properties; }
        }

        public SetupParserVersion ConfigurationVersion
        {
            get { return configurationVersion; }
            set { configurationVersion = value; }
        }

        public string DeviceID
        {
            get { return deviceId; }
            set { deviceId = value; }
        }
		
		/// <summary>
        /// Recording template for Subject or Recording properties.
        /// </summary>
        /// <seealso cref="RecordingTemplate"/>
        public RecordingTemplate RecordingTemplate
        {
            get { return template;  }
            // A clone is stored, so later changes to the assigned template do not reach this
            // context, and null stays null. The getter returns the stored clone itself, not a
            // further copy.
            set { template = value?.Clone(); }
        }
        #endregion
    }
}
