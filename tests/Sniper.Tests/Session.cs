using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Sniper.Tests
{
    /// <summary>Runs the player (the program's own start) in a process of its own, with typed commands on standard
    /// input, a fresh persistent folder and game-server records unless given; returns what it printed.
    /// A command "expect REGEX" holds the next commands until the output matches (at most a minute); "{0}" in the
    /// commands after it stands for the match's first group (its last match), e.g. a code the stand-in logged.</summary>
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
                var output = new StringBuilder();
                p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                p.BeginOutputReadLine();
                var err = p.StandardError.ReadToEndAsync();
                string found = null;
                foreach (string line in (commands.Replace("; ", "\n") + "\nquit").Split('\n')) {
                    if (line.StartsWith("expect ")) found = Expect(output, line.Substring(7));
                    else p.StandardInput.WriteLine(found == null ? line : line.Replace("{0}", found));
                }
                p.StandardInput.Close();
                if (!p.WaitForExit(120000)) p.Kill();
                p.WaitForExit();
                return output + err.Result;
            }
        }

        static string Expect(StringBuilder output, string pattern)
        {
            for (DateTime end = DateTime.Now.AddMinutes(1); DateTime.Now < end; Thread.Sleep(100)) {
                Match last;
                lock (output) last = Regex.Matches(output.ToString(), pattern).LastOrDefault();
                if (last != null) return last.Groups[last.Groups.Count > 1 ? 1 : 0].Value;
            }
            return null;
        }
    }
}
