/*
 * Implements IBioCalSettingsProvider for the cloud case. Both getters return empty sequences, so
 * callers see no procedures or steps, while the add and save calls throw NotImplementedException
 * for any input.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;

namespace MiniUi.Core.Services;

/// <summary>
/// Cloud implementation of the data provider for BioCalibration UI
/// </summary>
public class BioCalCloudSettingsProvider : IBioCalSettingsProvider
{
    ///<inheritdoc cref="IBioCalSettingsProvider.AddProceduresAndSteps"/>
    public void AddProceduresAndSteps(List<BioCalibrationProcedure> procedures, List<BioCalibrationStep> steps)
    {
        // Throws before it reads either list, so nothing is added.
        throw new NotImplementedException();
    }

    ///<inheritdoc cref="IBioCalSettingsProvider.GetProcedures"/>
    public IEnumerable<BioCalibrationProcedure> GetProcedures()
    {
        // Enumerable.Empty gives a zero-length sequence rather than null, so callers can enumerate
        // it without a null check.
        return Enumerable.Empty<BioCalibrationProcedure>();
    }

    ///<inheritdoc cref="IBioCalSettingsProvider.GetSteps"/> 
    public IEnumerable<BioCalibrationStep> GetSteps()
    {
        return Enumerable.Empty<BioCalibrationStep>();
    }

    ///<inheritdoc cref="IBioCalSettingsProvider.SaveProceduresAndSteps"/>
    public void SaveProceduresAndSteps(List<BioCalibrationProcedure> procedures, List<BioCalibrationStep> steps)
    {
        // Throws at once, so nothing is written.
        throw new NotImplementedException();
    }
}
