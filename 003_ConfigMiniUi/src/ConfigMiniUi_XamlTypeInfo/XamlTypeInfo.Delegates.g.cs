#pragma warning disable 1591

namespace ConfigMiniUi.ConfigMiniUi_XamlTypeInfo
{
    internal delegate global::System.Object Activator();
    internal delegate void AddToCollection(global::System.Object instance, global::System.Object item);
    internal delegate void AddToDictionary(global::System.Object instance, global::System.Object key, global::System.Object item);
    internal delegate global::System.Object BoxInstanceMethod(global::System.Object instance);
    internal delegate global::System.Object CreateFromStringMethod(global::System.String args);
    internal delegate global::System.Object Getter(global::System.Object instance);
    internal delegate void Setter(global::System.Object instance, global::System.Object value);
}

#pragma warning restore 1591
