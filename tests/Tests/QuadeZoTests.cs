/*
 * Tests the C1 network communication and the ADC frame parser. The communication class sends
 * through its static MessageHandler. Each C1 test sets that handler to one that replays JSON
 * replies and records every request, and resets it to null in finally. The refusal tests also set
 * a static password provider through Initialize and clear it afterwards. The cases are: reading
 * the network status, posting signed settings that read back as the same settings, retrying a
 * refused request once with the provider's password, and reporting a second refusal as an
 * authentication failure. The parser test builds frames byte by byte and feeds them in two chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using QuadeZo.QuadeZo.C1;
using QuadeZo.QuadeZo.C1.Adc;
using Xunit;

namespace Tests
{
    public class QuadeZoTests
    {
        // Answers the requests with the given JSON replies in turn (the last one again after that) and keeps what was asked.
        private sealed class FakeC1 : HttpMessageHandler
        {
            /// <summary>
            /// The replies are given in order, and the last one is repeated once the requests
            /// outnumber them.
            /// </summary>
            private readonly string[] replies;
            public readonly List<(HttpRequestMessage Request, string Body)> Requests = new List<(HttpRequestMessage, string)>();
            public FakeC1(params string[] replies) { this.replies = replies; }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The body is read as text before the request is stored, so tests can parse what
                // was posted. A request without content stores null.
                var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
                Requests.Add((request, body));
                // Picks the reply by the request count: with replies A and B, requests 1, 2 and 3
                // get A, B and B.
                var reply = replies[Math.Min(Requests.Count, replies.Length) - 1];
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        /// <summary>
        /// A full status reply with return code 0, a static address and the DHCP server enabled
        /// with a 3600-second lease. It serves as a reply and, through FromJson, as settings to
        /// send.
        /// </summary>
        private const string NetworkReply = "{\"RETURN_CODE\":0,\"data\":{\"Network\":{\"DHCPClientEnabled\":false,\"IPAddress\":\"192.168.1.20\"," +
            "\"SubnetMask\":\"255.255.255.0\",\"MacAddress\":\"00:11:22:33:44:55\",\"DefaultGateway\":\"192.168.1.1\",\"DNSServers\":[\"192.168.1.2\"]," +
            "\"DHCPServer\":{\"Enabled\":true,\"PoolOffset\":10,\"PoolSize\":20,\"LeaseTimeSeconds\":3600}}}}";

        [Fact]
        public void C1_NetworkStatus_IsReadFromTheC1sReply()
        {
            var c1 = new FakeC1(NetworkReply);
            C1NetworkCommunication.MessageHandler = c1;
            try
            {
                // Built with the device address, serial and no password. GetC1NetworkStatus sends
                // one GET and parses its reply.
                var status = new C1NetworkCommunication(new Uri("http://10.0.0.5:8080"), "C1-0001", null).GetC1NetworkStatus();

                Assert.Equal(ReturnCode.OK, status.ReturnCode);
                Assert.False(status.DhcpClient);
                Assert.Equal(IPAddress.Parse("192.168.1.20"), status.IpAddress);
                Assert.True(status.DHCPServerEnabled);
                // LeaseTime carries LeaseTimeSeconds unchanged.
                Assert.Equal(3600, status.LeaseTime);
                Assert.Equal(HttpMethod.Get, c1.Requests[0].Request.Method);
            }
            finally { C1NetworkCommunication.MessageHandler = null; }
        }

        [Fact]
        public void C1_NetworkSettingsSent_AreSignedAndReadBackTheSame()
        {
            var c1 = new FakeC1("{\"RETURN_CODE\":0}");
            C1NetworkCommunication.MessageHandler = c1;
            try
            {
                var settings = C1NetworkStatus.FromJson(NetworkReply);
                // With a password given from the start, the POST is signed on the first try.
                var rc = new C1NetworkCommunication(new Uri("http://10.0.0.5:8080"), "C1-0001", "hashed").UpdateC1NetworkSettings(settings);

                Assert.Equal(ReturnCode.OK, rc);
                var (request, body) = c1.Requests[0];
                Assert.Equal(HttpMethod.Post, request.Method);
                // The signature travels in a WWW-Authenticate header. The request also carries a
                // Date header, which must be within a minute of now.
                Assert.True(request.Headers.Contains("WWW-Authenticate"));
                Assert.InRange((DateTimeOffset.UtcNow - request.Headers.Date.Value).TotalMinutes, -1, 1);
                // What is sent has the form the C1 reports back, so it reads back as the same settings.
                var network = JObject.Parse(body);
                // the C1's own, not a setting
                network["MacAddress"] = "";
                // The posted body is wrapped in data.Network, like a status reply, so FromJson
                // reads it the same way it reads the C1's own answer.
                var readBack = C1NetworkStatus.FromJson(new JObject { ["data"] = new JObject { ["Network"] = network } }.ToString());
                Assert.NotNull(readBack);
                Assert.Equal(settings.IpAddress, readBack.IpAddress);
                Assert.Equal(settings.DefaultGateway, readBack.DefaultGateway);
                Assert.Equal(settings.PoolSize, readBack.PoolSize);
                Assert.Equal(settings.LeaseTime, readBack.LeaseTime);
            }
            finally { C1NetworkCommunication.MessageHandler = null; }
        }
        [Fact]
        public void C1_RefusedRequest_IsRetriedWithThePasswordTheUserGives()
        {
            // The first reply has code 13, which makes the communication ask the provider for a
            // password and send again. The second reply is a full status.
            var c1 = new FakeC1("{\"RETURN_CODE\":13}", NetworkReply);
            C1NetworkCommunication.MessageHandler = c1;
            // The provider answers by serial: this device's serial gets secret, and any other
            // serial gets null.
            C1NetworkCommunication.Initialize(serial => serial == "C1-0001" ? "secret" : null);
            try
            {
                var communication = new C1NetworkCommunication(new Uri("http://10.0.0.5:8080"), "C1-0001", null);
                var status = communication.GetC1NetworkStatus();

                Assert.Equal(ReturnCode.OK, status.ReturnCode);
                Assert.True(communication.NewPasswordSet);
                // The password kept is the SHA-256 content hash of what the provider gave, not the
                // text itself, and NewPasswordSet records the change.
                Assert.Equal(C1Authorization.GetContentSha256("secret"), communication.Password);
                Assert.Equal(2, c1.Requests.Count);
                // Only the retry is signed, because the first request had no password to sign
                // with.
                Assert.False(c1.Requests[0].Request.Headers.Contains("WWW-Authenticate"));
                Assert.True(c1.Requests[1].Request.Headers.Contains("WWW-Authenticate"));
            }
            finally
            {
                C1NetworkCommunication.MessageHandler = null;
                C1NetworkCommunication.Initialize(null);
            }
        }

        [Fact]
        public void C1_PostRefusedAgainWithTheGivenPassword_IsReportedAsRefused()
        {
            // refused twice; a third request would get a reply that is no JSON
            var c1 = new FakeC1("{\"RETURN_CODE\":13}", "{\"RETURN_CODE\":13}", "no reply");
            C1NetworkCommunication.MessageHandler = c1;
            // Every serial gets secret, so a retry is made.
            C1NetworkCommunication.Initialize(serial => "secret");
            try
            {
                // A password is given from the start, so both POSTs are signed and the second
                // refusal ends the attempt.
                var rc = new C1NetworkCommunication(new Uri("http://10.0.0.5:8080"), "C1-0001", "hashed").UpdateC1NetworkSettings(C1NetworkStatus.FromJson(NetworkReply));

                Assert.Equal(ReturnCode.ERRCODE_AUTH_FAILED, rc);
                // There are exactly two requests, so the third reply, which is not JSON, is never
                // asked for.
                Assert.Equal(2, c1.Requests.Count);
            }
            finally
            {
                C1NetworkCommunication.MessageHandler = null;
                C1NetworkCommunication.Initialize(null);
            }
        }

        /// <summary>
        /// Builds one 40-byte frame: two fixed header bytes, a 16-bit checksum, then 36 content
        /// bytes. The content holds the 64-bit counter at offset 0 and the first 16-bit sample at
        /// offset 8, with the other samples zero.
        /// </summary>
        private static byte[] AdcFrame(long counter, short firstSample)
        {
            var content = new byte[36];
            BitConverter.GetBytes(counter).CopyTo(content, 0);
            BitConverter.GetBytes(firstSample).CopyTo(content, 8);
            // The checksum is the sum of the content bytes on top of a starting value of 161,
            // wrapping within 16 bits.
            short checksum = 161;
            foreach (var b in content) checksum += b;
            var frame = new byte[40];
            frame[0] = 222; frame[1] = 186;
            BitConverter.GetBytes(checksum).CopyTo(frame, 2);
            content.CopyTo(frame, 4);
            return frame;
        }

        [Fact]
        public void AdcParser_FindsFramesAfterJunk_AcrossChunks_InCounterOrder()
        {
            // junk before the first frame
            var stream = new List<byte> { 1, 2, 3 };
            // Counter 8 is written before counter 7, so the expected 7, 8 result shows that frames
            // come back in counter order.
            stream.AddRange(AdcFrame(8, -5));
            stream.AddRange(AdcFrame(7, 300));
            var bytes = stream.ToArray();
            var parser = new AdcParser();

            // a frame split over two chunks
            var first = parser.Parse(bytes, 30);
            // The stream is 83 bytes: 3 junk bytes, then two 40-byte frames. The first 30 bytes
            // hold the junk and 27 bytes of the first frame, so no frame is complete. The
            // remaining 53 bytes finish that frame and carry the second, so the parser keeps the
            // partial frame between calls.
            var rest = parser.Parse(bytes.Skip(30).ToArray(), bytes.Length - 30);

            Assert.Empty(first);
            Assert.Equal(new long[] { 7, 8 }, rest.Select(p => p.Counter));
            Assert.Equal(300, rest[0].Data[0]);
            Assert.Equal(-5, rest[1].Data[0]);
            // The 28 content bytes after the counter give 14 16-bit samples.
            Assert.Equal(14, rest[0].Data.Length);
        }
    }
}
