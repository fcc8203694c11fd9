/*
 * Holds a vector of complex coefficients and treats it as a polynomial whose index is the power,
 * with operators for addition, subtraction, scaling and multiplication that each return a new
 * instance. Binary polynomial operators size the result to the longer operand, or to the sum of
 * lengths minus one for products, and treat missing coefficients as zero. Constructors taking an
 * array or another polygon keep that array rather than copying it, so only Clone gives independent
 * storage.
 */
using System;
using System.Collections;

namespace BraneRix.SignalProcessing
{
	public class ComplexPolygon : ICloneable, ICollection
	{
		readonly Complex[] _vector;

		#region .ctors

		public ComplexPolygon()
		{
			_vector = new Complex[0];
		}

		public ComplexPolygon(int size)
		{
			_vector = new Complex[size];
		}

		public ComplexPolygon(int size, double defaultValue)
		{
			_vector = new Complex[size];
			for (int i = 0; i < size; i++)
			{
				// Array elements of a struct type are variables, so setting Real and Imag here
				// changes the stored element in place.
				_vector[i].Real = defaultValue;
				_vector[i].Imag = 0;
			}
		}

		public ComplexPolygon(int size, Complex defaultValue)
		{
			_vector = new Complex[size];
			for (int i = 0; i < size; i++)
			{
				_vector[i] = defaultValue;
			}
		}

		public ComplexPolygon(double[] real)
		{
			_vector = new Complex[real.Length];
			for (int i = 0; i < real.Length; i++)
			{
				_vector[i].Real = real[i];
				_vector[i].Imag = 0;
			}
		}

		public ComplexPolygon(double[] real, double[] imag)
		{
			// Parts are paired by index, so the lengths must match; otherwise nothing is
			// allocated.
			if (real.Length != imag.Length)
				throw new ArgumentException("Input arrays not of the same length.");

			_vector = new Complex[real.Length];
			for (int i = 0; i < real.Length; i++)
			{
				_vector[i].Real = real[i];
				_vector[i].Imag = imag[i];
			}
		}

		public ComplexPolygon(float[] real)
		{
			_vector = new Complex[real.Length];
			for (int i = 0; i < real.Length; i++)
			{
				_vector[i].Real = real[i];
				_vector[i].Imag = 0;
			}
		}

		public ComplexPolygon(float[] real, float[] imag)
		{
			if (real.Length != imag.Length)
				throw new ArgumentException("Input arrays not of the same length.");

			_vector = new Complex[real.Length];
			for (int i = 0; i < real.Length; i++)
			{
				_vector[i].Real = real[i];
				_vector[i].Imag = imag[i];
			}
		}


		public ComplexPolygon(Complex[] polygon)
		{
			// Stores the caller's array directly; changes through either side are visible to the
			// other.
			_vector = polygon;
		}

		public ComplexPolygon(ComplexPolygon polygon)
		{
			// Shares the source polygon's array instead of copying it.
			_vector = polygon.Vector;
		}

		#endregion
		#region Static methods


		/// <summary>
		/// Copies the polygon into a new one of newsize filled with fillvalue; newsize must be at
		/// least polygon.Length, since every source coefficient is copied. Resizing [1, 2] to 4
		/// with zero gives [1, 2, 0, 0].
		/// </summary>
		public static ComplexPolygon Resize(ComplexPolygon polygon, int newsize, Complex fillvalue)
		{
			var newpoly = new ComplexPolygon(newsize, fillvalue);
			for (int i = 0; i < polygon.Length; i++)
			{
				newpoly[i] = polygon[i];
			}
			return newpoly;
		}

		#endregion


		#region Base members

		public override string ToString()
		{
			return _vector.ToString();
		}

		#endregion
		#region Properties

		internal Complex[] Vector
		{
			get { return _vector; }
		}

		public int Length
		{
			get { return _vector.GetLength(0); }
		}

		#endregion
		#region Indexed properties

		public Complex this[int index]
		{
			get { return _vector[index]; }
			set { _vector[index] = value; }
		}

		#endregion

		#region Rank
		/// <summary>
		/// Always 1, as the coefficients form a one-dimensional array.
		/// </summary>
		public int Rank
		{
			get { return 1; }
		}

		#endregion

		#region Converters

		public static implicit operator ComplexPolygon(Complex[] data)
		{
			return new ComplexPolygon(data);
		}

		/// <summary>
		/// Returns the internal array, not a copy.
		/// </summary>
		public static implicit operator Complex[] (ComplexPolygon vector)
		{
			return vector.Vector;
		}
		#endregion

		#region Operators

		/// <summary>Определяет, равны ли два полинома.</summary>
		public static bool operator ==(ComplexPolygon poly1, ComplexPolygon poly2)
		{
			// Polygons of different length are unequal even if the extra coefficients are zero.
			if (poly1.Length != poly2.Length)
				return false;
			Complex[] p1 = poly1.Vector, p2 = poly2.Vector;
			for (int i = 0; i < poly1.Length; i++)
			{
				if (p1[i] != p2[i]) return false;
			}

			return true;
		}

		/// <summary>Определяет, НЕ равны ли два полинома.</summary>
		public static bool operator !=(ComplexPolygon poly1, ComplexPolygon poly2)
		{
			return !(poly1 == poly2);
		}

		/// <summary>Реализует операцию '+' для двух полиномов</summary>    
		public static ComplexPolygon operator +(ComplexPolygon poly1, ComplexPolygon poly2)
		{
			// Result length is that of the longer operand; the shorter one's absent coefficients
			// act as zero, so [1, 2, 3] + [4, 5] gives [5, 7, 3].
			var newpoly = new ComplexPolygon(Math.Max(poly1.Length, poly2.Length));
			//копируем первый полином
			for (int i = 0; i < poly1.Length; i++)
			{
				newpoly[i] = poly1[i];
			}
			//добавляем второй полином
			for (int i = 0; i < poly2.Length; i++)
			{
				newpoly[i] += poly2[i];
			}


			return newpoly;
		}

		/// <summary>Додает число к каждому коэффициенту полинома.</summary>    
		public static ComplexPolygon operator +(ComplexPolygon poly, double val)
		{
			var newpoly = new ComplexPolygon(poly.Length);
			for (int i = 0; i < poly.Length; i++)
			{
				// Adds val to every coefficient, not only the constant term.
				newpoly[i] = poly[i] + val;
			}
			return newpoly;
		}
		/// <summary>Додает число к каждому коэффициенту полинома.</summary>    
		public static ComplexPolygon operator +(double val, ComplexPolygon poly)
		{
			return poly + val;
		}

		/// <summary>Выполняет операцию вычитания двух полиномов.</summary>
		public static ComplexPolygon operator -(ComplexPolygon poly1, ComplexPolygon poly2)
		{
			var newpoly = new ComplexPolygon(Math.Max(poly1.Length, poly2.Length));
			//копируем первый полином
			for (int i = 0; i < poly1.Length; i++)
			{
				newpoly[i] = poly1[i];
			}
			//вычитаем второй полином
			for (int i = 0; i < poly2.Length; i++)
			{
				// Subtracts index by index; [1, 2] - [0, 1, 4] gives [1, 1, -4].
				newpoly[i] -= poly2[i];
			}
			return newpoly;
		}
		/// <summary>Вычитает число из каждого коэффициента полинома.</summary>
		public static ComplexPolygon operator -(ComplexPolygon poly, double val)
		{
			var newpoly = new ComplexPolygon(poly.Length);
			for (int i = 0; i < poly.Length; i++)
			{
				newpoly[i] = poly[i] - val;
			}
			return newpoly;
		}
		/// <summary>Вычитает каждый коэффициент полинома из числа.</summary>    
		public static ComplexPolygon operator -(double val, ComplexPolygon poly)
		{
			// Negates every coefficient and then adds val, so 5 - [1, 2] gives [4, 3].
			return (-poly) + val;
		}

		/// <summary>Возвращает полином с противоположными коэффициентами.
		///  Реализует унарный минус
		/// </summary>
		public static ComplexPolygon operator -(ComplexPolygon poly)
		{
			var newpoly = new ComplexPolygon(poly.Length);
			for (int i = 0; i < poly.Length; i++)
			{
				newpoly[i] = -poly[i];
			}

			return newpoly;
		}

		/// <summary>Реализует операцию '*' для двух полиномов</summary>
		public static ComplexPolygon operator *(ComplexPolygon poly1, ComplexPolygon poly2)
		{
			// The product has length n + m - 1; both operands are zero-padded to it so the inner
			// loop can read any index up to i.
			var newpoly = new ComplexPolygon(poly1.Length + poly2.Length - 1, Complex.Empty);
			ComplexPolygon poly1Resized = Resize(poly1, newpoly.Length, Complex.Empty),
				poly2Resized = Resize(poly2, newpoly.Length, Complex.Empty);
			for (int i = 0; i < newpoly.Length; i++)
			{
				for (int j = 0; j <= i; j++)
				{
					// Convolution: coefficient i sums the products whose indices add to i. For [1,
					// 2] * [3, 1], index 0 is 3, index 1 is 1*1 + 2*3 = 7 and index 2 is 2*1 = 2,
					// giving [3, 7, 2].
					newpoly[i] += poly1Resized[j] * poly2Resized[i - j];
				}
			}
			return newpoly;
		}

		public static ComplexPolygon operator *(ComplexPolygon poly, double val)
		{
			var newpoly = new ComplexPolygon(poly.Length);
			for (int i = 0; i < poly.Length; i++)
			{
				newpoly[i] = poly[i] * val;
			}
			return newpoly;
		}

		public static ComplexPolygon operator *(double val, ComplexPolygon poly)
		{
			return poly * val;
		}

		public static ComplexPolygon operator /(ComplexPolygon poly, double val)
		{
			var newpoly = new ComplexPolygon(poly.Length);
			for (int i = 0; i < poly.Length; i++)
			{
				// Divides both the real and imaginary part of each coefficient by val.
				newpoly[i] = poly[i] / val;
			}
			return newpoly;
		}
		#endregion


		#region ICloneable Members

		public object Clone()
		{
			// Complex is a struct, so cloning the array copies every coefficient value, giving
			// storage independent of this instance.
			return new ComplexPolygon((Complex[])_vector.Clone());
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get { return _vector.IsSynchronized; }
		}

		int ICollection.Count
		{
			get { return _vector.Length; }
		}

		public void CopyTo(Array array, int index)
		{
			_vector.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return _vector.SyncRoot; }
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			// Yields the coefficients boxed, lowest power first.
			return _vector.GetEnumerator();
		}

		#endregion


		#region IEquatable<ComplexPolygon> Members

		public bool Equals(ComplexPolygon obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// object.Equals on arrays compares references, so this is true only when both share
			// one array, unlike ==, which compares coefficients.
			return Equals(obj._vector, _vector);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof(ComplexPolygon)) return false;
			return Equals((ComplexPolygon)obj);
		}

		public override int GetHashCode()
		{
			// Based on the array reference, matching Equals.
			return _vector != null ? _vector.GetHashCode() : 0;
		}
		#endregion

	}
}
