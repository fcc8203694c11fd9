using System;
using System.IO;
using BraneRix.ComponentModel;


namespace BraneRix.DataEngine
{

	/// <summary>
	/// Writes a signal to file
	/// </summary>
	public class SignalToFile
	{
		private IWriteableFileFormat m_fileFormat;

		/// <summary>
		/// Initializes a new instance of the <see cref="SignalToFile"/> class.
		/// </summary>
		public SignalToFile(IWriteableFileFormat fileFormat)
		{
			m_fileFormat = fileFormat;
		}

		/// <summary>
		/// Writes the signal to file.
		/// </summary>
		/// <param name="signal">The signal.</param>
		/// <param name="path">The path.</param>
		/// <param name="overwrite">if set to <c>true</c> [overwrite].</param>
		/// <returns></returns>
		public bool WriteSignalToFile(ISignal signal, string path, bool overwrite)
		{
			// check parameters
			if (signal == null || m_fileFormat == null)
				return false;

			IWritableSignal newSignal;

			try
			{


				RecordingTemplate template = new RecordingTemplate();
				template.Channels.Add(new ChannelTemplate(signal));

				// The target is created before the existence check, so the check sees whatever
				// CreateSignals left at newSignal.Path.
				ISignals signals = m_fileFormat.CreateSignals(path, template, true, false);

				if (signals.Count > 0)
				{
					newSignal = signals[0] as IWritableSignal;
					// get the signal

					if (!overwrite && File.Exists(newSignal.Path))
						return false;							// quit.. we shouldn't overwrite, but file exists
					newSignal.Initialize();

					// create the sessions

					foreach (ISession session in signal.Sessions.Items)
					{
						// Empty sessions are skipped and create no session in the target.
						if (session.NumberOfSamples > 0)
						{
							newSignal.CreateSession(session.StartTime);

							// write data

							int samplesWritten = 0;
							// Data is copied in blocks of at most 100000 samples. Progress uses
							// the count actually returned, and a read that returns zero samples
							// ends the loop.
							while (samplesWritten < session.NumberOfSamples)
							{
								double[] data = session.ReadSamples(samplesWritten, Math.Min((long)100000, session.NumberOfSamples - samplesWritten), ReadOptions.None);
								if (data == null || data.Length == 0)
									break;

								newSignal.ActiveSession.Write(data);
								samplesWritten += data.Length;
							}
						}
					}

					// session changed event will close any open signal...
					if (newSignal.ActiveSession != null)
						newSignal.ActiveSession.Close();

					signals[0].IsOnline = false;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Appends to exitings the signal.
		/// </summary>
		/// <param name="signal">The signal.</param>
		/// <param name="existingSignal">The existing signal.</param>
		public void AppendToExitingSignal(ISignal signal, ISignal existingSignal)
		{
			if (!(existingSignal is IWritableSignal))
				throw new ApplicationException("Operation not supported");

			IWritableSignal newSignal = existingSignal as IWritableSignal;

			// create the sessions
			foreach (ISession session in signal.Sessions.Items)
			{
				if (session.NumberOfSamples > 0)
				{
					newSignal.CreateSession(session.StartTime);

					// write data

					int samplesWritten = 0;
					while (samplesWritten < session.NumberOfSamples)
					{
						double[] data = session.ReadSamples(samplesWritten, Math.Min((long)100000, session.NumberOfSamples - samplesWritten), ReadOptions.None);
						if (data == null || data.Length == 0)
							break;

						newSignal.ActiveSession.Write(data);
						samplesWritten += data.Length;
					}
				}
			}

			// session changed event will close any open signal...
			if (newSignal.ActiveSession != null)
				newSignal.ActiveSession.Close();

			// The source signal is taken offline here, not the target, unlike WriteSignalToFile.
			signal.IsOnline = false;
		}

	}
}
