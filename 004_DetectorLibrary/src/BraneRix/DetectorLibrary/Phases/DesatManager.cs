/*
 * Collects desat periods for one analysis and rejects any that overlap a recorded artifact. It
 * also holds separate collections for missing periods and linked hypopneas. Artifacts must be
 * added before desats, because AddDesat checks only the artifacts stored at the time of the call.
 * Setting SpO2Missing stores the flag and raises SpO2MissingValueSet with the new value.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Phases
{
  public class DesatManager
  {
    public readonly TimeSpan MaxDurationFromEndToDesat = TimeSpan.FromSeconds(15);
    public readonly TimeSpan MinDurationFromStartToDesat = TimeSpan.FromSeconds(3);
    
    /// <summary>
    /// Groups a desat Period with an apnea or hypopnea Period; all three properties can be set
    /// freely after construction.
    /// </summary>
    public class DesatLink
    {
      public DesatLink() { }

      public Period Desat
      {
        get;
        set;
      }
      public Period Apnea
      {
        get;
        set;
      }
      public Period Hypopnea
      {
        get;
        set;
      }
    }

    public DesatManager()
    {
      Desats = new Periods();
      Missing = new Periods();
      mDesatsForDesatHypoLink = new Dictionary<DateTime, DesatLink>();
      LinkedHypopneas = new Queue<DesatLink>();
      Artifacts = new Periods();
    }

    public string SpO2Type
    {
      get { return mSpO2Type; }
      set { mSpO2Type = value; }
    }

    public Periods Desats
    {
      get;
      private set;
    }

    public Periods Missing
    {
      get;
      set;
    }

    public Periods Artifacts
    {
      get;
      private set;
    }

    public int Count
    {
      get { return Desats.Count; }
    }

    public event EventHandler<EventArgs<bool>> SpO2MissingValueSet;

    public Queue<DesatLink> LinkedHypopneas
    {
      get;
      private set;
    }

    /// <summary>
    /// Write-only; handlers run during the assignment and are raised even when the value is
    /// unchanged.
    /// </summary>
    public bool SpO2Missing
    {
      set
      {
        mSpO2Missing = value;
        if (SpO2MissingValueSet != null)
        {
          SpO2MissingValueSet(this, new EventArgs<bool>(value));
        }
      }
    }

    public void AddArtifact(Period period)
    {
      Artifacts.Add(period);
    }

    /// <summary>
    /// Adds the period only when no stored artifact is related to it by Overlaps, and returns
    /// whether it was added.
    /// </summary>
    public bool AddDesat(Period period)
    {
      bool result = Artifacts.AnyIsRelatedTo(Period.Relation.Overlaps, period) == false;
      if (result)
      {
        Desats.Add(period);
      }
      return result;
    }

    private Dictionary<DateTime, DesatLink> mDesatsForDesatHypoLink;
    private bool mSpO2Missing;
    private string mSpO2Type;
  }
}
