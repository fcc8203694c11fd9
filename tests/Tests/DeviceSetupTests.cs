/*
 * Unit tests of small readers and packet classes, each fed input built in memory. They cover the
 * setup-file version, conversion of channel data bytes into samples, unique times for log lines,
 * UPnP description parsing, the DeviceEvent text round trip, and LorvitorPacketBuilder rebuilding
 * timestamp and local-time packets from their payloads. No files, devices or shared state are
 * touched, so the tests can run in any order.
 */
using System.Linq;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    public class DeviceSetupTests
    {
        [Fact]
        public void SetupFileVersionIsReadFromTheFirstLine()
        {
            // the parsers write "Version=<number>"; the number names the parser generation
            Assert.Equal(SetupParserVersion.SecondGen, DeviceFileUtilities.GetVersionFromSetupFile("Version=4;x\r\nLanguage=en"));
            // When the text after Version= is not a number, the result is NewLegacy. A blank first
            // line gives Undefined.
            Assert.Equal(SetupParserVersion.NewLegacy, DeviceFileUtilities.GetVersionFromSetupFile("Version=nonsense"));
            Assert.Equal(SetupParserVersion.Undefined, DeviceFileUtilities.GetVersionFromSetupFile("\r\n"));
        }

        [Fact]
        public void ChannelDataBytesConvertToLittleEndianSamples()
        {
            // Five bytes read as little-endian pairs: 01 00 is 1, and FF FF is -1 signed or 0xFFFF
            // unsigned. The odd fifth byte 7F forms no sample in either 16-bit conversion.
            var packet = new LorvitorPacketChannelData(0, 3, new byte[] { 0x01, 0x00, 0xFF, 0xFF, 0x7F });
            Assert.Equal(new short[] { 1, -1 }, (short[])packet.ConvertData(DataFormat.Int16));
            Assert.Equal(new ushort[] { 1, 0xFFFF }, (ushort[])packet.ConvertData(DataFormat.UInt16));
            // The Device format hands back the raw bytes, all five of them.
            Assert.Equal(5, ((byte[])packet.ConvertData(DataFormat.Device)).Length);
        }

        [Fact]
        public void Signed_24_bit_channel_data_keeps_negative_samples_negative()
        {
            // Three 3-byte little-endian samples. FF FF FF sign-extends to -1. 01 00 80 is
            // 0x800001 = 8388609, which minus 2^24 is -8388607. 05 00 00 is 5.
            var packet = new LorvitorPacketChannelData(0, 3, new byte[] { 0xFF, 0xFF, 0xFF, 0x01, 0x00, 0x80, 0x05, 0x00, 0x00 });
            Assert.Equal(new[] { -1, -8388607, 5 }, (int[])packet.ConvertData(DataFormat.Int24));
        }

        [Fact]
        public void Device_log_lines_with_one_timestamp_get_unique_ordered_times()
        {
            var time = new System.DateTime(2021, 3, 4, 5, 6, 7);
            var line = new Lorvitor.ComponentModel.DeviceEvent(time, Lorvitor.ComponentModel.DeviceEventType.Log, "x").ToString();
            // Three identical lines with one timestamp: the second and third events are moved 1 ms
            // and 2 ms later, so the times stay in order and unique.
            var events = BraneRix.DataEngine.DeviceEvents.LoadDeviceEventsFromLog(new[] { line, line, line }).ToArray();
            Assert.Equal(new[] { time, time.AddMilliseconds(1), time.AddMilliseconds(2) }, events.Select(e => e.Date));
        }
    

        [Fact]
        public void UPnPDescriptionReadsSpecVersionAndDevice()
        {
            // The minor number is given here in an element named version. The expected result
            // still reads it as 0, giving 1.0.
            var desc = BraneRix.DataEngine.Network.UPnPDescription.Parse(
                "<root><specVersion><major>1</major><version>0</version></specVersion>" +
                "<device><friendlyName>Hub</friendlyName><serialNumber>42</serialNumber></device></root>");
            Assert.Equal(new System.Version(1, 0), desc.SpecVersion);
            Assert.Equal("Hub", desc.DeviceFriendlyName);
            Assert.Equal("42", desc.DeviceSerialNumber);
            // A description with no specVersion element parses to null rather than to an object
            // with an empty version.
            Assert.Null(BraneRix.DataEngine.Network.UPnPDescription.Parse("<root><device/></root>"));
            // a spec version without its numbers is no version
            Assert.ThrowsAny<System.Exception>(() => BraneRix.DataEngine.Network.UPnPDescription.Parse("<root><specVersion/><device/></root>"));
        }

        [Fact]
        public void UPnPDescriptionReadsTheStandardMinorSpecVersion()
        {
            var desc = BraneRix.DataEngine.Network.UPnPDescription.Parse(
                "<root><specVersion><major>1</major><minor>1</minor></specVersion>" +
                "<device><friendlyName>Hub</friendlyName></device></root>");
            // The standard minor element gives 1.1.
            Assert.Equal(new System.Version(1, 1), desc.SpecVersion);
        }

        [Fact]
        public void DeviceEventTextRoundTripsAndUnknownCodesBecomeSpecial()
        {
            var date = new System.DateTime(2021, 3, 4, 5, 6, 7);
            // This DeviceEvent comes from the BraneRix.ComponentModel namespace, not the Lorvitor
            // one used in the log test above.
            var text = new BraneRix.ComponentModel.DeviceEvent(date, BraneRix.ComponentModel.DeviceEventType.RecordingStarted, "belt").ToString();
            var back = BraneRix.ComponentModel.DeviceEvent.FromString(text);
            Assert.Equal(BraneRix.ComponentModel.DeviceEventType.RecordingStarted, back.Type);
            Assert.Equal(date, back.Date);
            Assert.Equal("belt", back.Comment);
            // Replaces everything before the first ';' with 999, a code that matches no event
            // type, so the event is read back as Special.
            var unknown = BraneRix.ComponentModel.DeviceEvent.FromString("999" + text.Substring(text.IndexOf(';')));
            Assert.Equal(BraneRix.ComponentModel.DeviceEventType.Special, unknown.Type);
        }
    

        [Fact]
        public void Packet_builder_decodes_a_serialized_timestamp_by_its_type()
        {
            // Time 1234567890123 for channel ids 2 through 5.
            var bytes = new LorvitorPacketTimestamp(1234567890123UL, 2, 5).GetSerializedPacket();
            // A serialized packet is the header followed by the fixed timestamp payload, and
            // nothing more.
            Assert.Equal(LorvitorPacket.PACKET_HEADER_SIZE + LorvitorPacketTimestamp.PacketPayloadSize, bytes.Length);
            // The header is stripped off, because the builder takes only the payload plus the
            // packet type as a separate number.
            var payload = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(bytes, LorvitorPacket.PACKET_HEADER_SIZE));

            // The builder picks the packet class from the type number in the container, not from
            // the payload bytes.
            var packet = Assert.IsType<LorvitorPacketTimestamp>(LorvitorPacketBuilder.BuildPacket(new LorvitorRawDataContainer(payload, (uint)LorvitorPacketType.Timestamp)));
            Assert.Equal(1234567890123UL, packet.Time);
            Assert.Equal(2, packet.ChannelIdFrom);
            Assert.Equal(5, packet.ChannelIdTo);
        }

        [Fact]
        public void Packet_builder_keeps_the_local_time_type_of_a_serialized_local_time()
        {
            var bytes = new LorvitorPacketLocalTime(1234567890123UL).GetSerializedPacket();
            // The header's fourth byte carries the packet type, here LocalClock.
            Assert.Equal((byte)LorvitorPacketType.LocalClock, bytes[3]);
            var payload = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(bytes, LorvitorPacket.PACKET_HEADER_SIZE));

            var packet = Assert.IsType<LorvitorPacketLocalTime>(LorvitorPacketBuilder.BuildPacket(new LorvitorRawDataContainer(payload, (uint)LorvitorPacketType.LocalClock)));
            Assert.Equal(1234567890123UL, packet.LocalTime);
            // The rebuilt packet keeps LocalClock as its PacketType.
            Assert.Equal((uint)LorvitorPacketType.LocalClock, packet.PacketType);
        }
    }
}
