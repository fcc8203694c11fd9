using System;

namespace BraneRix.ComponentModel
{
    /// <summary>Marks a class as a component; IsConfigurable says whether its properties may be set from configuration.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentAttribute : Attribute
    {
        public bool IsConfigurable { get; set; }
    }

    /// <summary>Marks a configurable property of a component, under Name (the property's own name when not given).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
