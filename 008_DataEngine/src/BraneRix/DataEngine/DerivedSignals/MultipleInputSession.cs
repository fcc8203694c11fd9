/*
 * Base for sessions computed from several input sessions over the time span they all share. The
 * start is the latest input start and the stop is the earliest input stop. Sample counts and
 * index/time conversions use that window and the first input's sampling rate. Subclasses read
 * inputs through GetSessionSamples, which shifts each index onto that input's own timeline. Every
 * Write overload returns false.
 */
using System; 
using BraneRix.ComponentModel; 
namespace BraneRix.DataEngine.DerivedSignals { 
public abstract class MultipleInputSession: ISession, IWritableSession { 
protected ISession[] _sessions; 
private DateTime _startTime; 
protected MultipleInputSession(ISession[] sessions) { 
this._sessions = sessions; 
// Compute the new "begin time" for every contributing sessions 
// Select the newest "begin time" and use that as our "begin" time 
this._startTime = DateTime.MinValue; 
foreach (ISession session in sessions) { 
if (session != null && this._startTime < session.StartTime) { 
this._startTime = session.StartTime; 
} 
} 
} 
public virtual bool ContainsSession(ISession[] sessions) { 
if (sessions.Length != this._sessions.Length) { 
return false; 
} 
// Order does not matter: each pair of equal references adds one to the count, and the total must
// equal the number of sessions given.
int matched = 0; 
foreach (ISession session1 in sessions) { 
foreach (ISession session2 in this._sessions) { 
if (session1 == session2) { 
matched++; 
} 
} 
} 
return matched == sessions.Length; 
} 
#region ISession Members 
public long NumberOfSamples { 
get { 
// A shared window from 10:00:00 to 10:00:10 at 256 Hz gives 2560; any fraction is truncated.
return (long)((this.StopTime - this.StartTime).TotalSeconds * this.SamplingRate); 
} 
} 
protected double[] GetSessionSamples(int i, long index, long length, ReadOptions options) { 
ISession session = this._sessions[i]; 
// The shared start is converted to this input's own index, so index 0 here reads the input's
// sample at the shared start.
long offset = session.DateToIndex(this.StartTime); 
return session.ReadSamples(offset + index, length, options); 
} 
public abstract double[] ReadSamples(long index, long length, ReadOptions options); 
public virtual double SamplingRate { 
get { 
return this._sessions[0].SamplingRate; 
} 
} 
public DateTime StartTime { 
get { 
return this._startTime; 
} 
} 
public DateTime StopTime { 
get { 
DateTime endtime = DateTime.MaxValue; 
DateTime sess_endtime; 
foreach (ISession session in this._sessions) { 
sess_endtime = session.StopTime; 
if (endtime > sess_endtime) { 
endtime = sess_endtime; 
} 
} 
return endtime; 
} 
} 
public TimeSpan Duration { 
get { 
TimeSpan time = this.StopTime - this.StartTime; 
// When the inputs do not overlap, the stop precedes the start, so the duration is clamped to zero.
if (time < TimeSpan.Zero) { 
time = TimeSpan.Zero; 
} 
return time; 
} 
} 
public TimeSpan TimeOffset { 
get { 
return this._sessions.Length > 0 ? this._sessions[0].TimeOffset : TimeSpan.Zero; 
} 
set { 
}
} 
public long DateToIndex(DateTime time) { 
// Rounds down, so a time that falls between two samples maps to the earlier one.
return (long)Math.Floor((time - this.StartTime).TotalSeconds * this.SamplingRate); 
} 
public DateTime IndexToDate(long index) { 
return this.StartTime.AddSeconds(index / this.SamplingRate); 
} 
public bool Write(byte[] samples) { 
return false; 
} 
public bool Write(byte[] samples, DateTime timeStamp) { 
return false; 
} 
public bool Write(byte[] samples, int size) { 
return false; 
} 
public bool Write(byte[] samples, int offset, int size) { 
return false; 
} 
public void Close() { 
} 
public virtual bool IsOnline { 
get { 
return this.CanWrite; 
} 
} 
public bool NeedsNewSession(DateTime timeStamp, ushort size) { 
return false; 
} 
public bool CanWrite { 
get { 
if (this._sessions.Length == 0) { 
return false; 
} 
foreach (ISession session in this._sessions) { 
// True when any input is writable; IsOnline reports this as the online state.
if (session is IWritableSession && (session as IWritableSession).CanWrite) { 
return true; 
} 
} 
return false; 
} 
} 
#endregion 
#region IWritableSession Members 
public bool Write(double[] samples) { 
return false; 
} 
public void SetStartTime(DateTime startTime) { 
} 
public void UpdateSessionHeader() { 
} 
#endregion 
} 
} 
