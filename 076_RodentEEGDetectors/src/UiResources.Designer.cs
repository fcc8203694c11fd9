/// <summary>
///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
/// </summary>
// Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
// através de uma ferramenta como ResGen ou Visual Studio.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class UiResources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal UiResources() {
    }
    
    /// <summary>
    ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BraneRix.RodentEEGDetectors.Properties.Resources", typeof(UiResources).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    internal static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
    ///   pesquisas de recurso que usam esta classe de recurso fortemente tipado.
    /// </summary>
    internal static void SetCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }
    
    internal static string GetMessageText() {
        return GetResourceManager().GetString("RodentBurstDetectorDescription", resourceCulture);
    }
    
    /// <summary>
    ///   Pesquisa um recurso localizado do tipo System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetIconBitmap() {
        object obj = GetResourceManager().GetObject("RodentBurstDetectorIcon", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    internal static string GetLabelText() {
        return GetResourceManager().GetString("RodentBurstDetectorName", resourceCulture);
    }
    
    internal static string GetCaptionText() {
        return GetResourceManager().GetString("SkeletonPluginDescription", resourceCulture);
    }
    
    internal static string GetHeaderText() {
        return GetResourceManager().GetString("SkeletonPluginName", resourceCulture);
    }
    
    internal static string GetDescriptionText() {
        return GetResourceManager().GetString("DescriptionText", resourceCulture);
    }
    
    internal static string GetErrorText() {
        return GetResourceManager().GetString("ErrorText", resourceCulture);
    }
}
