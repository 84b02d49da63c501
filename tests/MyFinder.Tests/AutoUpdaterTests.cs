/*
 * Tests the update check by calling FMain's private worker_DoWork directly through reflection, on
 * the test thread rather than a BackgroundWorker. Each test first pins applicationVersionInfo to
 * AutoUpdater's own file version. It then points the check at a version file it wrote itself, or
 * at a loopback port. Finally it reads back both e.Result and the newerVersionPresent flag that
 * worker_DoWork leaves in the private versionInfo field.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using AutoUpdater;
using Xunit;

namespace MyFinder.Tests
{
    using FMain = AutoUpdater.FMain;

    /// <summary>
    /// FMain's step 2 (worker_DoWork): reads the version file and decides whether it is newer than the
    /// installed program, here AutoUpdater.exe itself.
    /// </summary>
    public class AutoUpdaterTests : IDisposable
    {
        /// <summary>
        /// worker_DoWork, versionInfo and applicationVersionInfo are all private instance members,
        /// so every reflection lookup here needs these flags.
        /// </summary>
        private const BindingFlags Priv = BindingFlags.Instance | BindingFlags.NonPublic;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own temporary folder;
        /// Dispose deletes it and ignores any failure to do so.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "autoupd_" + Guid.NewGuid().ToString("N"));

        public AutoUpdaterTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        /// <summary>
        /// The sender is passed as null and the URL travels as DoWorkEventArgs.Argument; e.Result
        /// is read only after Invoke returns, since the work runs synchronously here.
        /// </summary>
        private static object Check(FMain form, string url, out bool newer)
        {
            DoWorkEventArgs e = new DoWorkEventArgs(url);
            typeof(FMain).GetMethod("worker_DoWork", Priv).Invoke(form, new object[] { null, e });
            object info = typeof(FMain).GetField("versionInfo", Priv).GetValue(form);
            newer = (bool)info.GetType().GetField("newerVersionPresent").GetValue(info);
            return e.Result;
        }

        /// <summary>
        /// Only majeure, mineure and build carry the version being compared. Each call rewrites the
        /// same myfinder2.xml, so a test can check several versions one after another.
        /// </summary>
        private string VersionFile(int major, int minor, int build)
        {
            string file = Path.Combine(dir, "myfinder2.xml");
            File.WriteAllText(file, "<autoUpdate><version><majeure>" + major + "</majeure><mineure>" + minor + "</mineure><build>" + build
                + "</build><urlInfos></urlInfos><urlDownload>http://127.0.0.1:8765/MyFinder.zip</urlDownload><message>m</message></version></autoUpdate>");
            return file;
        }

        [Fact]
        public void VersionFile_NewerBuildIsFound_EqualIsNot()
        {
            using (FMain form = new FMain(new string[0]))
            {
                FileVersionInfo installed = FileVersionInfo.GetVersionInfo(typeof(FMain).Assembly.Location);
                // Fixing the installed version to the assembly's own numbers gives the test known
                // values to compare against, e.g. 1.2.3 installed versus 1.2.4 in the file.
                typeof(FMain).GetField("applicationVersionInfo", Priv).SetValue(form, installed);
                bool newer;

                Assert.Equal("OK", Check(form, VersionFile(installed.FileMajorPart, installed.FileMinorPart, installed.FileBuildPart + 1), out newer));
                Assert.True(newer);
                // The same major, minor and build as installed must not count as newer: the check
                // still succeeds ("OK") but leaves the flag false.
                Assert.Equal("OK", Check(form, VersionFile(installed.FileMajorPart, installed.FileMinorPart, installed.FileBuildPart), out newer));
                Assert.False(newer);
            }
        }

        [Fact]
        public void ServerNotAnswering_GivesError()
        {
            using (FMain form = new FMain(new string[0]))
            {
                typeof(FMain).GetField("applicationVersionInfo", Priv).SetValue(form, FileVersionInfo.GetVersionInfo(typeof(FMain).Assembly.Location));
                bool newer;

                // Port 1 on the loopback address is expected to refuse the connection; the worker
                // must report "ERROR" through e.Result rather than throw.
                Assert.Equal("ERROR", Check(form, "http://127.0.0.1:1/xml/myfinder2.xml", out newer));
            }
        }
    }
}
