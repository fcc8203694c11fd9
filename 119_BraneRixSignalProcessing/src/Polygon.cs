using System;
using System.Collections;

using Operator = SignalProcessingIpp.Operator;
using Conversion = SignalProcessingIpp.Conversion;

namespace BraneRix.SignalProcessing
{
   /// <summary>
   /// Represents a polygon of double precision values with 0-based indexing. This is the
   /// same as calling
   /// <code>
   /// double[]
   /// </code>
   /// in C# or
   /// <code>Double()</code>
   /// in VB.Net.
   /// </summary>
   /// <seealso cref="T:BraneRix.SignalProcessing.SignalProcessingCollection" />
   /// <seealso cref="T:BraneRix.SignalProcessing.ImplicitRectangular" />
   public class Polygon : ICloneable, ICollection
   {
      /// <summary>
      /// The backing array. Several constructors and operators share it by reference rather than
      /// copying it.
      /// </summary>
      private double[] _vector;
      /// <summary>
      /// Initialize an instance of a Polygon.
      /// </summary>
      public Polygon()
      {
         _vector = new double[0];
      }

      /// <summary>
      /// Initialize an instance of a Polygon with a given size.
      /// </summary>
      /// <param name="size">The size of the Polygon to create</param>
      public Polygon(int size)
      {
         _vector = new double[size];
      }

      /// <summary>
      /// Initialize an instance of a Polygon with a given size and value. All elements in the
      /// ImplicitRectangular will have the same value.
      /// </summary>
      /// <param name="size">The size of the Polygon to create</param>
      /// <param name="defaultValue">The value to initialize each element in the new instance</param>
      public Polygon(int size, double defaultValue)
      {
         _vector = new double[size];
         Operator.Set(defaultValue, ref _vector);
      }

      /// <summary>
      /// Initialize an instance of a Polygon with a given array of double.
      /// </summary>
      /// <param name="polygon">The array to use to initialize the new instance</param>
      public Polygon(double[] polygon)
      {
         // Wraps the given array without copying, so later changes to either one are visible in
         // both.
         _vector = polygon;
      }

      /// <summary>
      /// Initialize an instance of a Polygon with a given array of float.
      /// </summary>
      /// <param name="polygon">The array to use to initialize the new instance</param>
      /// <exception cref="T:System.ArgumentNullException">
      /// <paramref name="polygon">polygon</paramref> is a null reference (Nothing in Visual Basic).
      /// </exception>
      public Polygon(float[] polygon)
      {
         _vector = Conversion.Convert(polygon);
      }

      /// <summary>
      /// Initialize an instance of a Polygon with a given Polygon.
      /// </summary>
      /// <param name="polygon">The polygon to use to initialize the new instance</param>
      public Polygon(Polygon polygon)
      {
         // Shares the other Polygon's array rather than copying it; use Clone for an independent
         // copy.
         _vector = polygon.GetVector();
      }

      /// <summary>
      /// Hashing and Equals stay reference-based, while == compares element by element, so the two
      /// can disagree.
      /// </summary>
      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      public override bool Equals(object obj)
      {
         return base.Equals(obj);
      }

      public override string ToString()
      {
         // Returns the array's type name, not its values.
         return this._vector.ToString();
      }

      ///<summary>
      ///Retrieve the underlying array for when direct access to the variable is
      ///required.
      ///</summary>
      internal double[] GetVector()
      {
         return _vector;
      }


      /// <summary>
      /// Get the number of elements in the array
      /// </summary>
      public int Length
      {
         get
         {
            // Throws if the instance was built around a null array.
            return _vector.GetLength(0);
         }
      }

      /// <summary>
      /// Retrieves the value at the given index in the array.
      /// Also assigns a value to the given index
      /// </summary>
      /// <param name="index">
      /// A value to index into the array
      /// </param>
      public double this[int index]
      {
         get
         {
            return _vector[index];
         }
         set
         {
            _vector[index] = value;
         }
      }

      /// <summary>
      /// Get the rank (i.e. dimension) of the array
      /// </summary>
      public int Rank
      {
         get
         {
            return 1;
         }
      }



      ///<summary>
      ///Perform a casting of the type double[] to Polygon
      ///</summary>
      ///<param name="data">
      ///</param>
      public static explicit operator Polygon(double[] data)
      {
         return new Polygon(data);
      }

      ///<summary>
      ///Perform a casting of the type Polygon to double[]
      ///</summary>
      ///<param name="vector">
      ///</param>
      public static implicit operator double[] (Polygon vector)
      {
         // Hands out the internal array itself, so writing to the result changes this Polygon.
         return vector.GetVector();
      }

      ///<summary>
      ///Perform a casting of the type float[] to Polygon
      ///</summary>
      ///<param name="data">
      ///</param>
      public static implicit operator Polygon(float[] data)
      {
         return new Polygon(data);
      }

      ///<summary>
      ///Perform a casting of the type Polygon to float[]
      ///</summary>
      ///<param name="vector">
      ///</param>
      public static explicit operator float[] (Polygon vector)
      {
         return Conversion.Convert(vector.GetVector());
      }



      ///<summary>
      ///Check if two Polygon variables are equal.
      ///</summary>
      ///<param name="poly1">
      ///The first of the two Polygon to compare to.
      ///</param>
      ///<param name="poly2">
      ///The second of the two Polygon to compare to.
      ///</param>
      public static bool operator ==(Polygon poly1, Polygon poly2)
      {
         // Both operands must be non-null; a null reference throws rather than comparing. Equal
         // lengths and exactly equal elements count as equal, so NaN elements never compare equal.
         if (poly1.Length != poly2.Length)
         {
            return false;
         }
         else
         {
            double[] array1 = poly1.GetVector();
            double[] array2 = poly2.GetVector();
            for (int index = 0; index < poly1.Length; index++)
            {
               if (array1[index] != array2[index])
               {
                  return false;
               }
            }
         }

         return true;
      }

      ///<summary>
      ///Check two IePolygonable for inequality.
      ///</summary>
      ///<param name="poly1">
      ///The first of the two Polygon to compare to.
      ///</param>
      ///<param name="poly2">
      ///The second of the two Polygon to compare to.
      ///</param>
      public static bool operator !=(Polygon poly1, Polygon poly2)
      {
         return !(poly1 == poly2);
      }

      ///<param name="poly1">
      ///The Polygon to add to.
      ///</param>
      ///<param name="poly2">
      ///The Polygon to add.
      ///</param>
      public static Polygon operator +(Polygon poly1, Polygon poly2)
      {
         // The result takes the longer length, and the missing tail of the shorter operand counts
         // as zero. For example, {1,2,3}+{10} gives {11,2,3}.
         Polygon temp = new Polygon(Math.Max(poly1.Length, poly2.Length));
         for (int i = 0; i < poly1.Length; i++)
         {
            temp[i] = poly1[i];
         }

         for (int i = 0; i < poly2.Length; i++)
         {
            temp[i] += poly2[i];
         }

         return temp;
      }

      ///<param name="poly">
      ///The Polygon to add to.
      ///</param>
      ///<param name="val">
      ///The value to add.
      ///</param>
      public static Polygon operator +(Polygon poly, double val)
      {
         // Operator.Add receives the internal array directly; whether it writes into that array
         // depends on the wrapper.
         return new Polygon(Operator.Add(val, poly.GetVector()));
      }

      ///<param name="val">
      ///The value to add.
      ///</param>
      ///<param name="poly">
      ///The Polygon to add to.
      ///</param>
      public static Polygon operator +(double val, Polygon poly)
      {
         return new Polygon(Operator.Add(val, poly.GetVector()));
      }

      ///<param name="poly1">
      ///The Polygon to subtract from.
      ///</param>
      ///<param name="poly2">
      ///The Polygon to subtract.
      ///</param>
      public static Polygon operator -(Polygon poly1, Polygon poly2)
      {
         // Same zero-extension as addition: {1,2,3}-{10} gives {-9,2,3}.
         Polygon temp = new Polygon(Math.Max(poly1.Length, poly2.Length));
         for (int i = 0; i < poly1.Length; i++)
         {
            temp[i] = poly1[i];
         }

         for (int i = 0; i < poly2.Length; i++)
         {
            temp[i] -= poly2[i];
         }

         return temp;
      }

      ///<param name="poly">
      ///The Polygon to subtract from.
      ///</param>
      ///<param name="val">
      ///The value to subtract.
      ///</param>
      public static Polygon operator -(Polygon poly, double val)
      {
         return new Polygon(Operator.Subtract(val, poly.GetVector()));
      }

      ///<param name="val">
      ///The value to subtract from.
      ///</param>
      ///<param name="poly">
      ///The Polygon to subtract.
      ///</param>
      public static Polygon operator -(double val, Polygon poly)
      {
         // Negates first and then subtracts -val, which yields val - poly.
         Polygon temp = -poly;
         return new Polygon(Operator.Subtract(-val, temp.GetVector()));
      }

      ///<param name="poly">
      ///The Polygon to perform negation on.
      ///</param>
      public static Polygon operator -(Polygon poly)
      {
         // Clones before multiplying, so the operand's array is not touched by the negation.
         return new Polygon(Operator.Multiply(-1d, (double[])poly.GetVector().Clone()));
      }

      ///<param name="poly">
      ///The Polygon to perform multiplication on.
      ///</param>
      ///<param name="val">
      ///The scalar to multiply with.
      ///</param>
      public static Polygon operator *(Polygon poly, double val)
      {
         return new Polygon(Operator.Multiply(val, poly.GetVector()));
      }

      ///<param name="val">
      ///The scalar to multiply with.
      ///</param>
      ///<param name="poly">
      ///The Polygon to perform multiplication on.
      ///</param>
      public static Polygon operator *(double val, Polygon poly)
      {
         return new Polygon(Operator.Multiply(val, poly.GetVector()));
      }

      ///<param name="poly">
      ///The Polygon to perform division on.
      ///</param>
      ///<param name="val">
      ///The scalar to divide with.
      ///</param>
      public static Polygon operator /(Polygon poly, double val)
      {
         return new Polygon(Operator.Divide(val, poly.GetVector()));
      }

      ///<summary>
      ///Returns a copy of the Polygon with its own copy of the values.
      ///</summary>
      public System.Object Clone()
      {
         // Copies the array, so the clone does not share storage with this instance.
         return new Polygon((double[])_vector.Clone());
      }


      /// <summary>
      /// Gets a value indicating whether access to the <see cref="T:System.Collections.ICollection"></see> is synchronized (thread safe).
      /// </summary>
      /// <returns>
      /// true if access to the <see cref="T:System.Collections.ICollection"></see> is synchronized (thread safe); otherwise, false.
      /// </returns>
      public bool IsSynchronized
      {
         get
         {
            // Delegates to the backing array, which reports false for IsSynchronized.
            return _vector.IsSynchronized;
         }
      }

      /// <summary>
      /// Gets the number of elements contained in the <see cref="T:System.Collections.ICollection"></see>.
      /// </summary>
      /// <returns>
      /// The number of elements contained in the <see cref="T:System.Collections.ICollection"></see>.
      /// </returns>
      int ICollection.Count
      {
         get
         {
            return _vector.Length;
         }
      }

      /// <summary>
      /// Copies the elements of the <see cref="T:System.Collections.ICollection"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
      /// </summary>
      /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.ICollection"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
      /// <param name="index">The zero-based index in array at which copying begins.</param>
      /// <exception cref="T:System.ArgumentNullException">array is null.</exception>
      /// <exception cref="T:System.ArgumentException">array is multidimensional.-or-The number of elements in the source <see cref="T:System.Collections.ICollection"></see> is greater than the available space from index to the end of the destination array.</exception>
      /// <exception cref="T:System.ArgumentOutOfRangeException">index is less than zero.</exception>
      /// <exception cref="T:System.ArrayTypeMismatchException">The type of the source <see cref="T:System.Collections.ICollection"></see> cannot be cast automatically to the type of the destination array.</exception>
      public void CopyTo(Array array, int index)
      {
         _vector.CopyTo(array, index);
      }

      /// <summary>
      /// Gets an object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"></see>.
      /// </summary>
      /// <returns>
      /// An object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"></see>.
      /// </returns>
      public object SyncRoot
      {
         get
         {
            return _vector.SyncRoot;
         }
      }

      /// <summary>
      /// Returns an enumerator that iterates through the collection.
      /// </summary>
      /// <returns>
      /// A <see cref="T:System.Collections.IEnumerator"></see> that can be used to iterate through the collection.
      /// </returns>
      public IEnumerator GetEnumerator()
      {
         return _vector.GetEnumerator();
      }
   }
}
