/*
 * Assembly-level attribute that stores a single Products value, read back through the Products
 * property.
 */
using System;
using BraneRix.ComponentModel.Extensions;

namespace BraneRix.ComponentModel
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public class ExcludeFromAttribute : Attribute
	{
		private Products _products;

		public ExcludeFromAttribute(Products products)
		{
			_products = products;
		}

		public Products Products
		{
			get { return _products; }
		}
	}
}
