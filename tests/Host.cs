using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using com.game.module;
using com.game.start;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the client as stubs/Player does, with its output captured and a CDN on 127.0.0.1
/// reached through the proxy setting. ClientUpdate keeps the data folder's path from its first use,
/// so every test uses the same folder, emptied first.</summary>
public sealed class Host : IDisposable
{
    public static readonly string Data = Path.Combine(Path.GetTempPath(), "client-tests-" + Process.GetCurrentProcess().Id);
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    public readonly Cdn Cdn = new Cdn();

    public Host(RuntimePlatform platform = RuntimePlatform.Android)
    {
        if (Directory.Exists(Data))
        {
            Directory.Delete(Data, true);
        }
        Directory.CreateDirectory(Data);
        Application.dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/Assets");
        Application.platform = platform;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Cdn.Port);
        Console.SetOut(output);
        Engine.Reset();
    }

    // ClientUpdate takes the data folder's path when its statics are first touched: it is set before.
    static Host()
    {
        Application.persistentDataPath = Data;
    }

    /// <summary>The client's statics as a new process has them.</summary>
    private static void ResetClient()
    {
        typeof(ClientUpdate).GetField("NetWorkState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 1);
        ClientUpdate.ServerAssetVersionForTest = null;
        AppStart.UpdateFinished = false;
        ViewTree.go = null;
        UpdateView.Instance.obj = null;
    }

    public string Text
    {
        get { return output.ToString(); }
    }

    /// <summary>The start-up scene's object, as the player makes it in a new process.</summary>
    public AppStart Start()
    {
        ResetClient();
        Engine.Reset();
        return (AppStart)new GameObject("AppStart").AddComponent(typeof(AppStart));
    }

    public bool RunUntil(Func<bool> done, double seconds = 10)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            Engine.RunFrame();
            Thread.Sleep(2);
        }
        return done();
    }

    public bool MainStarted()
    {
        return Text.Contains("com.game.Main started") && Text.Contains("GameJoySDK started");
    }

    /// <summary>The server's version file, and a patch from an asset version to it.</summary>
    public void Offer(string apk, string assets, string from, int fillerKb = 4, string url = null)
    {
        Cdn.Files["/Android/Version.assetbundle"] = Encoding.UTF8.GetBytes("apk:" + apk + "\nassets:" + assets + (url == null ? "" : "\nurl:" + url));
        Cdn.Files[PatchPath(from, assets)] = Patch(fillerKb);
    }

    public static string PatchPath(string from, string to)
    {
        return "/Android/" + to.Replace(".", "_") + "/v" + from.Replace(".", "") + "_v" + to.Replace(".", "") + ".zip";
    }

    /// <summary>The main code between a 24-byte head and an 8-byte tail, as AppStart.GetBytes reads it.</summary>
    public static byte[] CodeBundle()
    {
        byte[] code = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assembly-CSharp.dll"));
        return new byte[24].Concat(code).Concat(new byte[8]).ToArray();
    }

    /// <summary>The main code as an earlier update left it in the data folder.</summary>
    public static void UnpackedCode()
    {
        Directory.CreateDirectory(Data + "/Code");
        File.WriteAllBytes(Data + "/Code/Assembly-CSharp.assetbundle", CodeBundle());
    }

    private static byte[] Patch(int fillerKb)
    {
        MemoryStream zipped = new MemoryStream();
        using (ZipArchive zip = new ZipArchive(zipped, ZipArchiveMode.Create))
        {
            Write(zip, "Code/Assembly-CSharp.assetbundle", CodeBundle());
            byte[] filler = new byte[fillerKb * 1024];
            new System.Random(fillerKb).NextBytes(filler);
            Write(zip, "Data/filler.bin", filler);
        }
        return zipped.ToArray();
    }

    private static void Write(ZipArchive zip, string name, byte[] bytes)
    {
        using (Stream entry = zip.CreateEntry(name, CompressionLevel.NoCompression).Open())
        {
            entry.Write(bytes, 0, bytes.Length);
        }
    }

    public void Dispose()
    {
        ClientUpdate.StopDownload();
        Engine.Reset();
        Console.SetOut(console);
        Cdn.Dispose();
        Directory.Delete(Data, true);
    }
}

/// <summary>The CDN: serves its files by path to proxy requests, with byte ranges, and keeps each
/// request line and range. Delay slows each 4 KB sent; Cut is how many ranged answers stop halfway,
/// closing the connection.</summary>
public sealed class Cdn : IDisposable
{
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly ConcurrentDictionary<string, byte[]> Files = new ConcurrentDictionary<string, byte[]>();
    public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
    public int Delay;
    public int Cut;

    public Cdn()
    {
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public int Port { get; private set; }

    public int Count(string path)
    {
        return Requests.Count(r => r.StartsWith(path + " "));
    }

    private void Serve()
    {
        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Answer(client)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
        }
    }

    // One request after another on the connection, as the client keeps it open.
    private void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream);
            for (string request = reader.ReadLine(); request != null; request = reader.ReadLine())
            {
                string path = new Uri(request.Split(' ')[1]).AbsolutePath;
                string range = null;
                for (string header = reader.ReadLine(); !string.IsNullOrEmpty(header); header = reader.ReadLine())
                {
                    if (header.StartsWith("Range:", StringComparison.OrdinalIgnoreCase))
                    {
                        range = header.Substring(header.IndexOf('=') + 1).Trim();
                    }
                }
                Requests.Enqueue(path + " " + range);
                byte[] file;
                int from = range == null ? 0 : int.Parse(range.Split('-')[0]);
                if (!Files.TryGetValue(path, out file))
                {
                    Send(stream, "404 Not Found", new byte[0], 0);
                }
                else
                {
                    byte[] body = file.Skip(from).ToArray();
                    bool cut = range != null && Cut > 0;
                    Send(stream, range == null ? "200 OK" : "206 Partial Content", body, cut ? body.Length / 2 : body.Length);
                    if (cut)
                    {
                        Cut--;
                        return;
                    }
                }
            }
        }
    }

    private void Send(Stream stream, string status, byte[] body, int length)
    {
        try
        {
            byte[] headBytes = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\n\r\n");
            stream.Write(headBytes, 0, headBytes.Length);
            for (int sent = 0; sent < length; sent += 4096)
            {
                stream.Write(body, sent, Math.Min(4096, length - sent));
                Thread.Sleep(Delay);
            }
        }
        catch (IOException)
        {
        }
    }

    public void Dispose()
    {
        listener.Stop();
    }
}
