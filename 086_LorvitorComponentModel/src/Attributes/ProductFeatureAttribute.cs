/*
 * Assembly-level attribute that carries one Features value, set once through its constructor and
 * exposed read-only through the Features property.
 */
using System;

namespace Lorvitor.ComponentModel.Attributes
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ProductFeatureAttribute : Attribute
    {
        private Features _features;

        public Features Features => _features;

        public ProductFeatureAttribute(Features features)
        {
            _features = features;
        }
    }
}
