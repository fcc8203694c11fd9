#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig {

  /// <summary>Holder for reflection information generated from device_config.proto</summary>
  public static partial class DeviceConfigReflection {

    #region Descriptor
    /// <summary>
    /// Entry point for reflection over these contracts, such as looking up message or service
    /// descriptors by name. Reading it triggers the static constructor if it has not already run.
    /// If that constructor threw, the runtime rethrows a TypeInitializationException on this read
    /// and on every later one.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached instance, so every caller sees the same descriptor object. The static
      // constructor has set the field by the time any caller can reach this getter, so it does not
      // return null in normal use.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only once, by the static constructor, and never reassigned afterwards. Keeping it
    /// private and exposing it only through the getter stops other code from replacing the
    /// descriptor after message types have been bound to it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs this type initializer once, before the first access to any static member. This
    /// ordering is what lets the Descriptor getter rely on the field being set. Any exception
    /// thrown here, for example from base64 decoding or descriptor building, leaves the type
    /// unusable for the rest of the process, because later accesses see only a
    /// TypeInitializationException.
    /// </summary>
    static DeviceConfigReflection() {
      // The pieces are joined in their listed order and then base64-decoded into one byte array.
      // Changing the order, or dropping or splitting a piece at the wrong point, yields different
      // bytes. It can also make Convert.FromBase64String throw FormatException, which would
      // surface as a failure of the type initializer.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNkZXZpY2VfY29uZmlnLnByb3RvEjROb3guQ29udHJhY3RzLlJwYy5JbnRl",
            "Z3JhdGlvbi5Ob3h0dXJuYWwuRGV2aWNlQ29uZmlnImMKGkRlbGV0ZVJlY29y",
            "ZGluZ1R5cGVSZXF1ZXN0EhcKD29yZ2FuaXphdGlvbl9pZBgBIAEoCRIZChFy",
            "ZWNvcmRpbmdfdHlwZV9pZBgCIAEoCRIRCgl0ZW5hbnRfaWQYAyABKAkiHQob",
            "RGVsZXRlUmVjb3JkaW5nVHlwZVJlc3BvbnNlImwKGkRlbGV0ZURldmljZVBy",
            "b2ZpbGVSZXF1ZXN0EhcKD29yZ2FuaXphdGlvbl9pZBgBIAEoCRIiChpkZXZp",
            "Y2VfcHJvZmlsZV90ZW1wbGF0ZV9pZBgCIAEoCRIRCgl0ZW5hbnRfaWQYAyAB",
            "KAkiHQobRGVsZXRlRGV2aWNlUHJvZmlsZVJlc3BvbnNlIkoKHEdldE9yZ2Fu",
            "aXphdGlvbkNvbmZpZ1JlcXVlc3QSFwoPb3JnYW5pemF0aW9uX2lkGAEgASgJ",
            "EhEKCXRlbmFudF9pZBgCIAEoCSL8AQoST3JnYW5pemF0aW9uQ29uZmlnEhcK",
            "D29yZ2FuaXphdGlvbl9pZBgBIAEoCRJcCg9yZWNvcmRpbmdfdHlwZXMYAiAD",
            "KAsyQy5Ob3guQ29udHJhY3RzLlJwYy5JbnRlZ3JhdGlvbi5Ob3h0dXJuYWwu",
            "RGV2aWNlQ29uZmlnLlJlY29yZGluZ1R5cGUSXAoPZGV2aWNlX3Byb2ZpbGVz",
            "GAMgAygLMkMuTm94LkNvbnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVy",
            "bmFsLkRldmljZUNvbmZpZy5EZXZpY2VQcm9maWxlEhEKCXRlbmFudF9pZBgE",
            "IAEoCSKoAQoXU2V0UmVjb3JkaW5nVHlwZVJlcXVlc3QSFwoPb3JnYW5pemF0",
            "aW9uX2lkGAEgASgJEmEKDnJlY29yZGluZ190eXBlGAIgASgLMkkuTm94LkNv",
            "bnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZp",
            "Zy5SZWNvcmRpbmdUeXBlVXBkYXRlEhEKCXRlbmFudF9pZBgDIAEoCSIaChhT",
            "ZXRSZWNvcmRpbmdUeXBlUmVzcG9uc2UiqAEKF1NldERldmljZVByb2ZpbGVS",
            "ZXF1ZXN0EhcKD29yZ2FuaXphdGlvbl9pZBgBIAEoCRJhCg5kZXZpY2VfcHJv",
            "ZmlsZRgCIAEoCzJJLk5veC5Db250cmFjdHMuUnBjLkludGVncmF0aW9uLk5v",
            "eHR1cm5hbC5EZXZpY2VDb25maWcuRGV2aWNlUHJvZmlsZVVwZGF0ZRIRCgl0",
            "ZW5hbnRfaWQYAyABKAkiGgoYU2V0RGV2aWNlUHJvZmlsZVJlc3BvbnNlIjMK",
            "G0dldENvbmZpZ3VyYXRpb25JbmZvUmVxdWVzdBIUCgxyZWNvcmRpbmdfaWQY",
            "ASABKAkiwgMKEUNvbmZpZ3VyYXRpb25JbmZvEhQKDHJlY29yZGluZ19pZBgB",
            "IAEoCRJwChlyZWNvcmRpbmdfdHlwZV9wcmVmZXJlbmNlGAIgASgLMk0uTm94",
            "LkNvbnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNv",
            "bmZpZy5SZWNvcmRpbmdUeXBlUHJlZmVyZW5jZRJcCg9yZWNvcmRpbmdfdHlw",
            "ZXMYAyADKAsyQy5Ob3guQ29udHJhY3RzLlJwYy5JbnRlZ3JhdGlvbi5Ob3h0",
            "dXJuYWwuRGV2aWNlQ29uZmlnLlJlY29yZGluZ1R5cGUSXwoTYXZhaWxhYmxl",
            "X3RpbWV6b25lcxgEIAMoCzJCLk5veC5Db250cmFjdHMuUnBjLkludGVncmF0",
            "aW9uLk5veHR1cm5hbC5EZXZpY2VDb25maWcuVGltZVpvbmVJbmZvEmYKGWF2",
            "YWlsYWJsZV9kZXZpY2VfcHJvZmlsZXMYBiADKAsyQy5Ob3guQ29udHJhY3Rz",
            "LlJwYy5JbnRlZ3JhdGlvbi5Ob3h0dXJuYWwuRGV2aWNlQ29uZmlnLkRldmlj",
            "ZVByb2ZpbGUiOQoMVGltZVpvbmVJbmZvEhMKC3RpbWV6b25lX2lkGAEgASgJ",
            "EhQKDGRpc3BsYXlfbmFtZRgCIAEoCSJDChdSZWNvcmRpbmdUeXBlUHJlZmVy",
            "ZW5jZRIZChFyZWNvcmRpbmdfdHlwZV9pZBgBIAEoCRINCgVub3RlcxgCIAEo",
            "CSKWBAoNUmVjb3JkaW5nVHlwZRIZChFyZWNvcmRpbmdfdHlwZV9pZBgBIAEo",
            "CRIMCgRuYW1lGAIgASgJEhMKC3Nob3J0X2xhYmVsGAMgASgJEhMKC2Rlc2Ny",
            "aXB0aW9uGAQgASgJEhkKEXN0dWR5X2NhdGVnb3J5X2lkGAUgASgJElwKD2Rl",
            "dmljZV9wcm9maWxlcxgGIAMoCzJDLk5veC5Db250cmFjdHMuUnBjLkludGVn",
            "cmF0aW9uLk5veHR1cm5hbC5EZXZpY2VDb25maWcuRGV2aWNlUHJvZmlsZRIh",
            "ChRhbmFseXNpc19wcm90b2NvbF9pZBgHIAEoCUgAiAEBEiAKE3dvcmtzcGFj",
            "ZV9sYXlvdXRfaWQYCCABKAlIAYgBARKDAQoaZGV2aWNlX3R5cGVfdG9fdGVt",
            "cGxhdGVfaWQYCSADKAsyXy5Ob3guQ29udHJhY3RzLlJwYy5JbnRlZ3JhdGlv",
            "bi5Ob3h0dXJuYWwuRGV2aWNlQ29uZmlnLlJlY29yZGluZ1R5cGUuRGV2aWNl",
            "VHlwZVRvVGVtcGxhdGVJZEVudHJ5Gj0KG0RldmljZVR5cGVUb1RlbXBsYXRl",
            "SWRFbnRyeRILCgNrZXkYASABKAkSDQoFdmFsdWUYAiABKAk6AjgBQhcKFV9h",
            "bmFseXNpc19wcm90b2NvbF9pZEIWChRfd29ya3NwYWNlX2xheW91dF9pZCLk",
            "AwoTUmVjb3JkaW5nVHlwZVVwZGF0ZRIZChFyZWNvcmRpbmdfdHlwZV9pZBgB",
            "IAEoCRIMCgRuYW1lGAIgASgJEhMKC3Nob3J0X2xhYmVsGAMgASgJEhMKC2Rl",
            "c2NyaXB0aW9uGAQgASgJEhkKEXN0dWR5X2NhdGVnb3J5X2lkGAUgASgJEh4K",
            "EmRldmljZV9wcm9maWxlX2lkcxgGIAMoCUICGAESIQoUYW5hbHlzaXNfcHJv",
            "dG9jb2xfaWQYByABKAlIAIgBARIgChN3b3Jrc3BhY2VfbGF5b3V0X2lkGAgg",
            "ASgJSAGIAQESiQEKGmRldmljZV90eXBlX3RvX3RlbXBsYXRlX2lkGAkgAygL",
            "MmUuTm94LkNvbnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRl",
            "dmljZUNvbmZpZy5SZWNvcmRpbmdUeXBlVXBkYXRlLkRldmljZVR5cGVUb1Rl",
            "bXBsYXRlSWRFbnRyeRo9ChtEZXZpY2VUeXBlVG9UZW1wbGF0ZUlkRW50cnkS",
            "CwoDa2V5GAEgASgJEg0KBXZhbHVlGAIgASgJOgI4AUIXChVfYW5hbHlzaXNf",
            "cHJvdG9jb2xfaWRCFgoUX3dvcmtzcGFjZV9sYXlvdXRfaWQi+QQKDURldmlj",
            "ZVByb2ZpbGUSHQoRZGV2aWNlX3Byb2ZpbGVfaWQYASABKAlCAhgBEhYKDmRl",
            "dmljZV90eXBlX2lkGAIgASgJEgwKBG5hbWUYAyABKAkSEwoLdGVtcGxhdGVf",
            "aWQYBCABKAkSEgoKc3R1ZHlfdHlwZRgFIAEoCRITCgtkZXNjcmlwdGlvbhgG",
            "IAEoCRJnCgpwcm9wZXJ0aWVzGAcgAygLMlMuTm94LkNvbnRyYWN0cy5ScGMu",
            "SW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZpZy5EZXZpY2VQcm9m",
            "aWxlLlByb3BlcnRpZXNFbnRyeRJPCghjaGFubmVscxgIIAMoCzI9Lk5veC5D",
            "b250cmFjdHMuUnBjLkludGVncmF0aW9uLk5veHR1cm5hbC5EZXZpY2VDb25m",
            "aWcuQ2hhbm5lbBJTCgpyZWZlcmVuY2VzGAkgAygLMj8uTm94LkNvbnRyYWN0",
            "cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZpZy5SZWZl",
            "cmVuY2USVgoMc3BwX2NoYW5uZWxzGAogAygLMkAuTm94LkNvbnRyYWN0cy5S",
            "cGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZpZy5TUFBDaGFu",
            "bmVsGn4KD1Byb3BlcnRpZXNFbnRyeRILCgNrZXkYASABKAkSWgoFdmFsdWUY",
            "AiABKAsySy5Ob3guQ29udHJhY3RzLlJwYy5JbnRlZ3JhdGlvbi5Ob3h0dXJu",
            "YWwuRGV2aWNlQ29uZmlnLkRldmljZVByb2ZpbGVQcm9wZXJ0eToCOAEihQUK",
            "E0RldmljZVByb2ZpbGVVcGRhdGUSHQoRZGV2aWNlX3Byb2ZpbGVfaWQYASAB",
            "KAlCAhgBEhYKDmRldmljZV90eXBlX2lkGAIgASgJEgwKBG5hbWUYAyABKAkS",
            "EwoLdGVtcGxhdGVfaWQYBCABKAkSEgoKc3R1ZHlfdHlwZRgFIAEoCRITCgtk",
            "ZXNjcmlwdGlvbhgGIAEoCRJtCgpwcm9wZXJ0aWVzGAcgAygLMlkuTm94LkNv",
            "bnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZp",
            "Zy5EZXZpY2VQcm9maWxlVXBkYXRlLlByb3BlcnRpZXNFbnRyeRJPCghjaGFu",
            "bmVscxgIIAMoCzI9Lk5veC5Db250cmFjdHMuUnBjLkludGVncmF0aW9uLk5v",
            "eHR1cm5hbC5EZXZpY2VDb25maWcuQ2hhbm5lbBJTCgpyZWZlcmVuY2VzGAkg",
            "AygLMj8uTm94LkNvbnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFs",
            "LkRldmljZUNvbmZpZy5SZWZlcmVuY2USVgoMc3BwX2NoYW5uZWxzGAogAygL",
            "MkAuTm94LkNvbnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRl",
            "dmljZUNvbmZpZy5TUFBDaGFubmVsGn4KD1Byb3BlcnRpZXNFbnRyeRILCgNr",
            "ZXkYASABKAkSWgoFdmFsdWUYAiABKAsySy5Ob3guQ29udHJhY3RzLlJwYy5J",
            "bnRlZ3JhdGlvbi5Ob3h0dXJuYWwuRGV2aWNlQ29uZmlnLkRldmljZVByb2Zp",
            "bGVQcm9wZXJ0eToCOAEiTgoVRGV2aWNlUHJvZmlsZVByb3BlcnR5EhYKDHN0",
            "cmluZ192YWx1ZRgBIAEoCUgAEhQKCmJvb2xfdmFsdWUYAiABKAhIAEIHCgV2",
            "YWx1ZSKQAgoHQ2hhbm5lbBIMCgRuYW1lGAEgASgJEg0KBWxhYmVsGAIgASgJ",
            "EhMKC3NvdXJjZV90eXBlGAMgASgJEgwKBHVuaXQYBCABKAkSFgoOY2hhbm5l",
            "bF9udW1iZXIYBSABKAUSDgoGZm9ybWF0GAYgASgJEhIKCmlzX2JpcG9sYXIY",
            "ByABKAgSDQoFaXNfZGMYCCABKAgSFgoOaXNfcmVzcGlyYXRvcnkYCSABKAgS",
            "FwoPaW1wZWRhbmNlX2NoZWNrGAogASgIEg0KBXNjYWxlGAsgASgBEg4KBm9m",
            "ZnNldBgMIAEoARITCgtzaWduYWxfdHlwZRgNIAEoCRIVCg1zYW1wbGluZ19y",
            "YXRlGA4gASgBIisKCVJlZmVyZW5jZRIMCgRuYW1lGAEgASgJEhAKCGNoYW5u",
            "ZWxzGAIgAygJIh8KClNQUENoYW5uZWwSEQoJZGV2aWNlX2lkGAEgASgJIqIC",
            "ChNEZXZpY2VDb25maWd1cmF0aW9uEhEKCWRldmljZV9pZBgBIAEoCRIZChFy",
            "ZWNvcmRpbmdfdHlwZV9pZBgCIAEoCRIiChpkZXZpY2VfcHJvZmlsZV90ZW1w",
            "bGF0ZV9pZBgDIAEoCRJ+ChNjb25maWd1cmF0aW9uX2ZpbGVzGAQgAygLMmEu",
            "Tm94LkNvbnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmlj",
            "ZUNvbmZpZy5EZXZpY2VDb25maWd1cmF0aW9uLkNvbmZpZ3VyYXRpb25GaWxl",
            "c0VudHJ5GjkKF0NvbmZpZ3VyYXRpb25GaWxlc0VudHJ5EgsKA2tleRgBIAEo",
            "CRINCgV2YWx1ZRgCIAEoCToCOAEimAEKF1NldENvbmZpZ3VyYXRpb25SZXF1",
            "ZXN0EhQKDHJlY29yZGluZ19pZBgBIAEoCRJnChRkZXZpY2VfY29uZmlndXJh",
            "dGlvbhgCIAEoCzJJLk5veC5Db250cmFjdHMuUnBjLkludGVncmF0aW9uLk5v",
            "eHR1cm5hbC5EZXZpY2VDb25maWcuRGV2aWNlQ29uZmlndXJhdGlvbiIaChhT",
            "ZXRDb25maWd1cmF0aW9uUmVzcG9uc2UymAoKE0RldmljZUNvbmZpZ1NlcnZp",
            "Y2USsgEKFEdldENvbmZpZ3VyYXRpb25JbmZvElEuTm94LkNvbnRyYWN0cy5S",
            "cGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZpZy5HZXRDb25m",
            "aWd1cmF0aW9uSW5mb1JlcXVlc3QaRy5Ob3guQ29udHJhY3RzLlJwYy5JbnRl",
            "Z3JhdGlvbi5Ob3h0dXJuYWwuRGV2aWNlQ29uZmlnLkNvbmZpZ3VyYXRpb25J",
            "bmZvErEBChBTZXRDb25maWd1cmF0aW9uEk0uTm94LkNvbnRyYWN0cy5ScGMu",
            "SW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZpZy5TZXRDb25maWd1",
            "cmF0aW9uUmVxdWVzdBpOLk5veC5Db250cmFjdHMuUnBjLkludGVncmF0aW9u",
            "Lk5veHR1cm5hbC5EZXZpY2VDb25maWcuU2V0Q29uZmlndXJhdGlvblJlc3Bv",
            "bnNlErEBChBTZXREZXZpY2VQcm9maWxlEk0uTm94LkNvbnRyYWN0cy5ScGMu",
            "SW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZpZy5TZXREZXZpY2VQ",
            "cm9maWxlUmVxdWVzdBpOLk5veC5Db250cmFjdHMuUnBjLkludGVncmF0aW9u",
            "Lk5veHR1cm5hbC5EZXZpY2VDb25maWcuU2V0RGV2aWNlUHJvZmlsZVJlc3Bv",
            "bnNlEroBChNEZWxldGVEZXZpY2VQcm9maWxlElAuTm94LkNvbnRyYWN0cy5S",
            "cGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZpZy5EZWxldGVE",
            "ZXZpY2VQcm9maWxlUmVxdWVzdBpRLk5veC5Db250cmFjdHMuUnBjLkludGVn",
            "cmF0aW9uLk5veHR1cm5hbC5EZXZpY2VDb25maWcuRGVsZXRlRGV2aWNlUHJv",
            "ZmlsZVJlc3BvbnNlErEBChBTZXRSZWNvcmRpbmdUeXBlEk0uTm94LkNvbnRy",
            "YWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZpZy5T",
            "ZXRSZWNvcmRpbmdUeXBlUmVxdWVzdBpOLk5veC5Db250cmFjdHMuUnBjLklu",
            "dGVncmF0aW9uLk5veHR1cm5hbC5EZXZpY2VDb25maWcuU2V0UmVjb3JkaW5n",
            "VHlwZVJlc3BvbnNlEroBChNEZWxldGVSZWNvcmRpbmdUeXBlElAuTm94LkNv",
            "bnRyYWN0cy5ScGMuSW50ZWdyYXRpb24uTm94dHVybmFsLkRldmljZUNvbmZp",
            "Zy5EZWxldGVSZWNvcmRpbmdUeXBlUmVxdWVzdBpRLk5veC5Db250cmFjdHMu",
            "UnBjLkludGVncmF0aW9uLk5veHR1cm5hbC5EZXZpY2VDb25maWcuRGVsZXRl",
            "UmVjb3JkaW5nVHlwZVJlc3BvbnNlErUBChVHZXRPcmdhbml6YXRpb25Db25m",
            "aWcSUi5Ob3guQ29udHJhY3RzLlJwYy5JbnRlZ3JhdGlvbi5Ob3h0dXJuYWwu",
            "RGV2aWNlQ29uZmlnLkdldE9yZ2FuaXphdGlvbkNvbmZpZ1JlcXVlc3QaSC5O",
            "b3guQ29udHJhY3RzLlJwYy5JbnRlZ3JhdGlvbi5Ob3h0dXJuYWwuRGV2aWNl",
            "Q29uZmlnLk9yZ2FuaXphdGlvbkNvbmZpZ2IGcHJvdG8z"));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeleteRecordingTypeRequest), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeleteRecordingTypeRequest.Parser, new[]{ "OrganizationId", "RecordingTypeId", "TenantId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeleteRecordingTypeResponse), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeleteRecordingTypeResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeleteDeviceProfileRequest), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeleteDeviceProfileRequest.Parser, new[]{ "OrganizationId", "DeviceProfileTemplateId", "TenantId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeleteDeviceProfileResponse), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeleteDeviceProfileResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.GetOrganizationConfigRequest), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.GetOrganizationConfigRequest.Parser, new[]{ "OrganizationId", "TenantId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.OrganizationConfig), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.OrganizationConfig.Parser, new[]{ "OrganizationId", "RecordingTypes", "DeviceProfiles", "TenantId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetRecordingTypeRequest), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetRecordingTypeRequest.Parser, new[]{ "OrganizationId", "RecordingType", "TenantId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetRecordingTypeResponse), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetRecordingTypeResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetDeviceProfileRequest), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetDeviceProfileRequest.Parser, new[]{ "OrganizationId", "DeviceProfile", "TenantId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetDeviceProfileResponse), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetDeviceProfileResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.GetConfigurationInfoRequest), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.GetConfigurationInfoRequest.Parser, new[]{ "RecordingId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.ConfigurationInfo), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.ConfigurationInfo.Parser, new[]{ "RecordingId", "RecordingTypePreference", "RecordingTypes", "AvailableTimezones", "AvailableDeviceProfiles" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.TimeZoneInfo), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.TimeZoneInfo.Parser, new[]{ "TimezoneId", "DisplayName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingTypePreference), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingTypePreference.Parser, new[]{ "RecordingTypeId", "Notes" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingType), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingType.Parser, new[]{ "RecordingTypeId", "Name", "ShortLabel", "Description", "StudyCategoryId", "DeviceProfiles", "AnalysisProtocolId", "WorkspaceLayoutId", "DeviceTypeToTemplateId" }, new[]{ "AnalysisProtocolId", "WorkspaceLayoutId" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingTypeUpdate), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingTypeUpdate.Parser, new[]{ "RecordingTypeId", "Name", "ShortLabel", "Description", "StudyCategoryId", "DeviceProfileIds", "AnalysisProtocolId", "WorkspaceLayoutId", "DeviceTypeToTemplateId" }, new[]{ "AnalysisProtocolId", "WorkspaceLayoutId" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfile), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfile.Parser, new[]{ "DeviceProfileId", "DeviceTypeId", "Name", "TemplateId", "StudyType", "Description", "Properties", "Channels", "References", "SppChannels" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfileUpdate), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfileUpdate.Parser, new[]{ "DeviceProfileId", "DeviceTypeId", "Name", "TemplateId", "StudyType", "Description", "Properties", "Channels", "References", "SppChannels" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfileProperty), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfileProperty.Parser, new[]{ "StringValue", "BoolValue" }, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.Channel), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.Channel.Parser, new[]{ "Name", "Label", "SourceType", "Unit", "ChannelNumber", "Format", "IsBipolar", "IsDc", "IsRespiratory", "ImpedanceCheck", "Scale", "Offset", "SignalType", "SamplingRate" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.Reference), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.Reference.Parser, new[]{ "Name", "Channels" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SPPChannel), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SPPChannel.Parser, new[]{ "DeviceId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceConfiguration), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceConfiguration.Parser, new[]{ "DeviceId", "RecordingTypeId", "DeviceProfileTemplateId", "ConfigurationFiles" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetConfigurationRequest), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetConfigurationRequest.Parser, new[]{ "RecordingId", "DeviceConfiguration" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetConfigurationResponse), global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SetConfigurationResponse.Parser, null, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
