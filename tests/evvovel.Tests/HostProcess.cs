/*
 * Runs the host program in a child process and talks to it over its standard streams: each command
 * is one line on standard input, and the reply is everything printed up to the next prompt. The
 * constructor and Do both end in ReadToPrompt, so Screen holds the latest reply, while standard
 * error is gathered into Log on a background thread. The child's app data lives in DataFolder,
 * which a caller can hand to a new instance to restart the app with the same saved files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace evvovel.Tests
{
    /// <summary>
    /// The program as the README starts it: the host stand-in in its own process, driven through its
    /// commands. Each instance has its own app data folder unless one is handed over (a restart).
    /// </summary>
    sealed class HostProcess : IDisposable
    {
        const string Prompt = "> ";
        readonly Process process;
        readonly StringBuilder errors = new StringBuilder();

        public string DataFolder { get; }

        public string Screen { get; private set; }

        public HostProcess(string sagisUrl, string dataFolder = null, IDictionary<string, string> settings = null)
        {
            // A fresh temporary folder unless one is given; passing the folder of an earlier
            // process is how tests restart on the same session file.
            DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("evvovel-app-").FullName;
            // Five levels up from the test output folder, bin/configuration/framework under the
            // test project, reaches the repository root, and the host dll is then looked up under
            // the same configuration name.
            var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", ".."));
            var dll = Path.Combine(root, "stubs", "host", "bin", new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net10.0", "evvovel.host.dll");
            var info = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
            };
            // The host reads the server address from SAGIS_URL and places its data under
            // XDG_DATA_HOME.
            info.Environment["SAGIS_URL"] = sagisUrl;
            info.Environment["XDG_DATA_HOME"] = DataFolder;
            // Device settings inherited from the test process are removed, so only those passed in
            // settings reach the host.
            foreach (var name in new[] { "EVVOVEL_LOCATION", "EVVOVEL_PHOTO", "EVVOVEL_PDF" })
            {
                info.Environment.Remove(name);
            }
            if (settings != null)
            {
                foreach (var setting in settings)
                {
                    info.Environment[setting.Key] = setting.Value;
                }
            }
            process = Process.Start(info);
            // Error lines arrive on another thread, so appends and reads of errors share one lock.
            process.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
            process.BeginErrorReadLine();
            // The host prints its first screen before any command; reading it here means the first
            // Do gets only its own reply.
            Screen = ReadToPrompt();
        }

        /// <summary>The app's log (standard error) so far.</summary>
        public string Log
        {
            get { lock (errors) return errors.ToString(); }
        }

        /// <summary>Sends one command; returns what the host printed, ending with the new screen.</summary>
        public string Do(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
            Screen = ReadToPrompt();
            return Screen;
        }

        /// <summary>Waits for the prompt; a host that hangs fails the test instead of stalling it.</summary>
        string ReadToPrompt()
        {
            var read = System.Threading.Tasks.Task.Run(ReadToPromptCore);
            // Reading runs on a task so the wait can time out; killing the process tree closes its
            // output, which ends the pending read.
            if (!read.Wait(TimeSpan.FromMinutes(2)))
            {
                process.Kill(true);
                throw new TimeoutException("the host gave no prompt:\n" + Log);
            }
            return read.Result;
        }

        string ReadToPromptCore()
        {
            var text = new StringBuilder();
            var reader = process.StandardOutput;
            while (true)
            {
                int c = reader.Read();
                if (c < 0)
                {
                    // End of output returns what was read, so a host that exits mid-reply still
                    // yields its last text.
                    return text.ToString();
                }
                text.Append((char)c);
                // The prompt counts only as "> " at the very start or right after a newline, so
                // the same two characters inside a screen line do not end the read; for "A\n> "
                // the reply is "A\n".
                if (c == ' ' && text.Length >= 2 && text[text.Length - 2] == '>' && (text.Length == 2 || text[text.Length - 3] == '\n'))
                {
                    return text.ToString(0, text.Length - Prompt.Length);
                }
            }
        }

        public void Dispose()
        {
            // InvalidOperationException from checking or writing to a process that can no longer
            // be reached is ignored, so the process object is still disposed.
            try
            {
                if (!process.HasExited)
                {
                    // Asks the host to quit on its own first and kills it only if it has not
                    // exited within five seconds.
                    process.StandardInput.WriteLine("quit");
                    process.StandardInput.Flush();
                    if (!process.WaitForExit(5000))
                    {
                        process.Kill(true);
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }
}
