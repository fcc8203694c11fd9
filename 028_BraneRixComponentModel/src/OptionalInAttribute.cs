/*
 * An assembly-level attribute that records a Products value and exposes it read-only through the
 * Products property.
 */
using System;

namespace BraneRix.ComponentModel
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public class OptionalInAttribute : Attribute
	{
		#region Construction
		public OptionalInAttribute(Products products)
		{
			_products = products;
		}
		#endregion

		#region Properties
		public Products Products
		{
			get { return _products; }
		}
		#endregion

		#region Private Members

		private Products _products;

		#endregion
	}
}
