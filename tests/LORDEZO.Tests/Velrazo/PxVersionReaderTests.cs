/*
 * Reads the notes that the two PxVersionAttribute declarations attach to this test assembly, first
 * from the file itself and then from a temp folder scanned with a pattern. Notes must come out in
 * numeric id order rather than declaration order, and a file that is not an assembly must be left
 * out.
 */
using System.IO;
using Velrazo;
using Xunit;

[assembly: PxVersionAttribute(20, "1.1 second note")]
[assembly: PxVersionAttribute(10, "1.0 first note")]

namespace LORDEZO.Tests.Velrazo
{
    public class PxVersionReaderTests : System.IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void AssemblyNotesComeInIdOrderAndUnloadableFilesAreSkipped()
        {
            string path = typeof(PxVersionReaderTests).Assembly.Location;
            PxVersionReader reader = new PxVersionReader();

            string text = reader.GetAssemblyVersionDescription(path);

            Assert.Contains("Assembly -> LORDEZO.Tests", text);
            Assert.True(text.IndexOf("1.0 first note") < text.IndexOf("1.1 second note"));
            // Without this check, a missing first note would still pass the line above, because
            // IndexOf returns -1.
            Assert.True(text.IndexOf("1.0 first note") > 0);

            string dir = TempFolder.New(Path.GetTempPath(), "pxversion_");
            File.Copy(path, Path.Combine(dir, "LORDEZO.Tests.dll"));
            File.WriteAllText(Path.Combine(dir, "Broken.dll"), "not an assembly");
            string all = reader.GetAssembliesVersionDescription(dir, "*.dll");
            Assert.Contains("1.1 second note", all);
            Assert.DoesNotContain("Broken", all);
        }
    }
}
