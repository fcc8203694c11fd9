// 036 was written against the older base: the names it takes from there point at the program's (new API) classes that stand for them
global using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
global using DeviceUIContext = Lorvitor.DataManagementFW.DeviceUIContext;
global using ASDBConfiguration = Lorvitor.DataManagement.DeviceSupport.ASDBConfiguration;
global using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
global using IApplication = Lorvitor.ApplicationModel.IApplication;
global using IDeviceManager = Lorvitor.ApplicationModel.IDeviceManager;
global using IRecordingIndexer = Lorvitor.ApplicationModel.IRecordingIndexer;
global using IDataExchange = Lorvitor.ApplicationModel.IDataExchange;
global using DeviceUIPlugin = Lorvitor.ApplicationModel.DeviceUIPlugin;
global using DeviceUICaps = Lorvitor.ApplicationModel.DeviceUICaps;
global using DialogID = Lorvitor.ApplicationModel.DialogID;
global using NumericType = Lorvitor.ApplicationModel.ViewModels.NumericType;
global using ChannelTemplate = Lorvitor.ComponentModel.ChannelTemplate;
global using SPPTemplate = Lorvitor.ComponentModel.SPPTemplate;
global using ScheduleTemplate = Lorvitor.ComponentModel.ScheduleTemplate;
global using PropertyBag = Lorvitor.ComponentModel.PropertyBag;
global using PluginType = Lorvitor.ComponentModel.PluginType;
global using ISubjectInfo = Lorvitor.ComponentModel.ISubjectInfo;
global using IDevices = Lorvitor.ComponentModel.IDevices;
global using IDevice = Lorvitor.ComponentModel.IDevice;
global using IDownloadDevice = Lorvitor.ComponentModel.IDownloadDevice;
global using SignalType = Lorvitor.ComponentModel.SignalType;
global using SignalTypes = Lorvitor.ComponentModel.SignalTypes;
global using Periods = Lorvitor.ComponentModel.Periods;
global using GenderType = Lorvitor.ComponentModel.GenderType;
global using DownloadStatus = Lorvitor.ComponentModel.DownloadStatus;
global using Lorvitor.ComponentModel.Extensions;

// the namespaces 036's files import (in no part)
namespace BraneRix.ApplicationModel { }
namespace BraneRix.Commands { }
namespace BraneRix.DataEngine.DataDescriptors.Export { }
namespace ICSharpCode.SharpZipLib.Checksums { }
