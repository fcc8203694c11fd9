/*
 * Generated protobuf enum that sorts notes into three categories; the OriginalName attributes keep
 * the names used in the proto definition.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes {

  #region Enums
  public enum NoteCategory {
    /// <summary>
    /// Patient is the zero value, so a note whose category is unset reads as Patient.
    /// </summary>
    [pbr::OriginalName("Patient")] Patient = 0,
    [pbr::OriginalName("Technician")] Technician = 1,
    [pbr::OriginalName("Interpretation")] Interpretation = 2,
  }

  #endregion

}

#endregion Designer generated code
