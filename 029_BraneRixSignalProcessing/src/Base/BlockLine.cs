/*
 * Splits a stream of samples into fixed-length blocks: AddData fills the current block and, each
 * time it reaches the block length, queues it and starts a new one, while GetBlock hands queued
 * blocks out oldest first or returns null when none are queued. With block length 4, adding 10
 * samples leaves two blocks ready and Length at 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.SignalProcessing.Base
{
	public class BlockLine
	{
		private DoubleVector _blockLine;
		private int _currentIndex;
		private readonly List<DoubleVector> _availableBlocks;

		public BlockLine(int sampleSize)
		{
			if (sampleSize <= 0)
				throw new ArgumentException("Sample size is invalid, valid range > 0.");

			_blockLine = new DoubleVector(sampleSize);
			_currentIndex = 0;
			_availableBlocks = new List<DoubleVector>();
		}

		public void AddData(DoubleVector data) {
			for (int i = 0; i < data.Length; i++) {
				_blockLine[_currentIndex] = data[i];
				_currentIndex++;

				if (_currentIndex == _blockLine.Length) {
					// The full buffer itself is queued, so a fresh one is allocated next rather
					// than overwriting queued data.
					_availableBlocks.Add(_blockLine);
					_blockLine = new DoubleVector(_blockLine.Length);
					_currentIndex = 0;
				}
			}
		}

		public int AvailableBlocks {
			get { return _availableBlocks.Count; }
		}

		public void AddData(double data)
		{
			AddData(new DoubleVector(1, data));
		}

		public int Length
		{
			get { return _currentIndex; }
		}

		public int BlockLength
		{
			get { return _blockLine.Length; }
		}

		public bool IsBlockReady
		{
			get { return _availableBlocks.Count > 0; }
		}

		public DoubleVector GetBlock()
		{
			if (_availableBlocks.Count <= 0) return null;

			DoubleVector vector = _availableBlocks[0];
			_availableBlocks.RemoveAt(0);
			return vector;
		}

		public void Reset()
		{
			_availableBlocks.Clear();
			_currentIndex = 0;
		}
	}
}
