/*
 * Exposes a scoring group's markers as a Perspective: queries go to the perspective currently held
 * by the MarkerPool, and edits go to the pool's local add/remove marker set. When the pool reports
 * a new perspective, the handler moves the MarkerAdded and MarkerDeleted subscriptions from the
 * previous perspective to the current one, then re-raises PerspectiveChanged. Forwarded marker
 * events stamp LastModified and are re-raised with this object as sender. With no perspective,
 * queries return empty results, null iterators or no keys, and HasLoaded reports true.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
   public class Markers : Perspective, IMarkers
   {
      #region events
      public event PerspectiveChangedEventHandler PerspectiveChanged;
      #endregion
      #region private variables
      private IScorings scorings;
      private MarkerPool markers;
      #endregion
      #region constructors
      public Markers(IScorings scorings)
      {
         this.scorings = scorings;
         // Subscribing here lets every later perspective switch move the marker event handlers.
         this.markers = new MarkerPool(scorings);
         this.markers.PerspectiveChanged += new PerspectiveChangedEventHandler(MarkerPool_PerspectiveChanged);
      }
      #endregion
      #region properties
      public IScoringGroup Group
      {
         get { return this.markers; }
         set { this.markers.SetGroup(value); }
      }

      public bool Viewable
      {
         get { return this.markers.GetPerspective() != null; }
      }
      #endregion
      #region methods
      public void Add(Marker marker)
      {
         markers.GetAddRemoveLocalMarkers().Add(marker);
      }

      public void Remove(Marker marker)
      {
         markers.GetAddRemoveLocalMarkers().Remove(marker);
      }

      /// <summary>
      /// Finds matching markers in the current perspective, removes each from the local set and
      /// returns the found markers. With no perspective nothing is removed and an empty result
      /// comes back. The local markers hides the field, hence this.markers.
      /// </summary>
      public IMarkerResults Remove(Expression expression)
      {
         if (this.markers.GetPerspective() == null) return new MarkerResults();
         IMarkerResults markers = this.markers.GetPerspective().Find(expression);
         foreach (Marker marker in markers)
         {
            this.markers.GetAddRemoveLocalMarkers().Remove(marker);
         }
         return markers;
      }

      /// <summary>
      /// Reverting needs modifications plus either more than one key in the group or a saved
      /// revision under the group's name.
      /// </summary>
      public bool CanRevert
      {
         get { return Group.IsModified && (Group.Keys.Length > 1 || this.scorings.Revisions.Contains(Group.Name)); }
      }

      public void Clear()
      {
         markers.GetAddRemoveLocalMarkers().Clear();
      }

      /// <summary>
      /// Without a group, Key is ScoringKey.Empty and IsSaved reports true.
      /// </summary>
      public ScoringKey Key
      {
         get
         {
            if (!markers.HasGroup()) return ScoringKey.Empty;
            return this.markers.GetAddRemoveLocalMarkers().Key;
         }
      }

      public bool IsSaved
      {
         get
         {
            if (!markers.HasGroup()) return true;
            return this.scorings.IsSaved(this.markers.GetAddRemoveLocalMarkers().Key);
         }
      }
      #endregion
      #region overrides, events
      public override event System.EventHandler<MarkerEventArgs> MarkerAdded;
      public override event System.EventHandler<MarkerEventArgs> MarkerDeleted;

      /// <summary>
      /// Unhooking the previous perspective before hooking the current one stops an old
      /// perspective's events from reaching this object.
      /// </summary>
      private void MarkerPool_PerspectiveChanged(object sender, PerspectiveChangedEventArgs e)
      {
         if (e.Previous != null)
         {
            e.Previous.MarkerAdded -= new EventHandler<MarkerEventArgs>(MarkerAdded_Vanguard);
            e.Previous.MarkerDeleted -= new EventHandler<MarkerEventArgs>(MarkerDeleted_Vanguard);
         }
         if (e.Current != null)
         {
            e.Current.MarkerAdded += new EventHandler<MarkerEventArgs>(MarkerAdded_Vanguard);
            e.Current.MarkerDeleted += new EventHandler<MarkerEventArgs>(MarkerDeleted_Vanguard);
         }
         if (PerspectiveChanged != null)
         {
            PerspectiveChanged(this, e);
         }
      }

      /// <summary>
      /// The timestamp is set before subscribers are told, so they see the updated LastModified.
      /// </summary>
      private void MarkerAdded_Vanguard(object sender, MarkerEventArgs e)
      {
         LastModified = DateTime.Now;
         if (MarkerAdded != null)
         {
            MarkerAdded(this, e);
         }
      }

      private void MarkerDeleted_Vanguard(object sender, MarkerEventArgs e)
      {
         LastModified = DateTime.Now;
         if (MarkerDeleted != null)
         {
            MarkerDeleted(this, e);
         }
      }

      public override IMarkerResults Find(ScoreAction action, Period period, Period.Relation relation, Expression expression)
      {
         if (markers.GetPerspective() == null) return new MarkerResults();
         return markers.GetPerspective().Find(action, period, relation, expression);
      }

      public override IMarkerIterator NextIteratorAt(ScoreAction action, Expression expression, DateTime time)
      {
         if (markers.GetPerspective() == null) return null;
         return markers.GetPerspective().NextIteratorAt(action, expression, time);
      }

      public override IMarkerIterator PreviousIteratorAt(ScoreAction action, Expression expression, DateTime time)
      {
         if (markers.GetPerspective() == null) return null;
         return markers.GetPerspective().PreviousIteratorAt(action, expression, time);
      }

      public override bool HasLoaded
      {
         get
         {
            if (markers.GetPerspective() == null) return true;
            return markers.GetPerspective().HasLoaded;
         }
      }

      public override MarkerKey[] Keys
      {
         get
         {
            if (markers.GetPerspective() == null)
            {
               return new MarkerKey[0];
            }
            return markers.GetPerspective().Keys;
         }
      }

      /// <summary>
      /// Detaches from the current perspective; removing new delegate instances works because
      /// delegates compare equal by target and method.
      /// </summary>
      public override void Close()
      {
         if (markers.GetPerspective() != null)
         {
            markers.GetPerspective().MarkerAdded -= new EventHandler<MarkerEventArgs>(MarkerAdded_Vanguard);
            markers.GetPerspective().MarkerDeleted -= new EventHandler<MarkerEventArgs>(MarkerDeleted_Vanguard);
         }
      }
      #endregion
   }
}
