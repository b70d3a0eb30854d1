using System;
using System.IO;
using Xunit;

// These tests change the environment, the working directory and the user's locale.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selmetra.Tests
{
    /// <summary>
    /// Sets an environment variable until disposed, such as LC_ALL, which the kernel32 stand-in
    /// reads as the user's locale, or XDG_DATA_HOME, under which the shell32 one keeps the trash.
    /// </summary>
    internal sealed class EnvironmentVariable : IDisposable
    {
        private readonly string name;
        private readonly string previous;

        public EnvironmentVariable(string name, string value)
        {
            this.name = name;
            previous = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, value);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(name, previous);
        }
    }

    /// <summary>
    /// A new empty folder, deleted with its content when disposed.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
