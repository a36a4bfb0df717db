/*
 * Tests ValmeTixPOU search and replace on ELSAVIA text, and parent links and search in ladder
 * elements. It also covers the XML round trip of a ValmeTixPOUCollection through PxXmlOutput, the
 * collection's add and remove events, and the factory's rejection of an unknown source type.
 * CreateLadder builds one network with id 3 and label L3. Its input block holds a contact and an
 * AND block with a nested normally closed contact, and its outputs hold a Set coil and a label.
 * The nested contact and the label come back through out parameters.
 */
using System.Collections.Generic;
using System.Xml;
using ValmeTix;
using ValmeTix.Data;
using ValmeTix.Data.Graphic.LD;
using ValmeTix.Data.Text.ELSAVIA;
using Velrazo.Core.Xml;
using Xunit;

namespace LORDEZO.Tests.ValmeTix
{
    public class ValmeTixPOUTests
    {
        /// <summary>
        /// Lines use "\n", and the third starts with a tab, which counts as one column.
        /// </summary>
        private const string Source = "Counter = Counter + 1\n  if (counter2 > 5)\n\tCOUNTER = 0";

        [Fact]
        public void FindReportsLineColumnAndTextOfEachMatch()
        {
            ValmeTixPOU pou = ValmeTixPOUFactory.CreatePOU(ValmeTixPOUType.Program, ValmeTixPOUSourceType.ELSAVIA);
            pou.SourceCode = Source;

            // The second argument requires whole words and the third matches case. Here "counter2"
            // is skipped while "Counter" and "COUNTER" are found.
            ValmeTixReferencesCollection refs = pou.Find("counter", true, false);

            Assert.Equal(3, refs.Count);
            Assert.Equal(new[] { 0, 0, 2 }, refs.ConvertAll(r => r.Location.Row).ToArray());
            // The matches sit on rows 0, 0 and 2 at columns 0, 10 and 1; column 1 is the place
            // just past the tab.
            Assert.Equal(new[] { 0, 10, 1 }, refs.ConvertAll(r => r.Location.Column).ToArray());
            Assert.Equal("COUNTER = 0", refs[2].Text);

            // Without whole words "counter2" also matches (4 in all); matching case leaves only
            // it.
            Assert.Equal(4, pou.Find("counter", false, false).Count);
            Assert.Single(pou.Find("counter", false, true));
            // An empty search text gives no references.
            Assert.Empty(pou.Find("", false, false));
        }

        [Fact]
        public void ReplaceChangesOnlyTheMatchesFindReports()
        {
            ValmeTixPOU pou = new PxVTBPOU();
            pou.SourceCode = Source;

            // "$1" is inserted literally, not taken as a group reference.
            pou.Replace("counter", "Total$1", true, false);

            Assert.Equal("Total$1 = Total$1 + 1\n  if (counter2 > 5)\n\tTotal$1 = 0", pou.SourceCode);
            pou.Replace("counter2", "x", true, true);
            Assert.Contains("if (x > 5)", pou.SourceCode);
        }

        private static ValmeTixLDProgram CreateLadder(out ValmeTixLDContact nested, out ValmeTixLDLabel jump)
        {
            ValmeTixLDProgram ld = (ValmeTixLDProgram)ValmeTixPOUFactory.CreatePOU(ValmeTixPOUType.Program, ValmeTixPOUSourceType.LD);
            ld.Name = "Ladder";
            ValmeTixLDNetwork net = new ValmeTixLDNetwork { Id = 3, Label = "L3" };
            net.Root = new ValmeTixLDInputBlock();
            ValmeTixLDAndBlock and = new ValmeTixLDAndBlock();
            net.Root.Childs.Add(new ValmeTixLDContact { Name = "Start", Location = new ValmeTixLocation(0, 0) });
            net.Root.Childs.Add(and);
            nested = new ValmeTixLDContact { Name = "StopBtn", ContactType = ContactType.NormalyClosed, Location = new ValmeTixLocation(1, 2) };
            and.Childs.Add(nested);
            net.OutputsObjects.Add(new ValmeTixLDCoil { Name = "Motor", CoilType = CoilType.Set, Location = new ValmeTixLocation(0, 5) });
            jump = new ValmeTixLDLabel();
            net.OutputsObjects.Add(jump);
            ld.Networks.Add(net);
            return ld;
        }

        [Fact]
        public void LadderElementsFindTheirNetworkAndNamesAreFoundAndReplaced()
        {
            ValmeTixLDProgram ld = CreateLadder(out ValmeTixLDContact nested, out ValmeTixLDLabel jump);
            ValmeTixLDNetwork net = ld.Networks[0];

            // The nested contact reaches the network through the AND block and the root input
            // block.
            Assert.Same(net, nested.GetParentNetwork());
            Assert.IsType<ValmeTixLDAndBlock>(nested.Parent);
            Assert.True(nested.Parent.IsLogical);
            Assert.Same(net.Root, nested.Parent.Parent);
            Assert.Equal("L3", jump.Network.Label);
            // A contact that is not in any network has no parent network.
            Assert.Null(new ValmeTixLDContact().GetParentNetwork());

            // "stop" is found inside "StopBtn" without whole words or case; the network id is 3
            // and column 2 comes from the contact's Location.
            ValmeTixReferencesCollection refs = ld.Find("stop", false, false);
            Assert.Single(refs);
            Assert.Equal("StopBtn", refs[0].Text);
            Assert.Equal(3, refs[0].NetworkId);
            Assert.Equal(2, refs[0].Location.Column);

            // After the coil is renamed, no element named Motor is left for Find.
            ld.Replace("Motor", "Pump", true, true);
            Assert.Equal("Pump", ((ValmeTixLDCoil)net.OutputsObjects[0]).Name);
            Assert.Empty(ld.Find("Motor", false, false));
        }

        [Fact]
        public void ProjectUnitsSurviveSerializeAndDeserialize()
        {
            ValmeTixPOUCollection pous = new ValmeTixPOUCollection();
            List<string> added = new List<string>();
            pous.POUAdded += (s, e) => added.Add(e.POU.Name);
            // The project manager creates its task programs with the source type 6.
            ValmeTixPOU task = ValmeTixPOUFactory.CreatePOU(default(ValmeTixPOUType), (ValmeTixPOUSourceType)6);
            pous.Add(task);
            task.Name = "MAIN_LOOP";
            task.SourceCode = "a = b < c & d\nreturn";
            pous.Add(CreateLadder(out _, out _));

            PxXmlOutput output = new PxXmlOutput();
            // The output gets an XML declaration, and the collection is written inside a Progetto
            // root.
            output.XmlDeclaration().Node("Progetto").Within();
            pous.Serialize(output);
            output.EndWithin();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(output.GetXmlDocument().OuterXml);

            ValmeTixPOUCollection loaded = new ValmeTixPOUCollection();
            loaded.POUAdded += (s, e) => added.Add("loaded " + e.POU.Name);
            // Deserialize is given the first POUDatas element, so Serialize must have written one.
            loaded.Deserialize(doc.GetElementsByTagName("POUDatas")[0]);

            // Only the two original adds were recorded ("" and "Ladder"), so loading raised no
            // POUAdded.
            Assert.Equal(new[] { "", "Ladder" }, added.ToArray());
            // Lookup by "main_loop" finds MAIN_LOOP, which is loaded as a PxVTBPOU of type
            // Program.
            PxVTBPOU text = Assert.IsType<PxVTBPOU>(loaded.Find("main_loop"));
            Assert.Equal(ValmeTixPOUType.Program, text.POUType);
            Assert.Equal("a = b < c & d\nreturn", text.SourceCode);

            ValmeTixLDProgram ld = Assert.IsType<ValmeTixLDProgram>(loaded.Find("Ladder"));
            ValmeTixLDNetwork net = Assert.Single(ld.Networks);
            // The loaded ladder's SourceCode must equal the original's.
            Assert.Equal(ld.SourceCode, pous[1].SourceCode);
            // This is the same path the builder used, the AND block's first child, and its contact
            // type survives.
            ValmeTixLDContact nested = (ValmeTixLDContact)net.Root.Childs[1].Childs[0];
            Assert.Equal(ContactType.NormalyClosed, nested.ContactType);
            Assert.Same(net, nested.GetParentNetwork());
            Assert.Equal("L3", ((ValmeTixLDLabel)net.OutputsObjects[1]).Network.Label);
        }

        [Fact]
        public void RemoveRaisesPOURemovedAndUnknownSourceTypesAreNotCreated()
        {
            ValmeTixPOUCollection pous = new ValmeTixPOUCollection();
            ValmeTixPOU pou = new PxVTBPOU { Name = "P" };
            pous.Add(pou);
            ValmeTixPOU removed = null;
            pous.POURemoved += (s, e) => removed = e.POU;

            Assert.True(pous.Remove(pou));
            Assert.Same(pou, removed);
            // Source type 3 makes the factory return null instead of a POU.
            Assert.Null(ValmeTixPOUFactory.CreatePOU(ValmeTixPOUType.Program, (ValmeTixPOUSourceType)3));
        }
    }
}
