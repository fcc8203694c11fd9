/*
 * Generated protobuf enum with one image format, PNG, which holds the zero value and so is what an
 * unset field reads as.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Bookmarks {

  #region Enums
  public enum ImageFormat {
    [pbr::OriginalName("PNG")] Png = 0,
  }

  #endregion

}

#endregion Designer generated code
