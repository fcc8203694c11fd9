/*
 * Rewrites a list of sleep markers in place by running rules over it. ScoringRulesEngine visits
 * each index once, calls every rule's ApplyRule at that index in the order the rules were added,
 * and then calls Finish on each rule. Because rules replace list entries, later rules and later
 * indices see earlier rewrites. ScoringRuleArtifactsToWake turns runs of two or more consecutive
 * Artifact markers into ActiveWake, and ScoringRulePattern swaps one type for another inside any
 * window that matches a fixed sequence of types.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;

namespace BraneRix.LargeAnimals.Analysis
  {
  public abstract class ScoringRule
    {
    public abstract void ApplyRule( List<Marker> markers, int startIndex );

    public abstract void Finish( List<Marker> markers );
    }

  public class ScoringRuleArtifactsToWake : ScoringRule
    {
    /// <summary>
    /// Start and length of the Artifact run seen so far, carried from one ApplyRule call to the
    /// next.
    /// </summary>
    int mStartArtifactIndex;
    int mArtifactRunLength;

    public ScoringRuleArtifactsToWake()
    {
    }

    public override void ApplyRule(List<Marker> markers, int startIndex)
      {
      Marker marker = markers[startIndex];

      if ( marker.Key.Type.CompareTo( FullTypes.Sleep.Artifact ) == 0 )
        {
        if ( mArtifactRunLength == 0 )
          mStartArtifactIndex = startIndex;
        mArtifactRunLength++;
        }
      else
        {
        CheckAndApplyRule( markers );
        mArtifactRunLength = 0;
        }
      }

    private void CheckAndApplyRule( List<Marker> markers )
      {
      // A lone artifact is kept: Artifact, Artifact, Wake becomes ActiveWake, ActiveWake, Wake,
      // but Wake, Artifact, Wake is unchanged.
      if ( mArtifactRunLength > 1 )
        {
        for ( int i = 0; i < mArtifactRunLength; i++ )
          {
          Marker marker = markers[mStartArtifactIndex + i];
          markers[ mStartArtifactIndex + i] = new Marker( marker.Period, FullTypes.Sleep.ActiveWake );
          }
        }
      }

    /// <summary>
    /// Closes a run that reaches the end of the list, where no following marker would end it.
    /// </summary>
    public override void Finish(List<Marker> markers)
      {
      CheckAndApplyRule( markers );
      }
    }

  public class ScoringRulePattern : ScoringRule
    {
    MarkerType[] mPattern;
    MarkerType mFromType;
    MarkerType mToType;

    public ScoringRulePattern( MarkerType[] pattern, MarkerType changeFrom, MarkerType changeTo )
      {
      mPattern = pattern;
      mFromType = changeFrom;
      mToType = changeTo;
      }

    public override void ApplyRule(List<Marker> markers, int startIndex)
      {
      // Windows that would run past the end are skipped, so with a three-type pattern the last two
      // indices never match.
      if ( startIndex + mPattern.Length > markers.Count )
        return;
      bool match=true;

      for ( int i = 0; i < mPattern.Length; i++ )
        {
        Marker marker = markers[startIndex + i];
        match &= marker.Key.Type.CompareTo( mPattern[i] ) == 0;
        if ( !match )
          break;
        }

      if ( match )
        {
        for ( int i = 0; i < mPattern.Length; i++ )
          {
          Marker marker = markers[startIndex + i];
          if ( marker.Key.Type.CompareTo( mFromType ) == 0 )
            markers[startIndex + i] = new Marker( marker.Period, mToType );
          }
        }
      }

    public override void Finish(List<Marker> markers)
      {
      }
    }

  public class ScoringRulesEngine
    {
    List<ScoringRule> mRules = new List<ScoringRule>();

    public ScoringRulesEngine()
    {
    }

    public void AddRule( ScoringRule rule )
      {
      mRules.Add( rule );
      }

    public void ProcessMarkers( List<Marker> markers )
      {
      for ( int i = 0; i < markers.Count; i++ )
        foreach ( ScoringRule rule in mRules )
          rule.ApplyRule( markers, i );
      foreach ( ScoringRule rule in mRules )
        rule.Finish( markers );
      }
    }
  }
