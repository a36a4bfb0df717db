using Velrazo.Core.Xml;
using Xunit;

namespace LORDEZO.Tests.VelrazoCore
{
    public class PxXmlOutputTests
    {
        [Fact]
        public void XmlOutputNestsNodesWithinAndBackOut()
        {
            PxXmlOutput output = new PxXmlOutput();
            output.XmlDeclaration().Node("CANOpenLib").Within()
                .Node("Version").InnerText("1")
                .Node("Description").InnerText("a<b", true)
                .Node("Nodes").Within()
                .Node("Node").Attribute("Id", "3")
                .EndWithin()
                .Node("End");
            output.EndWithin();

            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><CANOpenLib><Version>1</Version>"
                + "<Description><![CDATA[a<b]]></Description><Nodes><Node Id=\"3\" /></Nodes><End /></CANOpenLib>",
                output.GetXmlDocument().OuterXml);
        }
    }
}
