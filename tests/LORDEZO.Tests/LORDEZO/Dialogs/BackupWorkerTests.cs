/*
 * Checks that BackupWorker zips the project files that match the include patterns into
 * Versions\Saved.zip, leaves out the excluded extensions, and reports progress 0 and then 100. The
 * worker runs in the background. Completion sets a ManualResetEvent, and progress values go into a
 * list guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Tests.Core;
using Xunit;

namespace LORDEZO.Tests.Dialogs
{
    public class BackupWorkerTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void BackupZipsTheProjectFilesIntoVersionsLeavingOutTheCode()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Saved", "NGQ");
            string dir = Path.GetDirectoryName(project.ProjectFile);
            // Saved.bin matches "Saved.*" but its .bin extension is in the exclusion list, and
            // Other.txt matches no pattern.
            File.WriteAllText(Path.Combine(dir, "Saved.bin"), "code");
            File.WriteAllText(Path.Combine(dir, "Other.txt"), "other");
            string versions = Path.Combine(dir, "Versions");

            BackupWorker worker = new BackupWorker();
            List<int> progress = new List<int>();
            ManualResetEvent done = new ManualResetEvent(false);
            // The lock is needed because reports may arrive on pool threads while the test thread
            // reads the list.
            worker.ProgressChanged += (s, e) => { lock (progress) progress.Add(e.ProgressPercentage); };
            worker.RunWorkerCompleted += (s, e) => done.Set();
            worker.StartBackup(project, versions, "Saved.*|*.vco|*.pxe|*.xml|*.tsm", ".dll|.cs|.bin|.srec", false);

            // The worker reports through the message loop of this thread.
            for (int i = 0; i < 200 && !done.WaitOne(50); i++)
                Application.DoEvents();
            // The pump loop above waits at most 200 × 50 ms, about 10 s, so this fails if the
            // worker had not finished by then.
            Assert.True(done.WaitOne(0));
            // Without this thread's message loop the reports come on pool threads, maybe after the end.
            SpinWait.SpinUntil(() => { lock (progress) return progress.Count >= 2; }, TimeSpan.FromSeconds(10));
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(versions, "Saved.zip")))
            {
                string[] names = zip.Entries.Select(en => en.Name).OrderBy(n => n).ToArray();
                // Saved.pxp2 and Saved.hwcfg come from CreateProject and match "Saved.*".
                Assert.Contains("Saved.pxp2", names);
                Assert.Contains("Saved.hwcfg", names);
                Assert.DoesNotContain("Saved.bin", names);
                Assert.DoesNotContain("Other.txt", names);
            }
            // Exactly two reports are expected, 0 first and then 100, with nothing in between.
            lock (progress)
                Assert.Equal(new[] { 0, 100 }, progress.ToArray());
        }
    }
}
