/*
 * Three enumerator classes, each serving as both its own IEnumerable and its own IEnumerator of
 * int. Each keeps an integer state, a current value and the id of the thread that created it, and
 * KeySequence and FirstSequence add a seed, an index and an inner enumerator. StringTable creates
 * a KeySequence with a computed state, sets seedArgument and folds every yielded value into its
 * key.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal static partial class SequenceSources
{
	internal sealed partial class FirstSequence : IEnumerable<int>, IEnumerable, IEnumerator<int>, IEnumerator, IDisposable
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int seed;

		/// <summary>
		/// Public so a caller can set the seed in an object initializer before enumerating, as
		/// StringTable does with KeySequence.
		/// </summary>
		public int seedArgument;

		private int index;

		private int value;

		private IEnumerator<int> inner;

		private int step;

		[System.Diagnostics.DebuggerHidden]
		public FirstSequence(int state)
		{
			this.state = state;
			initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
	}

	internal sealed partial class SecondSequence : IEnumerable<int>, IEnumerable, IEnumerator<int>, IEnumerator, IDisposable
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int seed;

		[System.Diagnostics.DebuggerHidden]
		public SecondSequence(int state)
		{
			this.state = state;
			initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
	}

	internal sealed partial class KeySequence : IEnumerable<int>, IEnumerable, IEnumerator<int>, IEnumerator, IDisposable
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int seed;

		/// <summary>
		/// StringTable sets this to its working key before the foreach, so the values it receives
		/// depend on that key.
		/// </summary>
		public int seedArgument;

		private int index;

		private IEnumerator<int> inner;

		[System.Diagnostics.DebuggerHidden]
		public KeySequence(int state)
		{
			this.state = state;
			initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
	}
}
