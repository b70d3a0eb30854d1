using System;
using System.IO;
using Xunit;

// These tests change the environment, the working directory and the user's locale.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selmetra.Tests
{
    /// <summary>
    /// Sets LC_ALL, which the kernel32 stand-in reads as the user's locale, until disposed.
    /// </summary>
    internal sealed class UserLocale : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("LC_ALL");

        public UserLocale(string name)
        {
            Environment.SetEnvironmentVariable("LC_ALL", name);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("LC_ALL", previous);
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
