/*
 * Keeps bio-calibration procedures and steps in a user IData store and reads them together with an
 * optional global store. GetProcedures and GetSteps list global entries first, flagged IsGlobal,
 * then add user entries whose procedure name or step ID is not already listed, compared ignoring
 * case under the current culture, so a global entry hides a user one with the same key. Saving
 * goes through SaveSteps and SaveProcedures, which drop global items and write only to the user
 * store, either replacing its rows or appending to them. The static External methods convert
 * between model types and Db rows for any store passed in.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.LocalSettingsProviders.Models;

namespace Lorvitor.LocalSettingsProviders
{
    public class BioCalLocalSettingsProvider : IBioCalSettingsProvider
    {
        private IData _localData;
        private IData _globalData;

        public BioCalLocalSettingsProvider(IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;
        }

        public static IList<BioCalibrationProcedure> GetProceduresFromExternal(IData database)
        {
            List<BioCalibrationProcedure> procedures = new List<BioCalibrationProcedure>();
            // A null database yields an empty list rather than an exception.
            if (database != null)
            {
                procedures = DataExtensions.ConvertTo<BioCalibrationProcedureDb>(database.All<BioCalibrationProcedureDb>())
                    .Select(p => (BioCalibrationProcedure) p).ToList();
            }

            return procedures;
        }

        public static IList<BioCalibrationStep> GetStepsFromExternal(IData database)
        {
            List<BioCalibrationStep> steps = new List<BioCalibrationStep>();
            if (database != null)
            {
                steps = DataExtensions.ConvertTo<BioCalibrationStepDb>(database.All<BioCalibrationStepDb>())
                    .Select(p => (BioCalibrationStep) p).ToList();
            }

            return steps;
        }

        public static void SaveProceduresToExternal(IData database, IList<BioCalibrationProcedure> procedures)
        {
            database.Write(procedures.Select(p=>new BioCalibrationProcedureDb(p)));
        }

        public static void SaveStepsToExternal(IData database, IList<BioCalibrationStep> steps)
        {
            database.Write(steps.Select(s=>new BioCalibrationStepDb(s)));
        }
        
        public static void DeleteProceduresFromExternal(IData database, IList<BioCalibrationProcedure> procedures)
        {
            // Rows are deleted one at a time, each through a Db row built from the item.
            foreach (var p in procedures)
            {
                database.Delete(new BioCalibrationProcedureDb(p));
            }
        }
        
        public static void DeleteStepsFromExternal(IData database, IList<BioCalibrationStep> steps)
        {
            foreach (var p in steps)
            {
                database.Delete(new BioCalibrationStepDb(p));
            }
        }

        public IEnumerable<BioCalibrationProcedure> GetProcedures()
        {
            List<BioCalibrationProcedure> procedures = new List<BioCalibrationProcedure>();

            //chech global data first
            if (_globalData != null)
            {
                BioCalibrationProcedureDb[] globaldata = _globalData.All<BioCalibrationProcedureDb>().ConvertTo<BioCalibrationProcedureDb>();
                procedures.AddRange(globaldata);
                // At this point the list holds only global entries, so only they get the flag;
                // user entries added below are not touched by it.
                procedures.ForEach(p => p.IsGlobal = true);
            }

            //chech local user data most recent second
            BioCalibrationProcedureDb[] userdata = _localData.All<BioCalibrationProcedureDb>().ConvertTo<BioCalibrationProcedureDb>();
            // Find searches the growing list, so a user entry is also skipped when an earlier user
            // entry has the same name; e.g. global "Alpha" plus user "alpha" and "ALPHA" yields
            // only the global "Alpha".
            for (int i = 0; i < userdata.Length; i++)
            {
                BioCalibrationProcedureDb procedure = userdata[i];
                BioCalibrationProcedure proc =
                    procedures.Find(p => string.Compare(p.Name, procedure.Name, System.StringComparison.CurrentCultureIgnoreCase) == 0);
                if (proc == null)
                    procedures.Add(procedure);
            }
            return procedures;
        }

        /// <summary>
        /// Replaces all user procedures and steps with the non-global items given; steps are
        /// written before procedures.
        /// </summary>
        public void SaveProceduresAndSteps(List<BioCalibrationProcedure> procedures, List<BioCalibrationStep> steps)
        {
            SaveSteps(steps);
            SaveProcedures(procedures);
        }

        public IEnumerable<BioCalibrationStep> GetSteps()
        {
            List<BioCalibrationStep> steps = new List<BioCalibrationStep>();

            //chech global data first
            if (_globalData != null)
            {
                BioCalibrationStepDb[] globaldata = _globalData.All<BioCalibrationStepDb>().ConvertTo<BioCalibrationStepDb>();
                steps.AddRange(globaldata);
                steps.ForEach(p => p.IsGlobal = true);
            }

            //chech local user data most recent second
            BioCalibrationStepDb[] userdata = _localData.All<BioCalibrationStepDb>().ConvertTo<BioCalibrationStepDb>();
            for (int i = 0; i < userdata.Length; i++)
            {
                BioCalibrationStepDb step = userdata[i];
                // Steps are matched by ID rather than name, with the same current-culture,
                // case-ignoring comparison used for procedures.
                BioCalibrationStep proc =
                    steps.Find(s => string.Compare(s.ID, step.ID, System.StringComparison.CurrentCultureIgnoreCase) == 0);
                if (proc == null)
                    steps.Add(step);
            }
            return steps;
        }

        /// <summary>
        /// Appends instead of replacing: existing user rows stay, and the given non-global items
        /// are written in addition.
        /// </summary>
        public void AddProceduresAndSteps(List<BioCalibrationProcedure> procedures, List<BioCalibrationStep> steps)
        {
            SaveSteps(steps, false);
            SaveProcedures(procedures, false);
        }

        private void SaveSteps(IEnumerable<BioCalibrationStep> stepEnumerator, bool overwrite = true)
        {
            List<BioCalibrationStepDb> steps = new List<BioCalibrationStepDb>();
            foreach (var s in stepEnumerator)
            {
                // Global items are left out, so defaults from the global store are never copied
                // into the user store.
                if (!s.IsGlobal) steps.Add(new BioCalibrationStepDb(s));
            }

            // With overwrite, all user step rows are deleted first, so an empty or all-global
            // input leaves the user store with no steps.
            if (overwrite)
                _localData.DeleteAll<BioCalibrationStepDb>();

            _localData.Write<BioCalibrationStepDb>(steps);
        }

        private void SaveProcedures(IEnumerable<BioCalibrationProcedure> procedureEnumerator, bool overwrite = true)
        {
            List<BioCalibrationProcedureDb> procedures = new List<BioCalibrationProcedureDb>();
            foreach (var p in procedureEnumerator)
            {
                if (!p.IsGlobal) procedures.Add(new BioCalibrationProcedureDb(p));
            }

            // Same replace-or-append rule as SaveSteps, applied to procedure rows.
            if (overwrite)
                _localData.DeleteAll<BioCalibrationProcedureDb>();
                
            _localData.Write<BioCalibrationProcedureDb>(procedures);
        }
    }
}
