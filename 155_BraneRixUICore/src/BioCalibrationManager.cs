using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The application's bio-calibration procedures and steps (IApplication.BioCalibrationManager), kept by
    /// a settings provider (shared entries first, flagged IsGlobal).
    /// </summary>
    public class BioCalibrationManager : IBioCalibrationManager
    {
        private readonly IBioCalSettingsProvider _provider;

        public BioCalibrationManager(IBioCalSettingsProvider provider)
        {
            _provider = provider;
        }

        public BioCalibrationProcedure[] LoadProcedures() => _provider.GetProcedures().ToArray();

        public BioCalibrationStep[] LoadSteps() => _provider.GetSteps().ToArray();

        /// <summary>Replaces the user's procedures and steps with these (shared ones are not written).</summary>
        public void SaveProceduresAndSteps(IEnumerable<BioCalibrationProcedure> procedures, IEnumerable<BioCalibrationStep> steps)
        {
            _provider.SaveProceduresAndSteps(procedures.ToList(), steps.ToList());
        }

        /// <summary>Adds these to the user's procedures and steps (import).</summary>
        public void AddProceduresAndSteps(IEnumerable<BioCalibrationProcedure> procedures, IEnumerable<BioCalibrationStep> steps)
        {
            _provider.AddProceduresAndSteps(procedures.ToList(), steps.ToList());
        }

        /// <summary>The procedure's steps in the order of its StepIds; ids with no step are skipped.</summary>
        public BioCalibrationStep[] GetStepsForProcedure(BioCalibrationProcedure procedure)
        {
            var steps = LoadSteps();
            return procedure.StepIds.Select(id => steps.FirstOrDefault(s => s.ID == id)).Where(s => s != null).ToArray();
        }
    }
}
