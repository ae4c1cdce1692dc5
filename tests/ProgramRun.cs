/*
 * Each instance gets its own temp folder holding the program's dll, its runtimeconfig and the
 * given input files. Start runs dotnet in that folder, capturing standard output, standard error
 * and the exit code. It can be called again, and a later run sees the files an earlier one left.
 * Read and Has look only inside that folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Runs a built program the way a user does: `dotnet Name.dll` in a new temp folder that holds
    /// the program and its input files.
    /// </summary>
    public sealed class ProgramRun
    {
        private readonly string assemblyName;

        /// <summary>
        /// Created once per instance, and the constructor writes all input files into it.
        /// </summary>
        public string Folder { get; } = Directory.CreateTempSubdirectory("tofrun").FullName;
        public int ExitCode { get; private set; }
        public string Output { get; private set; }
        public string Error { get; private set; }

        public ProgramRun(string assemblyName, IDictionary<string, string> inputs)
        {
            this.assemblyName = assemblyName;
            foreach (var file in new[] { assemblyName + ".dll", assemblyName + ".runtimeconfig.json" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, file), Path.Combine(Folder, file));
            foreach (var input in inputs)
                File.WriteAllText(Path.Combine(Folder, input.Key), input.Value);
        }

        /// <param name="environment">NAME=value settings for the program's process.</param>
        public ProgramRun Start(params string[] environment)
        {
            var info = new ProcessStartInfo("dotnet", assemblyName + ".dll")
            {
                WorkingDirectory = Folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            foreach (var setting in environment)
                info.Environment[setting.Split('=')[0]] = setting.Substring(setting.IndexOf('=') + 1);
            using var process = Process.Start(info);
            // Standard error drains in the background while standard output is read, so the child
            // cannot stall on a full stderr pipe.
            var error = process.StandardError.ReadToEndAsync();
            Output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Error = error.Result;
            ExitCode = process.ExitCode;
            return this;
        }

        public string Read(string file) => File.ReadAllText(Path.Combine(Folder, file));

        public bool Has(string file) => File.Exists(Path.Combine(Folder, file));
    }
}
