/*
 * Holds the recording state for one device serial. This is a queue of ChannelState packets,
 * synchronization flags with their start and last-packet times, and a lock object. It also holds
 * the thread controls: an auto-reset event, a terminate flag and the thread itself, plus the
 * writer that receives the recording. The constructor stores only the serial and starts no thread.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.IniFile;
using log4net;
using Lorvitor.SystemUtilities;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine.DeviceSupport.Common.Events;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;

internal sealed partial class PacketRecorder : IDisposable
{
    private static readonly ILog Log = LogManager.GetLogger(typeof(PacketRecorder));

    private EventHandler<EventArgs> PatientButtonRead;
    /// <summary>
    /// BlockingCollection lets a consumer block on Take until a producer adds a packet.
    /// </summary>
    private BlockingCollection<ChannelState> _packets = new BlockingCollection<ChannelState>();
    private readonly object _sync = new object();
    private LorvitorPacketDeviceState _deviceState;
    private bool _previousSynchronizeState;
    private bool _synchronize;
    private DateTime _syncStart;
    private DateTime _lastDataPacket;
    private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
    private bool _deviceHasZeroedLastPacketOfFile = false;
    /// <summary>
    /// Volatile, so a flag set on one thread is seen by a loop running on another without taking
    /// the lock.
    /// </summary>
    private volatile bool _terminate;
    private Thread _thread;
    private IRecordingWriter Writer;
    private readonly string _deviceSerial;

    public PacketRecorder(string deviceSerial)
    {
        this._deviceSerial = deviceSerial;
    }

    public void Dispose()
    {
        // Dispose only delegates to StopThread, so every thread shutdown goes through that one
        // method.
        StopThread();
    }
}
