/*
 * Base for decoders that turn numbered packages into recording data: subclasses supply the ID,
 * name, Initialize and ProcessPackage, and may override the empty Connected and Disconnected
 * hooks.
 */
using System;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public abstract class QuadeZoerialDeviceDecoder
    {				
		private IRecording recording;
		private ISignal syncSignal;
		private ISignal[] syncUpdateSignals;

		public abstract string DeviceID { get; }
		
		public abstract string Name { get; }
		
		public abstract void Initialize();

		public abstract void ProcessPackage(int packageID, byte[] data, DateTime timeStamp);

		/// <summary>
		/// Recording is set only here through the private setter, so it stays fixed for the
		/// decoder's life, while the sync signals can be replaced only by subclasses.
		/// </summary>
		protected QuadeZoerialDeviceDecoder(IRecording recording)
		{
			this.SetRecording(recording);
		}

		public IRecording Recording
		{
			get
			{
				return this.recording;
			}
		}

		private void SetRecording(IRecording value)
		{
			this.recording = value;
		}

		public ISignal SyncSignal
		{
			get
			{
				return this.syncSignal;
			}
			protected set
			{
				this.syncSignal = value;
			}
		}

		public ISignal[] SyncUpdateSignals
		{
			get
			{
				return this.syncUpdateSignals;
			}
			protected set
			{
				this.syncUpdateSignals = value;
			}
		}

		public virtual void Connected()
		{
		}

		public virtual void Disconnected()
		{
		}
    }
}
