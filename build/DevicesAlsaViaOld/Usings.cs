// The names the part takes from the older base point at the program's (new API) classes that stand for them
global using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
global using ASDBConfiguration = Lorvitor.DataManagement.DeviceSupport.ASDBConfiguration;
global using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
global using NumericType = Lorvitor.ApplicationModel.ViewModels.NumericType;
global using SPPTemplate = Lorvitor.ComponentModel.SPPTemplate;
global using ScheduleTemplate = Lorvitor.ComponentModel.ScheduleTemplate;
global using ISubjectInfo = Lorvitor.ComponentModel.ISubjectInfo;
global using IDevice = Lorvitor.ComponentModel.IDevice;
global using SignalType = Lorvitor.ComponentModel.SignalType;
global using SignalTypes = Lorvitor.ComponentModel.SignalTypes;
global using Lorvitor.ComponentModel.Extensions;

