/*
 * Builds low-pass or high-pass IIR filters of order 1, 2 or 4 from a fixed table of prototype
 * poles, BesselPoles. CreateFilter checks the settings and runs a cutoff-type step. That step
 * picks prototype poles through ChoosePole, scales them by the prewarped cutoff, and maps poles
 * and zeros with Complex.Blt into _zPlaneCoeffs. ExpandPolygon then multiplies the roots out into
 * coefficients and evaluates gains, and CreateFilter copies the result into Numerator and
 * Denumerator. Every step reads and writes the same instance fields, so a design must finish
 * before another starts on the same instance.
 */
using System;

namespace BraneRix.SignalProcessing.Filter.Designer {
	public class FixedPolesFilterDesigner : IFilterDesigner {
		const double EPS = 1e-10;
		/// <summary>
		/// Capacity of each pole and zero array. Order 4, the highest order accepted, fills it
		/// exactly.
		/// </summary>
		const int MaximumNumberOfPolesAndZeros = 4;
		/// <summary>
		/// Bit mask read by ChoosePole. CreateFilter sets it to -1 (all bits set), and an
		/// arithmetic right shift of -1 stays -1, so every pole with a negative real part is kept.
		/// </summary>
		int _polemask;

		#region private types

		/// <summary>
		/// Only the first _numberOfPoles and _numberOfZeros entries count. Entries past them keep
		/// whatever an earlier design left there.
		/// </summary>
		internal class PolesZerosRepository {
			public int _numberOfPoles;
			public int _numberOfZeros;
			public Complex[] _poles = new Complex[MaximumNumberOfPolesAndZeros];
			public Complex[] _zeros = new Complex[MaximumNumberOfPolesAndZeros];
		}

		internal class FilterParams {
			public double x0, x1, x2, x3, x4;
			public double y0, y1, y2, y3, y4;

			public void Reset() {
				x0 = x1 = x2 = x3 = x4 = y0 = y1 = y2 = y3 = y4 = 0.0;
			}
		}

		#endregion

		#region private members

		FilterParams _params = new FilterParams();
		PolesZerosRepository _sPlaneCoeffs = new PolesZerosRepository();
		PolesZerosRepository _zPlaneCoeffs = new PolesZerosRepository();

		/// <summary>
		/// Normalized numerator and denominator coefficients in ascending power order, sized for
		/// the largest supported order. CreateFilter copies out only the used prefix.
		/// </summary>
		double[] _xCoeffs = new double[NumberOfPoles + 1];
		double[] _yCoeffs = new double[NumberOfPoles + 1];

		#endregion

		public FixedPolesFilterDesigner(FilterCutoffType type, int order, double cutoff, double samplingRate) 
		{
			CutoffType = type;
			Order = order;
			Cutoff = cutoff;
			SamplingRate = samplingRate;
		}

		#region IFilterDesigner Members

		/// <summary>
		/// Gets or sets the order of the filter (valid values: 1, 2, 4).
		/// </summary>
		public int Order { get; set; }

		/// <summary>
		/// Gets or sets the cut-off frequency.
		/// </summary>
		public double Cutoff { get; set; }

		/// <summary>
		/// Gets or sets the samplingrate.
		/// </summary>
		public double SamplingRate { get; set; }

		/// <summary>
		/// Sets the cutoff type of this filter.
		/// </summary>
		public FilterCutoffType CutoffType { get; set; }

		/// <summary>
		/// Gets the numerator of the transfer function.
		/// </summary>
		public double[] Numerator { get; set; }

		/// <summary>
		/// Gets the denominator of the transfer function.
		/// </summary>
		public double[] Denumerator { get; set; }

		public Complex DCGain { get; set; }

		public Complex FCGain { get; set; }

		public Complex HFGain { get; set; }

		
		/// <summary>
		/// Creates a new filter instance with the parameters specified in class instance <see cref="FixedPolesFilterDesigner" />.
		/// </summary>
		/// <returns>The new filter instance if all parameters are valid, otherwise null.</returns>
		public IFilterSpecs Create() {
			if(CreateFilter()) {
				return FilterSpecs;
			}
			return null;
		}

		bool CreateFilter() {
			// Rejects a cutoff above half the sampling rate or not positive, a sampling rate below
			// 1, and any order other than 1, 2 or 4. For example, Cutoff 5000 at SamplingRate 8000
			// fails because 5000 > 4000.
			if((Cutoff > SamplingRate / 2.0) ||( SamplingRate < 1.0) ||( Cutoff <= 0.0) ||( Order != 1 && Order != 2 && Order != 4)) {
				return(false);
			}
			// Must be reset before pole selection because ChoosePole shifts it once per pole with
			// a negative real part.
			_polemask = -1;
			// Cutoff as a fraction of the sampling rate, at most 0.5 after the checks above. Both
			// alpha values are equal because these filters have a single edge.
			double raw_alpha1 = Cutoff / SamplingRate;
			double raw_alpha2 = raw_alpha1;
			switch(CutoffType) {
				case FilterCutoffType.LowPass: {
					if(!CalculateLowPass(raw_alpha1, raw_alpha2))
						return false;
				}
					break;
				case FilterCutoffType.HighPass: {
					if(!CalcualetHighPass(raw_alpha1, raw_alpha2))
						return false;
				}
					break;
				default: {
					return false;
				}
			}
			// Relies on _zPlaneCoeffs having been filled by the cutoff-type step above. Fails when
			// the expanded polynomials keep non-real coefficients.
			if(!ExpandPolygon(raw_alpha1, raw_alpha2))
				return false;
			// Returns false when the passband gain real part (DC for low-pass, Nyquist for
			// high-pass) is below EPS, which includes any negative value.
			if ((CutoffType == FilterCutoffType.HighPass ? HFGain : DCGain).Real < EPS) {
				return false;
			}
			// xCoeffs[0..zeros] and yCoeffs[0..poles] are copied, matching the designed order.
			Numerator = new double[_zPlaneCoeffs._numberOfZeros + 1];
			Denumerator = new double[_zPlaneCoeffs._numberOfPoles + 1];
			Array.Copy(_xCoeffs, Numerator, Numerator.Length);
			Array.Copy(_yCoeffs, Denumerator, Denumerator.Length);
			return true;
		}

		bool ExpandPolygon(double raw_alpha1, double raw_alpha2) {
			// Order + 1 slots are enough because both cutoff-type steps produce exactly Order
			// poles and Order zeros.
			Complex[] topCoeffs = new Complex[Order + 1];
			Complex[] botCoeffs = new Complex[Order + 1];

			if (!Expand(_zPlaneCoeffs._zeros, _zPlaneCoeffs._numberOfZeros, topCoeffs))
				return false;
			if (!Expand(_zPlaneCoeffs._poles, _zPlaneCoeffs._numberOfPoles, botCoeffs))
				return false;
			// z = 1 gives the gain at DC.
			DCGain = Evaluate(topCoeffs, _zPlaneCoeffs._numberOfZeros, botCoeffs, _zPlaneCoeffs._numberOfPoles, new Complex(1.0));

			// Because both alpha values are equal, omega is 2π·Cutoff/SamplingRate. For example,
			// 1000 Hz at 8000 Hz gives π/4.
			double omega = (Math.PI * (raw_alpha1 + raw_alpha2));
			FCGain = (Complex)Evaluate(topCoeffs, _zPlaneCoeffs._numberOfZeros, botCoeffs, 
				_zPlaneCoeffs._numberOfPoles, Complex.Exp(omega));

			// z = -1 gives the gain at half the sampling rate.
			HFGain = Evaluate(topCoeffs, _zPlaneCoeffs._numberOfZeros, botCoeffs, _zPlaneCoeffs._numberOfPoles, new Complex(-1));

			int i;
			// Both loops divide by the highest denominator coefficient so that it becomes 1. The
			// denominator is also negated, which leaves _yCoeffs at the highest index equal to -1.
			for (i = 0; i <= _zPlaneCoeffs._numberOfZeros; i++) {
				_xCoeffs[i] = topCoeffs[i].Real / botCoeffs[_zPlaneCoeffs._numberOfPoles].Real;
			}
			for (i = 0; i <= _zPlaneCoeffs._numberOfPoles; i++) {
				_yCoeffs[i] = -(botCoeffs[i].Real / botCoeffs[_zPlaneCoeffs._numberOfPoles].Real);
			}
			return true;
		}

		Complex Evaluate(Complex[] topcoeffs, int numZeros, Complex[] botcoeffs, int numPoles, Complex z) {
			return (Eval(topcoeffs, numZeros, z) / Eval(botcoeffs, numPoles, z));
		}

		/// <summary>
		/// Horner evaluation of coeffs[0] + coeffs[1]·z + … + coeffs[numZeros]·z^numZeros, stepping
		/// down from the top index. For example, [2, 3] at z = 1 gives 0·1 + 3 = 3, then 3·1 + 2 =
		/// 5.
		/// </summary>
		Complex Eval(Complex[] coeffs, int numZeros, Complex z) {
			Complex sum = new Complex(0.0);
			for (int i = numZeros; i >= 0; i--) {
				sum = sum * z + coeffs[i];
			}
			return sum;
		}

		/// <summary>
		/// Multiplies out the product of (z − pz[i]) into coeffs in ascending powers, starting from
		/// the constant 1, so coeffs needs npz + 1 slots. Returns false when any coefficient keeps
		/// an imaginary part above EPS.
		/// </summary>
		bool Expand(Complex[] pz, int npz, Complex[] coeffs) {
			coeffs[0] = 1.0;
			for (int i = 0; i < npz; i++) {
				coeffs[i + 1] = 0.0;
			}
			for (int i = 0; i < npz; i++) {
				MultiplyInplace(pz[i], npz, coeffs);
			}
			for (int i = 0; i < npz + 1; i++) {
				if (Math.Abs(coeffs[i].Imag) > EPS) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Multiplies the polynomial in coeffs by (z − w) in place. It walks from the top index
		/// down so that each coeffs[i-1] is read before it is overwritten; for example, [1, 0] with
		/// w = a becomes [−a, 1]. Slots above the current degree must hold zero.
		/// </summary>
		void MultiplyInplace(Complex w, int npz, Complex[] coeffs) {
			Complex neg_w;
			neg_w = -w;
			for (int i = npz; i >= 1; i--) {
				coeffs[i] = neg_w * coeffs[i] + coeffs[i - 1];
			}
			coeffs[0] = neg_w * coeffs[0];
		}

		public IFilterSpecs FilterSpecs {
			get { return null; }
		}

		#endregion

		#region static structures

		const int NumberOfPoles = 4;
		/// <summary>
		/// Entries for orders 1 through 10, with order n starting at index n*n/4 (integer
		/// division): order 1 at 0, order 2 at 1, order 4 at 4, order 5 at 6. Each real pole has
		/// one entry, and each complex pair has one entry with a positive imaginary part.
		/// </summary>
		static Complex[] BesselPoles = new Complex[]{
													new Complex(-1.00000000000e+00, 0.00000000000e+00), 
													new Complex(-1.10160133059e+00, 6.36009824757e-01), 
													new Complex(-1.32267579991e+00, 0.00000000000e+00), 
													new Complex(-1.04740916101e+00, 9.99264436281e-01), 
													new Complex(-1.37006783055e+00, 4.10249717494e-01), 
													new Complex(-9.95208764350e-01, 1.25710573945e+00), 
													new Complex(-1.50231627145e+00, 0.00000000000e+00), 
													new Complex(-1.38087732586e+00, 7.17909587627e-01), 
													new Complex(-9.57676548563e-01, 1.47112432073e+00), 
													new Complex(-1.57149040362e+00, 3.20896374221e-01), 
													new Complex(-1.38185809760e+00, 9.71471890712e-01), 
													new Complex(-9.30656522947e-01, 1.66186326894e+00), 
													new Complex(-1.68436817927e+00, 0.00000000000e+00), 
													new Complex(-1.61203876622e+00, 5.89244506931e-01), 
													new Complex(-1.37890321680e+00, 1.19156677780e+00), 
													new Complex(-9.09867780623e-01, 1.83645135304e+00), 
													new Complex(-1.75740840040e+00, 2.72867575103e-01), 
													new Complex(-1.63693941813e+00, 8.22795625139e-01), 
													new Complex(-1.37384121764e+00, 1.38835657588e+00), 
													new Complex(-8.92869718847e-01, 1.99832584364e+00), 
													new Complex(-1.85660050123e+00, 0.00000000000e+00), 
													new Complex(-1.80717053496e+00, 5.12383730575e-01), 
													new Complex(-1.65239648458e+00, 1.03138956698e+00), 
													new Complex(-1.36758830979e+00, 1.56773371224e+00), 
													new Complex(-8.78399276161e-01, 2.14980052431e+00), 
													new Complex(-1.92761969145e+00, 2.41623471082e-01), 
													new Complex(-1.84219624443e+00, 7.27257597722e-01), 
													new Complex(-1.66181024140e+00, 1.22110021857e+00), 
													new Complex(-1.36069227838e+00, 1.73350574267e+00), 
													new Complex(-8.65756901707e-01, 2.29260483098e+00)
												};
		#endregion

		private bool CalculateLowPass(double raw_alpha1, double raw_alpha2) {
			_sPlaneCoeffs._numberOfPoles = 0;

			int i;
			// Start of this order's group. An odd order takes its real entry first, then each pair
			// adds an entry and the value ! gives for it. Order 4 therefore reads entries 4 and 5
			// and yields four poles.
			int pindex = (Order * Order) / 4;
			if ((Order & 0x1) > 0) {
				ChoosePole(BesselPoles[pindex++]);
			}
			for (i = 0; i < Order / 2; i++) {
				ChoosePole(BesselPoles[pindex]);
				ChoosePole(!BesselPoles[pindex]);
				pindex++;
			}
			// Prewarps the cutoff so that sf equals 2·tan(π·alpha). For example, 1000 Hz at 8000
			// Hz gives alpha 0.125 and sf ≈ 0.828.
			double warped_alpha1 = (Math.Tan(Math.PI * raw_alpha1) / Math.PI);
			double warped_alpha2 = (Math.Tan(Math.PI * raw_alpha2) / Math.PI);
			double sf = ((2.0 * Math.PI) * warped_alpha1);
			for (i = 0; i < _sPlaneCoeffs._numberOfPoles; i++) {
				_sPlaneCoeffs._poles[i] = _sPlaneCoeffs._poles[i] * sf;
			}
			_sPlaneCoeffs._numberOfZeros = 0;
			_zPlaneCoeffs._numberOfPoles = _sPlaneCoeffs._numberOfPoles;
			_zPlaneCoeffs._numberOfZeros = _sPlaneCoeffs._numberOfZeros;
			for (i = 0; i < _zPlaneCoeffs._numberOfPoles; i++) {
				_zPlaneCoeffs._poles[i] = Complex.Blt(_sPlaneCoeffs._poles[i]);
			}
			for (i = 0; i < _zPlaneCoeffs._numberOfZeros; i++) {
				_zPlaneCoeffs._zeros[i] = Complex.Blt(_sPlaneCoeffs._zeros[i]);
			}
			// Every zero is placed at z = −1, one per pole, so Numerator ends up as long as
			// Denumerator.
			while (_zPlaneCoeffs._numberOfZeros < _zPlaneCoeffs._numberOfPoles) {
				_zPlaneCoeffs._zeros[_zPlaneCoeffs._numberOfZeros++] = -1.0;
			}
			return true;
		}
		private bool CalcualetHighPass(double raw_alpha1, double raw_alpha2) {
			_sPlaneCoeffs._numberOfPoles = 0;
			int i;
			int pindex = (Order * Order) / 4;
			if ((Order & 0x1) > 0) {
				ChoosePole(BesselPoles[pindex++]);
			}
			for (i = 0; i < Order / 2; i++) {
				ChoosePole(BesselPoles[pindex]);
				ChoosePole(!BesselPoles[pindex]);
				pindex++;
			}
			double warped_alpha1 = (Math.Tan(Math.PI * raw_alpha1) / Math.PI);
			double warped_alpha2 = (Math.Tan(Math.PI * raw_alpha2) / Math.PI);
			double sf = ((2.0 * Math.PI) * warped_alpha1);
			for (i = 0; i < _sPlaneCoeffs._numberOfPoles; i++) {
				// Dividing sf by each pole, instead of multiplying as the low-pass step does,
				// gives the high-pass mapping. Each s-plane zero is then set to 0, and the zero
				// count is set to the pole count.
				_sPlaneCoeffs._poles[i] = sf / _sPlaneCoeffs._poles[i];
			}
			for (i = 0; i < _sPlaneCoeffs._numberOfPoles; i++) {
				_sPlaneCoeffs._zeros[i] = new Complex(0.0);
			}
			_sPlaneCoeffs._numberOfZeros = _sPlaneCoeffs._numberOfPoles;
			_zPlaneCoeffs._numberOfPoles = _sPlaneCoeffs._numberOfPoles;
			_zPlaneCoeffs._numberOfZeros = _sPlaneCoeffs._numberOfZeros;
			for (i = 0; i < _zPlaneCoeffs._numberOfPoles; i++) {
				_zPlaneCoeffs._poles[i] = Complex.Blt(_sPlaneCoeffs._poles[i]);
			}
			for (i = 0; i < _zPlaneCoeffs._numberOfZeros; i++) {
				Complex cTemp = Complex.Blt(_sPlaneCoeffs._zeros[i]);
				_zPlaneCoeffs._zeros[i] = cTemp;
			}
			// Adds nothing here, since the zero count already equals the pole count.
			while (_zPlaneCoeffs._numberOfZeros < _zPlaneCoeffs._numberOfPoles) {
				_zPlaneCoeffs._zeros[_zPlaneCoeffs._numberOfZeros++] = -1.0;
			}
			return true;
		}

		/// <summary>
		/// Appends z only when its real part is negative and the low bit of _polemask is set. A
		/// pole with a non-negative real part is skipped without shifting the mask.
		/// </summary>
		private void ChoosePole(Complex z) {
			if (z.Real < 0.0) {
				if ((_polemask & 1) > 0) {
					_sPlaneCoeffs._poles[_sPlaneCoeffs._numberOfPoles++] = z;
				}
				_polemask >>= 1;
			}
		}

	}
}
