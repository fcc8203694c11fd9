/*
 * Describes the bins of a data file: each EVRALIXBin holds a mask, a data type and a unit, and
 * EVRALIXBins keeps them in insertion order. The internal Add overload builds a bin from raw
 * header values and appends it, so bins are created only inside this assembly while callers read
 * them by index or enumeration.
 */
using System;
using System.Collections;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.EVRALIXFileFormat;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
	public class EVRALIXBin
	{
		private uint binMask;
		
		private string binDataType;
		
		private string binUnits;
		
		private double scalingFactor;
		
		internal EVRALIXBin(uint mask, string dataType, string units)
		{
			binMask = mask;
			binDataType = dataType;
			// The raw units text is split by SIUnit.Parse: its scale factor is kept apart from the
			// unit string, so Units gives the unit and UnitScalingFactor the multiplier.
			SIUnit sIUnit = SIUnit.Parse(units);
			scalingFactor = sIUnit.ScaleFactor;
			binUnits = sIUnit.Unit;
		}
		
		public uint Mask => binMask;
		
		public string DataType
		{
			get
			{
				return binDataType;
			}
			set
			{
				binDataType = value;
			}
		}
		
		public string Units => binUnits;
		
		public double UnitScalingFactor => scalingFactor;
	}
	
	/// <summary>
	/// Ordered list of bins; the indexer casts, so only EVRALIXBin items may be added.
	/// </summary>
	public class EVRALIXBins : ICollection, IEnumerable
	{
		private ArrayList bins;
		
		public EVRALIXBins()
		{
			bins = new ArrayList();
		}
		
		public EVRALIXBin this[int index] => (EVRALIXBin)bins[index];
		
		internal EVRALIXBin Add(uint mask, string dataType, string units)
		{
			EVRALIXBin evraLixBin = new EVRALIXBin(mask, dataType, units);
			Add(evraLixBin);
			return evraLixBin;
		}
		
		internal void Add(EVRALIXBin evralixBin)
		{
			bins.Add(evralixBin);
		}
		
		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return bins.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return bins.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			bins.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return bins.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return bins.GetEnumerator();
		}

		#endregion
	}
}
