/*
 * Drives the converter's window through a whole conversion of the sample library, then checks what
 * it writes. For version 1 the output is XML with the old code and a base64 image. For version 2
 * it is objects that the IDE's ELSAVIAObject loads. The folders and version are also read back by
 * a new window. Convert sets the folders, checks one category, presses Convert, and pumps window
 * messages and queued reports until the form's _worker field is null. Each test deletes the ini
 * file in finally, and Dispose removes the temporary folders.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ELSAVIA2ObjectConverter;
using LORDEZO.Core.Services.Objects;
using Xunit;
using static LORDEZO.Tests.DocumentViews.DocumentViewsTests;

namespace LORDEZO.Tests.ObjectConverter
{
    // The converter's window, not LORDEZO.MainForm of the IDE.
    using MainForm = ELSAVIA2ObjectConverter.MainForm;

    /// <summary>
    /// Converts the sample library (Data/Library: Pompe.mco listing pompe.vco, with the objects Pompa,
    /// whose P16 image is Data/Images/pompa.bmp, and Valvola) through the converter's window and
    /// its background worker, as the Convert button starts it.
    /// </summary>
    public class ObjectConverterTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ELSAVIA2ObjectConverter", "Data");

        static string IniFile
        {
            // The ini file sits in Application.StartupPath. Deleting it keeps one test's
            // remembered folders out of another test's new MainForm.
            get { return Path.Combine(Application.StartupPath, "ELSAVIA2ObjectConverter.ini"); }
        }

        /// <summary>
        /// Checks the "Pompe" category in the tree and presses Convert; returns the destination
        /// folder of pompe.vco once the worker has ended.
        /// </summary>
        static string Convert(string version)
        {
            string dest = TempFolder.New(Path.GetTempPath(), "objconv_");
            // Saved so the thread's previous context can be put back in finally.
            SynchronizationContext previous = SynchronizationContext.Current;
            MainForm form = new MainForm();
            try
            {
                // The worker reports to the window's thread, as in the program. Mono's WinForms
                // context posts through one control of the thread that first made such a context,
                // which may be another test's thread, so this thread queues the reports itself.
                WindowThreadContext context = new WindowThreadContext();
                SynchronizationContext.SetSynchronizationContext(context);
                form.SourceFolder = Path.Combine(DataDir, "Library");
                form.ImageFolder = Path.Combine(DataDir, "Images");
                form.DestinationFolder = dest;
                form.NoCreateObjectFolder = false;
                form.TargetVersion = version;
                form.Show();
                // Lets the shown window handle its pending messages before its tree is read.
                Application.DoEvents();

                TreeView tree = Field<TreeView>(form, "tvSourceObjects");
                TreeNode category = tree.Nodes[0];
                Assert.Equal("Pompe", category.Text);
                Assert.Equal("pompe.vco", category.Nodes[0].Text);
                // Only the first category is checked, and pompe.vco must be its first child.
                category.Checked = true;

                Field<Button>(form, "btnConvert").PerformClick();
                // The loop ends when _worker is cleared or 60 seconds pass. On timeout the
                // Assert.Null below fails.
                DateTime end = DateTime.Now.AddSeconds(60);
                while (Field<object>(form, "_worker") != null && DateTime.Now < end)
                {
                    // Reports posted by the worker run only here, on the test thread, between
                    // passes of the window's message handling.
                    context.RunQueued();
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Null(Field<object>(form, "_worker"));
                // The two objects are Pompa and Valvola.
                Assert.Contains("Found 2 objects", Field<RichTextBox>(form, "tbCopyTask").Text);
            }
            finally
            {
                form.Close();
                form.Dispose();
                // Restored even when an assertion above fails.
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // dest/Pompe/pompe is the folder of pompe.vco named in the summary.
            return Path.Combine(dest, "Pompe", "pompe");
        }

        /// <summary>
        /// Post only queues the callback, so it runs when the test thread calls RunQueued. Send
        /// keeps the base behaviour of calling at once on the caller's thread.
        /// </summary>
        class WindowThreadContext : SynchronizationContext
        {
            /// <summary>
            /// The queue is concurrent because Post is called from the worker's thread while
            /// RunQueued takes items on the test thread.
            /// </summary>
            private readonly System.Collections.Concurrent.ConcurrentQueue<Action> _queue = new System.Collections.Concurrent.ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _queue.Enqueue(() => d(state));
            }

            public void RunQueued()
            {
                Action a;
                // Drains until empty, so callbacks posted while earlier ones run are run in the
                // same call.
                while (_queue.TryDequeue(out a))
                    a();
            }
        }

        static Image FromBase64(string text)
        {
            return Image.FromStream(new MemoryStream(System.Convert.FromBase64String(text)));
        }

        [Fact]
        public void Version1_WritesTheOldCodeAndTheImageOfEachObject()
        {
            try
            {
                string dir = Convert("1");

                XmlDocument pompa = new XmlDocument();
                pompa.Load(Path.Combine(dir, "Pompa"));
                XmlElement root = pompa.DocumentElement;
                Assert.Equal("1", root["CodeType"].InnerText);
                Assert.Equal("2", root["Version"].InnerText);
                Assert.StartsWith("#CODICE#", root["Code"].InnerText);
                Assert.Contains("vel_pompa = vel_pompa + 1", root["Code"].InnerText);
                // The width of 4 comes from pompa.bmp. Valvola has no image, so its Image element
                // is empty.
                Assert.Equal(4, FromBase64(root["Image"].InnerText).Width);

                XmlDocument valvola = new XmlDocument();
                valvola.Load(Path.Combine(dir, "Valvola"));
                Assert.Equal("", valvola.DocumentElement["Image"].InnerText);
                Assert.Contains("13", valvola.DocumentElement["Code"].InnerText);
            }
            finally
            {
                // Deleted even on failure, so the next new MainForm starts without remembered
                // folders.
                File.Delete(IniFile);
            }
        }

        [Fact]
        public void Version2_WritesObjectsTheIdeReads_AndTheFoldersAreRememberedAtTheNextStart()
        {
            try
            {
                string dir = Convert("2");

                ELSAVIAObject pompa = new ELSAVIAObject();
                Assert.True(pompa.Load(Path.Combine(dir, "Pompa.vco")));
                Assert.Equal("Pompa", pompa.ObjectType);
                Assert.Equal("Pompa1", pompa.Name);
                Assert.Equal(12, pompa.ID);
                Assert.Equal("2", pompa.Version);
                Assert.Equal(4, pompa.Image.Width);
                Assert.Equal("int", pompa.Variables.Find(v => v.Name == "vel_pompa").VarType);
                Assert.Contains("vel_pompa = vel_pompa + 1", pompa.Tasks.FindSection(-1, 1).Code);
                // Each event is written with only its own body.
                XmlDocument pompaXml = new XmlDocument();
                pompaXml.Load(Path.Combine(dir, "Pompa.vco"));
                Assert.Equal("vel_pompa = 100", pompaXml.SelectSingleNode("//Event[@Name='Avvia']/Code").InnerText.Trim());
                Assert.Equal("vel_pompa = 0", pompaXml.SelectSingleNode("//Event[@Name='Ferma']/Code").InnerText.Trim());

                ELSAVIAObject valvola = new ELSAVIAObject();
                Assert.True(valvola.Load(Path.Combine(dir, "Valvola.vco")));
                Assert.Equal("Valvola1", valvola.Name);
                Assert.Null(valvola.Image);

                MainForm next = new MainForm();
                Assert.Equal(Path.Combine(DataDir, "Library"), next.SourceFolder);
                Assert.Equal(Path.Combine(DataDir, "Images"), next.ImageFolder);
                // The remembered destination is dest, two levels above dir (dest/Pompe/pompe).
                Assert.Equal(Path.GetDirectoryName(Path.GetDirectoryName(dir)), next.DestinationFolder);
                Assert.Equal("2", next.TargetVersion);
                next.Dispose();
            }
            finally
            {
                File.Delete(IniFile);
            }
        }
    }
}
