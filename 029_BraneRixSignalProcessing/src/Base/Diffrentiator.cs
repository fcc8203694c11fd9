/*
 * Outputs the first difference of a sample stream, keeping the last input across calls; it starts
 * at 0.
 */
namespace BraneRix.SignalProcessing.Base
{
	public class Diffrentiator
	{
		double _oldValue;

		public double[] Process(double[] data){

			var _returnVal = new double[data.Length];

			for (var i = 0; i < data.Length; i++){

				var _d = data[i];

				_returnVal[i] = _d - _oldValue;

				_oldValue = _d;

			}

			return _returnVal;
		}
	}
}
