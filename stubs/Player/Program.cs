// Stand-in for the Unity player, which can't be had here: the host's part of the start. It sets the
// Application up from its options, creates the start-up scene's one object "AppStart" with the
// AppStart component, and runs frames at Application.targetFrameRate. Between frames it sends each
// input line "<object> <method> [<message>]" with SendMessage: an SDK's message, or a tap
// ("<button> OnClick"). It stops at Application.Quit(), a line "quit", or the time limit; as it
// stops, it ends the patch download thread with ClientUpdate.StopDownload, as closing the game does.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using com.game.start;

public static class Program
{
    private const string Usage = "options: [--data DIR] [--platform Android|IPhonePlayer|...] [--network wifi|mobile|none] [--seconds N]";

    public static int Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        if (string.IsNullOrEmpty(proxy))
        {
            Console.Error.WriteLine("Player: http_proxy must point at the CDN stand-in on this machine (see README)");
            return 2;
        }
        WebRequest.DefaultWebProxy = new WebProxy(proxy);
        Application.dataPath = Path.GetFullPath("src/Assets");
        Application.persistentDataPath = Path.GetFullPath(".run/data");
        double seconds = 20;
        for (int i = 0; i < args.Length; i += 2)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            if (value == null)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            switch (args[i])
            {
                case "--data": Application.persistentDataPath = Path.GetFullPath(value); break;
                case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value); break;
                case "--network":
                    Application.internetReachability = value == "none" ? NetworkReachability.NotReachable
                        : value == "mobile" ? NetworkReachability.ReachableViaCarrierDataNetwork
                        : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "--seconds": seconds = double.Parse(value, CultureInfo.InvariantCulture); break;
                default:
                    Console.Error.WriteLine(Usage);
                    return 2;
            }
        }
        Directory.CreateDirectory(Application.persistentDataPath);

        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                lines.Enqueue(line.Trim());
            }
        }) { IsBackground = true }.Start();

        new GameObject("AppStart").AddComponent(typeof(AppStart));
        Stopwatch clock = Stopwatch.StartNew();
        bool quitLine = false;
        while (!Engine.quitRequested && !quitLine && clock.Elapsed.TotalSeconds < seconds)
        {
            string line;
            while (lines.TryDequeue(out line))
            {
                quitLine |= line == "quit";
                Send(line);
            }
            Engine.RunFrame();
            Thread.Sleep(1000 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30));
        }
        Console.WriteLine(clock.Elapsed.TotalSeconds < seconds ? "Player: quit" : "Player: time limit");
        ClientUpdate.StopDownload();
        Thread.Sleep(200);
        Environment.Exit(0);
        return 0;
    }

    private static void Send(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2)
        {
            return;
        }
        GameObject target = GameObject.Find(parts[0]);
        if (target == null)
        {
            Console.WriteLine("Player: no active object " + parts[0]);
            return;
        }
        target.SendMessage(parts[1], parts.Length > 2 ? parts[2] : null);
    }
}
