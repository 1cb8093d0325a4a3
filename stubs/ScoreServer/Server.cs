// Stand-in of the game's high-score web server (the real one can't be had): keeps the score table in memory, serves it and stores a new one.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ScoreServer
{
    public sealed class Server
    {
        private const string TablePath = "/design/cv/cv6.xml";
        private const string StorePath = "/design/cv/job6.php";

        private readonly object gate = new object();
        private readonly int requestedPort;
        private string table;
        private TcpListener listener;
        private volatile bool stopping;

        public Server(string seedPath, int port)
        {
            table = File.ReadAllText(seedPath, Encoding.UTF8);
            requestedPort = port;
        }

        public int Port { get; private set; }

        public string Table
        {
            get { lock (gate) { return table; } }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var thread = new Thread(AcceptLoop) { IsBackground = true, Name = "ScoreServer accept" };
            thread.Start();
        }

        public void Stop()
        {
            stopping = true;
            try { listener?.Stop(); } catch (SocketException) { }
        }

        private void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (InvalidOperationException) { return; }
                Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    client.SendTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    Handle(stream);
                }
                catch (IOException) { }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }
        }

        private void Handle(NetworkStream stream)
        {
            string requestLine = ReadLine(stream);
            if (string.IsNullOrEmpty(requestLine))
                return;

            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                    headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            string[] parts = requestLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                Respond(stream, 400, "Bad Request", "text/plain", "Bad Request");
                return;
            }
            string method = parts[0].ToUpperInvariant();
            string path = PathOf(parts[1]);

            int length = 0;
            if (headers.TryGetValue("Content-Length", out string lengthText))
                int.TryParse(lengthText, out length);
            if (length > 0 && headers.TryGetValue("Expect", out string expect)
                && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
                stream.Flush();
            }
            byte[] body = ReadBody(stream, length);

            if (method == "GET" && path == TablePath)
            {
                Respond(stream, 200, "OK", "text/xml", Table);
            }
            else if (method == "POST" && path == StorePath)
            {
                Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(body));
                if (form.TryGetValue("table", out string newTable))
                {
                    lock (gate) { table = newTable; }
                    Respond(stream, 200, "OK", "text/plain", "OK");
                }
                else
                {
                    Respond(stream, 400, "Bad Request", "text/plain", "Bad Request");
                }
            }
            else
            {
                Respond(stream, 404, "Not Found", "text/plain", "Not Found");
            }
        }

        // Path of a proxy-form ("http://host/p?q") or origin-form ("/p?q") request target, without the query.
        private static string PathOf(string target)
        {
            int scheme = target.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                int slash = target.IndexOf('/', scheme + 3);
                target = slash >= 0 ? target.Substring(slash) : "/";
            }
            int cut = target.IndexOfAny(new[] { '?', '#' });
            return cut >= 0 ? target.Substring(0, cut) : target;
        }

        private static Dictionary<string, string> ParseForm(string text)
        {
            var form = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq >= 0 ? pair.Substring(0, eq) : pair);
                string value = eq >= 0 ? WebUtility.UrlDecode(pair.Substring(eq + 1)) : "";
                form[key] = value;
            }
            return form;
        }

        private static string ReadLine(Stream stream)
        {
            var sb = new StringBuilder();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return sb.Length == 0 ? null : sb.ToString();
                if (b == '\n')
                    break;
                sb.Append((char)b);
            }
            if (sb.Length > 0 && sb[sb.Length - 1] == '\r')
                sb.Length--;
            return sb.ToString();
        }

        private static byte[] ReadBody(Stream stream, int length)
        {
            var body = new byte[Math.Max(length, 0)];
            int read = 0;
            while (read < body.Length)
            {
                int n = stream.Read(body, read, body.Length - read);
                if (n <= 0)
                    throw new IOException("connection closed before end of body");
                read += n;
            }
            return body;
        }

        private static void Respond(Stream stream, int status, string reason, string contentType, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text ?? "");
            string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
                + "Content-Type: " + contentType + "\r\n"
                + "Content-Length: " + body.Length + "\r\n"
                + "Connection: close\r\n"
                + "\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
