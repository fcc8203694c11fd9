/*
 * Builds a signal from a file's signal records. It creates one LorvitorSession2 per record and
 * keeps the file header's property bag as its custom properties.
 */
using System;
using BraneRix.DataEngine;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat {
   public class LorvitorSignal2 : Signal, IDisposable {
      private PropertyBag properties;
      private LorvitorSignalInfo signalInfo;

      internal LorvitorSignal2(LorvitorHeader lorvitorHeader, LorvitorSignalInfo signalInfo, global::SignalFileReader fileInfo, global::SignalRecord[] sessions) : base(signalInfo.CreateChannelTemplate()) {
         // The header's bag is stored here and returned by CustomProperties in place of the base
         // class's bag.
         properties = lorvitorHeader.Properties;
         this.signalInfo = signalInfo;
         // Each record becomes a session, but a record whose session throws while being built is
         // skipped silently.
         foreach(global::SignalRecord session in sessions) {
            try {
               LorvitorSession2 noxs = new LorvitorSession2(lorvitorHeader, signalInfo, fileInfo, session);
               // Only sessions spanning more than 10 seconds are kept: one from 0 s to 10 s is
               // dropped, one reaching 10.5 s is added.
               if ((noxs.StopTime - noxs.StartTime).TotalSeconds > 10) {
                  this.Sessions.Add(noxs);
               }
            }catch{}
         }
      }

      #region Signal implementation
      public override string Name {
         get { return "Untitled Signal"; }
      }

      /// <summary>
      /// Returns the file-level property bag from the header and not a per-branerix.
      /// </summary>
      public override PropertyBag CustomProperties {
         get {
            return properties;
         }
      }

      /// <summary>
      /// With at least one session the base class supplies the rate; a signal whose sessions were
      /// all skipped falls back to its signal info.
      /// </summary>
      public override double SamplingRate {
         get {
            if (this.Sessions.Count > 0) {
               return base.SamplingRate;
            }
            return signalInfo.SamplingRate;
         }
      } 
      #endregion

      /// <summary>
      /// Disposal casts every kept session to IDisposable, so each session type must implement it.
      /// </summary>
      void IDisposable.Dispose() {
         foreach (ISession s in this.Sessions.Items) {
            ((IDisposable)s).Dispose();
         }
      }
   }
}
