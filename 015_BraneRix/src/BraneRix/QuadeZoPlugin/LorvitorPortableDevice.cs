/*
 * Presents a portable device reached through the Lorvitor.PortableDevices library as a
 * download-capable, ejectable device, so its recordings can be listed and downloaded like other
 * devices. The constructor builds an in-memory cache of the files in the device's download and
 * backup folders, keyed by object id. It then reads the setup, template, ini and patient-info
 * files through that cache to fill in the template, serial and subject. Every file lookup goes
 * through the cache, which is rebuilt only after a write marks it dirty. A download copies three
 * fixed items into the recording folder, then hands the in-progress files to a package decoder and
 * a version-3 downloader, on the caller's thread or on a worker thread.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.PlayerComponent.Reporting;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.FileFormat;
using Lorvitor.PortableDevices;
using BraneRix.CommonStrings;
using System.Threading;

namespace BraneRix.QuadeZoPlugin
{
    /// <summary>
    /// A wrapper abound the LorvitorDeviceBackupDevice to make it behave like an IDevice and addapt in to 
    /// the Recordings list.  This allows us to reuse alot of the Recording Management code to deal with
    /// backups
    /// </summary>
    internal sealed class LorvitorPortableDevice : DeviceBase, IDownloadDevice, IEjectableDevice, IDisposable
    {
        #region Initialization

        public LorvitorPortableDevice( Device device )
        {
            // The device is stored before anything else, because both the path scan and every file
            // read that follows open objects through _device.
            _device = device;
            // Must run before InitializeDeviceInfo, since that method finds each file by name in
            // the cache filled here.
            InitalizePaths( device );
            try
            {
                // If reading the device info fails, it is tried once more after a 200 ms pause; a
                // second failure is swallowed, leaving the template, ini and subject as far as
                // they got.
                InitializeDeviceInfo( device );
            }
            catch
            {
                try
                {
                    Thread.Sleep( 200 );
                    InitializeDeviceInfo( device );
                }
                catch { }
            }
        }

        public event EventHandler<DownloadEventArgs> DownloadStatusChanged;

        private void InitalizePaths( Device device )
        {
            // Clears and refills the shared cache in place, so callers holding the dictionary from
            // InitalizePaths() see the new contents.
            _fileNames.Clear();
            try
            {
                // Only files that match Strings.LorvitorDeviceDotRec in the download folder and
                // then the backup folder are cached, each as id to (name, size). A folder that is
                // not found is skipped.
                DeviceObject folder = device.GetRootStorageObjectFromPath( Strings.LorvitorDeviceDownloadFolder );
                if( folder != null )
                {
                    foreach( DeviceObject file in folder.GetFiles( Strings.LorvitorDeviceDotRec ) )
                    {
                        _fileNames.Add( file.Id, new Pair<string, long>( file.Name, file.FileSize ) );
                    }
                }

                folder = device.GetRootStorageObjectFromPath( Strings.LorvitorDeviceBackupFolder );
                if( folder != null )
                {
                    foreach( DeviceObject file in folder.GetFiles( Strings.LorvitorDeviceDotRec ) )
                    {
                        _fileNames.Add( file.Id, new Pair<string, long>( file.Name, file.FileSize ) );
                    }
                }
            }
            catch { }
            // The cache counts as fresh even when the scan failed partway; only CopyFileToConfig
            // sets the flag back to dirty.
            _isFileCacheDirty = false;
        }

        private void InitializeDeviceInfo( Device device )
        {
            // load template
            var setupImage = GetFileStream( Strings.QuadeZoetupFile );
            // The setup file is parsed into RecordingTemplate first, tagged with this device's ID
            // and the provider id. The template file read next only adds to it.
            if( setupImage != null )
            {
                SetupParser parser = new SetupParser();
                RecordingTemplate = parser.ToTemplate( setupImage.ReadAllText( System.Text.Encoding.UTF8 ), ID, Strings.LorvitorDeviceProviderID );
                setupImage.Close();
            }

            var templateStream = GetFileStream( Strings.LorvitorDeviceTemplateFile );
            RecordingTemplate templateId = null;
            if( templateStream != null )
            {
                string xmlTemplate = templateStream.ReadAllText( System.Text.Encoding.UTF8 );
                templateId = RecordingTemplate.FromXml( xmlTemplate );
                templateStream.Close();
            }

            // Merge rule: with no setup file, the template file's template is used whole; with
            // both files, only its Tags replace the parsed template's tags; with no template file,
            // nothing changes.
            if( RecordingTemplate == null && templateId != null )
            {
                RecordingTemplate = templateId;
            }
            else if( RecordingTemplate != null && templateId != null )
            {
                RecordingTemplate.Tags = templateId.Tags;
            }

            // load ini
            var iniFile = GetFileStream( Strings.LorvitorDeviceDeviceInfoFile );
            if( iniFile != null )
            {
                _ini = IniFile.ParseTextContent( iniFile.ReadAllText() );
                iniFile.Close();
            }

            // The recording id comes from whichever template survived the merge and stays
            // String.Empty when neither file exists.
            if( RecordingTemplate != null )
            {
                _recordingId = RecordingTemplate.RecordingID;
            }

            // load patientinfo.txt
            var fileStream = GetFileStream( Strings.LorvitorDevicePatientInfo );
            if( fileStream != null )
            {
                try
                {
                    // The patient info text is turned into an ISubjectInfo by
                    // LorvitorPatientInfo.FromEncryptedString and stored by the ISubjectInfo
                    // overload of InitalizePaths, which only sets _subject. The stream is closed
                    // even if parsing throws.
                    InitalizePaths( LorvitorPatientInfo.FromEncryptedString( fileStream.ReadAllText( System.Text.Encoding.UTF8 ) ) );
                }
                finally
                {
                    fileStream.Close();
                }
            }
        }		

        ~LorvitorPortableDevice()
        {
            // Runs Dispose from the finalizer; Dispose suppresses finalization once the device has
            // been released.
            Dispose();
        }
        #endregion // Initialization

        #region Overridden Device Methods

        public override bool SupportsOnDeviceRecordingTemplate
        {
            get { return true; }
        }

        public override bool DynamicTemplate
        {
            get
            {
                return true;

            }
        }

        public override string Name
        {
            get { return Strings.LorvitorA1; }
        }

        public override string ID
        {
            get
            {
                return Strings.LorvitorDevicePlugin_ID;
            }
        }

        public override string Serial
        {
            get
            {
                // Reads the serial from the meta section of the device's ini file. If the ini was
                // never loaded or the section or key is missing, an empty string is returned.
                if( _ini != null && _ini.Contains( Strings.LorvitorDeviceIniMetaSection ) )
                {
                    IniRoot miscSection = _ini[ Strings.LorvitorDeviceIniMetaSection ];
                    if( miscSection.Contains( Strings.LorvitorDeviceIniSerialKey ) )
                    {
                        return miscSection[ Strings.LorvitorDeviceIniSerialKey ].Value;
                    }
                }
                return string.Empty;
            }
        }

        public override Version Version
        {
            get { return new Version( 1, 0, 0 ); }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Datarecorder; }
        }

        protected override void OnSaveSettings( PropertyBag propertyBag )
        {
            propertyBag[ Strings.DeviceName ] = Name;
            propertyBag[ Strings.DeviceProviderKey ] = Provider;
            if( _ini != null )
            {
                // Every ini entry is saved under a "section:item" key. Tag fields are numbered so
                // that repeated tags do not overwrite each other.
                foreach( var section in _ini )
                {
                    int countOfTags = 0;
                    foreach( var item in section )
                    {
                        string key = section.Name + ":" + item.Name;
                        if( item.Name == Strings.LorvitorDeviceIniTagField )
                        {
                            // The counter grows for every item in the section, not only for tags,
                            // so tags in the second and third positions get the suffixes 1 and 2.
                            key = key + countOfTags.ToString();
                        }
                        propertyBag[ key ] = item.Value;
                        countOfTags++;
                    }
                }
            }
        }

        protected override void OnPopulateDeviceInfo( IDeviceInfo deviceInfo )
        {
            // Expects a DeviceInfo; the values come from the Properties bag, not straight from the
            // ini.
            PopulateDeviceInfo( deviceInfo as DeviceInfo );
        }

        public void Eject( IDeviceManager deviceManager )
        {
            try
            {
                // Ejecting only takes this object out of the manager's device list; any exception
                // from the removal is ignored.
                deviceManager.Devices.Remove( this );
            }
            catch { }
        }

        public string DeviceId()
        {
            return _device.Id;
        }

        public void CopyFileToConfig( string fileName, string destination, bool flush )
        {
            FileStream sourceFile = null;
            System.IO.Stream destinationFile = null;
            try
            {
                sourceFile = File.Open( fileName, FileMode.Open );

                // open file on device
                string fileNameOnDevice = string.Format( Strings.LorvitorDeviceFileOnDeviceOnly, Strings.LorvitorDeviceDownloadFolder, destination.ToUpper() );
                destinationFile = _device.OpenWrite( fileNameOnDevice, sourceFile.Length, true );

                StreamHelper streamHelper = new StreamHelper();
                // The buffer is at least 10000 bytes and as large as the whole source file, so a
                // small file is usually written in one pass. The length is cast to int, so the
                // file must fit in an int.
                int len = Math.Max( (int)sourceFile.Length, 10000 );
                byte[] buffer = new byte[ len ];
				int read;
                while( true )
                {
                    read = sourceFile.Read( buffer, 0, len );
                    if( read == 0 )
                    {
                        break;
                    }
                    destinationFile.Write( buffer, 0, read );
                }
                // The new file is not in the cache yet; marking it dirty makes the next lookup
                // through InitalizePaths() scan the device again.
                _isFileCacheDirty = true;
            }
            finally
            {
                if( destinationFile != null )
                {
                    // The device stream is flushed before it is closed so the written bytes reach
                    // the device. The finally block also runs when opening or copying throws.
                    destinationFile.Flush();
                    destinationFile.Close();
                    destinationFile.Dispose();
                }
                if( sourceFile != null )
                {
                    sourceFile.Close();
                    sourceFile.Dispose();
                }
            }
        }

        public void DeleteFileFromConfig( string firmwareUpdatesFile )
        {
        }

        public void DeleteStudyFilesOnDevice()
        { }
        #endregion // Overridden Device Methods

        #region IDownloadDevice

        public void Download()
        {
            // Does nothing when no recording is attached. Otherwise it runs the whole download on
            // the calling thread, and CancelDownload cannot stop it because no worker thread is
            // recorded.
            if( Recording == null )
            {
                return;
            }
            _isDownloading = true;

            _stopDownload = false;
            DownloadRecording( Recording );
        }

        public void DownloadAsync()
        {
            if( Recording == null )
            {
                return;
            }

            // The flags are set before the worker starts so that IsDownloading reads true at once.
            // The recording is passed as the thread argument and checked with the as cast in
            // DownloadRecording.
            _isDownloading = true;

            _downloadWorker = new Thread( DownloadRecording );
            _stopDownload = false;
            _downloadWorker.Start( Recording );
        }

        private void DownloadRecording( object recording )
        {
            IRecording rec = recording as IRecording;
            // Anything other than an IRecording marks the status as Error without raising any
            // event.
            if( rec == null )
            {
                _downloadStatus = DownloadStatus.Error;
                return;
            }

            try
            {
                RaiseDownloadStatusChanged( 0, 0, DownloadMessages.DownloadStarted, DownloadMessages.None );

                // The three source items and the three destination directories are matched by
                // index: patient info to the resources folder, recordings to recordings, settings
                // to settings. Both lists must keep the same order and length.
                string[] sourceFiles = GetSourceDownloadPath( Path );
                string[] destinationPath = GetDestinationDirectory( rec.Info.Location.Directory );
                for( int i = 0; i < sourceFiles.Length; i++ )
                {
                    try
                    {
                        // One item that fails to copy does not stop the others, because its
                        // exception is swallowed. A stop request ends the method after the current
                        // item, and the finally block still runs.
                        DownloadFile( sourceFiles[ i ], destinationPath[ i ] );
                        if( _stopDownload )
                        {
                            return;
                        }
                    }
                    catch
                    {
                    }
                }

                // We're copying the device files we need to view the data offline
                List<string> fileNamesOnDevice = new List<string>();
                // Only .req and .res files go to the downloader, the same extensions that make
                // Status report InProgress.
                fileNamesOnDevice.AddRange( GetFileNamesOnDevice( Strings.LorvitorDeviceDotReq ) );
                fileNamesOnDevice.AddRange( GetFileNamesOnDevice( Strings.LorvitorDeviceDotRes ) );
                _decoder = new LorvitorDevicePackageDecoder( true );
                _decoder.Recording = Recording;
                _decoder.FileFormat = Recording.FileFormat;
                _decoder.DeviceType = this.Name;
                _decoder.DeviceSerial = this.Serial;
                // The decoder asks this object for serial decoders while decoding. The handler is
                // removed in the finally block so a closed decoder keeps no reference back to this
                // device.
                _decoder.RequiresSerialDecoder += _decoder_RequiresSerialDecoder;
                _downloader = new RecordingDownloaderVersion3( _decoder, this );
                _downloader.ProgressUpdate += _downloader_ProgressUpdate;
                _downloader.DownloadRecordingTo( fileNamesOnDevice.ToArray(), rec );
                if( _downloader.IsDownloadSuccsesfull )
                {
                    _downloadStatus = DownloadStatus.OK;
                    // On success the event reports 100 with every stage flag set. On failure the
                    // progress is reset to 0, but _downloadStatus is left as it was.
                    RaiseDownloadStatusChanged( 100, -1L, DownloadMessages.Completed, DownloadMessages.Data | DownloadMessages.Audio | DownloadMessages.Unpacking | DownloadMessages.Indexing );
                }
                else
                {
                    RaiseDownloadStatusChanged( 0, -1L, DownloadMessages.FailedDownload, DownloadMessages.None, string.Empty );
                }

            }
            catch( Exception ex )
            {
                _downloadStatus = DownloadStatus.Error;
                RaiseDownloadStatusChanged( 0, -1L, DownloadMessages.FailedDownload, DownloadMessages.None, string.Empty, ex.Message );
            }
            finally
            {
                // Runs on every path, including an early return on stop or an exception. It clears
                // the downloading flag, drops the downloader and closes the decoder.
                _isDownloading = false;
                _downloader = null;
                if( _decoder != null )
                {
                    _decoder.Close();
                    _decoder.RequiresSerialDecoder -= _decoder_RequiresSerialDecoder;
                }
                // Certain devices like the analyzer do not send an off-signal.  To make sure that
                // the recordings don't appear to be always live, we go in an remove the appropriate
                // IsOnline flags.
                if( rec.Signals != null )
                {
                    // Every signal of the recording is set offline, so it does not look live after
                    // the download ends.
                    foreach( ISignal signal in rec.Signals )
                    {
                       signal.IsOnline = false;
                    }
                }
            }
        }

        /// <summary>
        /// This method is called then the downloader finds a serial package,
        /// so we can decode the package. 
        /// 
        /// We start by loading the device plugin deal with this type of package
        /// using the channel id from the package header.
        /// 
        /// If the device plugin representing the external sensor is found, and it is a virtual device, 
        /// we add an external device decoder to perform the job.
        /// </summary>
        private void _decoder_RequiresSerialDecoder( object sender, LorvitorDevicePackageDecoder.SerialDecoderArgs e )
        {
            // Serial packages can be decoded only if SetDevices was called and a download is
            // running; otherwise no decoder is added.
            if( _allDevices == null || _decoder == null )
            {
                return;
            }
            // The channel id in the package header is matched against plugin IDs with Equals. The
            // first match wins.
            IDevicePlugin deviceDefinition = _allDevices.Plugins.FirstOrDefault(
                delegate( IDevicePlugin f ) { return f.ID.Equals( e.ChannelID ); } );

            // Only virtual plugins can supply a serial decoder; a missing or non-virtual plugin
            // leaves the channel without one.
            if( deviceDefinition == null || deviceDefinition.IsVirtual == false )
            {
                return;
            }
            // A new device instance is created for each request, attached to this recording, and
            // its initialized serial decoder is registered under the channel id.
            var createdDevice = deviceDefinition.CreateDevice();
            createdDevice.Recording = Recording;
            QuadeZoerialDeviceDecoder serialDecoder = ( ( IVirtualDevice )createdDevice ).GetSerialDecoder() as QuadeZoerialDeviceDecoder;
            serialDecoder.Initialize();
            _decoder.AddSerialDecoder( e.ChannelID, serialDecoder );
        }

        private IEnumerable<string> GetFileNamesOnDevice( string extension )
        {
            // Names are lower-cased before the test but the extension is not, so it must be passed
            // in lower case to match.
            return from f in FilesOnDevice
                   where f.ToLower().EndsWith( extension )
                   select f;
        }

        private void DownloadFile( string source, string destination )
        {
            IDeviceStream sourceFile = null;
            Stream destinationFile = null;
            try
            {
                // A destination that already exists is left untouched and not copied again. A
                // missing source is skipped quietly.
                if( System.IO.File.Exists( destination ) )
                {
                    return;
                }
                sourceFile = GetFileStream( source );
                if( sourceFile == null )
                {
                    return;
                }
                // CreateNew together with the check above makes sure an existing file is never
                // overwritten.
                destinationFile = new FileStream( destination, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None );
                byte[] buffer = new byte[ 10000 ];
                while( true )
                {
                    // The stop flag is checked before each 10000-byte chunk. On stop the partial
                    // file is closed and deleted, so a later download copies it again from the
                    // start.
                    if( _stopDownload == true )
                    {
                        destinationFile.Close();
                        System.IO.File.Delete( destination );
                        return;
                    }
                    int bytesRead = sourceFile.Read( buffer, 0, 10000 );
                    if( bytesRead == 0 )
                    {
                        break;
                    }
                    destinationFile.Write( buffer, 0, bytesRead );
                }
            }
            finally
            {
                if( destinationFile != null )
                {
                    destinationFile.Close();
                }
                if( sourceFile != null )
                {
                    ( ( IDisposable )sourceFile ).Dispose();
                }
            }
        }

        private static string[] GetDestinationDirectory( string directory )
        {
            List<string> directoryPath = new List<string>();
            // Each directory sits under the recording's folder, in the same order as the sources
            // in GetSourceDownloadPath.
            directoryPath.Add( System.IO.Path.Combine( directory, Strings.ResourceHolders ) );
            directoryPath.Add( System.IO.Path.Combine( directory, Strings.RecordingsHolders ) );
            directoryPath.Add( System.IO.Path.Combine( directory, Strings.SettingsHolders ) );
            return directoryPath.ToArray();
        }

        private static string[] GetSourceDownloadPath( string path )
        {
            // The path argument is not used; the three source names are fixed and are looked up by
            // name in the file cache.
            return new string[] { Strings.LorvitorDevicePatientInfoFolder, Strings.RecordingsHolders, Strings.SettingsHolders };
        }

        public void CancelDownload()
        {
            // Has effect only while a worker started by DownloadAsync is alive. The downloader is
            // told to cancel, and the stop flag is set for the file-copy loop.
            if( _downloadWorker != null && _downloadWorker.IsAlive )
            {
                if( _downloader != null )
                {
                    _downloader.CancelDownload();
                }
                _stopDownload = true;
                // Waits up to 300000 ms, which is five minutes, for the worker to finish. Only
                // then is the thread aborted, followed by a further 5 s wait.
                _downloadWorker.Join( 300000 );
                if( _downloadWorker.IsAlive )
                {
                    _downloadWorker.Abort();
                    _downloadWorker.Join( 5000 );
                }
            }
        }

        public DownloadStatus Status
        {
            get
            {
                // Checked in order: in-progress files come first, then whether there is anything
                // to download, else OK.
                if( HasInProgressFiles() )
                {
                    return DownloadStatus.InProgress;
                }
                if( HasFilesToDownload() )
                {
                    return DownloadStatus.ReadyForDownload;
                }
                return DownloadStatus.OK;
            }
        }

        /// <summary>
        /// Gets the recording's id created by the se5000
        /// </summary>
        public string RecordingID
        {
            get
            {
                return _recordingId;
            }
        }

        /// <summary>
        /// Gets the recordings periods
        /// </summary>
        public Periods RecordingPeriods
        {
            get
            {
                // Periods are loaded only once. If loading fails and leaves the value null, the
                // next read tries again.
                if( _recordingPeriods == null )
                {
                    LoadPeriods();
                }
                return _recordingPeriods;
            }
        }

        private void LoadPeriods()
        {
            try
            {
                try
                {
                    // Periods built from the device event log are used first. If there are none,
                    // or reading them fails, they are worked out from the file names on the
                    // device.
                    InMemoryDeviceEvents inMemoryDeviceEvents = new InMemoryDeviceEvents( ReadDeviceEvents() );
                    Periods recPeriods = inMemoryDeviceEvents.GetPeriods();
                    if( recPeriods != null && !recPeriods.IsEmpty )
                    {
                        _recordingPeriods = recPeriods;
                        return;
                    }
                }
                catch { }
                _recordingPeriods = RecordingDownloaderVersion3.GetDownloadPeriods( FilesOnDevice );
            }
            catch { }
        }

        public string Path
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the recording is being downloaded from the se5000 device or not.
        /// </summary>
        public bool IsDownloading
        {
            get { return _isDownloading; }
        }

        private DeviceEvent[] ReadDeviceEvents()
        {
            List<DeviceEvent> deviceEvents = new List<DeviceEvent>();
            try
            {
                // The event log is opened by the name Strings.SettingsHolders, the same name that
                // DownloadRecording copies as the settings item.
                using( IDeviceStream stream = GetFileStream( Strings.SettingsHolders ) )
                {
                    if( stream == null )
                    {
                        return deviceEvents.ToArray();
                    }

                    string[] allLines = stream.ReadAllLines( System.Text.Encoding.UTF8 );
                    // Each line is parsed on its own, and lines for which DeviceEvent.FromString
                    // returns null are dropped.
                    deviceEvents.AddRange( from line in allLines
                                           select DeviceEvent.FromString( line )
                                               into deviceEvent
                                               where deviceEvent != null
                                               select deviceEvent );
                }
            }
            catch { }

            return deviceEvents.ToArray();
        }

        protected bool IsFileAllowed( string appFolderName )
        {
            return true;
        }

        protected IniModel GetIniModel()
        {
            return _ini;
        }

        private void RaiseDownloadStatusChanged( double downloadProgress, double TotalprogressCount, DownloadMessages downloadMessage, DownloadMessages downloadStatus, string fileName, string customMessage )
        {
            // The event is raised on the thread that calls this, which is the worker thread when
            // the download was started with DownloadAsync.
            if( DownloadStatusChanged != null )
            {
                DownloadEventArgs downloadEvent = new DownloadEventArgs( downloadProgress,
                                                                           TotalprogressCount,
                                                                           downloadMessage,
                                                                           downloadStatus,
                                                                           fileName,
                                                                           customMessage );
                DownloadStatusChanged( this, downloadEvent );
            }
        }

        private void RaiseDownloadStatusChanged( double downloadProgress, double TotalprogressCount, DownloadMessages downloadMessage, DownloadMessages downloadStatus, string fileName )
        {
            // Both shorter overloads fill the missing file name and message with string.Empty.
            RaiseDownloadStatusChanged( downloadProgress, TotalprogressCount, downloadMessage, downloadStatus, fileName, string.Empty );
        }

        private void RaiseDownloadStatusChanged( double downloadProgress, double TotalprogressCount, DownloadMessages downloadMessage, DownloadMessages downloadStatus )
        {
            RaiseDownloadStatusChanged( downloadProgress, TotalprogressCount, downloadMessage, downloadStatus, string.Empty, string.Empty );
        }

        private void PopulateDeviceInfo( DeviceInfo deviceInfo )
        {
            PropertyBag propertyBag = Properties;
            // Each value is copied only when the bag holds it as a string; otherwise the field
            // keeps its current value.
            if( Properties.ValueExists( Strings.LorvitorDeviceIniNameField, typeof( System.String ) ) )
            {
                deviceInfo.Name = ( string )propertyBag[ Strings.LorvitorDeviceIniNameField];
            }
            if( Properties.ValueExists( Strings.LorvitorDeviceIniVersionField, typeof( System.String ) ) )
            {
                deviceInfo.Version = ( string )propertyBag[ Strings.LorvitorDeviceIniVersionField];
            }
            if( Properties.ValueExists( Strings.LorvitorDeviceIniFirwareVersionField, typeof( System.String ) ) )
            {
                deviceInfo.FirwareVersion = ( string )propertyBag[ Strings.LorvitorDeviceIniFirwareVersionField];
            }
            if( Properties.ValueExists( Strings.LorvitorDeviceIniSerialField, typeof( System.String ) ) )
            {
                deviceInfo.Serial = ( string )propertyBag[ Strings.LorvitorDeviceIniSerialField];
            }
            if( Properties.ValueExists( Strings.LorvitorDeviceIniIsLicensedField, typeof( System.String ) ) )
            {
                // IsLicensed is true only when the stored text equals
                // Strings.LorvitorDeviceIniLicensedValue exactly; any other text sets it to false.
                deviceInfo.IsLicensed = (string)propertyBag[ Strings.LorvitorDeviceIniIsLicensedField] == Strings.LorvitorDeviceIniLicensedValue;
            }
        }

        private bool HasInProgressFiles()
        {
            // Any cached name ending in the .req or .res extension counts as a download in
            // progress.
            foreach( Pair<string, long> file in InitalizePaths().Values )
            {
                if( file.First.ToLower().EndsWith( Strings.LorvitorDeviceDotReq ) )
                {
                    return true;
                }
                if( file.First.ToLower().EndsWith( Strings.LorvitorDeviceDotRes ) )
                {
                    return true;
                }
            }
            return false;
        }

        private bool HasFilesToDownload()
        {
            bool backupFileExists;
            bool templateFileExists;
            try
            {
                backupFileExists = false;
                templateFileExists = false;
                foreach( Pair<string, long> file in InitalizePaths().Values )
                {
                    if( file.First.ToLower().EndsWith( Strings.QuadeZoetupFile.ToLower() ) )
                    {
                        templateFileExists = true;
                    }
                    if( file.First.ToLower().EndsWith( Strings.ZippedPackageFile.ToLower() ) )
                    {
                        backupFileExists = true;
                    }
                }
                // Returns true only when a setup file is present and no zipped package is. For
                // example, with both present the result is false, and with neither it is false.
                return backupFileExists ? false : templateFileExists;
            }
            catch { }

            return false;
        }

        public BraneRix.ComponentModel.ConfigCommand CreateCommand()
        {
            return new BraneRix.ComponentModel.ConfigCommand( false );
        }

        public void SetDevices( IDevices devices )
        {
            // Must be called before a download for serial packages to find their plugins.
            _allDevices = devices;
        }


        public IDeviceStream GetFileStream( string fileName )
        {
            IDeviceStream deviceStream;
            // The cache is rescanned only when marked dirty. The name is compared
            // case-insensitively, and the first match is opened by its object id.
            var files = InitalizePaths();
            foreach( var item in files )
            {
                if( string.Equals( item.Value.First, fileName, StringComparison.OrdinalIgnoreCase ) )
                {
                    // The cached size is cast to int and passed along as the stream length.
                    deviceStream = new DeviceStream( _device.OpenReadObject( item.Key ), ( int )item.Value.Second );
                    return deviceStream;
                }
            }
            return null;
        }

        public long GetFileStreamLength( string fileName )
        {
            long fileLength = 0;
            var files = InitalizePaths();
            foreach( var item in files )
            {
                if( string.Equals( item.Value.First, fileName, StringComparison.OrdinalIgnoreCase ) )
                {
                    fileLength = item.Value.Second;
                    return fileLength;
                }
            }
            // A missing file and an empty file both return 0.
            return 0;
        }

        public string[] FilesOnDevice
        {
            get
            {
                // Lists the names from both folders together, so the same name can appear twice if
                // it exists in both.
                return InitalizePaths().Values.Select( p => p.First ).ToArray();
            }
        }

        public BraneRix.ComponentModel.ISubjectInfo SubjectInfo
        {
            get { return _subject; }
        }

        private void InitalizePaths( ISubjectInfo deviceSubject )
        {
            _subject = deviceSubject;
        }

        public void Dispose()
        {
            // The null check makes repeated calls do nothing. Finalization is suppressed only when
            // a device was actually released.
            if( _device != null )
            {
                _device.Dispose();
                _device = null;
                GC.SuppressFinalize( this );
            }
        }

        private Dictionary<string, Pair<string, long>> InitalizePaths()
        {
            // Returns the shared dictionary and rescans the device first if a write has marked it
            // dirty.
            if( _isFileCacheDirty == true )
            {
                InitalizePaths( _device );
            }
            return _fileNames;
        }

        public long RecordingSize
        {
            get
            {
                long recordingSize = 0;
                // Reads _fileNames directly without a rescan, so a file just written by
                // CopyFileToConfig is counted only after a later lookup refreshes the cache. Two
                // files of 1000 and 2500 bytes give 3500.
                foreach( var item in _fileNames.Values )
                {
                    try
                    {
                        recordingSize += item.Second;
                    }
                    catch { }
                }
                return recordingSize;
            }
        }

        void _downloader_ProgressUpdate( object sender, RecordingDownloadEventArgs e )
        {
            DownloadMessages allStatusUpdate = DownloadMessages.None;
            // The flags passed on say which parts are already complete. The progress reported is
            // for data until data is done, then for audio.
            if( _downloader.IsDataDownloadComplete )
                allStatusUpdate |= DownloadMessages.Data;
            if( _downloader.IsAudioDownloadComplete )
                allStatusUpdate |= DownloadMessages.Audio;

            // Once both data and audio are complete nothing more is reported here; the final
            // Completed event comes from DownloadRecording.
            if( !_downloader.IsDataDownloadComplete )
                RaiseDownloadStatusChanged( e.DataProgress,
                                            e.TotalProgress,
                                            DownloadMessages.DownloadFile | DownloadMessages.Data,
                                            allStatusUpdate,
                                            e.FileName );
            else if( !_downloader.IsAudioDownloadComplete )
                RaiseDownloadStatusChanged( e.AudioProgress,
                                            e.TotalProgress,
                                            DownloadMessages.DownloadFile | DownloadMessages.Audio,
                                            allStatusUpdate,
                                            e.FileName );
        }
        #endregion

        #region Private Members

        private string _recordingId = String.Empty;
        private IniModel _ini = null;
        /// <summary>
        /// The volatile fields are written by the download thread and read or set by callers on
        /// other threads, such as CancelDownload.
        /// </summary>
        private volatile DownloadStatus _downloadStatus = DownloadStatus.ReadyForDownload;
        private volatile bool _stopDownload = false;
        private Thread _downloadWorker = null;
        private Periods _recordingPeriods = null;
        private volatile bool _isDownloading = false;

        /// <summary>
        /// Set true by CopyFileToConfig and cleared after each scan; it tells InitalizePaths()
        /// whether to read the device again.
        /// </summary>
        private bool _isFileCacheDirty;

        private Device _device;
        private IDevices _allDevices;
        private LorvitorDevicePackageDecoder _decoder;
        private RecordingDownloaderVersion3 _downloader;
        /// <summary>
        /// Maps each device object id to the file's name and size. It is the only place
        /// GetFileStream, FilesOnDevice and Status look for files.
        /// </summary>
        private Dictionary<string, Pair<string, long>> _fileNames = new Dictionary<string, Pair<string, long>>();
        private ISubjectInfo _subject;

        #endregion
    }
}
