/*
 * Declares a marker attribute with no data; without AttributeUsage it can be applied to any
 * target.
 */
using System;

namespace BraneRix.Devices.MiddleWareInterface.Properties
{
	class ExcludeFromAttribute : Attribute
	{
	    public ExcludeFromAttribute()
	    {
	    }
	}
}
