// The start: does the Unity player's part and no more. It starts the game-server stand-in on 127.0.0.1 in this
// process (unless SNIPER_SERVER=host:port points elsewhere), points the game's server setting at it, registers the
// scenes that Application.LoadLevel names (Scenes.cs: what their scene files would hold), loads the first one and
// runs the frame loop. Typed commands on standard input stand for the touch screen, the keys and the display:
//   click PATH | press PATH X Y | move X Y | release | type PATH TEXT | key NAME | pause | wait SECONDS | screen | quit
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--server-only") return ServerOnly(int.Parse(args[1]));
        GameServer.Server server = StartServer();
        Scenes.Register();
        Prefabs.Register();
        PlayerLoop.LoadScene(SceneNameUtil.LoadingScene);

        var commands = new BlockingCollection<string>();
        var reader = new Thread(() => {
            string line;
            while ((line = Console.In.ReadLine()) != null) commands.Add(line);
            commands.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        var console = new Commands(Console.Out);
        float waitUntil = 0;
        while (!PlayerLoop.QuitRequested && !console.Quit) {
            string command;
            if (Time.realtimeSinceStartup >= waitUntil && commands.TryTake(out command)) {
                float wait = console.Run(command);
                if (wait > 0) waitUntil = Time.realtimeSinceStartup + wait;
            } else if (commands.IsCompleted && Time.realtimeSinceStartup >= waitUntil) {
                break;
            }
            PlayerLoop.Frame();
        }
        PlayerLoop.Quit();
        Thread.Sleep(100);      // what the scripts sent on quitting goes out
        PlayerLoop.Reset();
        if (server != null) server.Stop();
        return 0;
    }

    /// <summary>Only the game-server stand-in, on 127.0.0.1:PORT, for players started with SNIPER_SERVER; typed "stop" and
    /// "start" close and reopen it (its rooms held, as a server restart that keeps them), "quit" ends it.</summary>
    static int ServerOnly(int port)
    {
        GameServer.Server server = StartServer(port);
        string line;
        while ((line = Console.In.ReadLine()) != "quit") {
            if (line == null) Thread.Sleep(Timeout.Infinite);
            else if (line.Trim() == "stop") server.Stop();
            else if (line.Trim() == "start") server.Start();
        }
        server.Stop();
        return 0;
    }

    /// <summary>The game-server stand-in on 127.0.0.1 (its records kept in SNIPER_SERVER_DATA, default ~/.sniper-server),
    /// or the server that SNIPER_SERVER names.</summary>
    static GameServer.Server StartServer(int port = 0)
    {
        PlayerLoop.LogEnabled = Environment.GetEnvironmentVariable("SNIPER_QUIET") != "1";
        string address = port == 0 ? Environment.GetEnvironmentVariable("SNIPER_SERVER") : null;
        if (!string.IsNullOrEmpty(address)) {
            string[] parts = address.Split(':');
            GameSetting.ServerHost = parts[0];
            GameSetting.ServerPort = int.Parse(parts[1]);
            return null;
        }
        string data = Environment.GetEnvironmentVariable("SNIPER_SERVER_DATA");
        if (string.IsNullOrEmpty(data))
            data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sniper-server");
        Directory.CreateDirectory(data);
        var server = new GameServer.Server(port);
        server.DataFile = Path.Combine(data, "records.json");
        server.NewClientVersion = Environment.GetEnvironmentVariable("SNIPER_SERVER_NEW_VERSION");
        server.ForceUpdate = Environment.GetEnvironmentVariable("SNIPER_SERVER_FORCE_UPDATE") == "1";
        long n;   // the stand-in's own settings: a new account's currencies, the offers' and free crates' periods (seconds)
        if (long.TryParse(Environment.GetEnvironmentVariable("SNIPER_SERVER_START_COINS"), out n)) server.StartCoins = n;
        if (long.TryParse(Environment.GetEnvironmentVariable("SNIPER_SERVER_START_GEMS"), out n)) server.StartGems = n;
        if (long.TryParse(Environment.GetEnvironmentVariable("SNIPER_SERVER_OFFER_PERIOD"), out n)) server.SpecialOfferPeriod = TimeSpan.FromSeconds(n);
        if (long.TryParse(Environment.GetEnvironmentVariable("SNIPER_SERVER_FREE_CRATE_PERIOD"), out n)) server.FreeCratePeriod = TimeSpan.FromSeconds(n);
        server.LogRequests = PlayerLoop.LogEnabled;
        server.Start();
        GameSetting.ServerHost = "127.0.0.1";
        GameSetting.ServerPort = server.Port;
        return server;
    }
}
