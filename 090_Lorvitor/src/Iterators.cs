/*
 * Declares the state fields and constructors of three integer sequence types, each of which acts
 * as both sequence and enumerator. Each constructor records a starting state and the id of the
 * creating thread. StringResources.Decode creates a CountingIterator, sets its public Limit to the
 * key it is deriving, and folds every value the iterator produces into that key, so the values
 * this iterator yields directly shape the decoding key.
 */
using System.Diagnostics;
using System.Threading;

internal static partial class Iterators
{
    internal sealed partial class ValueIterator : SequenceBase<int>, IRangeSource, IEnumeratorSource<int>, ISequenceState, IIterationControl
    {
        private int state;
        private int current;
        private int initialThreadId;
        private int tag;
        /// <summary>
        /// Public Tag and private tag are separate fields despite the shared name.
        /// </summary>
        public int Tag;
        private int position;
        private int count;
        private IEnumeratorSource<int> source;
        private int result;
        [DebuggerHidden]
        public ValueIterator(int initialState)
        {
            state = initialState;
            // Records the managed id of the thread that built the instance, alongside the starting
            // state.
            initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }
    }

    internal sealed partial class SequenceIterator : SequenceBase<int>, IRangeSource, IEnumeratorSource<int>, ISequenceState, IIterationControl
    {
        private int state;
        private int current;
        private int initialThreadId;
        private int value;
        [DebuggerHidden]
        public SequenceIterator(int initialState)
        {
            state = initialState;
            initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }
    }

    internal sealed partial class CountingIterator : SequenceBase<int>, IRangeSource, IEnumeratorSource<int>, ISequenceState, IIterationControl
    {
        private int state;
        private int current;
        private int initialThreadId;
        private int limit;
        /// <summary>
        /// Decode sets this public field through an object initializer. It is a different field
        /// from the private limit.
        /// </summary>
        public int Limit;
        private int counter;
        private IEnumeratorSource<int> source;
        [DebuggerHidden]
        public CountingIterator(int initialState)
        {
            state = initialState;
            initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }
    }
}
