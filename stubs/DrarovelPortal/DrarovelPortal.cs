// Stand-in for the Drarovel study portal (a web service that can't be had here), written from the calls of it
// (Client, Connection, Urls, StudyTask, StudyTaskListItem): an HTTP server on loopback that keeps users, documents
// and tasks in memory. Login (POST .../auth/aim/login) checks a known user and sets the AIM_TOKEN cookie; every other
// call needs that cookie (401 without it). Documents are stored and served by id; tasks are listed (newest first,
// filtered by the patient's record number), read, claimed (PUT: assigned to the caller) and completed (POST: the
// submitted form kept, the task closed). It speaks plain HTTP/1.1 over a TcpListener (one request per connection):
// Mono's HttpListener refuses a PUT without a body (411), which the client's claim sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace DrarovelPortal
{
    public class PortalTask
    {
        public string Id, Key, ProcessId, PatientId, FirstName, LastName, MR, StudyDocumentId, ScoreDocumentId, Assignee;
        public DateTime Created;
        public JObject SubmittedForm;
        public bool Completed;
    }

    public class Portal : IDisposable
    {
        private readonly System.Net.Sockets.TcpListener _listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        private readonly Dictionary<string, string> _users = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
        private int _nextId = 1;
        public readonly Dictionary<string, byte[]> Documents = new Dictionary<string, byte[]>();
        public readonly Dictionary<string, string> DocumentNames = new Dictionary<string, string>();
        public readonly List<PortalTask> Tasks = new List<PortalTask>();
        public string BaseUrl { get; }

        public Portal()
        {
            _listener.Start();
            BaseUrl = $"http://127.0.0.1:{((IPEndPoint)_listener.LocalEndpoint).Port}";
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void AddUser(string user, string password) { lock (this) _users[user] = password; }

        public string AddDocument(string name, byte[] content)
        {
            lock (this)
            {
                var id = "doc" + _nextId++;
                Documents[id] = content;
                DocumentNames[id] = name;
                return id;
            }
        }

        public PortalTask AddTask(PortalTask task)
        {
            lock (this)
            {
                task.Id = task.Id ?? "task" + _nextId++;
                Tasks.Add(task);
                return task;
            }
        }

        private void Serve()
        {
            while (true)
            {
                System.Net.Sockets.TcpClient connection;
                try { connection = _listener.AcceptTcpClient(); } catch { return; }
                new Thread(() =>
                {
                    using (connection)
                    {
                        var context = Context.Read(connection.GetStream());
                        if (context == null) return;
                        try { Handle(context); }
                        catch (Exception e) { Reply(context, 500, new JObject { ["error"] = e.Message }); }
                    }
                }) { IsBackground = true }.Start();
            }
        }

        // One HTTP request read from a connection (request line, headers, a Content-Length body), and its reply.
        private class Context
        {
            public string HttpMethod, Path;
            public System.Collections.Specialized.NameValueCollection QueryString, Headers = new System.Collections.Specialized.NameValueCollection();
            public byte[] Body;
            public string SetCookie;
            public Stream Stream;

            public static Context Read(Stream stream)
            {
                var head = new List<byte>();
                while (head.Count < 4 || !(head[head.Count - 4] == '\r' && head[head.Count - 3] == '\n' && head[head.Count - 2] == '\r' && head[head.Count - 1] == '\n'))
                {
                    int b = stream.ReadByte();
                    if (b < 0) return null;
                    head.Add((byte)b);
                }
                var lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                var first = lines[0].Split(' ');
                var context = new Context { HttpMethod = first[0], Stream = stream };
                var target = first[1].Split(new[] { '?' }, 2);
                context.Path = Uri.UnescapeDataString(target[0]).TrimEnd('/');
                context.QueryString = System.Web.HttpUtility.ParseQueryString(target.Length > 1 ? target[1] : "");
                foreach (var line in lines.Skip(1))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0) context.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                int.TryParse(context.Headers["Content-Length"], out int length);
                context.Body = new byte[length];
                for (int read = 0; read < length;)
                {
                    int n = stream.Read(context.Body, read, length - read);
                    if (n <= 0) break;
                    read += n;
                }
                return context;
            }

            public string Cookie(string name) => (Headers["Cookie"] ?? "").Split(';').Select(c => c.Trim().Split(new[] { '=' }, 2))
                .Where(c => c.Length == 2 && c[0] == name).Select(c => c[1]).FirstOrDefault();
        }

        private static void Reply(Context context, int status, JToken json = null, byte[] raw = null)
        {
            var bytes = raw ?? Encoding.UTF8.GetBytes(json?.ToString() ?? "");
            var head = $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Error")}\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n" +
                       (context.SetCookie != null ? $"Set-Cookie: {context.SetCookie}\r\n" : "") + "\r\n";
            var headBytes = Encoding.ASCII.GetBytes(head);
            context.Stream.Write(headBytes, 0, headBytes.Length);
            context.Stream.Write(bytes, 0, bytes.Length);
            context.Stream.Flush();
        }

        private void Handle(Context request)
        {
            var context = request;
            var path = request.Path;
            var body = request.Body;

            lock (this)
            {
                if (path == "/security-server/api/auth/aim/login" && request.HttpMethod == "POST")
                {
                    var login = JObject.Parse(Encoding.UTF8.GetString(body));
                    var user = (string)login["username"];
                    if (user == null || !_users.TryGetValue(user, out var password) || password != (string)login["password"])
                    {
                        Reply(context, 403);
                        return;
                    }
                    var token = Guid.NewGuid().ToString("N");
                    _tokens[token] = user;
                    context.SetCookie = $"AIM_TOKEN={token}; Path=/";
                    Reply(context, 200, new JObject { ["username"] = user });
                    return;
                }

                var cookie = request.Cookie("AIM_TOKEN");
                if (cookie == null || !_tokens.TryGetValue(cookie, out var caller))
                {
                    Reply(context, 401);
                    return;
                }

                const string documents = "/document-server/api/v1/documents";
                const string tasks = "/process-server/api/tasks/";
                if (path == documents && request.HttpMethod == "POST")
                {
                    Reply(context, 200, new JObject { ["id"] = AddDocument(request.QueryString["name"], body) });
                }
                else if (path.StartsWith(documents + "/") && request.HttpMethod == "GET")
                {
                    if (Documents.TryGetValue(path.Substring(documents.Length + 1), out var content)) Reply(context, 200, raw: content);
                    else Reply(context, 404);
                }
                else if (path == "/process-server/api/usertasklist" && request.HttpMethod == "GET")
                {
                    IEnumerable<PortalTask> open = Tasks.Where(t => !t.Completed).OrderByDescending(t => t.Created);
                    var query = request.QueryString["query"];
                    if (!string.IsNullOrEmpty(query)) open = open.Where(t => t.MR == query);
                    if (int.TryParse(request.QueryString["limit"], out var limit)) open = open.Take(limit);
                    Reply(context, 200, new JObject { ["items"] = new JArray(open.Select(ListItem)) });
                }
                else if (path.StartsWith(tasks))
                {
                    var task = Tasks.FirstOrDefault(t => t.Id == path.Substring(tasks.Length));
                    if (task == null) { Reply(context, 404); return; }
                    switch (request.HttpMethod)
                    {
                        case "GET":
                            Reply(context, 200, TaskRecord(task));
                            break;
                        case "PUT":
                            if (task.Assignee != null && task.Assignee != caller) { Reply(context, 409); return; }
                            task.Assignee = caller;
                            Reply(context, 200, TaskRecord(task));
                            break;
                        case "POST":
                            task.SubmittedForm = JObject.Parse(Encoding.UTF8.GetString(body));
                            task.ScoreDocumentId = (string)task.SubmittedForm.SelectToken("submitByForm.scoreDocumentId") ?? task.ScoreDocumentId;
                            task.Completed = true;
                            Reply(context, 200, TaskRecord(task));
                            break;
                        default:
                            Reply(context, 405);
                            break;
                    }
                }
                else
                {
                    Reply(context, 404);
                }
            }
        }

        private static JObject ListItem(PortalTask t) => new JObject
        {
            ["taskId"] = t.Id, ["createDate"] = t.Created, ["key"] = t.Key, ["availableDate"] = t.Created, ["dueDate"] = null,
            ["priority"] = 50, ["processName"] = "Sleep study", ["processId"] = t.ProcessId, ["assignee"] = t.Assignee,
            ["patient"] = new JObject
            {
                ["id"] = t.PatientId, ["firstName"] = t.FirstName, ["lastName"] = t.LastName, ["name"] = t.FirstName + " " + t.LastName,
                ["mr"] = t.MR, ["tenantName"] = "Clinic", ["gender"] = "f"
            }
        };

        private static JObject TaskRecord(PortalTask t) => new JObject
        {
            ["taskDefinitionKey"] = t.Key,
            ["data"] = new JObject
            {
                ["taskId"] = t.Id, ["createDate"] = t.Created, ["processId"] = t.ProcessId,
                ["processVariables"] = new JObject
                {
                    ["patientId"] = t.PatientId, ["patientName"] = t.FirstName + " " + t.LastName, ["patientFirstName"] = t.FirstName,
                    ["patientLastName"] = t.LastName, ["patientMR"] = t.MR, ["sleepStudyDocumentId"] = t.StudyDocumentId,
                    ["scoreDataDocumentId"] = t.ScoreDocumentId
                }
            }
        };

        public void Dispose() => _listener.Stop();
    }
}
