// The part's names from the older base point at the program's (new API) workspace, application and sheets
global using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
global using IApplication = Lorvitor.ApplicationModel.IApplication;
global using IReceiveInputParameters = Lorvitor.ApplicationModel.IReceiveInputParameters;
global using RecordingEntry = Lorvitor.ComponentModel.RecordingLibrary.RecordingEntry;
global using AppSheet = Lorvitor.ApplicationModel.AppSheet;
global using SavableSheet = Lorvitor.ApplicationModel.SavableSheet;
global using SheetModel = Lorvitor.ApplicationModel.SheetModel;
global using ISheet = Lorvitor.ApplicationModel.ISheet;
global using ISheetPlugin = Lorvitor.ApplicationModel.ISheetPlugin;
global using SheetsPlugin = Lorvitor.ApplicationModel.SheetsPlugin;
global using InstanceCount = Lorvitor.ApplicationModel.InstanceCount;
global using SheetCategory = Lorvitor.ApplicationModel.SheetCategory;
global using ITaskPaneActions = Lorvitor.ComponentModel.UI.ITaskPaneActions;

// the namespace the files import
namespace BraneRix.ApplicationModel { }
namespace BraneRix.Application { }
namespace BraneRix.UI.Forms.Helpers { }
namespace BraneRix.UI.BatchProcessing.Model { }
namespace BraneRix.UI.BatchProcessing.Data { }
