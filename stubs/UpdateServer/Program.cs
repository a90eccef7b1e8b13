// Stand-in for the update server the app reads (http://updates.example/<channel>/...) and for the
// analytics host it posts its report to. Runs reach it through http_proxy, so whatever host a request
// names, the path decides: GET /<channel>/<file> serves ROOT/<channel>/<file> for the channels
// release, firmware and internal; each POST is printed on stdout as "POST <path> <body>".
using System;
using System.IO;
using System.Net;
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

        // A proxied request names a foreign host; only a wildcard-host prefix accepts it.
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        Console.Error.WriteLine("UpdateServer: serving " + Path.GetFullPath(root) + " on port " + port);

        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                Handle(context, root);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("UpdateServer: " + e.Message);
            }
            context.Response.Close();
        }
    }

    static void Handle(HttpListenerContext context, string root)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        string path = request.Url.AbsolutePath;

        if (request.HttpMethod == "POST")
        {
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            Console.WriteLine("POST " + path + " " + body);
            response.StatusCode = 200;
            return;
        }

        string[] parts = path.Trim('/').Split('/');
        string file = parts.Length == 2 && Array.IndexOf(channels, parts[0]) >= 0 ? Path.Combine(root, parts[0], parts[1]) : null;

        if (request.HttpMethod != "GET" || file == null || !File.Exists(file))
        {
            response.StatusCode = 404;
            return;
        }

        byte[] data = File.ReadAllBytes(file);
        response.StatusCode = 200;
        response.ContentType = file.EndsWith(".bin") ? "application/octet-stream" : "text/plain";
        response.ContentLength64 = data.Length;
        response.OutputStream.Write(data, 0, data.Length);
    }
}
