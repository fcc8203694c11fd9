/*
 * Derived signal over exactly two sources, whose paired sessions become ImpedanceSession objects.
 * Unless they are already set, its type and label are derived from the two sources' types during
 * initialization. Its XML form holds only the ID and the source list.
 */
using System; 
using System.Xml; 
using BraneRix.ComponentModel; 
namespace BraneRix.DataEngine.DerivedSignals { 
public class ImpedanceSignal: MultipleInputSignal, IPersistsXML { 
private string m_Label; 
private bool m_bCreateType; 
private SignalType m_Type; 
public ImpedanceSignal(): this(String.Empty) { 
} 
public ImpedanceSignal(string label) { 
this.m_bCreateType = false; 
this.m_Label = label; 
} 
#region Overridden Properties 
public override SourceType SourceType { 
get { 
return SourceType.Impedance; 
} 
} 
public override SignalType Type { 
get { 
return this.m_Type; 
} 
set { 
this.m_Type = value; 
} 
} 
public override String Label { 
get { 
return this.m_Label; 
} 
set { 
this.m_Label = value; 
} 
} 
public override String GetSignalID() { 
return "{3EFA6026-9CF9-463E-856B-5A64E6BE210A}"; 
} 
#endregion 
#region Overridden Methods 
/// <summary>
/// The type is created before the label; both steps do nothing unless exactly two sources are
/// attached.
/// </summary>
protected override bool OnInitialize() { 
this.SetSourceType(SourceType.Impedance); 
this.CreateType(); 
this.CreateLabel(); 
return true; 
} 
protected override bool OnSetSignals(ISignals signals) { 
// Any count other than two is rejected, and nothing is added.
if (signals.Count != 2) { 
return false; 
} 
foreach (ISignal signal in signals) { 
this.Add(signal); 
} 
return true; 
} 
protected override ISession CreateSession(ISession[] sessions) { 
if (sessions.Length > 1) { 
return new ImpedanceSession(sessions); 
} 
return null; 
} 
#endregion 
void CreateLabel() { 
if (this.Sources.Length == 2 && String.IsNullOrEmpty(this.m_Label)) { 
// An explicitly set label is kept; otherwise sources with subtypes X and Y produce the label "X-Y
// Impedance".
this.m_Label = this.Sources[0].Type.SubType + "-" + this.Sources[1].Type.SubType + " Impedance"; 
} 
} 
void CreateType() { 
if (this.m_Type == null && this.Sources.Length == 2) { 
// The type is parsed from the first source's main type plus one name per source: its subtype, or
// its main type when the subtype is empty.
this.m_Type = SignalType.Parse( 
this.Sources[0].Type.MainType, 
String.IsNullOrEmpty(this.Sources[0].Type.SubType) ? this.Sources[0].Type.MainType : this.Sources[0].Type.SubType, 
String.IsNullOrEmpty(this.Sources[1].Type.SubType) ? this.Sources[1].Type.MainType : this.Sources[1].Type.SubType 
); 
} 
} 
#region IPersistsXML Members 
public void Save(System.Xml.XmlWriter writer) { 
writer.WriteStartElement("DerivedSignal"); 
writer.WriteAttributeString("ID", this.GetSignalID()); 
DerivedSignal.SaveSourceSignals(writer, this.Sources); 
writer.WriteEndElement(); 
} 
public void Load(XmlNode node) { 
} 
public bool IsDirty { 
get { 
return true; 
} 
} 
#endregion 
} 
} 
