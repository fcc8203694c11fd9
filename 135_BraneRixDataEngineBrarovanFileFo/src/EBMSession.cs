/*
 * Serves the samples of one data block on demand. ReadSamples seeks the reader shared with the
 * signal's other sessions and reads 16-bit values. It scales them by the gain and, when a
 * calibration function is present, passes each value through it.
 */
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;
using System;
using System.IO;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	public class EBMSession : Session
	{
		private double unitGain;
		private string calibrationFunction;
		private readonly object waveFunctionLock = new object();
		private ushort dataMask;
		private bool signed;
		private uint numSamples;
		private readonly ValueFunctionParser.ValueFunctionEvaluator waveFunction;
		private long position;
		private BinaryReader reader;

		public EBMSession(BinaryReader reader, long position, DateTime startTime, double samplingRate, double unitGain, ushort dataMask, bool signed, string calibrationFunction, uint numsamples, ValueFunctionParser.ValueFunctionEvaluator functionEvaluator)
			: base(startTime, samplingRate, false)
		{
			this.reader = reader;
			this.position = position;
			this.unitGain = unitGain;
			this.calibrationFunction = calibrationFunction;
			this.dataMask = dataMask;
			this.signed = signed;
			numSamples = numsamples;
			waveFunction = functionEvaluator;
		}

		public override long NumberOfSamples
		{
			get { return numSamples; }
		}

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			// The index is clamped into [0, NumberOfSamples] and the length is cut at the end.
			// Example: with 1000 samples, index 990 and length 50 give readlen 10, read as 20
			// bytes from position + 1980.
			index = Math.Max(0, Math.Min(index, NumberOfSamples));

			double[] fsamples;
			int i;

			int readlen = (int)(Math.Min(NumberOfSamples, index + length) - index);

			if(readlen <= 0 || reader.BaseStream == null)
				return new double[0];

			// Seeks on a reader shared by all sessions of a signal; the seek and read are
			// locked on the reader so concurrent reads cannot move each other's position.
			byte[] samples;
			lock(reader) {
				reader.BaseStream.Seek(position + index * 2, SeekOrigin.Begin);
				samples = reader.ReadBytes(readlen * 2); // 2 bytes per sample
			}
			fsamples = new double[readlen];
			// A mask of 0xFFFF keeps the full value, with the signed flag deciding its sign; any
			// other mask keeps only the masked bits.
			if(dataMask == 0xFFFF) {
				//Copy int portion to int[] (speed)
				CopyInts(fsamples, samples, unitGain, signed);
			} else {
				//Copy short portion to int[] (speed)
				CopyInts(fsamples, samples, unitGain, signed, dataMask);
			}

			// The evaluator calls run under a per-session lock, separate from the reader lock.
			lock(waveFunctionLock) {
				if(waveFunction != null) {
					for(i = 0; i < fsamples.Length; i++) {
						fsamples[i] = waveFunction.Eval(fsamples[i]);
					}
				}
			}

			return fsamples;
		}

		public override DateTime StopTime
		{
			// Example: 2560 samples at 256 Hz end 10 seconds after StartTime.
			get { return StartTime.AddSeconds(numSamples / SamplingRate); }
		}

		/// <summary>
		/// The samples are read as little-endian 16-bit values, signed or unsigned as given.
		/// </summary>
		private static unsafe void CopyInts(double[] target, byte[] source, double scaling, bool signed)
		{
			if(source.Length > 0) {
				int count = Math.Min(target.Length, source.Length / 2);
				fixed (byte* b = source) {
					short* sho = (short*)b;
					for(int i = 0; i < count; i++) {
						// Bytes FF FF give -1 when signed and 65535 when not, each then multiplied
						// by scaling.
						target[i] = (signed ? *sho : (ushort)*sho) * scaling;
						sho++;
					}
				}
			}
		}

		private static unsafe void CopyInts(double[] target, byte[] source, double scaling, bool signed, ushort mask)
		{
			int count = Math.Min(target.Length, source.Length / 2);
			fixed (byte* b = source) {
				short* sho = (short*)b;
				for(int i = 0; i < count; i++) {
					// The short is sign-extended before masking, so bytes FF FF with mask 0x0FFF
					// give 4095.
					target[i] = (*sho & mask) * scaling;
					sho++;
				}
			}
		}
	}
}
