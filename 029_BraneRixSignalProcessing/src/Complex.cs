using System;

namespace BraneRix.SignalProcessing
{
	/// <summary>Represents a complex number (for signal transmission purposes).</summary>
	public struct Complex : IComparable, IComparable<Complex>
	{
		#region Fields

		/// <summary>The real part of a complex number.</summary>
		private double _real;

		/// <summary>The imaginary part of a complex number.</summary>
		private double _imag;

		#endregion

		#region Constructors

		
		/// <summary>
		/// Builds a purely real number, with the imaginary part zero.
		/// </summary>
		public Complex(double real)
		{
			_real = real;
			_imag = 0;
		}

		/// <summary>Generates a complex number given two numbers:
		/// i.e., z := a + bi
		/// </summary>
		/// <param name="real">Represents the value of "a" in z := a + bi</param>
		/// <param name="imag">Represents the "b" in z := a + bi</param>
		public Complex(double real, double imag)
		{
			_real = real;
			_imag = imag;
		}

		/// <summary>Constructor to make a copy of a given complex number.</summary>
		/// <param name="complex">Instance of Complex to make a copy of.</param>
		public Complex(Complex complex)
		{
			_real = complex._real;
			_imag = complex._imag;
		}

		#endregion

		#region Properties

		/// <summary>Gets or sets the real part of the complex number.</summary>
		public double Real
		{
			get { return _real; }
			set { _real = value; }
		}

		/// <summary>Gets or sets the imaginary part of the complex number.</summary>
		public double Imag
		{
			get { return _imag; }
			set { _imag = value; }
		}

		/// <summary>Gets the length of the complex number (from the origin).</summary>
		/// <returns>The length of the complex number.</returns>
		public double Length
		{
			// Magnitude: for 3+4i this is 5.
			get { return Math.Sqrt(Math.Pow(_real, 2.0) + Math.Pow(_imag, 2.0)); }
		}

		#endregion

		#region Methods

		/// <summary>The (string) representation of a complex number. For example z := a + bi.</summary>
		public override string ToString()
		{
			string opString = "+";
			if (_imag < 0.0) opString = "-";

			// The sign is put in separately from the absolute imaginary value, so 1-2i prints as
			// 1-2i and not 1+-2i.
			return (_real + opString + (Math.Abs(_imag)) + "i");
		}

		#endregion

		#region Converters
		
		public static implicit operator Complex(double val)
		{
			return new Complex(val, 0);
		}

		#endregion

		#region Explicit convertions

		/// <summary>Specifies explicit convertion from Complex type to double.
		/// This convertion do not support complex (only real part of complex number are taken for convertation.
		/// Example:
		///			Complex complex = new Complex(1.1, -1);
		///			double d = (double)complex; // d == 1.1;
		/// </summary>
		/// <param name="complex"></param>
		public static explicit operator double(Complex complex)
		{
			return complex.Real;
		}

		#endregion
		#region Operators

		/// <summary>Determines if the real and imaginary parts of a given complex number are equal.</summary>
		public static bool operator ==(Complex complex1, Complex complex2)
		{
			// Exact floating-point comparison with no tolerance; NaN parts make values unequal,
			// and 0 and -0 compare equal.
			return complex1._real == complex2._real && complex1._imag == complex2._imag;
		}

		/// <summary>Determines if the real and imaginary parts of a given complex number are NOT equal.</summary>
		public static bool operator !=(Complex complex1, Complex complex2)
		{
			return complex1._real != complex2._real || complex1._imag != complex2._imag;
		}

		/// <summary>Implements complex addition.</summary>    
		public static Complex operator +(Complex complex1, Complex complex2)
		{
			return new Complex(complex1._real + complex2._real,
							   complex1._imag + complex2._imag);
		}

		/// <summary>Implements complex addition.</summary>    
		public static Complex operator +(Complex complex, double val)
		{
			return new Complex(complex._real + val,
							   complex._imag);
		}

		/// <summary>Implements complex addition.</summary>    
		public static Complex operator +(double val, Complex complex)
		{
			return new Complex(complex._real + val,
							   complex._imag);
		}

		/// <summary>Implements revert complex number.</summary>
		public static Complex operator -(Complex complex)
		{
			return new Complex(-complex._real, -complex._imag);
		}

		/// <summary>Implements complex subtraction.</summary>
		public static Complex operator -(Complex complex1, Complex complex2)
		{
			return new Complex(complex1._real - complex2._real,
							   complex1._imag - complex2._imag);
		}


		/// <summary>Implements complex subtraction.</summary>    
		public static Complex operator -(Complex complex, double val)
		{
			return new Complex(complex._real - val,
							   complex._imag);
		}

		/// <summary>Implements complex subtraction.</summary>    
		public static Complex operator -(double val, Complex complex)
		{
			return new Complex(val - complex._real,
							   -complex._imag);
		}

		/// <summary>Implements complex multiplication.</summary>
		public static Complex operator *(Complex complex1, Complex complex2)
		{
			return new Complex(complex1._real * complex2._real - complex1._imag * complex2._imag,
							   complex1._real * complex2._imag + complex1._imag * complex2._real);
		}

		/// <summary>Implements complex multiplication by real number.</summary>    
		public static Complex operator *(Complex complex, double val)
		{
			return new Complex(complex._real * val,
							   complex._imag * val);
		}

		/// <summary>Implements complex multiplication by real number.</summary>    
		public static Complex operator *(double val, Complex complex)
		{
			return new Complex(val * complex._real,
							   val * complex._imag);
		}

		/// <summary>Implements complex division.</summary>
		public static Complex operator /(Complex complex1, Complex complex2)
		{
			// Multiplies by the conjugate over |z2|²: (1+2i)/(3+4i) gives (11+2i)/25 = 0.44+0.08i.
			// A zero divisor gives NaN or infinite parts rather than an exception.
			double den = complex2._real * complex2._real + complex2._imag * complex2._imag;
			return new Complex((complex1._real * complex2._real + complex1._imag * complex2._imag) / den,
							   (complex1._imag * complex2._real - complex1._real * complex2._imag) / den);
		}

		/// <summary>Implements complex division by real number.</summary>
		public static Complex operator /(Complex complex, double val)
		{
			return new Complex(complex._real / val,
							   complex._imag / val);
		}

		/// <summary>Implements complex division by real number.</summary>
		public static Complex operator /(double val, Complex complex)
		{
			// Computes val times the reciprocal conj(z)/|z|²; 1/(0+2i) gives 0-0.5i.
			double den = complex._real * complex._real + complex._imag * complex._imag;
			return new Complex(val * complex._real / den,
							   -val * complex._imag / den);
		}

		/// <summary>
		/// Return complex conjugate value for given complex value.
		/// z = a + bi
		/// !z = a - bi 
		/// </summary>
		public static Complex operator !(Complex complex)
		{
			return new Complex(complex._real, -complex._imag);
		}

		#region Exponentiation

		/// <summary>
		/// Возводит комплексное число в степень.
		/// </summary>
		/// <param name="power">Возводимое значение.</param>
		public static Complex operator ^(Complex complex, double power)
		{
			// Power via exp(p·log z); the result follows whatever branch Maths.Log returns.
			return Maths.Exp(power * (Maths.Log(complex)));
		}

		/// <summary>
		/// Возводит комплексное число в комплексную степень.
		/// </summary>
		/// <param name="power">Возводимое значение.</param>
		public static Complex operator ^(Complex complex, Complex power)
		{
			return Maths.Exp(power * (Maths.Log(complex)));
		}

		#endregion

		#endregion
		#region Public static properties
		#region Suggested Complex constants

		/// <summary>Get the imaginary number (where Sqrt(-1) is equal to 0, 1i).</summary>
		public static Complex I
		{
			get { return new Complex(0, 1); }
		}

		/// <summary>Gets a complex zero.</summary>
		public static Complex Empty
		{
			get { return new Complex(0, 0); }
		}

		#endregion

		#endregion
		#region Public static methods

		/// <summary>	
		/// Bilinear transform from analog to digital filter: p = 2(1 - z^-1)/(1 + z^-1).
		/// </summary>
		public static Complex Blt(Complex val)
		{
			// Computes (2+s)/(2-s); s = 2 makes the divisor zero.
			return (2 + val) / (2 - val);
		}

		/// <summary>Calculates Exp(theta) function
		/// Exp(i*theta) = Cos(theta) + i*Sin(theta)
		/// </summary>
		public static Complex Exp(double theta)
		{
			// A point on the unit circle: theta = π/2 gives about 0+1i.
			return new Complex(Math.Cos(theta), Math.Sin(theta));
		}

		#endregion

		#region IComparable<Complex> Members

		/// <summary>
		/// Orders by magnitude only, so distinct values such as 1 and i compare as equal, unlike
		/// Equals. A non-Complex argument throws on the cast.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			var other = (Complex)obj;
			if (other.Length == Length)
			{
				return 0;
			}
			return (other.Length > Length) ? -1 : 1;
		}

		int IComparable<Complex>.CompareTo(Complex other)
		{
			if (other.Length == Length)
			{
				return 0;
			}
			return (other.Length > Length) ? -1 : 1;
		}

		public bool Equals(Complex obj)
		{
			return obj._real == _real && obj._imag == _imag;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(Complex)) return false;
			return Equals((Complex)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Unchecked lets the multiply wrap instead of throwing; 397 mixes the parts so
				// swapped real and imaginary parts hash differently.
				return (_real.GetHashCode() * 397) ^ _imag.GetHashCode();
			}
		}
		#endregion
	}
}
