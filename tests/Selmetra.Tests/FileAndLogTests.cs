/*
 * Runs the file helpers against throwaway TempFolder trees. The tests cover moving a file to the
 * trash under XDG_DATA_HOME, creating, counting, reading and removing folders, writing to the
 * error log on failure, and the record format and failure message of LogToFile. Any change to the
 * environment or working directory is undone by using or finally, because the other tests share
 * that state.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Selmetra;
using Xunit;

namespace Selmetra.Tests
{
    public class FileAndLogTests
    {
        [Fact]
        public void SafeDeleteMovesToTheRecycleBin()
        {
            // With XDG_DATA_HOME inside the temp folder, the trash lands at data/Trash/files,
            // where the test can read it and where disposal removes it.
            using (TempFolder folder = new TempFolder())
            using (new EnvironmentVariable("XDG_DATA_HOME", folder.File("data")))
            {
                string file = folder.File("report.txt");
                File.WriteAllText(file, "old");
                Assert.True(CommonFunctions.SafeDelete(file));
                Assert.False(File.Exists(file));
                Assert.Equal("old", File.ReadAllText(folder.File("data/Trash/files/report.txt")));

                // A file that does not exist gives false and no exception.
                Assert.False(CommonFunctions.SafeDelete(folder.File("missing.txt")));
            }
        }

        [Fact]
        public void FilesAndFolders()
        {
            using (TempFolder folder = new TempFolder())
            {
                string sub = folder.File("sub");
                Assert.True(CommonFunctions.MakeDir(sub));
                File.WriteAllText(Path.Combine(sub, "a.txt"), "text");
                File.WriteAllText(Path.Combine(sub, "b.txt"), "");

                Assert.Equal(2, CommonFunctions.GetFileCount(sub));
                Assert.Equal(sub, CommonFunctions.GetDirectoryNameFromFileName(Path.Combine(sub, "a.txt")));
                Assert.Equal("text", CommonFunctions.ReadTextFile(Path.Combine(sub, "a.txt")));

                // The folder still holds two files, so with false the removal is refused and the
                // folder stays; with true it is removed along with its contents.
                Assert.False(CommonFunctions.RemoveDir(sub, false));
                Assert.True(Directory.Exists(sub));
                Assert.True(CommonFunctions.RemoveDir(sub, true));

                // Counting files in a folder that no longer exists returns -9999.
                Assert.Equal(-9999, CommonFunctions.GetFileCount(sub));
                File.WriteAllText(folder.File("file.txt"), "");
                // A folder cannot be created under a path that is an existing file, so the call
                // returns false.
                Assert.False(CommonFunctions.MakeDir(Path.Combine(folder.File("file.txt"), "sub")));
            }
        }

        [Fact]
        public void FailingHelpersAppendToTheErrorLog()
        {
            string workingDirectory = Environment.CurrentDirectory;
            using (TempFolder folder = new TempFolder())
            {
                // The error log ZalsaTo.log is expected in the current directory, so the test
                // switches to the temp folder and restores the old directory in finally, even if
                // an assertion fails.
                Environment.CurrentDirectory = folder.Path;
                try
                {
                    Assert.Null(CommonFunctions.ReadTextFile(folder.File("missing.txt")));
                    Assert.Contains("missing.txt", File.ReadAllText(folder.File("ZalsaTo.log")));
                }
                finally
                {
                    Environment.CurrentDirectory = workingDirectory;
                }
            }
        }

        [Fact]
        public void LogToFileWritesOneRecordPerCall()
        {
            using (TempFolder folder = new TempFolder())
            {
                string log = folder.File("app.log");
                string error;
                CommonFunctions.LogToFile(log, "started");
                // Each overload fills the fields it receives and leaves the others empty. After
                // the timestamp, a record holds three fields and the message, each preceded by
                // "||": "fourth" shows the order "warning", "save", then the text.
                CommonFunctions.LogToFile(log, "second", out error);
                CommonFunctions.LogToFile(log, "third", "load", out error);
                CommonFunctions.LogToFile(log, "fourth", "warning", "save", out error);
                // Only the last call's error is checked, and success means an empty string, not
                // null.
                Assert.Equal(string.Empty, error);

                string[] records = File.ReadAllLines(log);
                string[] expected = { "||||||started", "||||||second", "||||load||third", "||warning||save||fourth" };
                Assert.Equal(expected.Length, records.Length);
                for (int i = 0; i < records.Length; i++)
                {
                    // Each record starts with a yyyyMMdd HH:mm:ss.fff timestamp, followed directly
                    // by the "||" fields with no other separator.
                    Assert.Matches(@"^\d{8} \d\d:\d\d:\d\d\.\d{3}" + Regex.Escape(expected[i]) + "$", records[i]);
                }

                // The folder is missing, so the write reports failure through error and does not
                // throw.
                CommonFunctions.LogToFile(folder.File("missing/app.log"), "lost", out error);
                Assert.StartsWith("File creation failed", error);
            }
        }
    }
}
