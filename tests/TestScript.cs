using System;
using System.Diagnostics;
using System.IO;
using ValnoRen.Update.Agent.Service;

namespace ValnoRen.Update.Agent.Tests
{
    /// <summary>
    /// A shell script in a new folder that appends its process id to Pids, then stays running.
    /// </summary>
    public class TestScript
    {
        public string Folder { get; } = Directory.CreateTempSubdirectory().FullName;

        public TestScript()
        {
            var file = Path.Combine(Folder, "app.exe");
            File.WriteAllText(file, $"#!/bin/sh\necho $$ >> '{Folder}/pids'\nexec sleep 30\n");
            File.SetUnixFileMode(file, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }

        public string[] Pids => File.Exists(Path.Combine(Folder, "pids")) ? File.ReadAllLines(Path.Combine(Folder, "pids")) : Array.Empty<string>();

        public ServiceWorker Worker(string name = "app") =>
            new ServiceWorker(Folder, name, ".exe", ProcessWindowStyle.Normal) { UniqueId = name + "-id" };
    }
}
