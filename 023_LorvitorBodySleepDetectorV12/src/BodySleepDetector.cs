using System;

using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.BodySleepDetectorV1_2
{
	/// <summary>
	/// Detector whose only work is the single prediction phase added in Initialize; Settings is
	/// handed to that phase when it is built.
	/// </summary>
	public class BodySleepDetector : DetectorBase<BodySleepDetectorSettings>, IDisposable
	{
		private bool _disposed;

		public BodySleepDetector()
		{
		}

		protected override void Initialize()
		{
			AddPhase(new BodySleepPredictionPhase(Settings));
		}

		public void Dispose()
		{
			// Dispose of unmanaged resources. (There is no unmanaged resources!)
			Dispose(true);
			// Prevent false finalization, all resources are already taken care of.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only sets the disposed flag; a repeated call returns early and changes nothing.
		/// </summary>
		public void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}

			_disposed = true;
		}
	}
}
