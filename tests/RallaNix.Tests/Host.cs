using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

/// <summary>
/// The folders and files one or more host runs share: persistent data, pad memory, the pads file and the
/// update server's www folder (copies of the samples). Run twice with the same Setup to restart the program.
/// </summary>
public sealed class Setup : IDisposable
{
    public readonly string Dir, Data, State, Pads, Www;
    public bool Server;         // start the update server stand-in on Www for each run
    public int Seconds = 60;    // time limit of a run
    public string ServerLog;    // what the update server printed in the last run
    public string Culture;      // the program's culture (LC_ALL) for each run; null: the test's own

    public Setup()
    {
        Dir = Directory.CreateTempSubdirectory("rallanix-").FullName;
        Data = Directory.CreateDirectory(Path.Combine(Dir, "data")).FullName;
        State = Directory.CreateDirectory(Path.Combine(Dir, "state")).FullName;
        Pads = Path.Combine(Dir, "pads.txt");
        File.Copy(Path.Combine(Host.Root, "stubs/Device/pads.txt"), Pads);
        Www = Path.Combine(Dir, "www");
        string sample = Path.Combine(Host.Root, "stubs/UpdateServer/www");
        foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories)) {
            string copy = Path.Combine(Www, Path.GetRelativePath(sample, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
    }

    public void Dispose() { Directory.Delete(Dir, true); }
}

/// <summary>Runs the program (host's scene) as a subprocess on a console script and returns what it printed.</summary>
public static class Host
{
    public static readonly string Root = FindRoot();

    static string FindRoot([CallerFilePath] string file = null)
    {
        string dir = Path.GetDirectoryName(file);
        while (!File.Exists(Path.Combine(dir, "RallaNix.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>Runs the console script; returns stdout and stderr. Throws with the output on the time limit.</summary>
    public static string Run(string script, Setup setup = null)
    {
        if (setup == null) {
            using (Setup temp = new Setup())
                return Run(script, temp);
        }
        string scriptFile = Path.Combine(setup.Dir, "script.txt");
        File.WriteAllText(scriptFile, script);
        int port = FreePort();
        Process server = null;
        StringBuilder serverLog = new StringBuilder();
        if (setup.Server)
            server = Start(serverLog, "UpdateServer.dll", "--root", setup.Www, "--port", port.ToString());
        try {
            if (server != null)
                WaitListening(port, server, serverLog);
            StringBuilder output = new StringBuilder();
            Process host = Start(output, "Host.dll", scriptFile);
            if (!host.WaitForExit(setup.Seconds * 1000)) {
                host.Kill(true);
                host.WaitForExit();
                throw new TimeoutException("host ran past " + setup.Seconds + " s:\n" + output);
            }
            host.WaitForExit();
            if (host.ExitCode != 0)
                throw new Exception("host exited with " + host.ExitCode + ":\n" + output);
            return output.ToString();
        } finally {
            if (server != null) {
                server.Kill(true);
                server.WaitForExit();
                setup.ServerLog = serverLog.ToString();
            }
        }

        Process Start(StringBuilder log, string dll, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet") {
                RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
            foreach (string arg in args)
                info.ArgumentList.Add(arg);
            info.Environment["UNITY_PERSISTENT_DATA_PATH"] = setup.Data;
            info.Environment["NORSANEX_PADS"] = setup.Pads;
            info.Environment["NORSANEX_STATE"] = setup.State;
            if (setup.Culture != null)
                info.Environment["LC_ALL"] = setup.Culture;
            info.Environment["PATH"] = Path.Combine(Root, "stubs/bin") + ":" + info.Environment["PATH"];
            // Without a server nothing listens on the port: the update host is unreachable, and nothing leaves loopback.
            info.Environment["http_proxy"] = "http://127.0.0.1:" + port;
            Process p = new Process { StartInfo = info };
            p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (log) log.AppendLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (log) log.AppendLine(e.Data); };
            p.Start();
            p.StandardInput.Close();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }
    }

    /// <summary>Run, asserting that no script exception came and that the console found every target, key and command.</summary>
    public static string RunWithoutErrors(string script, Setup setup)
    {
        string output = Run(script, setup);
        Assert.DoesNotContain("[Exception]", output);
        Assert.DoesNotContain("console:", output);
        return output;
    }

    /// <summary>Script lines pressing key the given number of times.</summary>
    public static string KeyPresses(string key, int times)
    {
        return string.Concat(Enumerable.Repeat("key " + key + "\n", times));
    }

    /// <summary>The listings the console's `screen` commands printed in an output, in order.</summary>
    public static string[] Screens(string output)
    {
        string[] parts = output.Split("== screen ==\n");
        string[] screens = new string[parts.Length - 1];
        for (int i = 1; i < parts.Length; i++)
            screens[i - 1] = parts[i].Substring(0, parts[i].IndexOf("== end ==\n"));
        return screens;
    }

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void WaitListening(int port, Process server, StringBuilder log)
    {
        for (int i = 0; i < 200; i++) {
            try {
                using (TcpClient client = new TcpClient()) {
                    client.Connect(IPAddress.Loopback, port);
                    return;
                }
            } catch (SocketException) {
                if (server.HasExited)
                    break;
                System.Threading.Thread.Sleep(50);
            }
        }
        throw new Exception("update server did not listen on " + port + ":\n" + log);
    }
}
