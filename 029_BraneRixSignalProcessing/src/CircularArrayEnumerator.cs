/*
 * Walks a CircularArray through its indexer, so items come oldest first. The counter starts at -1,
 * so reading Current before the first MoveNext, or after MoveNext returns false, throws the
 * indexer's ArgumentOutOfRangeException.
 */
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.SignalProcessing
{
	public class CircularArrayEnumerator<T> : IEnumerator<T> {
		#region Fields

		private readonly CircularArray<T> _circularArray;
		private int  _counter = -1;

		#endregion
		#region Constructors

		internal CircularArrayEnumerator(CircularArray<T> array) {
			_circularArray = array;
			Reset();
		}

		#endregion
		#region Properties

		public T Current
		{
			get { return _circularArray[_counter]; }
		}

		public void Dispose() { }

		object IEnumerator.Current
		{
			get { return _circularArray[_counter]; }
		}


		#endregion
		#region Methods

		public bool MoveNext() {
			_counter++;
			return _counter < _circularArray.Length;
		}

		public void Reset() {
			_counter = -1;
		}

		#endregion
	}
}
