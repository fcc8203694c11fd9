/*
 * Collects the data files and database paths that make up one recording. It derives a display name
 * from the experiment, animal and recording start time.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.DataEngine.Garrezo2FileFormat;

public class Garrezo2FileGroup
{
    #region Data members

    private readonly List<string> m_dataFiles = new();

    #endregion

    #region Constructors

    public Garrezo2FileGroup()
    {
        // DateTime.MaxValue stands for an unset start. Until it is changed, RecordingName shows
        // the maximum date in its time part.
        RecordingStart = DateTime.MaxValue;
    }

    #endregion

    #region Properties

    public string Experiment { get; set; }

    public string AnimalName { get; set; }

    public DateTime RecordingStart { get; set; }

    public string RecordingName
    {
        // Gives the shape Experiment_AnimalName_yyyy-MM-dd-HHmmss. A null Experiment or AnimalName
        // leaves its part empty but keeps the underscores.
        get { return $"{Experiment}_{AnimalName}_{RecordingStart.ToString("yyyy-MM-dd-HHmmss")}"; }
    }

    public string[] DataFiles
    {
        // Returns a copy, so AddDataFile is the only way to change the list.
        get { return m_dataFiles.ToArray(); }
    }

    public string ExperimentDatabasePath { get; set; }

    public string ExperimentLogDatabasePath { get; set; }

    public string MarksDatabasePath { get; set; }

    public string ResultsDatabasePath { get; set; }

    #endregion

    #region Methods

    public void AddDataFile(string file)
    {
        m_dataFiles.Add(file);
    }

    #endregion

    #region Internal Methods

    internal bool HasDataFiles()
    {
        // True once AddDataFile has been called at least once, even with a null or duplicate path.
        return m_dataFiles.Count > 0;
    }

    #endregion
}
