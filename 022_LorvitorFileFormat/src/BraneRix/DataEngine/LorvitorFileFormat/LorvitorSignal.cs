/*
 * Presents one signal of a .lorvitor file. Its channel settings come from a LorvitorSignalInfo,
 * and AddSession appends its sessions one at a time as LorvitorSession objects.
 */
using System;
using BraneRix.DataEngine;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.LorvitorFileFormat.Audio;

namespace BraneRix.DataEngine.LorvitorFileFormat {
   /// <summary>
   /// Represents a signal within a .lorvitor file.
   /// </summary>
   public class LorvitorSignal : Signal, IDisposable {
      private LorvitorSignalInfo signalInfo;

      internal LorvitorSignal(LorvitorSignalInfo info) : base(info.CreateChannelTemplate()) {
         signalInfo = info;
      }

      /// <summary>
      /// The signalInfo argument, not the stored field, is passed to the new session together with
      /// the signal reader and its index.
      /// </summary>
      internal void AddSession(global::LorvitorSignalReader header, LorvitorHeader lorvitorHeader, LorvitorSignalInfo signalInfo, int index) {
         this.Sessions.Add(new LorvitorSession(lorvitorHeader, signalInfo, header, index));
      }

      public override string Name {
         get { return "Untitled Signal"; }
      }

      /// <summary>
      /// With at least one session the base class supplies the rate; an empty signal falls back to
      /// the rate in its signal info.
      /// </summary>
      public override double SamplingRate {
         get {
            if (this.Sessions.Count > 0) {
               return base.SamplingRate;
            }
            return signalInfo.SamplingRate;
         }
      }

      /// <summary>
      /// Each session is cast to IDisposable, so a session type that does not implement it makes
      /// disposal throw InvalidCastException.
      /// </summary>
      void IDisposable.Dispose() {
         foreach (ISession s in this.Sessions.Items) {
            ((IDisposable)s).Dispose();
         }
      }
   }
}
