/*
 * Answers fixed dotted text keys with values read from one workspace, such as subject details,
 * recording times and period bounds. The constructor fills a dictionary that maps each key to a
 * small handler. Interpret runs the handler for a key against the workspace passed at
 * construction, so every call reads the current state instead of a stored copy. CanInterpret tells
 * a caller whether a key is registered, and Interpret turns any failure, whether an unknown key or
 * a broken chain, into null. Schema lists the key strings as constants for callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class WorkspaceInterpreter : IInterpreter
    {
        #region Private members

        /// <summary>
        /// Each handler gets the workspace as a parameter rather than capturing it; Interpret
        /// always passes the stored one.
        /// </summary>
        private delegate object GetValueHandler(IWorkspace workspace);
        /// <summary>
        /// Keys are compared with the default ordinal, case-sensitive string comparer, so a key
        /// must match its spelling here exactly.
        /// </summary>
        private readonly Dictionary<string, GetValueHandler> _defs;
        private readonly IWorkspace _workspace;

        #endregion Private members

        #region Constructor

        public WorkspaceInterpreter(IWorkspace workspace)
        {
            _workspace = workspace;
            _defs = new Dictionary<string, GetValueHandler>();
            // The two methods write disjoint keys, and indexer assignment overwrites instead of
            // throwing, so their order changes nothing.
            AddWorkspaceDefinitions();
            AddPeriodsDefinitions();
        }

        #endregion Constructor
        private void AddPeriodsDefinitions()
        {
            // Analysis bounds come from the active statistics' InAnalysis periods, not from the
            // recording, though the keys start with workspace.Recording.
            _defs["workspace.Recording.Periods.Analysis.From"] = (IWorkspace workspace) => { return workspace.Statistics.Active.InAnalysis.Periods.From; };
            _defs["workspace.Recording.Periods.Analysis.To"] = (IWorkspace workspace) => { return workspace.Statistics.Active.InAnalysis.Periods.To; };
            _defs["workspace.Recording.Periods.Analysis.Duration"] = (IWorkspace workspace) => { return workspace.Statistics.Active.InAnalysis.Periods.TotalDuration; };
        }
        private void AddWorkspaceDefinitions()
        {
            _defs["workspace.Recording.Info.Technician.Name"] = (IWorkspace workspace) => { return workspace.Recording.Info.TechnicianInfo.FullName; };
            _defs["workspace.Recording.Info.Technician.Notes"] = (IWorkspace workspace) => { return workspace.Recording.Info.TechnicianInfo.Notes; };
            // Two keys, Active and Active.Name, return the same period name.
            _defs["workspace.Recording.Period.Active"] = (IWorkspace workspace) => { return workspace.Periods.Active.Name; };
            _defs["workspace.Recording.Period.Active.Name"] = (IWorkspace workspace) => { return workspace.Periods.Active.Name; };
            // If the active period is not a Period, the cast throws and Interpret returns null for
            // this key.
            _defs["workspace.Recording.Period.Active.From"] = (IWorkspace workspace) => { return ((Period)workspace.Periods.Active).From; };
            _defs["workspace.Recording.Period.Active.To"] = (IWorkspace workspace) => { return ((Period)workspace.Periods.Active).To; };
            // Only the last path segment is returned: a directory ending in study01 gives study01,
            // and a path ending with a separator gives an empty string.
            _defs["workspace.Recording.Info.Storage.Directory"] = (IWorkspace workspace) => { return Path.GetFileName(workspace.Recording.Info.Storage.Directory); };
            // A missing duration becomes TimeSpan.Zero, so this key yields zero rather than null.
            _defs["workspace.Recording.Period.Total.Duration"] = (IWorkspace workspace) => { return workspace.Recording.Info.RecordingDuration ?? TimeSpan.Zero; };
            // GetValueOrDefault returns the default of the underlying type when no start is set;
            // for a DateTime that is DateTime.MinValue.
            _defs["workspace.Recording.Period.Total.From"] = (IWorkspace workspace) => { return workspace.Recording.Info.RecordingStart.GetValueOrDefault(); };
            _defs["workspace.Recording.Period.Total.To"] = (IWorkspace workspace) => { return workspace.Recording.Info.RecordingStop.GetValueOrDefault(); };
            _defs["workspace.Recording.Info.Status"] = (IWorkspace workspace) => { return workspace.Recording.Info.Status; };
            // The plural key Tags reads the singular Tag property.
            _defs["workspace.Recording.Info.Tags"] = (IWorkspace workspace) => { return workspace.Recording.Info.Tag; };
            _defs["workspace.Recording.Info.Type"] = (IWorkspace workspace) => { return workspace.Recording.Info.Type; };
            _defs["workspace.Recording.Scorings.Active.Group.Name"] = (IWorkspace workspace) => { return workspace.Recording.Scorings.Active.Group.Name; };
            _defs["workspace.Recording.Info.Subject.ID"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.ID; };
            // Unlike the other subject keys, this one uses the SubjectInfo segment, and
            // Schema.SubjectNotes carries that same spelling.
            _defs["workspace.Recording.Info.SubjectInfo.Notes"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.Notes; };
            _defs["workspace.Recording.Info.Subject.FullName"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.FullName; };
            _defs["workspace.Recording.Info.Subject.FirstName"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.FirstName; };
            _defs["workspace.Recording.Info.Subject.LastName"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.LastName; };
            _defs["workspace.Recording.Info.Subject.Address"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.Address; };
            // Age comes from Info.SubjectAge, not from the SubjectInfo object that the
            // neighbouring keys read.
            _defs["workspace.Recording.Info.Subject.Age"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectAge; };
            _defs["workspace.Recording.Info.Subject.BMI"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.BMI; };
            _defs["workspace.Recording.Info.Subject.City"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.City; };
            // A missing date of birth yields DateTime.MinValue, so callers must check for that
            // value rather than for null.
            _defs["workspace.Recording.Info.Subject.DateOfBirth"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.DateOfBirth ?? DateTime.MinValue; };
            _defs["workspace.Recording.Info.Subject.Email"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.Email; };
            _defs["workspace.Recording.Info.Subject.Gender"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.Gender; };
            _defs["workspace.Recording.Info.Subject.Weight"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.Weight; };
            _defs["workspace.Recording.Info.Subject.Height"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.Height; };
            _defs["workspace.Recording.Info.Subject.MiddleName"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.MiddleName; };
            _defs["workspace.Recording.Info.Subject.Phone"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.Phone; };
            _defs["workspace.Recording.Info.Subject.PostalCode"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.PostalCode; };
            _defs["workspace.Recording.Info.Subject.SocialSecurity"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.SocialSecurity; };
            _defs["workspace.Recording.Info.Subject.State"] = (IWorkspace workspace) => { return workspace.Recording.Info.SubjectInfo.State; };
        }
        
        #region Public methods

        /// <summary>
        /// A true answer means a handler exists, not that Interpret will succeed; it can still give
        /// null, for example when no recording is open.
        /// </summary>
        public bool CanInterpret(string definition)
        {
            return _defs.ContainsKey(definition);
        }

        public object Interpret(string definition)
        {
            try
            {
                // A missing key throws KeyNotFoundException, and a null link in a chain, such as
                // no open recording, throws NullReferenceException; both are caught below.
                return _defs[definition](_workspace);
            }
            catch (Exception)
            {
                // Null therefore stands both for a stored null and for any failure; use
                // CanInterpret to tell unknown keys apart.
                return null;
            }
        }
        
        #endregion Public methods

        /// <summary>
        /// Passing these constants instead of literals keeps callers' keys spelled exactly as the
        /// handlers are registered.
        /// </summary>
        public static class Schema
        {
            public const string
                StorageDirectory = "workspace.Recording.Info.Storage.Directory",
                PeriodActive = "workspace.Recording.Period.Active",
                PeriodActiveEnd = "workspace.Recording.Period.Active.To",
                PeriodActiveName = "workspace.Recording.Period.Active.Name",
                PeriodActiveStart = "workspace.Recording.Period.Active.From",
                PeriodsAnalysisDuration = "workspace.Recording.Periods.Analysis.Duration",
                PeriodsAnalysisEnd = "workspace.Recording.Periods.Analysis.To",
                PeriodsAnalysisStart = "workspace.Recording.Periods.Analysis.From",
                PeriodTotalDuration = "workspace.Recording.Period.Total.Duration",
                PeriodTotalEnd = "workspace.Recording.Period.Total.To",
                PeriodTotalStart = "workspace.Recording.Period.Total.From",
                ScoringsActiveGroupName = "workspace.Recording.Scorings.Active.Group.Name",
                Status = "workspace.Recording.Info.Status",
                SubjectAddress = "workspace.Recording.Info.Subject.Address",
                SubjectAge = "workspace.Recording.Info.Subject.Age",
                SubjectBMI = "workspace.Recording.Info.Subject.BMI",
                SubjectCity = "workspace.Recording.Info.Subject.City",
                SubjectDateOfBirth = "workspace.Recording.Info.Subject.DateOfBirth",
                SubjectEmail = "workspace.Recording.Info.Subject.Email",
                SubjectFirstName = "workspace.Recording.Info.Subject.FirstName",
                SubjectFullName = "workspace.Recording.Info.Subject.FullName",
                SubjectGender = "workspace.Recording.Info.Subject.Gender",
                SubjectHeight = "workspace.Recording.Info.Subject.Height",
                SubjectID = "workspace.Recording.Info.Subject.ID",
                SubjectLastName = "workspace.Recording.Info.Subject.LastName",
                SubjectMiddleName = "workspace.Recording.Info.Subject.MiddleName",
                SubjectNotes = "workspace.Recording.Info.SubjectInfo.Notes",
                SubjectPhone = "workspace.Recording.Info.Subject.Phone",
                SubjectPostalCode = "workspace.Recording.Info.Subject.PostalCode",
                SubjectSocialSecurity = "workspace.Recording.Info.Subject.SocialSecurity",
                SubjectState = "workspace.Recording.Info.Subject.State",
                SubjectWeight = "workspace.Recording.Info.Subject.Weight",
                Tags = "workspace.Recording.Info.Tags",
                TechnicianName = "workspace.Recording.Info.Technician.Name",
                TechnicianNotes = "workspace.Recording.Info.Technician.Notes",
                IntrepretationNotes = "workspace.Recording.Info.IntrepretationNotes",
                Type = "workspace.Recording.Info.Type";
        }
    }
}
