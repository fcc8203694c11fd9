// The part's names from the older base point at the program's (new API) workspace, tool base and data model
global using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
global using ToolPlugin = Lorvitor.ApplicationModel.ToolPlugin;
global using ISignal = Lorvitor.ComponentModel.ISignal;
global using ISession = Lorvitor.ComponentModel.ISession;
global using Period = Lorvitor.ComponentModel.Period;
global using Periods = Lorvitor.ComponentModel.Periods;
global using SIUnit = Lorvitor.ComponentModel.SIUnit;
global using SourceType = Lorvitor.ComponentModel.SourceType;
global using MarkerType = Lorvitor.ComponentModel.MarkerType;
global using Types = Lorvitor.ComponentModel.Types;
global using StringExpression = Lorvitor.ComponentModel.StringExpression;
global using PropertyBag = Lorvitor.ComponentModel.PropertyBag;
global using ReadOptions = Lorvitor.ComponentModel.ReadOptions;
global using IMarkerResults = Lorvitor.ComponentModel.IFindResult;
global using BraneRix.SpectrumExport.Properties;

// the namespace the plugin imports
namespace BraneRix.ApplicationModel { }
