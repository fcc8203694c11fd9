namespace BraneRix.Licensing
{
    /// <summary>
    /// XML names of a licence's allowed-assemblies section, as AllowedAssemblies writes and reads
    /// it. They are the licence schema's names (<see cref="Schema.Xml"/>) under the names the
    /// callers use.
    /// </summary>
    internal static class AllowedAssemblyLicense
    {
        internal const string AllowedAssemblies = Schema.Xml.Assemblies;
        internal const string AllowAllAssemblies = Schema.Xml.AllowAll;
        internal const string Assembly = Schema.Xml.Assembly;
        internal const string ID = Schema.Xml.ID;
        internal const string ItemName = Schema.Xml.Name;
        internal const string ItemValue = Schema.Xml.Value;
        internal const string AssemblyProperties = Schema.Xml.Properties;
        internal const string AssemblyProperty = Schema.Xml.Property;
    }
}
