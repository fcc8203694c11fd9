/*
 * Wraps a double[] and gives it arithmetic, equality and collection behaviour. The double[]
 * constructor, the Polygon constructor and the implicit double[] conversion share the array
 * instead of copying it, so writes through either side show in the other; Clone gives an
 * independent copy. Element-wise arithmetic goes to Operator, polygon products to Convolution, and
 * float conversions to Conversion.
 */
using System;
using System.Collections;

using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing {
	public  class Polygon : ICloneable, ICollection {
		#region private members

		double[] _vector;

		#endregion

		public Polygon() {
			_vector = new double[0];
		}

		public Polygon(int size) {
			_vector = new double[size];
		}

		public Polygon(int size, double defaultValue) {
			_vector = new double[size];
			Operator.Set(defaultValue, ref _vector);
		}

		/// <summary>
		/// Stores the given array itself. Polygon(Polygon) below likewise shares the other
		/// instance's array.
		/// </summary>
		public Polygon(double[] polygon) {
			_vector = polygon;
		}
		public Polygon(float[] polygon) {
			_vector = Conversion.Convert(polygon);
		}

		public Polygon(Polygon polygon) {
			_vector = polygon.Vector;
		}

		#region overrides

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Equals and GetHashCode keep the base behaviour, while == compares contents. Two distinct
		/// polygons with equal elements are therefore == but not Equals.
		/// </summary>
		public override bool Equals(object obj) {
			return base.Equals(obj);
		}

		public override string ToString() {
			return _vector.ToString();
		}
		#endregion 

		#region properties

		internal double[] Vector {
			get {return _vector;}
		}

		public int Length {
			get {return _vector.GetLength(0);}
		}

		public double this[int index] 
		{
			get {return _vector[index];}
			set {_vector[index] = value;}
		}

		public int Rank {
			get { return 1;}
		}
		#endregion

		#region operator overloads

		public static explicit operator Polygon(double[] data) {
			return new Polygon(data);
		}
	
		/// <summary>
		/// Returns the inner array itself, so writing to it changes the Polygon.
		/// </summary>
		public static implicit operator double[] (Polygon vector) {
			return vector.Vector;
		}
	
		public static implicit operator Polygon(float[] data) {
			return new Polygon(data);
		}
	
		public static explicit operator float[] (Polygon vector) {
			return Conversion.Convert(vector.Vector);
		}
	
		/// <summary>
		/// Requires equal lengths and every element pair equal under !=, so a NaN element makes two
		/// polygons unequal.
		/// </summary>
		static public bool operator ==(Polygon poly1, Polygon poly2) {
			if (poly1.Length != poly2.Length ) 
				return false;

			double[] v1 = poly1.Vector;
			double[] v2 = poly2.Vector;
			for(int i=0;i<poly1.Length;i++){
				if(v1[i] != v2[i])
					return false;
			}
			return true;
		}

		static public bool operator !=(Polygon poly1, Polygon poly2) {
			return !(poly1 == poly2);
		}

		/// <summary>
		/// The result takes the longer length, with elements aligned from index 0. For example, [1,
		/// 2, 3] + [10, 20] gives [11, 22, 3].
		/// </summary>
		static public Polygon operator +(Polygon poly1, Polygon poly2) {
			Polygon res = new Polygon(Math.Max(poly1.Length, poly2.Length));
			for(int i=0;i<poly1.Length;i++){
				res[i] = poly1[i];
			}
			for(int i=0;i<poly2.Length;i++){
				res[i] += poly2[i];
			}
			return res;
		}
	
		static public Polygon operator +(Polygon poly, double val) {
			return new Polygon(Operator.Add(val, poly.Vector));
		}

		static public Polygon operator +(double val, Polygon poly) {
			return new Polygon(Operator.Add(val, poly.Vector));
		}

		static public Polygon operator -(Polygon poly1, Polygon poly2) {
			Polygon res = new Polygon(Math.Max(poly1.Length, poly2.Length));
			for(int i=0;i<poly1.Length;i++){
				res[i] = poly1[i];
			}
			for(int i=0;i<poly2.Length;i++){
				res[i] -= poly2[i];
			}
			return res;
		}
	
		static public Polygon operator -(Polygon poly, double val) {
			return new Polygon(Operator.Subtract(val, poly.Vector));
		}

		static public Polygon operator -(double val, Polygon poly) {
			return new Polygon(Operator.Subtract(-val, (-poly).Vector));
		}

		/// <summary>
		/// Clones first so that the operand's own array is not the one passed to Operator.Multiply.
		/// </summary>
		static public Polygon operator -(Polygon poly) {
			return new Polygon(Operator.Multiply(-1, (double[])poly.Vector.Clone()));
		}

		/// <summary>
		/// Convolving two coefficient arrays multiplies the polynomials they hold; for example, [1,
		/// 1] with [1, 1] gives the coefficients of (1 + x)^2.
		/// </summary>
		static public Polygon operator *(Polygon poly1, Polygon poly2) {
			return new Polygon(Convolution.Convolute(poly1.Vector, poly2.Vector));
		}
	
		static public Polygon operator *(Polygon poly, double val) {
			return new Polygon(Operator.Multiply(val, poly.Vector));
		}

		static public Polygon operator *(double val, Polygon poly) {
			return new Polygon(Operator.Multiply(val, poly.Vector));
		}

		static public Polygon operator /(Polygon poly, double val) {
			return new Polygon(Operator.Divide(val, poly.Vector));
		}
	
		#endregion
	
		#region ICloneable Members

		public object Clone() {
			return new Polygon((double[]) _vector.Clone());
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized {
			get {
				return _vector.IsSynchronized;
			}
		}

		/// <summary>
		/// Count is reachable only through ICollection; Length gives the same number directly.
		/// </summary>
		int ICollection.Count {
			get {
				return _vector.Length;
			}
		}

		public void CopyTo(Array array, int index) {
			_vector.CopyTo(array,index);
		}

		public object SyncRoot {
			get {
				return _vector.SyncRoot;
			}
		}
		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator() {
			return _vector.GetEnumerator();
		}

		#endregion
	}
}
