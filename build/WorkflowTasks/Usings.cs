// the steps were written against the older base: their names point at the program's (new API) workspace and application
global using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
global using IApplication = Lorvitor.ApplicationModel.IApplication;
global using IReceiveInputParameters = Lorvitor.ApplicationModel.IReceiveInputParameters;
global using IParameters = Lorvitor.ParameterLibrary.IParameters;
global using IWorkspaceParameter = Lorvitor.ComponentModel.IParameter;
global using IRecording = Lorvitor.ComponentModel.IRecording;
global using RecordingPeriod = Lorvitor.ComponentModel.RecordingPeriod;
global using Period = Lorvitor.ComponentModel.Period;
global using Lorvitor.ApplicationModel;
global using IPrintableSheet = Lorvitor.ApplicationModel.IPrintableSheet;
global using ExportFormat = Lorvitor.ApplicationModel.ExportFormat;
global using ISheet = Lorvitor.ApplicationModel.ISheet;
global using RecordingArgs = Lorvitor.ApplicationModel.RecordingArgs;
global using IScorings = Lorvitor.ComponentModel.IScorings;
global using IScoringGroup = Lorvitor.ComponentModel.IScoringGroup;
global using IPerspective = Lorvitor.ComponentModel.IMarkerQuery;
global using Expression = Lorvitor.ComponentModel.Expression;
global using MarkerType = Lorvitor.ComponentModel.MarkerType;
global using IAnalysisProtocol = Lorvitor.ComponentModel.IAnalysisProtocol;
global using AnalysisEventArgs = Lorvitor.ComponentModel.AnalysisEventArgs;
global using AnalysisEngineStatus = Lorvitor.ComponentModel.AnalysisEngineStatus;
global using AnalysisEventHandler = System.EventHandler<Lorvitor.ComponentModel.AnalysisEventArgs>;
global using RepresenterDelegate = System.Func<Lorvitor.ComponentModel.Expression, string>;
// the marker-type catalog's groups: the program's event groups (Application.Events.Groups)
global using IMarkerGroup = Lorvitor.ComponentModel.IEventGroup;
global using IMarkerTypeInfo = Lorvitor.ComponentModel.IEventType;
global using IMarkerClass = Lorvitor.ComponentModel.IEventGroup;
// the bout step's statistics: the program's
global using PeriodStatistics = Lorvitor.ComponentModel.PeriodStatistics;

// the signal-grid step's template and sheet names: the program's
global using ISheetTemplate = Lorvitor.ApplicationModel.ISheetTemplate;
global using ITemplateSheet = Lorvitor.ApplicationModel.ITemplateSheet;
global using ISubjectInfo = Lorvitor.ComponentModel.ISubjectInfo;
// the namespace the files import
namespace BraneRix.ApplicationModel { }
namespace BraneRix.ComponentModel.Reporting { }
namespace BraneRix.DataEngine.Data { }
namespace BraneRix.ComponentModel.Widgets { }
