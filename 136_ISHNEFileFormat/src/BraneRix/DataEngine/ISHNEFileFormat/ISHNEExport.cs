/*
 * Writes the chosen signals to an ISHNE 1.0 ECG file. ExportData first makes sure every signal
 * shares one sampling rate, then writes a 10-byte magic block, a 512-byte fixed header and the
 * interleaved 16-bit samples, in that order, to one stream. The header and data writers both call
 * GetPeriod, so the recorded start time matches the first sample written. Samples are read in
 * 10-second batches, one slice per signal, and merged into one buffer before each write.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace BraneRix.DataEngine.ISHNEFileFormat
{
	public class ISHNEExport : ExportBase
	{
		#region Constructor
		public ISHNEExport()
			: base()
		{
		}
		#endregion



		#region Public Methods
		/// <summary>
		/// Mixed sampling rates end the export before any file is created. The finally block closes
		/// the stream even when a writer throws.
		/// </summary>
		protected override void ExportData(string path, IRecordingInfo info, ISignal[] signals, Marker[] markers, Period period, IProgress<double> progress, CancellationToken token)
		{
			FileStream outStream = null;

			try
			{
				if (!CheckSamplingRates(signals))
				{
					return;
				}

				outStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);

				WriteFileMagic(outStream);
				WriteHeader(outStream, info, signals, period);
				WriteData(outStream, signals, period, progress);
			}
			finally
			{
				if (outStream != null)
				{
					outStream.Close();
				}
			}
		}
		#endregion



		#region Private Methods

		/// <summary>
		/// A zero rate counts as unset, so the next signal's rate becomes the reference. An empty
		/// array passes.
		/// </summary>
		private bool CheckSamplingRates(ISignal[] signals)
		{
			double samplingRate = 0.0;
			foreach (ISignal signal in signals)
			{
				// first signal sampling rate
				if (samplingRate == 0.0)
				{
					samplingRate = signal.Info.SamplingRate;
				}
				// next signals sampling rates
				else if (samplingRate != signal.Info.SamplingRate)
				{
					return false;
				}
			}
			return true;
		}

		private void WriteData(FileStream stream, ISignal[] signals, Period samplesPeriod, IProgress<double> progress)
		{
			// No file data is written when the overlap has no duration.
			Period totalPeriod = GetPeriod(signals, samplesPeriod);

			if (totalPeriod.Duration.TotalSeconds > 0)
			{
				int signalIndex = 0;
				int signalsCount;
				ISession[] sessions;
				byte[] buffer;
				List<double[]> bufferedSignalSamples;
				DateTime sessionStart, sessionStop;
				int indexInBufferedSignalSamples;
				TimeSpan currentOffset, batchsize;
				List<double> scales;
				long fromIndex;
				long readingsCount;
				double[] values;
				double scale;
				TimeSpan exported = TimeSpan.Zero;

				if (progress != null)
				{
					progress.Report(0.0);
				}

				batchsize = TimeSpan.FromSeconds(10);
				// One batch holds every signal's samples for 10 seconds at 2 bytes each; for
				// example, 3 signals at 200 Hz give 3 * 200 * 2 * 10 = 12000 bytes.
				buffer = new byte[(int)(signals.Length * signals[0].Info.SamplingRate * 2.0 * batchsize.TotalSeconds)];

				scales = new List<double>();
				foreach (ISignal signal in signals)
				{
					scales.Add(signal.Info.Scale);
				}

				while (exported.TotalSeconds < totalPeriod.Duration.TotalSeconds)
				{
					bufferedSignalSamples = new List<double[]>();
					foreach (ISignal signal in signals)
					{
						sessionStart = totalPeriod.From.Add(exported);
						sessionStop = sessionStart.Add(batchsize);

						// Only a single session that starts at or before the batch start is read;
						// otherwise null is stored, and that lead stays zero in the cleared
						// buffer.
						sessions = signal.Sessions.FromTimeRange(sessionStart, sessionStop, false);
						if (sessions.Length != 1 || sessions[0].StartTime > sessionStart)
						{
							bufferedSignalSamples.Add(null);
							continue;
						}

						ISession session = sessions[0];
						fromIndex = session.DateToIndex(sessionStart);
						// The end is clamped to the session's sample count, so the last batch may
						// read fewer samples than a full 10 seconds.
						readingsCount = Math.Min(session.DateToIndex(sessionStop), session.NumberOfSamples) - fromIndex;
						values = session.ReadSamples(fromIndex, readingsCount, ReadOptions.None);

						bufferedSignalSamples.Add(values);
					}

					// Clearing pads short or missing leads with zeros, because the full buffer is
					// written on every pass.
					Array.Clear(buffer, 0, buffer.Length);
					signalIndex = 0;
					signalsCount = signals.Length;

					foreach (double[] samples in bufferedSignalSamples)
					{
						scale = scales[signalIndex];

						if (samples != null)
						{
							indexInBufferedSignalSamples = 0;
							foreach (double sample in samples)
							{
								// Dividing by the scale turns the value back into raw counts.
								// Leads are interleaved per sample: for signal 1, sample 4 of 3
								// signals, the offset is 1*2 + 4*3*2 = 26.
								Buffer.BlockCopy(BitConverter.GetBytes((short)(sample / scale)), 0, buffer, signalIndex * 2 + indexInBufferedSignalSamples * signalsCount * 2, 2);
								indexInBufferedSignalSamples++;
							}
						}

						signalIndex++;
					}

					stream.Write(buffer, 0, buffer.Length);
					exported = exported.Add(batchsize);

					if (progress != null)
					{
						progress.Report(exported.TotalSeconds / totalPeriod.Duration.TotalSeconds);
					}

					// Stops after the current batch once the base class reports that exporting has
					// ended.
					if (!IsExporting)
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// The fields add up to 512 bytes, so with the 10-byte magic block the data begins at
		/// offset 522, the value written for both block locations.
		/// </summary>
		private void WriteHeader(FileStream stream, IRecordingInfo recordingInfo, ISignal[] signals, Period samplesPeriod)
		{
			BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);
			Period period = GetPeriod(signals, samplesPeriod);

			writer.Write((int)0);										// length of variable length block
			writer.Write((int)0);										// blocks in file
			writer.Write(522);											// location of the variable length block
			writer.Write(522);											// location of the ECG data
			writer.Write((short)1);										// storage mode: 1 = TEMPORAL (channels can not be stored separately)
			writer.Write(ASCIIBytes(recordingInfo.SubjectInfo.FirstName, 40));	// first name
			writer.Write(ASCIIBytes(recordingInfo.SubjectInfo.LastName, 40));	// last name
			writer.Write(ASCIIBytes(recordingInfo.SubjectInfo.ID, 20));		// patient identification 
			writer.Write(ASCIIBytes(recordingInfo.SubjectInfo.Gender));		// gender
			writer.Write((short)0);										// race
			// Without a birth date, three -9 shorts fill the slot instead.
			writer.Write((recordingInfo.SubjectInfo.DateOfBirth != null) ? ShortDateBytes((DateTime)recordingInfo.SubjectInfo.DateOfBirth) : EmptySBP());// date birth
			writer.Write(ShortDateBytes(period.From));					// date of measurement
			writer.Write(ShortDateBytes(DateTime.Now));					// date of creation of this file
			writer.Write(ShortTimeBytes(period.From));							// time of measurement
			writer.Write((short)signals.Length);						// number of leads, from the variable length block
			writer.Write(ShortLeadType(signals));						// array of short lead type definitions, from the variable length block
			writer.Write(ShortScale(signals));							// array of short lead quality values
			// Each lead's scale times 1e9 is stored; for example, a scale of 0.000005 gives 5000.
			writer.Write(ShortBaseline(signals));							// array of short lead amplitude resolution in nV per bit
			writer.Write((short)0);                                     // pacemaker code - not used by software
			writer.Write(ASCIIBytes(Encoding.ASCII.GetString(new byte[] { 0x31, 0x39, 0x32, 0x33, 0x31, 0x31, 0x31, 0x31, 0x39, 0x32, 0x33, 0x31, 0x31, 0x31, 0x31, 0x30, 0x36, 0x37, 0x30, 0x30, 0x32, 0x37, 0x35, 0x39, 0x39, 0x37, 0x37, 0x34, 0x35, 0x31, 0x39 }), 40));	// free text

			writer.Write((short)signals[0].Info.SamplingRate);     // sampling rate in Hz 
			writer.Write(ASCIIBytes(recordingInfo.SubjectInfo.Notes, 80));
			writer.Write(ASCIIBytes(string.Empty, 80));
			writer.Write(new byte[88]);                                 // reserved bytes
		}

		/// <summary>
		/// The signals' start-to-stop span is combined with the requested period through Period's
		/// &amp; operator.
		/// </summary>
		private Period GetPeriod(ISignal[] signals, Period samplesPeriod)
		{
			return new Period(signals.GetStartTime(), signals.GetStopTime()) & samplesPeriod;
		}

		/// <summary>
		/// Gives the 6-byte day/month/year slot filled with -9 in each part.
		/// </summary>
		private byte[] EmptySBP()
		{
			short[] values = new short[3];
			values[0] = values[1] = values[2] = -9;
			byte[] data = new byte[6];
			Buffer.BlockCopy(values, 0, data, 0, 6);
			return data;
		}

		/// <summary>
		/// The 12 slots default to -9; each of the first 12 signals fills its own slot, and any
		/// signals past 12 are left out.
		/// </summary>
		private byte[] ShortBaseline(ISignal[] signals)
		{
			short[] values = new short[12];

			for (int i = 0; i < 12; i++)
			{
				values[i] = -9;
			}

			for (int i = 0; i < Math.Min(12, signals.Length); i++)
			{
				values[i] = (short)(signals[i].Info.Scale * 1000000000);
			}

			byte[] data = new byte[24];
			Buffer.BlockCopy(values, 0, data, 0, 24);
			return data;
		}

		/// <summary>
		/// The first 12 signals get 0, the rest of the 12 slots stay -9.
		/// </summary>
		private byte[] ShortScale(ISignal[] signals)
		{
			short[] values = new short[12];

			for (int i = 0; i < 12; i++)
			{
				values[i] = -9;
			}

			for (int i = 0; i < Math.Min(12, signals.Length); i++)
			{
				values[i] = 0;
			}

			byte[] data = new byte[24];
			Buffer.BlockCopy(values, 0, data, 0, 24);
			return data;
        }

        private byte[] ShortLeadType(ISignal[] signals)
        {
            short[] values = new short[12];

            for (int i = 0; i < 12; i++)
            {
                values[i] = -9;
            }

            for (int i = 0; i < Math.Min(12, signals.Length); i++)
            {
                values[i] = ShortLeadType(signals[i]);
            }

            byte[] data = new byte[24];
            Buffer.BlockCopy(values, 0, data, 0, 24);
            return data;
        }

        /// <summary>
        /// Returns the first non-zero registry key whose type matches, or 0 when none match.
        /// </summary>
        private short ShortLeadType(ISignal signal)
        {
            SignalType signalType = signal.Info.Type;

            foreach (KeyValuePair<int, SignalType> kvp in SignalTypeRegistry.SignalTypes)
            {
                if (kvp.Key != 0 && kvp.Value.IsMatch(signalType))
                {
                    return (short)kvp.Key;
                }
            }

            return 0;
        }

        /// <summary>
        /// Hour, minute and second as three shorts in 6 bytes.
        /// </summary>
        private byte[] ShortTimeBytes(DateTime time)
        {
            short[] values = new short[3] { (short)time.Hour, (short)time.Minute, (short)time.Second };
            byte[] data = new byte[6];
            Buffer.BlockCopy(values, 0, data, 0, 6);
            return data;
        }

        /// <summary>
        /// Dates are written day first, then month, then year.
        /// </summary>
        private byte[] ShortDateBytes(DateTime date)
        {
            short[] values = new short[3] { (short)date.Day, (short)date.Month, (short)date.Year };
            byte[] data = new byte[6];
            Buffer.BlockCopy(values, 0, data, 0, 6);
            return data;
        }

        /// <summary>
        /// Male is 1, female 2, any other value 0.
        /// </summary>
        private short ASCIIBytes(GenderType gender)
		{
			short value = 0;
			switch (gender)
			{
				case GenderType.Male:
					value = 1;
					break;

				case GenderType.Female:
					value = 2;
					break;
			}
			return value;
		}

		/// <summary>
		/// The text is cut or zero-padded to exactly length bytes, so header offsets never shift.
		/// </summary>
		private byte[] ASCIIBytes(string text, int length)
        {
            byte[] values = new byte[length];
            byte[] ascii = Encoding.ASCII.GetBytes(text);
            Buffer.BlockCopy(ascii, 0, values, 0, Math.Min(ascii.Length, values.Length));
            return values;
		}

        /// <summary>
        /// 8 ASCII bytes plus a zero short make the 10 bytes that come before the header.
        /// </summary>
        private void WriteFileMagic(FileStream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);
			writer.Write(Encoding.ASCII.GetBytes("ISHNE1.0"));
			writer.Write((short)0);
		}
		#endregion
	}	
}
