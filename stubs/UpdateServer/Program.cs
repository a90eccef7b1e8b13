// Stand-in for the update server the app reads (http://updates.example/<channel>/...) and for the
// analytics host it posts its report to. Runs reach it through http_proxy, so whatever host a request
// names, the path decides: GET /<channel>/<file> serves ROOT/<channel>/<file> for the channels
// release, firmware and internal; each POST is printed on stdout as "POST <path> <body>".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

class Program
{
    static readonly string[] channels = { "release", "firmware", "internal" };

    static void Main(string[] args)
    {
        string root = ".";
        int port = 8080;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--root")
                root = args[++i];
            else if (args[i] == "--port")
                port = int.Parse(args[++i]);
        }

        // A plain TCP listener: the managed HttpListener fails in Start when a client connects while it
        // starts (dotnet/corefx#35191), as the callers' wait for the port does.
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Error.WriteLine("UpdateServer: serving " + Path.GetFullPath(root) + " on port " + port);

        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                try
                {
                    Handle(client.GetStream(), root);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("UpdateServer: " + e.Message);
                }
            }
        }
    }

    /// <summary>
    /// One request a connection: the request line (a proxied one names the whole URL), headers, then a
    /// body of Content-Length bytes; the answer closes the connection.
    /// </summary>
    static void Handle(NetworkStream stream, string root)
    {
        string line = ReadLine(stream);
        if (string.IsNullOrEmpty(line))
            return;
        string[] request = line.Split(' ');
        int length = 0;
        string header;
        while (!string.IsNullOrEmpty(header = ReadLine(stream)))
            if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                length = int.Parse(header.Substring(15).Trim());
        string path = new Uri(new Uri("http://localhost"), request[1]).AbsolutePath;

        if (request[0] == "POST")
        {
            byte[] body = new byte[length];
            for (int read = 0, n = 1; read < length && n > 0; read += n)
                n = stream.Read(body, read, length - read);
            Console.WriteLine("POST " + path + " " + Encoding.UTF8.GetString(body));
            Respond(stream, "200 OK", "text/plain", new byte[0]);
            return;
        }

        string[] parts = path.Trim('/').Split('/');
        string file = parts.Length == 2 && Array.IndexOf(channels, parts[0]) >= 0 ? Path.Combine(root, parts[0], parts[1]) : null;

        if (request[0] != "GET" || file == null || !File.Exists(file))
        {
            Respond(stream, "404 Not Found", "text/plain", new byte[0]);
            return;
        }

        Respond(stream, "200 OK", file.EndsWith(".bin") ? "application/octet-stream" : "text/plain", File.ReadAllBytes(file));
    }

    static string ReadLine(NetworkStream stream)
    {
        StringBuilder line = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n')
            if (b != '\r')
                line.Append((char)b);
        return b < 0 && line.Length == 0 ? null : line.ToString();
    }

    static void Respond(NetworkStream stream, string status, string type, byte[] data)
    {
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(data, 0, data.Length);
    }
}
