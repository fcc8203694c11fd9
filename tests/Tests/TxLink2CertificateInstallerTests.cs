/*
 * Runs the certificate installer under mono as a child process and plays the device it talks to on
 * loopback. One task answers a single WebSocket request with a JSON-RPC result naming a
 * certificate URI, and another serves that URI's bytes over plain HTTP. Both listeners must be up
 * before the process starts. The success test then removes the added certificate from the
 * machine's root store.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    // `TxLink2CertificateInstaller <ip>` run as a process against a loopback peer that speaks what the client
    // expects of a TxLink 2: a WebSocket on <ip>:2149 answering the certificate request with the root certificate's
    // URI, and that URI serving the certificate's bytes.
    // the peer's fixed port 2149
    [Collection("PluginLoader")]
    public class TxLink2CertificateInstallerTests
    {
        /// <summary>
        /// The assembly location comes as a URI, so LocalPath makes it a file path; the two
        /// GetDirectoryName calls give the parent of the assembly's folder, where the installer is
        /// looked for and run from.
        /// </summary>
        static readonly string OutDir = Path.GetDirectoryName(Path.GetDirectoryName(new Uri(typeof(TxLink2CertificateInstallerTests).Assembly.CodeBase).LocalPath));

        // a self-signed certificate made for this test (openssl, CN=TxLink2 test root), DER
        const string RootCertificate = "MIICFDCCAX2gAwIBAgIUHwMUWSCdLZBqxDuy+9zQ4Us9siswDQYJKoZIhvcNAQELBQAwHDEaMBgGA1UEAwwRVHhMaW5rMiB0ZXN0IHJvb3QwHhcNMjYxMjE1MDYwNzIyWhcNMzYxMjEyMDYwNzIyWjAcMRowGAYDVQQDDBFUeExpbmsyIHRlc3Qgcm9vdDCBnzANBgkqhkiG9w0BAQEFAAOBjQAwgYkCgYEAq9AXcaQcgKROtctB4SRwmszwdbmfAAookWg9Mhehlsu0ShSN3KmJNweGkmX3cFku8yyYVZ7Pur/6RjEuahdPKc7P/W7vUDWtnNGmX89l5iBHVgzfFZU55/JgBLNTlZQUuvzMw5rh65VokTaEhj/li1At29+2EKS8UcVRuyDVti8CAwEAAaNTMFEwHQYDVR0OBBYEFKPUVH6AUMY/xOTggCZKBI+/VREYMB8GA1UdIwQYMBaAFKPUVH6AUMY/xOTggCZKBI+/VREYMA8GA1UdEwEB/wQFMAMBAf8wDQYJKoZIhvcNAQELBQADgYEAmufAGIUSezQhkwo3Ud2bQJB1wlFvkB38rrE6yhasTaLnU5gFj6qRaDTrxncrb3L92lsS/I/Qxx5ke5y/FVgr9Jh9ceSUxM1dDzuG03NTHsZU0Gy0iv5w/9A7R8GrPm+oKfuj7+gF+o5hnBj1Uqkx7RnMyGHL0pXcfTOHTtuz6y4=";

        static (int code, string output) Run(string ip)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, "TxLink2CertificateInstaller.exe") + "\" " + ip)
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = OutDir };
            using (var process = Process.Start(start))
            {
                // Reading the output to its end before waiting keeps the child from stalling on a
                // full pipe; WaitForExit then allows it 60 s to finish.
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the installer did not end");
                return (process.ExitCode, output);
            }
        }

        /// <summary>
        /// Reads byte by byte up to the blank line that ends the headers, so nothing after them is
        /// consumed and the first WebSocket frame stays on the stream for ReadFrame.
        /// </summary>
        static string ReadHeaders(Stream stream)
        {
            var text = new StringBuilder();
            while (!text.ToString().EndsWith("\r\n\r\n")) text.Append((char)stream.ReadByte());
            return text.ToString();
        }

        /// <summary>A WebSocket's opening handshake answered; gives the path the client asked for.</summary>
        internal static string AcceptWebSocket(Stream stream)
        {
            var lines = ReadHeaders(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The header name with its colon is 18 characters, and the trimmed rest is the
            // client's key.
            var key = lines.First(l => l.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)).Substring(18).Trim();
            // The key joined with the handshake's fixed GUID, SHA-1 hashed and Base64-encoded, is
            // the accept value the client checks against its own.
            var accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            var reply = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(reply, 0, reply.Length);
            // A request line such as "GET /rpc HTTP/1.1" splits on spaces into method, path and
            // version, giving "/rpc".
            return lines[0].Split(' ')[1];
        }

        /// <summary>The client's next (masked) frame as text; null once it closes.</summary>
        internal static string ReadFrame(Stream stream)
        {
            int opcode = stream.ReadByte();
            // The first byte's low four bits are the opcode: 8 is a close frame, and -1 is the
            // stream's end.
            if (opcode < 0 || (opcode & 0x0F) == 8) return null;
            // The second byte's high bit is the mask flag that client frames carry; a length of
            // 126 means a two-byte big-endian length follows, so 0x01 0x2C reads as 300.
            int length = stream.ReadByte() & 0x7F;
            if (length == 126) length = (stream.ReadByte() << 8) | stream.ReadByte();
            var masked = new byte[4 + length];
            // Read may return fewer bytes than asked, so this loops until the mask key and the
            // whole payload are in.
            for (int read = 0; read < masked.Length;)
            {
                int n = stream.Read(masked, read, masked.Length - read);
                if (n <= 0) return null;
                read += n;
            }
            // Each payload byte i is XORed with mask byte i % 4, so payload byte 5 uses mask byte
            // 1.
            return Encoding.UTF8.GetString(masked.Skip(4).Select((b, i) => (byte)(b ^ masked[i % 4])).ToArray());
        }

        internal static void WriteFrame(Stream stream, string text)
        {
            var payload = Encoding.UTF8.GetBytes(text);
            // 0x81 marks a final text frame, sent unmasked as servers send. Under 126 bytes one
            // length byte follows; a 300-byte payload gets the head 126, 0x01, 0x2C.
            var head = payload.Length < 126 ? new byte[] { 0x81, (byte)payload.Length } : new byte[] { 0x81, 126, (byte)(payload.Length >> 8), (byte)payload.Length };
            var frame = head.Concat(payload).ToArray();
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>One WebSocket exchange: the handshake, the client's request frame read, one text frame sent back.</summary>
        static void ServeWebSocket(TcpListener listener, string answer)
        {
            // The request frame is read only to consume it, and the connection then stays open
            // until the client ends it.
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                AcceptWebSocket(stream);
                ReadFrame(stream);
                WriteFrame(stream, answer);
                // until the client closes
                try { while (stream.ReadByte() >= 0) { } } catch (IOException) { }
            }
        }

        /// <summary>
        /// The request headers are read and ignored; Connection: close together with disposing the
        /// stream ends the response.
        /// </summary>
        static void ServeFile(TcpListener listener, byte[] content)
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                ReadHeaders(stream);
                var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }

        [Fact]
        public void The_installer_fetches_the_root_certificate_from_the_device_and_adds_it_to_the_root_store()
        {
            var certificate = Convert.FromBase64String(RootCertificate);
            var thumbprint = new X509Certificate2(certificate).Thumbprint;
            // The WebSocket side needs the fixed port, while the HTTP side takes port 0 so the
            // system picks a free one.
            var ws = new TcpListener(IPAddress.Loopback, 2149);
            var http = new TcpListener(IPAddress.Loopback, 0);
            ws.Start();
            http.Start();
            try
            {
                var port = ((IPEndPoint)http.LocalEndpoint).Port;
                var answer = "{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"URI-RootCrt\":\"http://127.0.0.1:" + port + "/rootCert.pfx\"}}";
                // Each peer serves exactly one connection, and both are started before the
                // installer runs.
                var peer = Task.WhenAll(Task.Run(() => ServeWebSocket(ws, answer)), Task.Run(() => ServeFile(http, certificate)));

                var (code, output) = Run("127.0.0.1");
                Assert.True(peer.Wait(10000));
                Assert.Equal("Certificate Added", output.Trim());
                Assert.Equal(0, code);
                // The store is opened for writing so the installer's certificate, found by the
                // thumbprint taken first, can be removed again; Single requires exactly one match.
                using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
                {
                    store.Open(OpenFlags.ReadWrite);
                    var added = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                    Assert.Single(added);
                    store.Remove(added[0]);
                }
            }
            finally { ws.Stop(); http.Stop(); }
        }

        /// <summary>
        /// Nothing listens on the device port here, so the connection fails; the installer must
        /// still print something and exit with 1.
        /// </summary>
        [Fact]
        public void Without_a_device_the_installer_reports_and_exits_with_1()
        {
            var (code, output) = Run("127.0.0.1");
            Assert.Equal(1, code);
            Assert.False(string.IsNullOrWhiteSpace(output));
            Assert.DoesNotContain("Certificate Added", output);
        }
    }
}
