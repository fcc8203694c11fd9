/*
 * Gives typed access to the localized resources of this assembly. The first call to
 * GetResourceManager creates a ResourceManager and stores it in a static field that every later
 * lookup reuses. Each getter then asks it for one named entry, passing the culture set through
 * SetResourceCulture. Until that setter is called the culture is null, and the manager resolves
 * entries with the current thread's UI culture.
 */
#pragma warning disable 1591

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed class ResourceStrings {
        
        /// <summary>
        /// Created on first use by GetResourceManager and never reset afterward.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null unless SetResourceCulture assigns it; every getter passes it as the lookup culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
		/// <summary>
		/// All members are static, so instances carry no state.
		/// </summary>
		internal ResourceStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager GetResourceManager() {
                // Lazy creation means the manager is built only when a resource is first asked
                // for.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Resources are looked up in the assembly that contains this class.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringLookup.DecodeString(-289113893), typeof(ResourceStrings).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
        }
        
        internal static global::System.Globalization.CultureInfo GetResourceCulture() {
                return resourceCulture;
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
                // The new culture affects later lookups only; a manager that already exists is
                // reused as is.
                resourceCulture = value;
        }
        
        internal static string GetResourceString01() {
                // GetString returns null when no entry has the looked-up name.
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113906), resourceCulture);
        }
        
        internal static string GetResourceString02() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113868), resourceCulture);
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap GetResourceBitmap() {
                object obj = GetResourceManager().GetObject(StringLookup.DecodeString(-289113829), resourceCulture);
                // The cast throws InvalidCastException if the entry exists but is not a bitmap,
                // while a missing entry yields null.
                return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static string GetResourceString03() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113852), resourceCulture);
        }
        
        internal static string GetResourceString04() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113806), resourceCulture);
        }
        
        internal static string GetResourceString05() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113769), resourceCulture);
        }
        
        internal static string GetResourceString06() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113739), resourceCulture);
        }
        
        internal static string GetResourceString07() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113705), resourceCulture);
        }
        
        internal static string GetMessageText() {
                // GenericAmplitudeAnalysis.Message returns this string.
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113674), resourceCulture);
        }
        
        internal static string GetResourceString08() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113644), resourceCulture);
        }
        
        internal static string GetResourceString09() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113654), resourceCulture);
        }
        
        internal static string GetResourceString10() {
                // Like the other string getters, this lookup uses the shared manager and the
                // current culture override.
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113609), resourceCulture);
        }
        
        internal static string GetResourceString11() {
                return GetResourceManager().GetString(StringLookup.DecodeString(-289113622), resourceCulture);
        }
    }
