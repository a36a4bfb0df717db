/*
 * Checks that the target loaders read two edge cases. A copy of NGQ.def with its Tasks element
 * renamed makes LoadTarget return null. A hardware XML whose Init block opens with a comment still
 * yields the code of the entry that follows it.
 */
using System;
using System.IO;
using LORDEZO.Core.Services.Target;
using Xunit;

namespace LORDEZO.Tests.Core
{
    public class TargetDefinitionsTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void TargetWhoseDefinitionLacksASectionIsNotLoaded()
        {
            CoreTestHost.Start();
            string def = Path.Combine(CoreTestHost.NewTempFolder(), "Broken.def");
            // Both the opening "<Tasks" and the closing tag are renamed, which keeps the XML well
            // formed, so the load fails because the section is missing.
            File.WriteAllText(def, File.ReadAllText(Path.Combine(CoreTestHost.AppDir, "Targets", "NGQ.def")).Replace("<Tasks", "<Missing").Replace("</Tasks>", "</Missing>"));

            Assert.Null(ELSAVIATargetManager.Instance.LoadTarget(new ELSAVIATargetData { Name = "Broken", DefFileName = def }));
        }

        [Fact]
        public void HardwareCodeEntriesAroundACommentAreRead()
        {
            CoreTestHost.Start();
            string xml = 
Path.Combine(CoreTestHost.NewTempFolder(), "TargetHW.xml");
            File.WriteAllText(xml, "<ConfigurazioneHW><Code><Init><!-- task 1 -->"
                + "<Entry TaskId=\"1\" SectionId=\"0\"><![CDATA[CONTA = 0]]></Entry></Init></Code></ConfigurazioneHW>");
            ELSAVIATargetHWManager hw = new ELSAVIATargetHWManager();

            Assert.True(hw.LoadHWDefinitions(xml));
            // The entry's code is found under TaskId 1 and then SectionId 0, the two indexes of
            // Codes.
            Assert.Equal("CONTA = 0", hw.Codes[1][0]);
        }
    }
}
