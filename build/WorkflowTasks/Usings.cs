// 079's steps were written against the older base: their names point at the program's (new API) workspace and application
global using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
global using IApplication = Lorvitor.ApplicationModel.IApplication;
global using IReceiveInputParameters = Lorvitor.ApplicationModel.IReceiveInputParameters;
global using IParameters = Lorvitor.ParameterLibrary.IParameters;
global using IWorkspaceParameter = Lorvitor.ComponentModel.IParameter;
global using IRecording = Lorvitor.ComponentModel.IRecording;
global using RecordingPeriod = Lorvitor.ComponentModel.RecordingPeriod;
global using Period = Lorvitor.ComponentModel.Period;
global using Lorvitor.ApplicationModel;

// the namespace 079's files import (in no part)
namespace BraneRix.ApplicationModel { }
