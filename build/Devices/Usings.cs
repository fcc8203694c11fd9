// the files name the new API's constants and modes as Lorvitor.ComponentModel's own namespaces (the program's main window
// imports them so, WorkspaceWindow), and the recording's status from its Status namespace.
global using Constants = Lorvitor.ComponentModel.Constants;
global using Mode = Lorvitor.ComponentModel.Mode;
// OnlineRecordingUtilities names the device UI plugins' capabilities DeviceCaps.
global using DeviceCaps = Lorvitor.ApplicationModel.DeviceUICaps;
global using RecordingStatus = Lorvitor.ComponentModel.Status.RecordingStatus;
