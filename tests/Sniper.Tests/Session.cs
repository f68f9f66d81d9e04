using System;
using System.Diagnostics;
using System.IO;

namespace Sniper.Tests
{
    /// <summary>Runs the player (the program's own start) in a process of its own, with typed commands on standard
    /// input, a fresh persistent folder and game-server records unless given; returns what it printed.</summary>
    public static class Session
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sniper-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string commands, string data = null, string serverData = null, params string[] env)
        {
            var start = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "player.dll") + "\"") {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            };
            start.Environment["SNIPER_DATA_PATH"] = data ?? NewFolder();
            start.Environment["SNIPER_SERVER_DATA"] = serverData ?? NewFolder();
            for (int i = 0; i + 1 < env.Length; i += 2) start.Environment[env[i]] = env[i + 1];
            using (var p = Process.Start(start)) {
                var err = p.StandardError.ReadToEndAsync();
                p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(120000)) p.Kill();
                return output + err.Result;
            }
        }
    }
}
