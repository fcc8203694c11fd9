/*
 * Answers lookups of dotted text keys, such as "workspace.Recording.Info.Subject.Age", with values
 * read from one workspace. The constructor fills a dictionary that maps each Schema key to a
 * delegate that walks the workspace's object graph. CanInterpret checks whether a key is
 * registered. Interpret runs that key's delegate against the stored workspace at call time, so
 * values reflect the current state and nothing is cached.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.Statistics;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Any failure while reading a value, such as an unknown key, an absent active period or a
    /// failed cast, turns into a null result instead of an exception.
    /// </summary>
    public class WorkspaceInterpreter : IInterpreter
    {
        #region Schema

        /// <summary>
        /// The dictionary looks these strings up exactly, with case and spelling as written, so a
        /// caller must pass the same text. For example, SubjectNotes uses "SubjectInfo.Notes" while
        /// the other subject keys use "Subject.".
        /// </summary>
        public static class Schema
        {
            public const string LocationDirectory = "workspace.Recording.Info.Location.Directory";

            public const string PeriodActive = "workspace.Recording.Period.Active";
            public const string PeriodActiveEnd = "workspace.Recording.Period.Active.To";
            public const string PeriodActiveName = "workspace.Recording.Period.Active.Name";
            public const string PeriodActiveStart = "workspace.Recording.Period.Active.From";

            public const string PeriodsAnalysisDuration = "workspace.Recording.Periods.Analysis.Duration";
            public const string PeriodsAnalysisEnd = "workspace.Recording.Periods.Analysis.To";
            public const string PeriodsAnalysisStart = "workspace.Recording.Periods.Analysis.From";

            public const string PeriodTotalDuration = "workspace.Recording.Period.Total.Duration";
            public const string PeriodTotalEnd = "workspace.Recording.Period.Total.To";
            public const string PeriodTotalStart = "workspace.Recording.Period.Total.From";

            public const string ScoringsActiveGroupName = "workspace.Recording.Scorings.Active.Group.Name";

            public const string Status = "workspace.Recording.Info.Status";

            public const string SubjectAddress = "workspace.Recording.Info.Subject.Address";
            public const string SubjectAge = "workspace.Recording.Info.Subject.Age";
            public const string SubjectBMI = "workspace.Recording.Info.Subject.BMI";
            public const string SubjectCity = "workspace.Recording.Info.Subject.City";
            public const string SubjectDateOfBirth = "workspace.Recording.Info.Subject.DateOfBirth";
            public const string SubjectEmail = "workspace.Recording.Info.Subject.Email";
            public const string SubjectFirstName = "workspace.Recording.Info.Subject.FirstName";
            public const string SubjectFullName = "workspace.Recording.Info.Subject.FullName";
            public const string SubjectGender = "workspace.Recording.Info.Subject.Gender";
            public const string SubjectHeight = "workspace.Recording.Info.Subject.Height";
            public const string SubjectID = "workspace.Recording.Info.Subject.ID";
            public const string SubjectLastName = "workspace.Recording.Info.Subject.LastName";
            public const string SubjectMiddleName = "workspace.Recording.Info.Subject.MiddleName";
            public const string SubjectNotes = "workspace.Recording.Info.SubjectInfo.Notes";
            public const string SubjectPhone = "workspace.Recording.Info.Subject.Phone";
            public const string SubjectPostalCode = "workspace.Recording.Info.Subject.PostalCode";
            public const string SubjectSocialSecurity = "workspace.Recording.Info.Subject.SocialSecurity";
            public const string SubjectState = "workspace.Recording.Info.Subject.State";
            public const string SubjectWeight = "workspace.Recording.Info.Subject.Weight";

            public const string Tags = "workspace.Recording.Info.Tags";
            
            public const string TechnicianName = "workspace.Recording.Info.Technician.Name";
            public const string TechnicianNotes = "workspace.Recording.Info.Technician.Notes";
            public const string IntrepretationNotes = "workspace.Recording.Info.IntrepretationNotes";

            public const string Type = "workspace.Recording.Info.Type";
        }
        #endregion

        #region fields

        /// <summary>
        /// Built with the default string comparer, so lookups are ordinal and case-sensitive; each
        /// key holds exactly one handler.
        /// </summary>
        private Dictionary<string, GetValueHandler> _defs;
        /// <summary>
        /// Set once in the constructor and passed into every handler on each Interpret call; the
        /// handlers read from their argument rather than from this field.
        /// </summary>
        private IWorkspace _workspace;

        /// <summary>
        /// Each handler takes the workspace and returns its value boxed as object, so value types
        /// such as dates and numbers come back boxed.
        /// </summary>
        private delegate object GetValueHandler(IWorkspace workspace);

        #endregion

        #region constructor / destructors

        /// <summary>
        /// Registration uses indexer assignment, so a later entry for the same key would silently
        /// replace an earlier one. The two sets use different keys, so their order does not matter
        /// here. A null workspace is not rejected here; every later Interpret then returns null.
        /// </summary>
        public WorkspaceInterpreter(IWorkspace workspace)
        {
            _workspace = workspace;
            _defs = new Dictionary<string, GetValueHandler>();

            AddWorkspaceDefinitions();
            AddPeriodsDefinitions();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Analysis period values come from the statistics of the active selection
        /// (Statistics.Active.InAnalysis.Periods) rather than from workspace.Periods.
        /// </summary>
        private void AddPeriodsDefinitions()
        {
            _defs[Schema.PeriodsAnalysisStart] = delegate(IWorkspace workspace)
            {
                return workspace.Statistics.Active.InAnalysis.Periods.From;
            };

            _defs[Schema.PeriodsAnalysisEnd] = delegate(IWorkspace workspace)
            {
                return workspace.Statistics.Active.InAnalysis.Periods.To;
            };

            _defs[Schema.PeriodsAnalysisDuration] = delegate(IWorkspace workspace)
            {
                return workspace.Statistics.Active.InAnalysis.Periods.TotalDuration;
            };
        }

        private void AddWorkspaceDefinitions()
        {
            _defs[Schema.TechnicianName] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.TechnicianInfo.FullName;
            };

            _defs[Schema.TechnicianNotes] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.TechnicianInfo.Notes;
            };

            // PeriodActive and PeriodActiveName are two keys that return the same active period
            // name.
            _defs[Schema.PeriodActive] = delegate(IWorkspace workspace)
            {
                return workspace.Periods.Active.Name;
            };

            _defs[Schema.PeriodActiveName] = delegate(IWorkspace workspace)
            {
                return workspace.Periods.Active.Name;
            };

            _defs[Schema.PeriodActiveStart] = delegate(IWorkspace workspace)
            {
                // The active period is cast to Lorvitor.ComponentModel.Period to reach From and
                // To. Any other period type raises InvalidCastException, which Interpret turns
                // into null.
                return ((Lorvitor.ComponentModel.Period)workspace.Periods.Active).From;
            };

            _defs[Schema.PeriodActiveEnd] = delegate(IWorkspace workspace)
            {
                return ((Lorvitor.ComponentModel.Period)workspace.Periods.Active).To;
            };

            _defs[Schema.LocationDirectory] = delegate(IWorkspace workspace)
            {
                // Returns only the last path segment. Example: a directory of "C:\Data\Rec01"
                // yields "Rec01", while a path ending in a separator yields an empty string.
                return System.IO.Path.GetFileName(workspace.Recording.Info.Location.Directory);
            };

            _defs[Schema.PeriodTotalDuration] = delegate(IWorkspace workspace)
            {
                // The total-period values read .Value on the recording info; any exception from
                // that access, for example when no value is set, reaches Interpret and becomes
                // null.
                return workspace.Recording.Info.RecordingDuration.Value;
            };

            _defs[Schema.PeriodTotalStart] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.RecordingStart.Value;
            };

            _defs[Schema.PeriodTotalEnd] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.RecordingStop.Value;
            };

            _defs[Schema.Status] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.Status;
            };

            _defs[Schema.Tags] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.Tag;
            };

            _defs[Schema.Type] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.Type;
            };
			
            // Walks Scorings.Active.Group; if any link in that chain is null, the
            // NullReferenceException is caught by Interpret and the result is null.
            _defs[Schema.ScoringsActiveGroupName] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Scorings.Active.Group.Name;
            };


			
            // Subject entries return the SubjectInfo properties as they are, with no formatting.
            _defs[Schema.SubjectID] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.ID;
            };

            _defs[Schema.SubjectNotes] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.Notes;
            };

            _defs[Schema.SubjectFullName] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.FullName;
            };

            _defs[Schema.SubjectFirstName] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.FirstName;
            };

            _defs[Schema.SubjectLastName] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.LastName;
            };

            _defs[Schema.SubjectAddress] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.Address;
            };

            _defs[Schema.SubjectAge] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.Age;
            };

            _defs[Schema.SubjectBMI] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.BMI;
            };

            _defs[Schema.SubjectCity] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.City;
            };

            _defs[Schema.SubjectDateOfBirth] = delegate(IWorkspace workspace)
            {
                // Unlike the other subject entries, this one reads .Value; if that throws, for
                // example when no date of birth is set, Interpret returns null.
                return workspace.Recording.Info.SubjectInfo.DateOfBirth.Value;
            };

            _defs[Schema.SubjectEmail] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.Email;
            };

            _defs[Schema.SubjectGender] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.Gender;
            };

            _defs[Schema.SubjectWeight] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.Weight;
            };

            _defs[Schema.SubjectHeight] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.Height;
            };

            _defs[Schema.SubjectMiddleName] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.MiddleName;
            };

            _defs[Schema.SubjectPhone] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.Phone;
            };

            _defs[Schema.SubjectPostalCode] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.PostalCode;
            };

            _defs[Schema.SubjectSocialSecurity] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.SocialSecurity;
            };

            _defs[Schema.SubjectState] = delegate(IWorkspace workspace)
            {
                return workspace.Recording.Info.SubjectInfo.State;
            };
        }

        #endregion

        #region IInterpreter Members

        /// <summary>
        /// Reports only whether a handler is registered, not whether the value can be read;
        /// Interpret can still return null for a key that passes this check.
        /// </summary>
        public bool CanInterpret(string definition)
        {
            return _defs.ContainsKey(definition);
        }

        /// <summary>
        /// A null result can mean an unknown key, a failure inside the handler, or a value that is
        /// itself null. Callers tell the first case apart with CanInterpret.
        /// </summary>
        public object Interpret(string definition)
        {
            object result = null;
            try
            {
                // An unregistered key raises KeyNotFoundException from the indexer, and the catch
                // below turns it into null like any other failure.
                result = _defs[definition].Invoke(_workspace);
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }

        #endregion

    }

}
