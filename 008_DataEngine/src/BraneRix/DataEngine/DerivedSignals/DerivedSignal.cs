/*
 * Base for derived signals that build one derived session per session of their first source and
 * save themselves as XML. Initialize runs the subclass hook OnInitialize, then walks the first
 * source's sessions and asks OnCreateSession for a counterpart to each one it does not already
 * wrap. Sessions created later arrive through OnSessionCreated and take the same path. Saving
 * writes the signal ID, the source list and a Properties element filled by SaveSignalProperties;
 * loading only hands that Properties element back to LoadSignalProperties.
 */
using System; 
using System.Xml; 
using BraneRix.DataEngine; 
namespace BraneRix.DataEngine.DerivedSignals { 
public abstract class DerivedSignal: DerivedSignalBase, ComponentModel.IPersistsXML { 
protected DerivedSignal() { 
} 
/// <summary>
/// Returns false when no source has been added, so sources must be attached before this call;
/// OnInitialize then runs before any session is created.
/// </summary>
public override Boolean Initialize() { 
if (this.Sources.Length == 0) { 
return false; 
} 
this.OnInitialize(); 
if (this.Sources.Length > 0) { 
ComponentModel.ISignal signal = this.Sources[0]; 
this.CreateSessions(signal); 
} 
return true; 
} 
bool BraneRix.ComponentModel.IPersistsXML.IsDirty { 
get { 
return true; 
} 
} 
protected override void OnSessionCreated(ComponentModel.ISignal signal) { 
this.CreateSessions(signal); 
} 
private void CreateSessions(ComponentModel.ISignal source_signal) { 
foreach (ComponentModel.ISession session in source_signal.Sessions.Items) { 
// Source sessions that are already wrapped are skipped, so repeated creation events for the same
// source add no duplicates; a null from OnCreateSession means the subclass declined that session.
if (this.ContainsSession(session) == false) { 
ComponentModel.ISession new_session = this.OnCreateSession(session); 
if (new_session != null) { 
this.Sessions.Add(new_session); 
} 
} 
} 
} 
private Boolean ContainsSession(ComponentModel.ISession session) { 
foreach (ComponentModel.ISession s in this.Sessions.Items) { 
if (s is DerivedSession && (s as DerivedSession).Session == session) { 
return true; 
} 
} 
return false; 
} 
protected virtual void OnInitialize() { 
} 
protected virtual ComponentModel.ISession OnCreateSession(ComponentModel.ISession session) { 
return null; 
} 
protected virtual void SaveSignalProperties(XmlWriter writer) { 
} 
protected virtual void LoadSignalProperties(XmlNode node) { 
} 
internal static void SaveSourceSignals(XmlWriter writer, ComponentModel.ISignal[] sources) { 
writer.WriteStartElement(StringTable.GetString(-1347876749)); 
foreach (ComponentModel.ISignal signal in sources) { 
if (signal is ComponentModel.ISourceSignal && signal is ComponentModel.IPersistsXML) { 
ComponentModel.IPersistsXML persistable = signal as ComponentModel.IPersistsXML; 
persistable.Save(writer); 
} else { 
writer.WriteStartElement(StringTable.GetString(-1347876762)); 
writer.WriteElementString(StringTable.GetString(-1347876781), signal.Type.ToString()); 
writer.WriteElementString(StringTable.GetString(-1347876770), signal.Label); 
writer.WriteEndElement(); 
} 
} 
writer.WriteEndElement(); 
} 
void ComponentModel.IPersistsXML.Save(XmlWriter writer) { 
writer.WriteStartElement("DerivedSignal"); 
writer.WriteAttributeString("ID", this.GetSignalID()); 
SaveSourceSignals(writer, this.Sources); 
writer.WriteStartElement("Properties"); 
this.SaveSignalProperties(writer); 
writer.WriteEndElement(); 
writer.WriteEndElement(); 
} 
void ComponentModel.IPersistsXML.Load(XmlNode node) { 
XmlNode properties_node = node["Properties"]; 
if (properties_node != null) { 
this.LoadSignalProperties(properties_node); 
} 
} 
} 
} 
